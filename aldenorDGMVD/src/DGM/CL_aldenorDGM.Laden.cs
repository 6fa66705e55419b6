using System.IO;
using aldenor.GEO;

namespace aldenor.DGM
{
    public partial class CL_aldenorDGM
    {
        #region Laden aus Zeichnungselementen
        /// <summary>Fangtoleranz (Lage), mit der Polylinien-Stützpunkte auf Netzpunkte gelegt werden</summary>
        private const double m_dFangToleranzPoly = 0.001;

        /// <summary>
        /// Übernimmt eine Polylinie als Außenrand: die Stützpunkte werden auf die Punkte gelegt
        /// (fehlende neu angelegt), der Rand ist geschlossen.
        /// </summary>
        public void ConvertToRnd(PolyLine3D clPolyLine, ref CL_aldenorDGM_POLYGON clRand)
        {
            clRand = new CL_aldenorDGM_POLYGON(clPolyLine, E_aldenorDGM_Poly.eDgmPoly_Border, m_clPunkte, m_dFangToleranzPoly);
            m_clRand = clRand;
            m_bMitAussenrand = true;
            KantenMarkieren();
        }

        /// <summary>
        /// Übernimmt eine Polylinie als Bruchkante bzw. Innenrand (bInnenrand) in Bruchkanten;
        /// eine geschlossene Polylinie wiederholt am Ende den ersten Index.
        /// </summary>
        public void ConvertToBrk(PolyLine3D clPolyLine, ref CL_aldenorDGM_POLYGON clBrk, bool bInnenrand)
        {
            clBrk = new CL_aldenorDGM_POLYGON(clPolyLine, bInnenrand ? E_aldenorDGM_Poly.Innerrand : E_aldenorDGM_Poly.BruchkanteIn,
                m_clPunkte, m_dFangToleranzPoly);
            m_vclBruchkanten.Add(clBrk);
            if (bInnenrand) m_bMitInnenrand = true;
            else m_bMitBruchkanten = true;
            KantenMarkieren();
        }
        #endregion Laden aus Zeichnungselementen

        #region Differenzmodell abfragen
        /// <summary>
        /// Fragt ein Differenzmodell (.dg3) ab und lädt es (LoadKomplett_DG3(bMitFehlerdatei));
        /// mit bOpenErrDatei läuft das Laden in der Fehlerdatei des Befehls csCmdName.
        /// </summary>
        public bool QueryAndLoad_DG3(string csTitel, string csPfad, string csCmdName, bool bOpenErrDatei, bool bMitFehlerdatei)
        {
            string csDatei = DateiDialog(true, csTitel, csPfad, "Differenzmodelle (*.dg3)|*.dg3|Alle Dateien (*.*)|*.*", "dg3");
            if (csDatei == null) return false;
            FileName_Pkt = Path.ChangeExtension(csDatei, ".koo");
            if (bOpenErrDatei) OpenErrorDatei(csCmdName);
            bool bResult = LoadKomplett_DG3(bMitFehlerdatei);
            if (bOpenErrDatei) CloseErrorDatei(csCmdName);
            return bResult;
        }
        #endregion Differenzmodell abfragen
    }
}
