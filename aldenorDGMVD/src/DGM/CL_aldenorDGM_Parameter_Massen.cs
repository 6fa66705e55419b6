/*
 * Die Einstellungen der Massenberechnung zwischen zwei DGMs in öffentlichen Feldern: mit oder ohne
 * Raster, was gezeichnet bzw. geschrieben wird, Schrifthöhe und das Raster. DefineDefaultGrid legt
 * das Raster über den gemeinsamen Bereich beider DGMs.
 */
using System;

using aldenor.GEO;

namespace aldenor.DGM
{
    /// <summary>
    /// DGM: Parameter der Massenberechnung
    /// </summary>
    public class CL_aldenorDGM_Parameter_Massen
    {
        #region Variablen
        /// <summary>Auftrag und Abtrag auch je Rasterzelle berechnen</summary>
        public bool m_bMitRaster;
        /// <summary>Raster mit den Werten je Zelle zeichnen</summary>
        public bool m_bDrawRaster;
        /// <summary>Auftrags- und Abtragsflächen zeichnen</summary>
        public bool m_bDrawAufAbtrag;
        /// <summary>die Differenzdatei (*.dg3) behalten</summary>
        public bool m_bCreateDG3;
        /// <summary>REB-Datei (22) schreiben</summary>
        public bool m_bCreateREB22;
        /// <summary>Schrifthöhe der Rasterwerte</summary>
        public double m_dTextHoehe;
        /// <summary>das Raster der Massenberechnung</summary>
        public aldenorGridNet m_clGridNet;
        #endregion Variablen

        #region Konstruktor
        /// <summary>
        /// Standardwerte: mit Raster, Raster und Flächen zeichnen, keine Dateien behalten
        /// </summary>
        public CL_aldenorDGM_Parameter_Massen()
        {
            m_bMitRaster = true;
            m_bDrawRaster = true;
            m_bDrawAufAbtrag = true;
            m_bCreateDG3 = false;
            m_bCreateREB22 = false;
            m_dTextHoehe = 0.5;
            m_clGridNet = new aldenorGridNet();
        }
        #endregion Konstruktor

        #region Methoden
        /// <summary>
        /// legt das Standardraster über den gemeinsamen Bereich beider DGMs
        /// </summary>
        /// <param name="clDgm1">erstes DGM</param>
        /// <param name="clDgm2">zweites DGM</param>
        public void DefineDefaultGrid(CL_aldenorDGM clDgm1, CL_aldenorDGM clDgm2)
        {
            // gemeinsames Rechteck der beiden Netze, etwa fünf Zellen einer runden Weite (1, 2, 5 · 10^n) je Seite
            double dXmin1, dYmin1, dXmax1, dYmax1, dXmin2, dYmin2, dXmax2, dYmax2;
            m_clGridNet = new aldenorGridNet();
            if (!clDgm1.NetzAusdehnung(out dXmin1, out dYmin1, out dXmax1, out dYmax1) ||
                !clDgm2.NetzAusdehnung(out dXmin2, out dYmin2, out dXmax2, out dYmax2))
                return;
            double dXmin = Math.Max(dXmin1, dXmin2), dXmax = Math.Min(dXmax1, dXmax2);
            double dYmin = Math.Max(dYmin1, dYmin2), dYmax = Math.Min(dYmax1, dYmax2);
            if (dXmax <= dXmin || dYmax <= dYmin) return;

            double dWeite = Math.Max(dXmax - dXmin, dYmax - dYmin) / 5.0;
            double dZehner = Math.Pow(10.0, Math.Floor(Math.Log10(dWeite)));
            double dStep = dWeite <= dZehner * (1.0 + 1e-9) ? dZehner : dWeite <= 2.0 * dZehner * (1.0 + 1e-9) ? 2.0 * dZehner
                : dWeite <= 5.0 * dZehner * (1.0 + 1e-9) ? 5.0 * dZehner : 10.0 * dZehner;
            m_clGridNet.Point_BottomLeft = new Point3D(Math.Floor(dXmin / dStep) * dStep, Math.Floor(dYmin / dStep) * dStep, 0.0);
            m_clGridNet.Step_RX = m_clGridNet.Step_HY = dStep;
            m_clGridNet.Count_RX = Math.Max(1, (int)Math.Ceiling((dXmax - m_clGridNet.Point_BottomLeft.X) / dStep - 1e-9));
            m_clGridNet.Count_HY = Math.Max(1, (int)Math.Ceiling((dYmax - m_clGridNet.Point_BottomLeft.Y) / dStep - 1e-9));
        }

        /// <summary>
        /// Kopie aller Felder (der Dialog bearbeitet eine Kopie); das Raster wird wie beim
        /// Profil-Parameter das Diagramm per Zuweisung übernommen.
        /// </summary>
        public CL_aldenorDGM_Parameter_Massen Clone()
        {
            CL_aldenorDGM_Parameter_Massen clClone = new CL_aldenorDGM_Parameter_Massen();
            clClone.m_bMitRaster = this.m_bMitRaster;
            clClone.m_bDrawRaster = this.m_bDrawRaster;
            clClone.m_bDrawAufAbtrag = this.m_bDrawAufAbtrag;
            clClone.m_bCreateDG3 = this.m_bCreateDG3;
            clClone.m_bCreateREB22 = this.m_bCreateREB22;
            clClone.m_dTextHoehe = this.m_dTextHoehe;
            clClone.m_clGridNet = this.m_clGridNet;
            return clClone;
        }
        #endregion Methoden
    }
}
