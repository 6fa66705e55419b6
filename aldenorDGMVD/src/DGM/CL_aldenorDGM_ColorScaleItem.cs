namespace aldenor.DGM
{
    /// <summary>
    /// DGM: ein Eintrag der Farbskala.
    /// Normaler Eintrag: die Farbe gilt für Werte kleiner als Value ("&lt; Value").
    /// IsGreaterEqualItem: die Farbe gilt für Werte ab Value aufwärts ("&gt;= Value").
    /// </summary>
    public class CL_aldenorDGM_ColorScaleItem
    {
        #region Variablen
        private double m_dValue;
        private CL_aldenorDGM_Color m_clColor;
        private bool m_bIsGreaterEqualItem;
        #endregion Variablen

        #region Konstruktor
        /// <summary>
        /// neuer Eintrag
        /// </summary>
        /// <param name="dValue">Grenzwert</param>
        /// <param name="clSysColor">Farbe</param>
        /// <param name="bIsGreaterEqualItem">true = "&gt;= Wert", false = "&lt; Wert"</param>
        public CL_aldenorDGM_ColorScaleItem(double dValue, System.Drawing.Color clSysColor, bool bIsGreaterEqualItem)
        {
            m_dValue = dValue;
            m_clColor = new CL_aldenorDGM_Color(clSysColor);
            m_bIsGreaterEqualItem = bIsGreaterEqualItem;
        }
        #endregion Konstruktor

        #region Eigenschaften
        /// <summary>
        /// Grenzwert (Höhe bzw. Differenz)
        /// </summary>
        public double Value
        {
            get { return m_dValue; }
        }

        /// <summary>
        /// Farbe des Eintrags
        /// </summary>
        public CL_aldenorDGM_Color Color
        {
            get { return m_clColor; }
        }

        /// <summary>
        /// true: die Farbe gilt ab Value aufwärts ("&gt;="); false: unterhalb von Value ("&lt;")
        /// </summary>
        public bool IsGreaterEqualItem
        {
            get { return m_bIsGreaterEqualItem; }
        }
        #endregion Eigenschaften
    }
}
