/*
 * Import eines DGM aus einer REB-Datei; die Auswahl nennt den Datensatz, wenn die Datei mehrere
 * enthält. Dialog und Import stehen in FRM_aldenorDGM_Import_Flaeche.
 */
namespace aldenor.DGM_VD
{
    public class FRM_aldenorDGM_Import_REB : FRM_aldenorDGM_Import_Flaeche
    {
        #region Konstruktor

        public FRM_aldenorDGM_Import_REB(CL_dorvoVioRAW clDgm, string csEnvPath, bool bSaveToFile)
            : base(clDgm, csEnvPath, bSaveToFile, "REB-Dateien (*.reb)|*.reb|Alle Dateien (*.*)|*.*", "Datensatz:", "Import REB",
                CL_aldenorDGM_Import.REB_Datensaetze, CL_aldenorDGM_Import.LeseREB)
        {
        }

        #endregion Konstruktor

        #region Properties

        /// <summary>
        /// Vorgabe der Importdatei
        /// </summary>
        public string REB_FileName
        {
            set { Dateiname = value; }
        }

        #endregion Properties
    }
}
