namespace aldenor.DGM
{
    /// <summary>
    /// DGM: Parameter der Böschungsplanung bzw. des Versetzens einer 3D-Polylinie
    /// </summary>
    public class CL_aldenorDGM_BoeschParameter
    {
        #region Variablen
        /// <summary>Layer der erzeugten Linien (leer = aktueller Layer)</summary>
        public string m_csLayer;
        /// <summary>Farbindex der erzeugten Linien (256 = VonLayer)</summary>
        public int m_nFarbe;
        /// <summary>Hilfslinien je Station zeichnen</summary>
        public bool m_bPlotHilfslinien;
        /// <summary>Ausgangspolygon nochmals zeichnen</summary>
        public bool m_bPlotPolygon;
        /// <summary>links vom Polygon (in Richtung des Polygons)</summary>
        public bool m_bDoLinksVomPolygon;
        /// <summary>Stationsabstand</summary>
        public double m_dStep;
        /// <summary>horizontaler Abstand (Breite)</summary>
        public double m_dBreite;
        /// <summary>Böschungsneigung 1:n (n = horizontale Länge je 1 m Höhe)</summary>
        public double m_dNeigung;
        /// <summary>Höhe des Horizonts (Böschung bis Horizont)</summary>
        public double m_dHorizont;
        #endregion Variablen

        #region Konstruktor
        /// <summary>
        /// Standardwerte: links, Station alle 1 m, Breite 1 m, Neigung 1:1,5, Horizont 0, mit Hilfslinien
        /// </summary>
        public CL_aldenorDGM_BoeschParameter()
        {
            m_csLayer = string.Empty;
            m_nFarbe = 256;
            m_bPlotHilfslinien = true;
            m_bPlotPolygon = false;
            m_bDoLinksVomPolygon = true;
            m_dStep = 1.0;
            m_dBreite = 1.0;
            m_dNeigung = 1.5;
            m_dHorizont = 0.0;
        }
        #endregion Konstruktor
    }
}
