/*
 * Rasterdatei .dg4x (Serialize schreibt, Deserialize liest), Text, Zahlen invariant
 * (Punkt als Dezimaltrenner), Werte durch Leerzeichen getrennt:
 *   DG4X 1
 *   GRID X_ul Y_ul Z_ul X_or Y_or Z_or Step_RX Step_HY Count_RX Count_HY NullValue ScaleZ OffsetZ
 *   DATA n     dann n (= Count_RX) Zeilen zu je Count_HY Paaren "Wert Definiert(0/1)", Zeile i = Knoten [i][0..]
 *   VALUEZ n   ebenso für ValueZ (n = 0: keine ursprünglichen Höhen)
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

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

        #region Höhen

        /// <summary>
        /// Höhe der Data-Fläche an der Lage von clPkt, bilinear in der Zelle; NaN außerhalb des
        /// Rasters oder wenn ein beteiligter Knoten undefiniert ist.
        /// </summary>
        public double Interpoliere_Data(Point3D clPkt)
        {
            if (m_clData == null)
                return double.NaN;
            double dU = (clPkt.X - m_clPointUL.X) / m_dStepRX;
            double dV = (clPkt.Y - m_clPointUL.Y) / m_dStepHY;
            if (dU < -1.0e-9 || dV < -1.0e-9 || dU > m_nCountRX - 1 + 1.0e-9 || dV > m_nCountHY - 1 + 1.0e-9)
                return double.NaN;
            int i = Math.Max(0, Math.Min((int)Math.Floor(dU), m_nCountRX - 2));
            int j = Math.Max(0, Math.Min((int)Math.Floor(dV), m_nCountHY - 2));
            double u = Math.Max(0.0, Math.Min(1.0, dU - i));
            double v = Math.Max(0.0, Math.Min(1.0, dV - j));
            double[] vdGewicht = { (1.0 - u) * (1.0 - v), u * (1.0 - v), (1.0 - u) * v, u * v };
            double dZ = 0.0;
            for (int k = 0; k < 4; k++)
            {
                if (vdGewicht[k] <= 0.0)
                    continue;
                aldenorGridNet_DataItem clKnoten = m_clData[i + k % 2][j + k / 2];
                if (!clKnoten.Defined)
                    return double.NaN;
                dZ += vdGewicht[k] * clKnoten.Value;
            }
            return dZ;
        }

        /// <summary>Höhe der Data-Fläche an der Lage von clPkt; dNullValue, wenn dort undefiniert.</summary>
        public double Interpoliere_Data(Point3D clPkt, double dNullValue)
        {
            double dZ = Interpoliere_Data(clPkt);
            return double.IsNaN(dZ) ? dNullValue : dZ;
        }

        /// <summary>
        /// TRUE, wenn clPkt unter oder (bis 1e-6) auf der Data-Fläche liegt; dZRaster = deren Höhe
        /// (NaN und FALSE, wo sie undefiniert ist).
        /// </summary>
        public bool PunktUnterhalbVomOderAufRaster_Data(Point3D clPkt, out double dZRaster)
        {
            dZRaster = Interpoliere_Data(clPkt);
            return clPkt.Z <= dZRaster + 1.0e-6;
        }

        /// <summary>TRUE, wenn clPkt um mehr als 1e-6 unter der Data-Fläche liegt; dZRaster = deren Höhe.</summary>
        public bool PunktUnterhalbVomRaster_Data(Point3D clPkt, out double dZRaster)
        {
            dZRaster = Interpoliere_Data(clPkt);
            return clPkt.Z < dZRaster - 1.0e-6;
        }

        /// <summary>
        /// Schnittpunkt der Strecke clA-clB mit der Data-Fläche (Intervallhalbierung): ein Ende
        /// muss unter oder auf, das andere über der Fläche liegen, die Strecke ganz auf ihr definiert.
        /// </summary>
        public bool Get_IntersectionPoint_Data(Point3D clA, Point3D clB, out Point3D clSchnitt)
        {
            Point3D clPkt = clSchnitt = new Point3D();
            double dT;
            if (!aldenorGeo.Nullstelle(t => AbstandZ(clA, clB, t, clPkt), out dT))
                return false;
            aldenorGeo.PunktAufStrecke(clA, clB, dT, clSchnitt);
            return true;
        }

        /// <summary>
        /// Erweitert die Schnittspur um ihre Schnitte mit den Rasterlinien und interpoliert dann
        /// alle Höhen wie SchnittspurInterpolieren_Data.
        /// </summary>
        public bool SchnittspurErweitern_Data(CL_aldenorProfilePoly clSpur, double dNotInterpoliert)
        {
            for (int n = clSpur.Count - 1; n > 0; n--)
            {
                Point3D clA = clSpur[n - 1], clB = clSpur[n];
                List<double> vdT = new List<double>();
                RasterlinienSchnitte(clA.X, clB.X, m_clPointUL.X, m_dStepRX, m_nCountRX, vdT);
                RasterlinienSchnitte(clA.Y, clB.Y, m_clPointUL.Y, m_dStepHY, m_nCountHY, vdT);
                vdT.Sort();
                for (int k = vdT.Count - 1; k >= 0; k--)
                {
                    if (k > 0 && vdT[k] - vdT[k - 1] < 1.0e-12)
                        continue;
                    Point3D clPkt = new Point3D();
                    aldenorGeo.PunktAufStrecke(clA, clB, vdT[k], clPkt);
                    clSpur.Insert(n, clPkt);
                }
            }
            return SchnittspurInterpolieren_Data(clSpur, dNotInterpoliert);
        }

        /// <summary>
        /// Setzt die Höhen der Schnittspur auf die Data-Fläche; undefinierte Stellen erhalten
        /// dNotInterpoliert. TRUE, wenn die Spur Punkte hat und alle interpoliert wurden.
        /// </summary>
        public bool SchnittspurInterpolieren_Data(CL_aldenorProfilePoly clSpur, double dNotInterpoliert)
        {
            bool bAlle = clSpur.Count > 0;
            foreach (Point3D clPkt in clSpur)
            {
                double dZ = Interpoliere_Data(clPkt);
                bAlle &= !double.IsNaN(dZ);
                clPkt.Z = double.IsNaN(dZ) ? dNotInterpoliert : dZ;
            }
            return bAlle;
        }

        #endregion Höhen

        #region Datei

        /// <summary>Schreibt das Raster in die .dg4x-Datei csFileName (Format oben in der Datei).</summary>
        public bool Serialize(string csFileName)
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            try
            {
                using (StreamWriter w = new StreamWriter(csFileName, false))
                {
                    w.WriteLine("DG4X 1");
                    w.WriteLine(string.Format(ci, "GRID {0:R} {1:R} {2:R} {3:R} {4:R} {5:R} {6:R} {7:R} {8} {9} {10:R} {11:R} {12:R}",
                        m_clPointUL.X, m_clPointUL.Y, m_clPointUL.Z, m_clPointOR.X, m_clPointOR.Y, m_clPointOR.Z,
                        m_dStepRX, m_dStepHY, m_nCountRX, m_nCountHY, m_dNullValue, m_dScaleZ, m_dOffsetZ));
                    SchreibeFeld(w, "DATA", m_clData);
                    SchreibeFeld(w, "VALUEZ", m_clValueZ);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>Liest ein Raster aus der .dg4x-Datei csFileName (Format oben in der Datei).</summary>
        public static aldenorGridNetExtended Deserialize(string csFileName)
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            using (StreamReader r = new StreamReader(csFileName))
            {
                r.ReadLine();
                string[] t = r.ReadLine().Split(' ');
                aldenorGridNetExtended clGrid = new aldenorGridNetExtended();
                clGrid.Set_PointUL(double.Parse(t[1], ci), double.Parse(t[2], ci), double.Parse(t[3], ci));
                clGrid.Set_PointOR(double.Parse(t[4], ci), double.Parse(t[5], ci), double.Parse(t[6], ci));
                clGrid.m_dStepRX = double.Parse(t[7], ci);
                clGrid.m_dStepHY = double.Parse(t[8], ci);
                clGrid.m_nCountRX = int.Parse(t[9], ci);
                clGrid.m_nCountHY = int.Parse(t[10], ci);
                clGrid.m_dNullValue = double.Parse(t[11], ci);
                clGrid.m_dScaleZ = double.Parse(t[12], ci);
                clGrid.m_dOffsetZ = double.Parse(t[13], ci);
                clGrid.m_clData = LiesFeld(r);
                clGrid.m_clValueZ = LiesFeld(r);
                return clGrid;
            }
        }

        /// <summary>Schreibt ein Feld: Kopfzeile "csName n", dann n Zeilen mit Paaren "Wert Definiert".</summary>
        private static void SchreibeFeld(StreamWriter w, string csName, aldenorGridNet_DataItem[][] clFeld)
        {
            w.WriteLine(csName + " " + (clFeld == null ? 0 : clFeld.Length));
            if (clFeld == null)
                return;
            foreach (aldenorGridNet_DataItem[] vclZeile in clFeld)
            {
                StringBuilder sb = new StringBuilder();
                foreach (aldenorGridNet_DataItem clKnoten in vclZeile)
                    sb.Append(clKnoten.Value.ToString("R", CultureInfo.InvariantCulture)).Append(clKnoten.Defined ? " 1 " : " 0 ");
                w.WriteLine(sb.ToString().TrimEnd());
            }
        }

        /// <summary>Liest ein von SchreibeFeld geschriebenes Feld; null, wenn es leer ist.</summary>
        private static aldenorGridNet_DataItem[][] LiesFeld(StreamReader r)
        {
            int nZeilen = int.Parse(r.ReadLine().Split(' ')[1], CultureInfo.InvariantCulture);
            if (nZeilen == 0)
                return null;
            aldenorGridNet_DataItem[][] clFeld = new aldenorGridNet_DataItem[nZeilen][];
            for (int i = 0; i < nZeilen; i++)
            {
                string[] t = r.ReadLine().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                clFeld[i] = new aldenorGridNet_DataItem[t.Length / 2];
                for (int j = 0; j < t.Length / 2; j++)
                {
                    clFeld[i][j].Value = double.Parse(t[2 * j], CultureInfo.InvariantCulture);
                    clFeld[i][j].Defined = t[2 * j + 1] == "1";
                }
            }
            return clFeld;
        }

        #endregion Datei

        #region Hilfsmethoden

        /// <summary>
        /// Parameter (0 bis 1, ohne die Enden) der Schnitte der Strecke dA-dB (eine Koordinate)
        /// mit den Rasterlinien dUrsprung + k * dStep, k = 0..nCount-1.
        /// </summary>
        private static void RasterlinienSchnitte(double dA, double dB, double dUrsprung, double dStep, int nCount, List<double> vdT)
        {
            if (dA == dB || dStep <= 0.0)
                return;
            double dVon = Math.Min(dA, dB), dBis = Math.Max(dA, dB);
            for (int k = Math.Max(0, (int)Math.Floor((dVon - dUrsprung) / dStep) + 1); k < nCount && dUrsprung + k * dStep < dBis; k++)
                vdT.Add((dUrsprung + k * dStep - dA) / (dB - dA));
        }

        /// <summary>
        /// Setzt clPkt auf den Punkt der Strecke clA-clB beim Parameter dT (auch Z linear) und
        /// liefert dessen Höhe über der Data-Fläche (NaN, wo sie undefiniert ist).
        /// </summary>
        private double AbstandZ(Point3D clA, Point3D clB, double dT, Point3D clPkt)
        {
            aldenorGeo.PunktAufStrecke(clA, clB, dT, clPkt);
            return clPkt.Z - Interpoliere_Data(clPkt);
        }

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
