namespace aldenor.DGM
{
    /// <summary>DGM: Art einer Kante im Dreiecksnetz (keine Bruchkante, Bruchkante, Rand)</summary>
    public enum aldenorDGM_BrkCode
    {
        /// <summary>keine Bruchkante</summary>
        not_Break = 0,
        /// <summary>Bruchkante</summary>
        Bruchkante = 1,
        /// <summary>Innenrand</summary>
        Innerrand = 2,
        /// <summary>Außenrand</summary>
        Aussenrand = 3
    }
}
