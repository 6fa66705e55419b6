namespace aldenor.DGM
{
    /// <summary>DGM: Art eines DGM-Polygons (Bruchkante, Innenrand, Außenrand)</summary>
    public enum E_aldenorDGM_Poly
    {
        /// <summary>Bruchkante</summary>
        BruchkanteIn = 1,
        eDgmPoly_Break = BruchkanteIn,
        /// <summary>Innenrand (Aussparung)</summary>
        Innerrand = 2,
        /// <summary>Außenrand</summary>
        eDgmPoly_Border = 3
    }
}
