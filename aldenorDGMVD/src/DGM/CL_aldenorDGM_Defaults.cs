namespace aldenor.DGM
{
    /// <summary>
    /// DGM: feste Vorgabewerte der Anwendung (CL_aldenorDGM_App.Defaults)
    /// </summary>
    public class CL_aldenorDGM_Defaults
    {
        /// <summary>
        /// Vorgabewerte: Bearbeitungsfarbe Magenta, Punktsymbol "Punkt.vdf",
        /// Isolinientexte lesbar gedreht, Richtungsänderung im Beschriftungsbereich bis 10 gon
        /// </summary>
        public CL_aldenorDGM_Defaults()
        {
            EditColor = System.Drawing.Color.Magenta;
            PointSymbol = "Punkt.vdf";
            DrawIsoTextNorm = false;
            IsoDiffWinkel = 10.0;
        }

        /// <summary>
        /// Farbe, mit der das DGM beim Bearbeiten gezeigt wird
        /// </summary>
        public System.Drawing.Color EditColor { get; set; }

        /// <summary>
        /// Standard-Punktsymbol (Symboldatei), wenn die Symboltabelle keines liefert
        /// </summary>
        public string PointSymbol { get; set; }

        /// <summary>
        /// true: Isolinientexte in Linienrichtung; false: so gedreht, dass sie nicht auf dem Kopf stehen
        /// </summary>
        public bool DrawIsoTextNorm { get; set; }

        /// <summary>
        /// größte Richtungsänderung (gon), über die eine Isolinienbeschriftung hinweg geschrieben wird
        /// </summary>
        public double IsoDiffWinkel { get; set; }
    }
}
