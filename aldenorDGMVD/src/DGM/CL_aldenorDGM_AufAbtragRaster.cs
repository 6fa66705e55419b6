namespace aldenor.DGM
{
    /// <summary>
    /// DGM: Auftrag und Abtrag je Rasterzelle der Massenberechnung
    /// </summary>
    public class CL_aldenorDGM_AufAbtragRaster
    {
        #region Variablen
        private double[,] m_dAuftrag;
        private double[,] m_dAbtrag;
        #endregion Variablen

        #region Konstruktor
        /// <summary>
        /// Raster mit allen Zellen 0
        /// </summary>
        /// <param name="nCountRX">Anzahl der Zellen in Rechtsrichtung</param>
        /// <param name="nCountHY">Anzahl der Zellen in Hochrichtung</param>
        public CL_aldenorDGM_AufAbtragRaster(int nCountRX, int nCountHY)
        {
            m_dAuftrag = new double[nCountRX, nCountHY];
            m_dAbtrag = new double[nCountRX, nCountHY];
        }
        #endregion Konstruktor

        #region Methoden
        /// <summary>
        /// Auftrag der Zelle (i, j)
        /// </summary>
        public double Auftrag(int iRX, int jHY)
        {
            return m_dAuftrag[iRX, jHY];
        }

        /// <summary>
        /// Abtrag der Zelle (i, j)
        /// </summary>
        public double Abtrag(int iRX, int jHY)
        {
            return m_dAbtrag[iRX, jHY];
        }

        /// <summary>
        /// addiert Auftrag und Abtrag eines Teilstücks zur Zelle (i, j)
        /// </summary>
        public void Hinzufuegen(int iRX, int jHY, double dAuftrag, double dAbtrag)
        {
            m_dAuftrag[iRX, jHY] += dAuftrag;
            m_dAbtrag[iRX, jHY] += dAbtrag;
        }
        #endregion Methoden
    }
}
