using aldenor.GEO;

namespace aldenor.DGM
{
    /// <summary>
    /// DGM: Punkt mit Punktnummer (aus Koordinatendatei oder Punktsymbol)
    /// </summary>
    public class aldenorPointAttr
    {
        #region Variablen
        /// <summary>Koordinaten des Punktes</summary>
        public Point3D m_clPoint;
        /// <summary>Punktnummer; null = keine Nummer</summary>
        public string m_csPunktnr;
        #endregion Variablen

        #region Konstruktor
        /// <summary>
        /// Punkt (0, 0, 0) ohne Punktnummer
        /// </summary>
        public aldenorPointAttr()
        {
            m_clPoint = new Point3D();
            m_csPunktnr = null;
        }
        #endregion Konstruktor
    }
}
