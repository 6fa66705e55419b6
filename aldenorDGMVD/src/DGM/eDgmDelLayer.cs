namespace aldenor.DGM
{
    /// <summary>DGM: welche Isolinien-Layer gelöscht werden sollen</summary>
    public enum eDgmDelLayer
    {
        /// <summary>alle vorhandenen Layer</summary>
        alle_auswaehlen = 1,
        /// <summary>die Layer der Höhen von ... bis</summary>
        auswahl_mit_von_bis = 2,
        /// <summary>keinen Layer</summary>
        keinen = 3
    }
}
