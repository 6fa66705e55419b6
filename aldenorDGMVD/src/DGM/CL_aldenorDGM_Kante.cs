namespace aldenor.DGM
{
    /// <summary>
    /// DGM: eine Kante des Netzes, gesehen von einem Punkt (dem Besitzer in Punkte[i].Kanten)
    /// zum anderen Endpunkt IndexPkt2, mit den ein oder zwei angrenzenden Dreiecken.
    /// </summary>
    public class CL_aldenorDGM_Kante
    {
        #region Variablen
        private int m_nIndexPkt2 = -1;
        private CL_aldenorDGM_TRIANG m_clDreieck1 = null;
        private CL_aldenorDGM_TRIANG m_clDreieck2 = null;
        private aldenorDGM_BrkCode m_eBrkCode = aldenorDGM_BrkCode.not_Break;
        #endregion Variablen

        #region Konstruktor
        /// <summary>Kante zum Punkt nIndexPkt2</summary>
        internal CL_aldenorDGM_Kante(int nIndexPkt2)
        {
            m_nIndexPkt2 = nIndexPkt2;
        }
        #endregion Konstruktor

        #region Eigenschaften
        /// <summary>Index des anderen Endpunktes</summary>
        public int IndexPkt2
        {
            get { return m_nIndexPkt2; }
        }

        /// <summary>1. angrenzendes Dreieck (oder null)</summary>
        public CL_aldenorDGM_TRIANG Dreieck1
        {
            get { return m_clDreieck1; }
            set { m_clDreieck1 = value; }
        }

        /// <summary>2. angrenzendes Dreieck (oder null)</summary>
        public CL_aldenorDGM_TRIANG Dreieck2
        {
            get { return m_clDreieck2; }
            set { m_clDreieck2 = value; }
        }

        /// <summary>Anzahl der angrenzenden Dreiecke (0, 1 oder 2)</summary>
        public int CountTriang
        {
            get { return (m_clDreieck1 != null ? 1 : 0) + (m_clDreieck2 != null ? 1 : 0); }
        }

        /// <summary>Art der Kante (Bruchkante, Rand, keine)</summary>
        internal aldenorDGM_BrkCode BrkCode
        {
            get { return m_eBrkCode; }
            set { m_eBrkCode = value; }
        }
        #endregion Eigenschaften

        #region Methoden
        /// <summary>Trägt ein angrenzendes Dreieck ein (höchstens zwei)</summary>
        internal void AddDreieck(CL_aldenorDGM_TRIANG clDreieck)
        {
            if (m_clDreieck1 == null) m_clDreieck1 = clDreieck;
            else if (m_clDreieck2 == null && m_clDreieck1 != clDreieck) m_clDreieck2 = clDreieck;
        }
        #endregion Methoden
    }
}
