/*
 * Beschreibung einer Koordinatendatei für den Import von Punktsymbolen (Text oder Excel):
 * Spalten (1-basiert, 0 = keine), Kopfzeilen, Kennzeichen für das Polylinienende, Polarkoordinaten,
 * Symboltabelle und Darstellung. Das Lesen einer Textzeile (ScanLine) und die Prüfung der
 * Symboltabellen-Datei (CheckSymbolFile) kommen mit dem Import der Punktsymbole.
 */
using System;

namespace aldenor.DGM
{
    /// <summary>
    /// DGM: Format einer Koordinatendatei und Einstellungen des Punktsymbol-Imports
    /// </summary>
    public class CL_aldenorDGM_FileFormat
    {
        private const string m_csIssueTitle = "Point symbols from coordinate files (text and Excel), and replacing symbols in the drawing";

        #region Konstruktor
        /// <summary>
        /// Standardformat: Textdatei, Spalten Punktnummer, X, Y, Z, Kennzeichen
        /// </summary>
        public CL_aldenorDGM_FileFormat()
        {
            InputFileName = string.Empty;
            FileType = eDGM_KooFileType.ASCII;
            UseDefaultFormat = true;
            WithFormFeed = false;
            CountHeaderLines = 0;

            ColumnPointNo = 1;
            ColumnX_Value = 2;
            ColumnY_Value = 3;
            ColumnZ_Value = 4;
            ColumnSymbol = 5;
            ColumnKzPolyEnd = 0;

            Z_ValueUndef = -9999.0;
            TransformPolarKoordinaten = false;
            MittlMeridian = 9.0;

            UseKzPolyEnd = false;
            PatternPolyEnd = string.Empty;
            KzPolyEndWithKoordinates = false;
            CreatePolyline = false;

            SymbolTableFileName = string.Empty;
            SymbolTable = null;
            StdKzSymbol = string.Empty;
            ShowSymbols = true;
            Layer = string.Empty;
            Massstab = 1.0;
            TextHeight = 0.5;
            DezimalPlaces = 2;
        }
        #endregion Konstruktor

        #region Datei
        /// <summary>Name der Koordinatendatei</summary>
        public string InputFileName { get; set; }

        /// <summary>Text- oder Excel-Datei</summary>
        public eDGM_KooFileType FileType { get; set; }

        /// <summary>Standardformat verwenden (ohne Kennzeichen für das Polylinienende)</summary>
        public bool UseDefaultFormat { get; set; }

        /// <summary>Datei mit Seitenvorschub (Kopfzeilen je Seite)</summary>
        public bool WithFormFeed { get; set; }

        /// <summary>Anzahl der Kopfzeilen</summary>
        public int CountHeaderLines { get; set; }
        #endregion Datei

        #region Spalten (1-basiert, 0 = keine)
        /// <summary>Spalte der Punktnummer</summary>
        public int ColumnPointNo { get; set; }
        /// <summary>Spalte des X-Wertes (Rechtswert)</summary>
        public int ColumnX_Value { get; set; }
        /// <summary>Spalte des Y-Wertes (Hochwert)</summary>
        public int ColumnY_Value { get; set; }
        /// <summary>Spalte der Höhe</summary>
        public int ColumnZ_Value { get; set; }
        /// <summary>Spalte des Kennzeichens (Symbol)</summary>
        public int ColumnSymbol { get; set; }
        /// <summary>Spalte des Kennzeichens für das Polylinienende</summary>
        public int ColumnKzPolyEnd { get; set; }
        #endregion Spalten

        #region Werte
        /// <summary>Höhe, mit der eine Zeile nicht ausgewertet wird</summary>
        public double Z_ValueUndef { get; set; }

        /// <summary>X und Y sind geographische Winkel (Grad), nach Gauß-Krüger umrechnen</summary>
        public bool TransformPolarKoordinaten { get; set; }

        /// <summary>Mittelmeridian für Gauß-Krüger (Grad)</summary>
        public double MittlMeridian { get; set; }
        #endregion Werte

        #region Polylinien
        /// <summary>Kennzeichen für das Polylinienende auswerten</summary>
        public bool UseKzPolyEnd { get; set; }

        /// <summary>Kennzeichen für das Polylinienende</summary>
        public string PatternPolyEnd { get; set; }

        /// <summary>die Zeile mit dem Endekennzeichen hat Koordinaten (gehört zur Polylinie)</summary>
        public bool KzPolyEndWithKoordinates { get; set; }

        /// <summary>Punkte zu 3D-Polylinien verbinden</summary>
        public bool CreatePolyline { get; set; }
        #endregion Polylinien

        #region Symbole und Darstellung
        /// <summary>Dateiname der Symboltabelle (*.syt)</summary>
        public string SymbolTableFileName { get; set; }

        /// <summary>die gelesene Symboltabelle</summary>
        public CL_aldenorDGM_PointSymbolContainer SymbolTable { get; set; }

        /// <summary>Standard-Kennzeichen, wenn ein Kennzeichen nicht in der Tabelle steht</summary>
        public string StdKzSymbol { get; set; }

        /// <summary>Symbole einfügen</summary>
        public bool ShowSymbols { get; set; }

        /// <summary>Layer-Zusatz, bevor ein Symbol gefunden ist</summary>
        public string Layer { get; set; }

        /// <summary>Maßstab der Symbole (auch für den Versatz der Texte)</summary>
        public double Massstab { get; set; }

        /// <summary>Schrifthöhe der Texte</summary>
        public double TextHeight { get; set; }

        /// <summary>Nachkommastellen der Höhe</summary>
        public int DezimalPlaces { get; set; }
        #endregion Symbole und Darstellung

        #region Methoden
        /// <summary>
        /// liest eine Textzeile: Punkt (wird angelegt, wenn null), Kennzeichen und Endekennzeichen
        /// </summary>
        /// <returns>false, wenn die Zeile übergangen werden soll</returns>
        public bool ScanLine(string csLine, ref aldenorPointAttr clPkt, ref string csKzSymbol, ref string csPolyEndSymbol)
        {
            throw new NotImplementedException(m_csIssueTitle);
        }

        /// <summary>
        /// prüft bzw. sucht die Datei der Symboltabelle
        /// </summary>
        /// <returns>false, wenn abgebrochen werden soll</returns>
        public bool CheckSymbolFile(CL_aldenorDGM_App clDgmApp, bool b1, bool b2)
        {
            throw new NotImplementedException(m_csIssueTitle);
        }
        #endregion Methoden
    }
}
