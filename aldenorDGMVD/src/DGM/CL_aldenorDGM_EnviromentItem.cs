namespace aldenor.DGM
{
    /// <summary>
    /// DGM: eine Arbeitsumgebung (Projektordner)
    /// </summary>
    public class CL_aldenorDGM_EnviromentItem
    {
        /// <summary>
        /// Umgebung mit dem Ordner
        /// </summary>
        /// <param name="csPath">Ordner der Umgebung</param>
        public CL_aldenorDGM_EnviromentItem(string csPath)
        {
            Path = csPath;
        }

        /// <summary>
        /// Ordner der Umgebung
        /// </summary>
        public string Path { get; set; }
    }
}
