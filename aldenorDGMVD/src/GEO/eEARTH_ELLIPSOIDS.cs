namespace aldenor.GEO
{
    /// <summary>
    /// Erdellipsoide mit zugehöriger Abbildung für CL_aldenorEarth.
    /// </summary>
    public enum eEARTH_ELLIPSOIDS
    {
        /// <summary>Bessel 1841, Gauß-Krüger-Abbildung (3°-Streifen).</summary>
        EE_BESSEL_1841__GAUSS_KRUEGER = 0
    }
}
