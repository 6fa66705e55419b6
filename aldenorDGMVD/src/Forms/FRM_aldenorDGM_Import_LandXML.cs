/*
 * Import eines DGM aus einer LandXML-Datei; die Auswahl nennt die Fläche (Surface), wenn die
 * Datei mehrere enthält. Dialog und Import stehen in FRM_aldenorDGM_Import_Flaeche.
 */
namespace aldenor.DGM_VD
{
    public class FRM_aldenorDGM_Import_LandXML : FRM_aldenorDGM_Import_Flaeche
    {
        #region Konstruktor

        public FRM_aldenorDGM_Import_LandXML(CL_dorvoVioRAW clDgm, string csEnvPath, bool bSaveToFile)
            : base(clDgm, csEnvPath, bSaveToFile, "LandXML (*.xml)|*.xml|Alle Dateien (*.*)|*.*", "Fläche:", "Import LandXML",
                CL_aldenorDGM_Import.LandXML_Flaechen, CL_aldenorDGM_Import.LeseLandXML)
        {
        }

        #endregion Konstruktor

        #region Properties

        /// <summary>
        /// Vorgabe der Importdatei
        /// </summary>
        public string LandXML_FileName
        {
            set { Dateiname = value; }
        }

        #endregion Properties
    }
}
