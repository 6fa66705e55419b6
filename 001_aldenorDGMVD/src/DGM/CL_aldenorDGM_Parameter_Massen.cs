/*
 * Die Einstellungen der Massenberechnung zwischen zwei DGMs in öffentlichen Feldern: mit oder ohne
 * Raster, was gezeichnet bzw. geschrieben wird, Schrifthöhe und das Raster. DefineDefaultGrid legt
 * das Raster über den gemeinsamen Bereich beider DGMs (kommt mit der Massenberechnung).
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
            throw new NotImplementedException("Volumes (cut and fill) and intersection lines between two terrain models");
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
