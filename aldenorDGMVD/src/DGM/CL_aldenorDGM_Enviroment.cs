namespace aldenor.DGM
{
    /// <summary>
    /// DGM: die Arbeitsumgebungen der Anwendung und die aktive Umgebung
    /// </summary>
    public class CL_aldenorDGM_Enviroment
    {
        /// <summary>
        /// aktive Umgebung mit dem Ordner
        /// </summary>
        /// <param name="csPath">Ordner der aktiven Umgebung</param>
        public CL_aldenorDGM_Enviroment(string csPath)
        {
            ActEnviroment = new CL_aldenorDGM_EnviromentItem(csPath);
        }

        /// <summary>
        /// die aktive Umgebung
        /// </summary>
        public CL_aldenorDGM_EnviromentItem ActEnviroment { get; set; }
    }
}
