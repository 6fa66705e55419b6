namespace aldenor.DGM
{
    /// <summary>
    /// DGM: was auf einem Layer gelöscht werden soll.
    /// Gleichbedeutende Schreibweisen sind Aliase desselben Wertes.
    /// </summary>
    public enum eDgmDelLayerItems
    {
        /// <summary>nichts löschen</summary>
        None = 0,
        DGM_DLI_NONE = None,

        /// <summary>nur die DGM-Elemente mit der Kennung löschen</summary>
        Entities = 1,
        DeleteItemsOnLayer = Entities,
        nur_isolinie = Entities,

        /// <summary>alles auf dem Layer löschen</summary>
        Layers = 2,
        DGM_DLI_ALL = Layers
    }
}
