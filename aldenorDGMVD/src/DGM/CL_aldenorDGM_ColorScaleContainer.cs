/*
 * Die Farbskalen der DGM-Einstellungen. Der Konstruktor legt eine Standardskala an
 * (< 0 blau, < 100 cyan, < 200 grün, < 300 gelb, < 400 orange, >= 400 rot); diese wird verwendet.
 */
using System.Collections.Generic;

namespace aldenor.DGM
{
    /// <summary>
    /// DGM: Farbskalen und die zu verwendende Skala
    /// </summary>
    public class CL_aldenorDGM_ColorScaleContainer
    {
        #region Variablen
        private List<CL_aldenorDGM_ColorScale> m_clColorScales = new List<CL_aldenorDGM_ColorScale>();
        private int m_nIndexToUse;
        #endregion Variablen

        #region Konstruktor
        /// <summary>
        /// legt die Standardskala an und wählt sie aus
        /// </summary>
        public CL_aldenorDGM_ColorScaleContainer()
        {
            CL_aldenorDGM_ColorScale clStandard = new CL_aldenorDGM_ColorScale();
            clStandard.Add(new CL_aldenorDGM_ColorScaleItem(0.0, System.Drawing.Color.Blue, false));
            clStandard.Add(new CL_aldenorDGM_ColorScaleItem(100.0, System.Drawing.Color.Cyan, false));
            clStandard.Add(new CL_aldenorDGM_ColorScaleItem(200.0, System.Drawing.Color.Lime, false));
            clStandard.Add(new CL_aldenorDGM_ColorScaleItem(300.0, System.Drawing.Color.Yellow, false));
            clStandard.Add(new CL_aldenorDGM_ColorScaleItem(400.0, System.Drawing.Color.Orange, false));
            clStandard.Add(new CL_aldenorDGM_ColorScaleItem(400.0, System.Drawing.Color.Red, true));

            m_clColorScales.Add(clStandard);
            m_nIndexToUse = 0;
        }
        #endregion Konstruktor

        #region Eigenschaften und Methoden
        /// <summary>
        /// die zu verwendende Farbskala
        /// </summary>
        public CL_aldenorDGM_ColorScale ColorScaleToUse
        {
            get { return m_clColorScales[m_nIndexToUse]; }
        }

        /// <summary>
        /// Farbe für einen Wert aus der zu verwendenden Skala
        /// </summary>
        /// <param name="dValue">Wert (Höhe bzw. Differenz)</param>
        public System.Drawing.Color GetColor(double dValue)
        {
            return ColorScaleToUse.GetColor(dValue);
        }

        /// <summary>
        /// Paletten-Index für einen Wert aus der zu verwendenden Skala
        /// </summary>
        /// <param name="dValue">Wert (Höhe bzw. Differenz)</param>
        public int GetColorIndex(double dValue)
        {
            return ColorScaleToUse.GetColorIndex(dValue);
        }
        #endregion Eigenschaften und Methoden
    }
}
