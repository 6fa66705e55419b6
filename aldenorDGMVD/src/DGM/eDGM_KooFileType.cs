namespace aldenor.DGM
{
    /// <summary>DGM: Art der Koordinatendatei</summary>
    public enum eDGM_KooFileType
    {
        /// <summary>Textdatei</summary>
        ASCII = 0,
        /// <summary>Excel-Datei</summary>
        EXCEL = 1
    }
}
