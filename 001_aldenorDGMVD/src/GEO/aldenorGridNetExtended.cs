using System;

namespace aldenor.GEO
{
    /// <summary>
    /// Achsparalleles Raster des dynamischen DGM mit zwei Wertebenen je Knoten: ValueZ = das
    /// ursprüngliche Gelände, Data = das aktuelle (abgetragene) Gelände. Beide sind
    /// [iRX][jHY] indiziert. Count_RX und Count_HY zählen hier die KNOTEN (Index 0..Count-1).
    /// Lage: linke untere Ecke (Set_PointUL, "unten links") bis rechte obere Ecke
    /// (Set_PointOR, "oben rechts") mit den Schrittweiten Step_RX (X) und Step_HY (Y).
    /// </summary>
    public class aldenorGridNetExtended
    {
        #region Konstanten

        private const string m_csIssue10 = "Dynamic terrain model: cutting a tool's path into the model, on the net or on a grid";

        #endregion Konstanten

        #region Variablen

        private Point3D m_clPointUL = new Point3D();
        private Point3D m_clPointOR = new Point3D();
        private double m_dStepRX = 1.0;
        private double m_dStepHY = 1.0;
        private int m_nCountRX = 0;
        private int m_nCountHY = 0;
        private double m_dNullValue = 0.0;
        private double m_dScaleZ = 1.0;
        private double m_dOffsetZ = 0.0;
        private aldenorGridNet_DataItem[][] m_clData = null;
        private aldenorGridNet_DataItem[][] m_clValueZ = null;

        #endregion Variablen

        #region Konstruktoren

        /// <summary>Leeres Raster (keine Knoten, Schrittweite 1).</summary>
        public aldenorGridNetExtended()
        {
        }

        #endregion Konstruktoren

        #region Eigenschaften

        /// <summary>Linke untere Ecke (Knoten 0, 0); Z = Bezugshöhe für ScaleZ.</summary>
        public Point3D Point_BottomLeft
        {
            get { return m_clPointUL; }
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

        /// <summary>Anzahl der Knoten in X (aus ElementeErmitteln).</summary>
        public int Count_RX
        {
            get { return m_nCountRX; }
        }

        /// <summary>Anzahl der Knoten in Y (aus ElementeErmitteln).</summary>
        public int Count_HY
        {
            get { return m_nCountHY; }
        }

        /// <summary>Wert undefinierter Knoten.</summary>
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

        /// <summary>Aktuelles Gelände, [iRX][jHY].</summary>
        public aldenorGridNet_DataItem[][] Data
        {
            get { return m_clData; }
        }

        /// <summary>Ursprüngliches Gelände, [iRX][jHY].</summary>
        public aldenorGridNet_DataItem[][] ValueZ
        {
            get { return m_clValueZ; }
        }

        #endregion Eigenschaften

        #region Aufbau

        /// <summary>Setzt die linke untere Ecke.</summary>
        public void Set_PointUL(double x, double y, double z)
        {
            m_clPointUL.Set(x, y, z);
        }

        /// <summary>Setzt die rechte obere Ecke.</summary>
        public void Set_PointOR(double x, double y, double z)
        {
            m_clPointOR.Set(x, y, z);
        }

        /// <summary>
        /// Ermittelt die Knotenanzahlen aus den Ecken und Schrittweiten: so viele Schritte, dass
        /// die rechte obere Ecke überdeckt ist, plus den Anfangsknoten (mindestens 1 Knoten).
        /// </summary>
        public void ElementeErmitteln()
        {
            m_nCountRX = AnzahlKnoten(m_clPointOR.X - m_clPointUL.X, m_dStepRX);
            m_nCountHY = AnzahlKnoten(m_clPointOR.Y - m_clPointUL.Y, m_dStepHY);
        }

        /// <summary>Legt ValueZ in der aktuellen Größe an: alle Knoten NullValue, undefiniert.</summary>
        public void Init_ValueZ()
        {
            m_clValueZ = NeuesFeld();
        }

        /// <summary>
        /// Legt Data in der aktuellen Größe neu an und setzt es auf das ursprüngliche Gelände
        /// (Kopie von ValueZ); ohne ValueZ sind alle Knoten NullValue, undefiniert.
        /// </summary>
        public void InitData()
        {
            m_clData = NeuesFeld();
            if (m_clValueZ == null)
                return;
            for (int i = 0; i < m_nCountRX && i < m_clValueZ.Length; i++)
            {
                for (int j = 0; j < m_nCountHY && j < m_clValueZ[i].Length; j++)
                    m_clData[i][j] = m_clValueZ[i][j];
            }
        }

        /// <summary>
        /// Ersetzt NaN-Werte in Data und ValueZ durch NullValue und markiert diese Knoten als
        /// undefiniert.
        /// </summary>
        public void Update_NaN()
        {
            Update_NaN(m_clData);
            Update_NaN(m_clValueZ);
        }

        #endregion Aufbau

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
            clPkt.Set(m_clPointUL.X + iRX * m_dStepRX,
                      m_clPointUL.Y + jHY * m_dStepHY,
                      m_clPointUL.Z);
        }

        /// <summary>
        /// Index des Knotens links unterhalb von clPkt (Zelle, in der der Punkt liegt), begrenzt
        /// auf 0..Count-1.
        /// </summary>
        public void GkToRasterIndex(ref int iRX, ref int jHY, Point3D clPkt)
        {
            iRX = RasterIndex(clPkt.X - m_clPointUL.X, m_dStepRX, m_nCountRX);
            jHY = RasterIndex(clPkt.Y - m_clPointUL.Y, m_dStepHY, m_nCountHY);
        }

        #endregion Koordinaten

        #region Höhen (Issue 10)

        /// <summary>Höhe der Data-Fläche an der Lage von clPkt; NaN, wenn dort undefiniert.</summary>
        public double Interpoliere_Data(Point3D clPkt)
        {
            throw new NotImplementedException(m_csIssue10);
        }

        /// <summary>Höhe der Data-Fläche an der Lage von clPkt; dNullValue, wenn dort undefiniert.</summary>
        public double Interpoliere_Data(Point3D clPkt, double dNullValue)
        {
            throw new NotImplementedException(m_csIssue10);
        }

        /// <summary>TRUE, wenn clPkt unter oder auf der Data-Fläche liegt; dZRaster = deren Höhe.</summary>
        public bool PunktUnterhalbVomOderAufRaster_Data(Point3D clPkt, out double dZRaster)
        {
            throw new NotImplementedException(m_csIssue10);
        }

        /// <summary>TRUE, wenn clPkt echt unter der Data-Fläche liegt; dZRaster = deren Höhe.</summary>
        public bool PunktUnterhalbVomRaster_Data(Point3D clPkt, out double dZRaster)
        {
            throw new NotImplementedException(m_csIssue10);
        }

        /// <summary>Schnittpunkt der Strecke clA-clB mit der Data-Fläche.</summary>
        public bool Get_IntersectionPoint_Data(Point3D clA, Point3D clB, out Point3D clSchnitt)
        {
            throw new NotImplementedException(m_csIssue10);
        }

        /// <summary>Erweitert die Schnittspur clSpur um die Höhen der Data-Fläche.</summary>
        public bool SchnittspurErweitern_Data(CL_aldenorProfilePoly clSpur, double dNotInterpoliert)
        {
            throw new NotImplementedException(m_csIssue10);
        }

        /// <summary>Interpoliert die Höhen der Data-Fläche entlang der Schnittspur clSpur.</summary>
        public bool SchnittspurInterpolieren_Data(CL_aldenorProfilePoly clSpur, double dNotInterpoliert)
        {
            throw new NotImplementedException(m_csIssue10);
        }

        #endregion Höhen (Issue 10)

        #region Datei (Issue 10)

        /// <summary>Schreibt das Raster in die .dg4x-Datei csFileName.</summary>
        public bool Serialize(string csFileName)
        {
            throw new NotImplementedException(m_csIssue10);
        }

        /// <summary>Liest ein Raster aus der .dg4x-Datei csFileName.</summary>
        public static aldenorGridNetExtended Deserialize(string csFileName)
        {
            throw new NotImplementedException(m_csIssue10);
        }

        #endregion Datei (Issue 10)

        #region Hilfsmethoden

        /// <summary>Knotenanzahl für eine Länge und Schrittweite.</summary>
        private static int AnzahlKnoten(double dLaenge, double dStep)
        {
            if (dStep <= 0.0 || dLaenge <= 0.0)
                return 1;
            return (int)Math.Ceiling(dLaenge / dStep - 1.0e-9) + 1;
        }

        /// <summary>Knotenindex links unterhalb, begrenzt auf 0..nCount-1.</summary>
        private static int RasterIndex(double dAbstand, double dStep, int nCount)
        {
            int nIndex = dStep > 0.0 ? (int)Math.Floor(dAbstand / dStep) : 0;
            if (nIndex > nCount - 1)
                nIndex = nCount - 1;
            if (nIndex < 0)
                nIndex = 0;
            return nIndex;
        }

        /// <summary>Neues Feld [Count_RX][Count_HY], alle Knoten NullValue, undefiniert.</summary>
        private aldenorGridNet_DataItem[][] NeuesFeld()
        {
            aldenorGridNet_DataItem[][] clFeld = new aldenorGridNet_DataItem[m_nCountRX][];
            for (int i = 0; i < m_nCountRX; i++)
            {
                clFeld[i] = new aldenorGridNet_DataItem[m_nCountHY];
                for (int j = 0; j < m_nCountHY; j++)
                {
                    clFeld[i][j].Value = m_dNullValue;
                    clFeld[i][j].Defined = false;
                }
            }
            return clFeld;
        }

        /// <summary>NaN → NullValue, undefiniert.</summary>
        private void Update_NaN(aldenorGridNet_DataItem[][] clFeld)
        {
            if (clFeld == null)
                return;
            for (int i = 0; i < clFeld.Length; i++)
            {
                for (int j = 0; j < clFeld[i].Length; j++)
                {
                    if (double.IsNaN(clFeld[i][j].Value))
                    {
                        clFeld[i][j].Value = m_dNullValue;
                        clFeld[i][j].Defined = false;
                    }
                }
            }
        }

        #endregion Hilfsmethoden
    }
}
