/*
 * Beschreibung einer Koordinatendatei für den Import von Punktsymbolen (Text oder Excel):
 * Spalten (1-basiert, 0 = keine), Kopfzeilen, Kennzeichen für das Polylinienende, Polarkoordinaten,
 * Symboltabelle und Darstellung.
 * Textzeile (ScanLine): Felder durch ';' oder Tabulator getrennt (leere Felder zählen), sonst durch
 * Leerzeichen; Zahlen mit Dezimalpunkt. Eine Zeile, deren Koordinaten keine Zahlen sind, wird
 * übergangen; eine Zeile mit dem Endekennzeichen braucht keine Koordinaten, wenn
 * KzPolyEndWithKoordinates nicht gesetzt ist.
 */
using System;
using System.Globalization;
using System.IO;

namespace aldenor.DGM
{
    /// <summary>
    /// DGM: Format einer Koordinatendatei und Einstellungen des Punktsymbol-Imports
    /// </summary>
    public class CL_aldenorDGM_FileFormat
    {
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
        /// liest eine Textzeile: Punkt (wird je Zeile neu angelegt), Kennzeichen und Endekennzeichen
        /// </summary>
        /// <returns>false, wenn die Zeile übergangen werden soll</returns>
        public bool ScanLine(string csLine, ref aldenorPointAttr clPkt, ref string csKzSymbol, ref string csPolyEndSymbol)
        {
            if (string.IsNullOrWhiteSpace(csLine))
                return false;

            string[] acsFelder = (csLine.IndexOfAny(m_acTrenner) >= 0)
                ? csLine.Split(m_acTrenner)
                : csLine.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            // neuer Punkt je Zeile: der Aufrufer sammelt die Punkte in Polylinien
            clPkt = new aldenorPointAttr();
            csKzSymbol = Feld(acsFelder, ColumnSymbol);
            csPolyEndSymbol = UseDefaultFormat ? string.Empty : Feld(acsFelder, ColumnKzPolyEnd);

            // Endekennzeichen ohne Koordinaten
            if (UseKzPolyEnd && !KzPolyEndWithKoordinates && csPolyEndSymbol.Equals(PatternPolyEnd))
                return true;

            if (ColumnPointNo > 0)
                clPkt.m_csPunktnr = Feld(acsFelder, ColumnPointNo);

            double dX = 0.0, dY = 0.0, dZ = 0.0;
            if (!Zahl(acsFelder, ColumnX_Value, ref dX) || !Zahl(acsFelder, ColumnY_Value, ref dY) || !Zahl(acsFelder, ColumnZ_Value, ref dZ))
                return false;
            clPkt.m_clPoint.Set(dX, dY, dZ);
            return true;
        }

        /// <summary>
        /// prüft bzw. sucht die Datei der Symboltabelle: wie angegeben, sonst im Ordner der Benutzereinstellungen
        /// (SymbolTableFileName erhält dann den gefundenen Namen)
        /// </summary>
        /// <param name="clDgmApp">Einstellungen der Anwendung (Ordner)</param>
        /// <param name="bOhneTabelle">true: ohne Dateinamen wird ohne Symboltabelle weitergearbeitet</param>
        /// <param name="bMeldung">true: fehlt die Datei, wird eine Meldung angezeigt</param>
        /// <returns>false, wenn abgebrochen werden soll</returns>
        public bool CheckSymbolFile(CL_aldenorDGM_App clDgmApp, bool bOhneTabelle, bool bMeldung)
        {
            string csMeldung;
            if (string.IsNullOrEmpty(SymbolTableFileName))
            {
                if (bOhneTabelle)
                    return true;
                csMeldung = aldenor.DGM_VD.Properties.dorvoVioRes.ERR_NoFilenameGiven;
            }
            else
            {
                string csDatei = File.Exists(SymbolTableFileName) ? SymbolTableFileName : clDgmApp.FileNameAtUserIniPath(SymbolTableFileName);
                if (File.Exists(csDatei))
                {
                    SymbolTableFileName = csDatei;
                    return true;
                }
                csMeldung = aldenor.DGM_VD.Properties.dorvoVioRes.ERR_OpenSytFile + "\n" + SymbolTableFileName;
            }

            if (bMeldung)
                System.Windows.Forms.MessageBox.Show(csMeldung, aldenor.DGM_VD.Properties.dorvoVioRes.MSG_Titel_Error,
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            return false;
        }
        #endregion Methoden

        #region Hilfsmethoden
        /// <summary>Feldtrenner einer Textzeile (sonst Leerzeichen)</summary>
        private static readonly char[] m_acTrenner = { ';', '\t' };

        /// <summary>Text der Spalte nSpalte (1-basiert), leer wenn keine Spalte oder das Feld fehlt</summary>
        private static string Feld(string[] acsFelder, int nSpalte)
        {
            if (nSpalte <= 0 || nSpalte > acsFelder.Length)
                return string.Empty;
            return acsFelder[nSpalte - 1].Trim();
        }

        /// <summary>Zahl der Spalte nSpalte; ohne Spalte bleibt dWert, false wenn das Feld keine Zahl ist</summary>
        private static bool Zahl(string[] acsFelder, int nSpalte, ref double dWert)
        {
            if (nSpalte <= 0)
                return true;
            return double.TryParse(Feld(acsFelder, nSpalte), NumberStyles.Float, CultureInfo.InvariantCulture, out dWert);
        }
        #endregion Hilfsmethoden
    }
}
