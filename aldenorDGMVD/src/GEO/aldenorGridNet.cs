namespace aldenor.GEO
{
    /// <summary>
    /// Ebenes, achsparalleles Raster: Ursprung Point_BottomLeft (linke untere Ecke), Schrittweiten
    /// Step_RX (Rechtswert, X) und Step_HY (Hochwert, Y). Count_RX und Count_HY zählen die ZELLEN;
    /// die Knoten laufen von 0 bis Count_RX bzw. Count_HY einschließlich.
    /// Point_BottomLeft.Z ist die Bezugshöhe für die Überhöhung ScaleZ; OffsetZ verschiebt die
    /// gezeichneten Höhen; NullValue ist die Höhe undefinierter Knoten.
    /// </summary>
    public class aldenorGridNet
    {
        #region Variablen

        private Point3D m_clPointBottomLeft = new Point3D();
        private double m_dStepRX = 1.0;
        private double m_dStepHY = 1.0;
        private int m_nCountRX = 0;
        private int m_nCountHY = 0;
        private double m_dNullValue = 0.0;
        private double m_dScaleZ = 1.0;
        private double m_dOffsetZ = 0.0;

        #endregion Variablen

        #region Konstruktoren

        /// <summary>Leeres Raster (keine Zellen, Schrittweite 1, ScaleZ 1).</summary>
        public aldenorGridNet()
        {
        }

        #endregion Konstruktoren

        #region Eigenschaften

        /// <summary>Linke untere Ecke (Knoten 0, 0); Z = Bezugshöhe.</summary>
        public Point3D Point_BottomLeft
        {
            get { return m_clPointBottomLeft; }
            set { m_clPointBottomLeft = value; }
        }

        /// <summary>Schrittweite in X (Rechtswert).</summary>
        public double Step_RX
        {
            get { return m_dStepRX; }
            set { m_dStepRX = value; }
        }

        /// <summary>Schrittweite in Y (Hochwert).</summary>
        public double Step_HY
        {
            get { return m_dStepHY; }
            set { m_dStepHY = value; }
        }

        /// <summary>Anzahl der Zellen in X; Knoten 0..Count_RX.</summary>
        public int Count_RX
        {
            get { return m_nCountRX; }
            set { m_nCountRX = value; }
        }

        /// <summary>Anzahl der Zellen in Y; Knoten 0..Count_HY.</summary>
        public int Count_HY
        {
            get { return m_nCountHY; }
            set { m_nCountHY = value; }
        }

        /// <summary>Höhe für undefinierte Knoten.</summary>
        public double NullValue
        {
            get { return m_dNullValue; }
            set { m_dNullValue = value; }
        }

        /// <summary>Überhöhungsfaktor, bezogen auf Point_BottomLeft.Z.</summary>
        public double ScaleZ
        {
            get { return m_dScaleZ; }
            set { m_dScaleZ = value; }
        }

        /// <summary>Höhenverschiebung der gezeichneten Werte.</summary>
        public double OffsetZ
        {
            get { return m_dOffsetZ; }
            set { m_dOffsetZ = value; }
        }

        #endregion Eigenschaften

        #region Koordinaten

        /// <summary>Neuer Punkt mit den Koordinaten des Knotens (iRX, jHY); Z = Point_BottomLeft.Z.</summary>
        public Point3D PunktKoordinaten(int iRX, int jHY)
        {
            Point3D clPkt = new Point3D();
            PunktKoordinaten(clPkt, iRX, jHY);
            return clPkt;
        }

        /// <summary>Schreibt die Koordinaten des Knotens (iRX, jHY) in clPkt; Z = Point_BottomLeft.Z.</summary>
        public void PunktKoordinaten(Point3D clPkt, int iRX, int jHY)
        {
            clPkt.Set(m_clPointBottomLeft.X + iRX * m_dStepRX,
                      m_clPointBottomLeft.Y + jHY * m_dStepHY,
                      m_clPointBottomLeft.Z);
        }

        /// <summary>Schreibt den Mittelpunkt der Zelle (iRX, jHY) in clPkt; Z = Point_BottomLeft.Z.</summary>
        public void MidPoint(Point3D clPkt, int iRX, int jHY)
        {
            clPkt.Set(m_clPointBottomLeft.X + (iRX + 0.5) * m_dStepRX,
                      m_clPointBottomLeft.Y + (jHY + 0.5) * m_dStepHY,
                      m_clPointBottomLeft.Z);
        }

        #endregion Koordinaten
    }
}
