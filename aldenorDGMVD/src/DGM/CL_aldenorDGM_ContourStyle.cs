namespace aldenor.DGM
{
    /// <summary>
    /// DGM: Darstellungsstil einer Isolinien-Gruppe (Kotensprung, Layer, Farbe, Text, Glättung)
    /// </summary>
    public class CL_aldenorDGM_ContourStyle
    {
        #region Konstruktor
        /// <summary>
        /// Stil mit Standardwerten: Kotensprung 1, ohne Text, ohne Spline, Farbe 7
        /// </summary>
        public CL_aldenorDGM_ContourStyle()
        {
            Step = 1.0;
            Step2 = 0.0;
            Add_Z = true;
            DoSpline = false;
            StepSpline = 0.0;
            SplineGewicht = 0.5;
            WithText = false;
            CountDezimal = 0;
            TextHeight = 0.5;
            DistanceText = 50.0;
            LineWidth = 0.0;
            LayerExtension = string.Empty;
            FullLayer = string.Empty;
            DelLayer = false;
            Color = new CL_aldenorDGM_Color((short)7);
        }
        #endregion Konstruktor

        #region Höhen
        /// <summary>
        /// bei Definition "aus_array": der Kotensprung, für den der Stil gilt (z.B. alle 5 m);
        /// bei Definition aus Tabelle: die Höhe des Eintrags
        /// </summary>
        public double Step { get; set; }

        /// <summary>
        /// Tabelle mit Zwischenwerten: Schrittweite der Zwischenhöhen bis zum nächsten Eintrag
        /// </summary>
        public double Step2 { get; set; }

        /// <summary>
        /// true: Linien auf ihrer Höhe zeichnen, false: auf Höhe 0
        /// </summary>
        public bool Add_Z { get; set; }
        #endregion Höhen

        #region Glättung
        /// <summary>
        /// Linien glätten
        /// </summary>
        public bool DoSpline { get; set; }

        /// <summary>
        /// &lt; 0: Spline der Zeichnung, &gt; 0: Punktabstand der berechneten Spline, 0: Bezier
        /// </summary>
        public double StepSpline { get; set; }

        /// <summary>
        /// Gewicht der berechneten Spline
        /// </summary>
        public double SplineGewicht { get; set; }
        #endregion Glättung

        #region Beschriftung
        /// <summary>
        /// Linien mit Höhenangabe beschriften
        /// </summary>
        public bool WithText { get; set; }

        /// <summary>
        /// Nachkommastellen der Höhenangabe
        /// </summary>
        public int CountDezimal { get; set; }

        /// <summary>
        /// Schrifthöhe
        /// </summary>
        public double TextHeight { get; set; }

        /// <summary>
        /// Abstand der Beschriftungen entlang der Linie
        /// </summary>
        public double DistanceText { get; set; }
        #endregion Beschriftung

        #region Darstellung
        /// <summary>
        /// Linienstärke
        /// </summary>
        public double LineWidth { get; set; }

        /// <summary>
        /// Layer-Zusatz des Stils (an das Layer-Präfix angehängt)
        /// </summary>
        public string LayerExtension { get; set; }

        /// <summary>
        /// vollständiger Layername (von Prepare_ContourLayerName gebildet)
        /// </summary>
        public string FullLayer { get; set; }

        /// <summary>
        /// Merker: Layer soll gelöscht werden
        /// </summary>
        public bool DelLayer { get; set; }

        /// <summary>
        /// Farbe (Argb = -1: nur über den Index festgelegt)
        /// </summary>
        public CL_aldenorDGM_Color Color { get; set; }
        #endregion Darstellung
    }
}
