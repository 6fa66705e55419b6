namespace aldenor.DGM
{
    /// <summary>
    /// DGM: Lage des Textes (Punktnummer, Höhe) am Punktsymbol.
    /// Die Werte sind die positiven Codes von CL_aldenorDGM_PointSymbol.PositionPointNo bzw. PositionAttribute.
    /// </summary>
    public enum eDGM_PntSymAttrPosition
    {
        SM = 1,
        LO = 2,
        LU = 3,
        RO = 4
    }
}
