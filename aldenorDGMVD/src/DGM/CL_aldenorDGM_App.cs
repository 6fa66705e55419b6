/*
 * Die Einstellungen der DGM-Anwendung, die das Hostprogramm einmal anlegt und jedem DGM-Objekt
 * mitgibt: Layer-Präfixe, Ordner, Darstellungs- und Löschmerker (mit Sichern und Wiederherstellen),
 * DGM-Farbe, Punktsymbol, Farbskalen, Isolinien und die festen Vorgabewerte (Defaults).
 * Ordner: UserIniPath = Anwendungsdaten des Benutzers\aldenor-Software\DGM, AppPath = Ordner dieser
 * Assembly, DefaultDataPath = aktueller Ordner beim Anlegen (SetDefaultPath merkt sich einen neuen).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace aldenor.DGM
{
    /// <summary>
    /// DGM: Einstellungen der Anwendung
    /// </summary>
    public class CL_aldenorDGM_App
    {
        #region statische Werte
        /// <summary>
        /// feste Vorgabewerte (Bearbeitungsfarbe, Standard-Punktsymbol, Isolinientexte)
        /// </summary>
        public static CL_aldenorDGM_Defaults Defaults { get; } = new CL_aldenorDGM_Defaults();

        /// <summary>
        /// Hilfedatei (*.chm) im Ordner der Anwendung
        /// </summary>
        public static string HelpFile { get; set; } = System.IO.Path.Combine(AssemblyFolder(), "aldenorDGM.chm");

        /// <summary>
        /// Ordner dieser Assembly (ohne Dateiort, z.B. aus dem Speicher geladen: der Basisordner der Anwendung)
        /// </summary>
        private static string AssemblyFolder()
        {
            string csLocation = typeof(CL_aldenorDGM_App).Assembly.Location;
            if (string.IsNullOrEmpty(csLocation))
                return AppDomain.CurrentDomain.BaseDirectory;
            return System.IO.Path.GetDirectoryName(csLocation);
        }
        #endregion statische Werte

        #region Variablen: Darstellung
        /// <summary>Dreiecksnetz zeichnen</summary>
        public bool m_bShowNetz;
        /// <summary>mit Bruchkanten (und Innenrändern) zeichnen</summary>
        public bool m_bShowMitBrk;
        /// <summary>mit Außenrand zeichnen</summary>
        public bool m_bShowMitRnd;
        /// <summary>mit Punktsymbolen zeichnen</summary>
        public bool m_bShowMitPunkten;
        /// <summary>nach Farbskala einfärben</summary>
        public bool m_bShowMitFarbe;
        /// <summary>nach der Differenz Höhe - Attribut statt nach der Höhe einfärben</summary>
        public bool m_bShowDeltaAttribut;
        #endregion Variablen: Darstellung

        #region Variablen: Löschen vor dem Zeichnen
        /// <summary>Netz-Layer leeren</summary>
        public bool m_bDelLayerNetz;
        /// <summary>Bruchkanten-Layer leeren</summary>
        public bool m_bDelLayerBrk;
        /// <summary>Rand-Layer leeren</summary>
        public bool m_bDelLayerRnd;
        /// <summary>Punkt-Layer leeren</summary>
        public bool m_bDelLayerPkt;
        /// <summary>was auf den Layern gelöscht wird</summary>
        public eDgmDelLayerItems m_eDelLayerItems;
        #endregion Variablen: Löschen vor dem Zeichnen

        #region Variablen: Farbe und Punkte
        /// <summary>Farbindex des DGM</summary>
        public int m_nDgmColorIndex;
        /// <summary>Deckkraft des DGM (255 = deckend)</summary>
        public byte m_sDgmAlphaBlending;
        /// <summary>Punktsymbol (Blockname bzw. Symboldatei *.vdf)</summary>
        public string m_csPktSymbol;
        /// <summary>Maßstab der Punktsymbole</summary>
        public double m_dPktMasstab;
        /// <summary>Fangradius für DGM-Punkte</summary>
        public double m_dPktFangRadius;
        /// <summary>Muster der Blocknamen, die als DGM-Punktsymbole gelten</summary>
        public string m_csDGMMatchPS;
        #endregion Variablen: Farbe und Punkte

        #region Variablen: gesicherte Darstellungsmerker
        private Stack<bool[]> m_clSavedFlags = new Stack<bool[]>();
        private Stack<eDgmDelLayerItems> m_clSavedDelLayerItems = new Stack<eDgmDelLayerItems>();
        #endregion Variablen: gesicherte Darstellungsmerker

        #region Konstruktor
        /// <summary>
        /// Einstellungen mit Standardwerten
        /// </summary>
        public CL_aldenorDGM_App()
        {
            IO_Culture = CultureInfo.CurrentCulture.Name;

            PraefixLayerDGM = "DGM_";
            PraefixLayerBRK = "BRK_";
            PraefixLayerRND = "RND_";
            PraefixLayerPKT = "PKT_";
            PraefixLayerRAS = "RAS_";
            PraefixLayerPS = "PS_";
            PraefixLayerPN = "PN_";
            PraefixLayerPH = "PH_";
            PraefixLayerPL = "PL_";
            PraefixLayerISO = "ISO_";
            PraefixLayerMAS = "MAS_";
            PraefixLayerDLINE = "DLINE_";

            UserIniPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "aldenor-Software", "DGM");
            AppPath = AssemblyFolder();
            DefaultDataPath = Directory.GetCurrentDirectory();
            Enviroment = new CL_aldenorDGM_Enviroment(DefaultDataPath);

            m_bShowNetz = true;
            m_bShowMitBrk = true;
            m_bShowMitRnd = true;
            m_bShowMitPunkten = false;
            m_bShowMitFarbe = false;
            m_bShowDeltaAttribut = false;

            m_bDelLayerNetz = true;
            m_bDelLayerBrk = true;
            m_bDelLayerRnd = true;
            m_bDelLayerPkt = true;
            m_eDelLayerItems = eDgmDelLayerItems.Entities;

            m_nDgmColorIndex = 3;
            m_sDgmAlphaBlending = 255;
            m_csPktSymbol = Defaults.PointSymbol;
            m_dPktMasstab = 1.0;
            m_dPktFangRadius = 0.5;
            m_csDGMMatchPS = "*";

            ColorScales = new CL_aldenorDGM_ColorScaleContainer();
            Contours = new CL_aldenorDGM_Contours();
        }
        #endregion Konstruktor

        #region Eigenschaften
        /// <summary>
        /// Kultur für das Lesen und Schreiben von Dateien (z.B. "en-US")
        /// </summary>
        public string IO_Culture { get; set; }

        /// <summary>Layer-Präfix des Dreiecksnetzes</summary>
        public string PraefixLayerDGM { get; set; }
        /// <summary>Layer-Präfix der Bruchkanten</summary>
        public string PraefixLayerBRK { get; set; }
        /// <summary>Layer-Präfix der Ränder</summary>
        public string PraefixLayerRND { get; set; }
        /// <summary>Layer-Präfix der DGM-Punkte</summary>
        public string PraefixLayerPKT { get; set; }
        /// <summary>Layer-Präfix der Rasterflächen</summary>
        public string PraefixLayerRAS { get; set; }
        /// <summary>Layer-Präfix der Punktsymbole</summary>
        public string PraefixLayerPS { get; set; }
        /// <summary>Layer-Präfix der Punktnummern</summary>
        public string PraefixLayerPN { get; set; }
        /// <summary>Layer-Präfix der Punkthöhen</summary>
        public string PraefixLayerPH { get; set; }
        /// <summary>Layer-Präfix der Polylinien aus Koordinatendateien</summary>
        public string PraefixLayerPL { get; set; }
        /// <summary>Layer-Präfix der Isolinien</summary>
        public string PraefixLayerISO { get; set; }
        /// <summary>Layer-Präfix der Massenberechnung</summary>
        public string PraefixLayerMAS { get; set; }
        /// <summary>Layer-Präfix der Durchdringungslinien</summary>
        public string PraefixLayerDLINE { get; set; }

        /// <summary>Ordner der Benutzereinstellungen</summary>
        public string UserIniPath { get; set; }
        /// <summary>Ordner der Anwendung</summary>
        public string AppPath { get; set; }
        /// <summary>Ordner der Daten (zuletzt verwendet)</summary>
        public string DefaultDataPath { get; set; }

        /// <summary>Arbeitsumgebungen mit der aktiven Umgebung</summary>
        public CL_aldenorDGM_Enviroment Enviroment { get; set; }

        /// <summary>Farbskalen (darf null sein; wird dann beim Zeichnen angelegt)</summary>
        public CL_aldenorDGM_ColorScaleContainer ColorScales { get; set; }

        /// <summary>Isolinien-Definition und Stile</summary>
        public CL_aldenorDGM_Contours Contours { get; private set; }
        #endregion Eigenschaften

        #region Methoden: Ordner
        /// <summary>
        /// merkt sich den Ordner der Datei als DefaultDataPath
        /// </summary>
        /// <param name="csFileName">Dateiname (mit Pfad)</param>
        public void SetDefaultPath(string csFileName)
        {
            if (string.IsNullOrEmpty(csFileName))
                return;

            string csFolder = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(csFileName));
            if (!string.IsNullOrEmpty(csFolder))
                DefaultDataPath = csFolder;
        }

        /// <summary>
        /// Dateiname im Ordner der Benutzereinstellungen, wenn er keinen vollständigen Pfad hat
        /// </summary>
        /// <param name="csFileName">Dateiname</param>
        public string FileNameAtUserIniPath(string csFileName)
        {
            if (string.IsNullOrEmpty(csFileName) || System.IO.Path.IsPathRooted(csFileName))
                return csFileName;
            return System.IO.Path.Combine(UserIniPath, csFileName);
        }
        #endregion Methoden: Ordner

        #region Methoden: Darstellungsmerker sichern
        /// <summary>
        /// sichert die Darstellungs- und Löschmerker (Stapel)
        /// </summary>
        public void SaveCurrentPlotParameter()
        {
            m_clSavedFlags.Push(new bool[]
            {
                m_bShowNetz, m_bShowMitBrk, m_bShowMitRnd, m_bShowMitPunkten, m_bShowMitFarbe, m_bShowDeltaAttribut,
                m_bDelLayerNetz, m_bDelLayerBrk, m_bDelLayerRnd, m_bDelLayerPkt
            });
            m_clSavedDelLayerItems.Push(m_eDelLayerItems);
        }

        /// <summary>
        /// stellt die zuletzt gesicherten Darstellungs- und Löschmerker wieder her
        /// </summary>
        public void RestoreSavedPlotParameter()
        {
            if (m_clSavedFlags.Count == 0)
                return;

            bool[] bFlags = m_clSavedFlags.Pop();
            m_bShowNetz = bFlags[0];
            m_bShowMitBrk = bFlags[1];
            m_bShowMitRnd = bFlags[2];
            m_bShowMitPunkten = bFlags[3];
            m_bShowMitFarbe = bFlags[4];
            m_bShowDeltaAttribut = bFlags[5];
            m_bDelLayerNetz = bFlags[6];
            m_bDelLayerBrk = bFlags[7];
            m_bDelLayerRnd = bFlags[8];
            m_bDelLayerPkt = bFlags[9];
            m_eDelLayerItems = m_clSavedDelLayerItems.Pop();
        }
        #endregion Methoden: Darstellungsmerker sichern
    }
}
