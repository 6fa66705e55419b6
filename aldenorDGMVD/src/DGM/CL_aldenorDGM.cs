using System;
using System.Collections.Generic;
using System.IO;
using aldenor.GEO;

namespace aldenor.DGM
{
    /// <summary>
    /// DGM: Basisklasse des digitalen Geländemodells (Dreiecksnetz, TIN).
    /// Hält Punkte, Dreiecke, Bruchkanten und Ränder, die Dateinamen des Modells und die
    /// Fehlerdatei. Die Teile: CL_aldenorDGM.cs (Daten, Eigenschaften, Clear, Fehlerdatei),
    /// CL_aldenorDGM.Dateien.cs (Eingabe- und Modelldateien, Dateidialoge),
    /// CL_aldenorDGM.Triangulation.cs (Dreiecksvermaschung), CL_aldenorDGM.Netz.cs (Netz-Abfragen).
    /// </summary>
    public partial class CL_aldenorDGM
    {
        #region Konstanten
        /// <summary>
        /// Kennung der Versionstexte in DGM-Dateiköpfen: "G" + DgmDGXversion + dreistellige Version
        /// (ab Zeichen 11), z. B. "GDGM_DGXVER005".
        /// </summary>
        public static string DgmDGXversion = "DGM_DGXVER";
        #endregion Konstanten

        #region Variablen
        private CL_aldenorDGM_App m_clApplication = null;

        private CL_aldenorDGM_Punkte m_clPunkte = new CL_aldenorDGM_Punkte();
        private List<CL_aldenorDGM_TRIANG> m_vclDreiecke = new List<CL_aldenorDGM_TRIANG>();
        private List<CL_aldenorDGM_POLYGON> m_vclBruchkanten = new List<CL_aldenorDGM_POLYGON>();
        private CL_aldenorDGM_POLYGON m_clRand = null;
        private List<Line3D> m_vclContourLines = new List<Line3D>();
        private CL_aldenorDGM_UCS m_clUCS = new CL_aldenorDGM_UCS();

        private string m_csFileName_Pkt = "";

        private bool m_bIsDynDGM = false;
        private bool m_bMitAttributen = false;
        private bool m_bMitBruchkanten = false;
        private bool m_bMitAussenrand = false;
        private bool m_bMitInnenrand = false;
        private bool m_bMitDatencheck = true;
        private bool m_bImBksTrianguliert = false;
        private bool m_bCoordinatesModified = false;

        private StreamWriter m_clErrorDatei = null;
        #endregion Variablen

        #region Konstruktor
        /// <summary>Leeres Modell zur Applikation clApp</summary>
        public CL_aldenorDGM(CL_aldenorDGM_App clApp)
        {
            m_clApplication = clApp;
        }
        #endregion Konstruktor

        #region Eigenschaften
        /// <summary>Die Applikation (Einstellungen), zu der das Modell gehört</summary>
        public CL_aldenorDGM_App Application
        {
            get { return m_clApplication; }
        }

        /// <summary>Die Punkte des Netzes</summary>
        public CL_aldenorDGM_Punkte Punkte
        {
            get { return m_clPunkte; }
        }

        /// <summary>Anzahl der Punkte</summary>
        public int CountPoints
        {
            get { return m_clPunkte.Count; }
        }

        /// <summary>Die Dreiecke des Netzes (m_lIndPkt1 == -1: entfernt)</summary>
        public List<CL_aldenorDGM_TRIANG> Dreiecke
        {
            get { return m_vclDreiecke; }
        }

        /// <summary>Bruchkanten und Innenränder</summary>
        public List<CL_aldenorDGM_POLYGON> Bruchkanten
        {
            get { return m_vclBruchkanten; }
        }

        /// <summary>Außenrand (null = keiner)</summary>
        public CL_aldenorDGM_POLYGON Rand
        {
            get { return m_clRand; }
            set { m_clRand = value; }
        }

        /// <summary>Höhenlinien-Segmente der letzten Berechnung</summary>
        public List<Line3D> ContourLines
        {
            get { return m_vclContourLines; }
        }

        /// <summary>Benutzerkoordinatensystem des Modells</summary>
        public CL_aldenorDGM_UCS UCS
        {
            get { return m_clUCS; }
        }

        /// <summary>Name des Modells: Dateiname von FileName_Pkt ohne Endung</summary>
        public string BaseName
        {
            get { return string.IsNullOrEmpty(m_csFileName_Pkt) ? "" : Path.GetFileNameWithoutExtension(m_csFileName_Pkt); }
        }

        /// <summary>Dynamisches DGM</summary>
        public bool IsDynDGM
        {
            get { return m_bIsDynDGM; }
            set { m_bIsDynDGM = value; }
        }

        /// <summary>Die Punkte tragen ein Attribut (z. B. Ursprungshöhe)</summary>
        public bool MitAttributen
        {
            get { return m_bMitAttributen; }
            set { m_bMitAttributen = value; }
        }

        /// <summary>Mit Bruchkanten</summary>
        public bool MitBruchkanten
        {
            get { return m_bMitBruchkanten; }
            set { m_bMitBruchkanten = value; }
        }

        /// <summary>Mit Außenrand</summary>
        public bool MitAussenrand
        {
            get { return m_bMitAussenrand; }
            set { m_bMitAussenrand = value; }
        }

        /// <summary>Mit Innenrändern</summary>
        public bool MitInnenrand
        {
            get { return m_bMitInnenrand; }
        }

        /// <summary>Datencheck beim Laden (doppelte Punkte melden)</summary>
        public bool MitDatencheck
        {
            get { return m_bMitDatencheck; }
        }

        /// <summary>Im Benutzerkoordinatensystem trianguliert</summary>
        public bool ImBksTrianguliert
        {
            get { return m_bImBksTrianguliert; }
            set { m_bImBksTrianguliert = value; }
        }

        /// <summary>Koordinaten wurden geändert</summary>
        public bool CoordinatesModified
        {
            get { return m_bCoordinatesModified; }
            set { m_bCoordinatesModified = value; }
        }

        /// <summary>kleinster Rechtswert</summary>
        public double R_min { get { return m_clPunkte.Count > 0 ? m_clPunkte.m_dR_min : 0.0; } }
        /// <summary>größter Rechtswert</summary>
        public double R_max { get { return m_clPunkte.Count > 0 ? m_clPunkte.m_dR_max : 0.0; } }
        /// <summary>kleinster Hochwert</summary>
        public double H_min { get { return m_clPunkte.Count > 0 ? m_clPunkte.m_dH_min : 0.0; } }
        /// <summary>größter Hochwert</summary>
        public double H_max { get { return m_clPunkte.Count > 0 ? m_clPunkte.m_dH_max : 0.0; } }

        /// <summary>größte Höhe (aktuell berechnet)</summary>
        public double Z_max
        {
            get
            {
                double d = -double.MaxValue;
                for (int i = 0; i < m_clPunkte.Count; i++) d = Math.Max(d, m_clPunkte[i].Koordinaten.Z);
                return m_clPunkte.Count > 0 ? d : 0.0;
            }
        }

        /// <summary>größtes Attribut (aktuell berechnet)</summary>
        public double Attribute_max
        {
            get
            {
                double d = -double.MaxValue;
                for (int i = 0; i < m_clPunkte.Count; i++) d = Math.Max(d, m_clPunkte[i].Attribut);
                return m_clPunkte.Count > 0 ? d : 0.0;
            }
        }
        #endregion Eigenschaften

        #region Clear
        /// <summary>
        /// Setzt das Modell zurück (Punkte, Dreiecke, Bruchkanten, Rand, Höhenlinien, UCS, Zustände).
        /// FileName_Pkt und die Merker MitBruchkanten, MitAussenrand und MitInnenrand bleiben erhalten:
        /// die Triangulation liest danach die gerade gespeicherten Eingabedateien.
        /// </summary>
        public virtual void Clear()
        {
            DatenLeeren();
            m_bIsDynDGM = false;
            m_bMitAttributen = false;
            m_bImBksTrianguliert = false;
            m_bCoordinatesModified = false;
        }

        /// <summary>Leert die Daten des Modells: Punkte, Dreiecke, Bruchkanten, Rand, Höhenlinien, UCS</summary>
        private void DatenLeeren()
        {
            m_clPunkte.Clear();
            m_vclDreiecke.Clear();
            m_vclBruchkanten.Clear();
            m_clRand = null;
            m_vclContourLines.Clear();
            m_clUCS.Reset();
        }
        #endregion Clear

        #region BaseCopy
        /// <summary>Tiefe Kopie aller Daten des Modells clQuelle in dieses Modell</summary>
        public void BaseCopy(CL_aldenorDGM clQuelle)
        {
            m_clPunkte.Clear();
            for (int i = 0; i < clQuelle.m_clPunkte.Count; i++)
            {
                CL_aldenorDGM_Punkt clAlt = clQuelle.m_clPunkte[i];
                CL_aldenorDGM_Punkt clNeu = new CL_aldenorDGM_Punkt(new Point3D(clAlt.Koordinaten), clAlt.PunktNr);
                clNeu.Attribut = clAlt.Attribut;
                clNeu.Beruecksichtigen = clAlt.Beruecksichtigen;
                m_clPunkte.Add(clNeu);
            }
            m_vclDreiecke.Clear();
            foreach (CL_aldenorDGM_TRIANG clDr in clQuelle.m_vclDreiecke)
                m_vclDreiecke.Add(new CL_aldenorDGM_TRIANG(clDr.m_lIndPkt1, clDr.m_lIndPkt2, clDr.m_lIndPkt3));
            m_vclBruchkanten.Clear();
            foreach (CL_aldenorDGM_POLYGON clPoly in clQuelle.m_vclBruchkanten)
                m_vclBruchkanten.Add(clPoly.Kopie(null));
            m_clRand = clQuelle.m_clRand == null ? null : clQuelle.m_clRand.Kopie(null);
            m_vclContourLines.Clear();
            foreach (Line3D clLinie in clQuelle.m_vclContourLines)
                m_vclContourLines.Add(clLinie);
            m_clUCS.Set(clQuelle.m_clUCS);

            m_csFileName_Pkt = clQuelle.m_csFileName_Pkt;
            m_bIsDynDGM = clQuelle.m_bIsDynDGM;
            m_bMitAttributen = clQuelle.m_bMitAttributen;
            m_bMitBruchkanten = clQuelle.m_bMitBruchkanten;
            m_bMitAussenrand = clQuelle.m_bMitAussenrand;
            m_bMitInnenrand = clQuelle.m_bMitInnenrand;
            m_bMitDatencheck = clQuelle.m_bMitDatencheck;
            m_bImBksTrianguliert = clQuelle.m_bImBksTrianguliert;
            m_bCoordinatesModified = clQuelle.m_bCoordinatesModified;

            KantenAufbauen();
        }
        #endregion BaseCopy

        #region KoordWcs
        /// <summary>Koordinaten des Punktes nIndex im Weltsystem (über das UCS des Modells)</summary>
        public Point3D KoordWcs(int nIndex)
        {
            return m_clUCS.KoordWcs(m_clPunkte[nIndex].Koordinaten);
        }
        #endregion KoordWcs

        #region Fehlerdatei
        /// <summary>
        /// Öffnet die Fehlerdatei (FileName_Pkt mit Endung .err) für den Befehl csCmdName.
        /// Ohne Dateinamen gehen die Meldungen nur an die Konsole.
        /// </summary>
        public void OpenErrorDatei(string csCmdName)
        {
            if (m_clErrorDatei != null) return;
            string csDatei = FileName_Err;
            if (string.IsNullOrEmpty(csDatei)) return;
            try
            {
                m_clErrorDatei = new StreamWriter(csDatei, false);
                m_clErrorDatei.WriteLine(string.Format("{0} {1}", csCmdName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
            }
            catch (Exception)
            {
                m_clErrorDatei = null;
            }
        }

        /// <summary>Schließt die Fehlerdatei (mehrfacher Aufruf schadet nicht)</summary>
        public void CloseErrorDatei(string csCmdName)
        {
            if (m_clErrorDatei == null) return;
            try
            {
                m_clErrorDatei.Close();
            }
            catch (Exception)
            {
            }
            m_clErrorDatei = null;
        }

        /// <summary>Meldung an die Konsole und in die Fehlerdatei (falls offen)</summary>
        public void PrintMessage(string csText)
        {
            Console.Out.WriteLine(csText);
            if (m_clErrorDatei != null) m_clErrorDatei.WriteLine(csText);
        }

        /// <summary>Meldung des Befehls csCmdName an die Konsole und in die Fehlerdatei</summary>
        public void PrintMessage(string csText, string csCmdName)
        {
            PrintMessage(string.IsNullOrEmpty(csCmdName) ? csText : csCmdName + ": " + csText);
        }
        #endregion Fehlerdatei
    }
}
