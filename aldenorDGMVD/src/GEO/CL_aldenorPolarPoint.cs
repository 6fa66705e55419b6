namespace aldenor.GEO
{
    /// <summary>
    /// Geographische Koordinaten eines Punktes in Grad.
    /// </summary>
    public class CL_aldenorPolarPoint
    {
        #region Variablen

        /// <summary>Geographische Breite in Grad (nach Norden positiv).</summary>
        public double m_dUpDownAngleInDegrees = 0.0;

        /// <summary>Geographische Länge in Grad (nach Osten positiv).</summary>
        public double m_dLeftRightAngleInDegrees = 0.0;

        #endregion Variablen
    }
}
