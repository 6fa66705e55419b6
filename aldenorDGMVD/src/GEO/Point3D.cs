using System;

namespace aldenor.GEO
{
    /// <summary>
    /// Punkt im Raum (X = Rechtswert, Y = Hochwert, Z = Höhe). Eine Klasse, kein struct:
    /// Aufrufer übergeben Punkte zum Füllen (Referenzsemantik).
    /// Richtungswinkel sind geodätisch in gon: 0 = Norden (+Y), im Uhrzeigersinn, 100 = Osten (+X).
    /// </summary>
    public class Point3D
    {
        #region Konstanten

        /// <summary>
        /// Toleranz für IDENT_2D / IDENT_3D: zwei Punkte gelten als identisch, wenn jede
        /// Koordinatendifferenz höchstens 1e-6 beträgt.
        /// </summary>
        private const double IDENT_TOLERANZ = 1.0e-6;

        /// <summary>Umrechnung gon → Bogenmaß.</summary>
        private const double m_dGonToRad = Math.PI / 200.0;

        #endregion Konstanten

        #region Variablen

        private double m_dX;
        private double m_dY;
        private double m_dZ;

        #endregion Variablen

        #region Konstruktoren

        /// <summary>Nullpunkt (0, 0, 0).</summary>
        public Point3D()
        {
        }

        /// <summary>Punkt aus Koordinaten.</summary>
        public Point3D(double x, double y, double z)
        {
            m_dX = x;
            m_dY = y;
            m_dZ = z;
        }

        /// <summary>Kopie eines Punktes.</summary>
        public Point3D(Point3D clPkt)
        {
            Set(clPkt);
        }

        #endregion Konstruktoren

        #region Eigenschaften

        /// <summary>Rechtswert.</summary>
        public double X
        {
            get { return m_dX; }
            set { m_dX = value; }
        }

        /// <summary>Hochwert.</summary>
        public double Y
        {
            get { return m_dY; }
            set { m_dY = value; }
        }

        /// <summary>Höhe.</summary>
        public double Z
        {
            get { return m_dZ; }
            set { m_dZ = value; }
        }

        #endregion Eigenschaften

        #region Methoden

        /// <summary>Übernimmt die Koordinaten.</summary>
        public void Set(double x, double y, double z)
        {
            m_dX = x;
            m_dY = y;
            m_dZ = z;
        }

        /// <summary>Übernimmt die Koordinaten eines anderen Punktes.</summary>
        public void Set(Point3D clPkt)
        {
            m_dX = clPkt.m_dX;
            m_dY = clPkt.m_dY;
            m_dZ = clPkt.m_dZ;
        }

        /// <summary>Horizontale Strecke (nur X, Y).</summary>
        public double Distance2D(Point3D clPkt)
        {
            double dX = clPkt.m_dX - m_dX;
            double dY = clPkt.m_dY - m_dY;
            return Math.Sqrt(dX * dX + dY * dY);
        }

        /// <summary>Räumliche Strecke.</summary>
        public double Distance3D(Point3D clPkt)
        {
            double dX = clPkt.m_dX - m_dX;
            double dY = clPkt.m_dY - m_dY;
            double dZ = clPkt.m_dZ - m_dZ;
            return Math.Sqrt(dX * dX + dY * dY + dZ * dZ);
        }

        /// <summary>
        /// TRUE, wenn X und Y beider Punkte um höchstens IDENT_TOLERANZ (1e-6) abweichen.
        /// </summary>
        public bool IDENT_2D(Point3D clPkt)
        {
            return Math.Abs(clPkt.m_dX - m_dX) <= IDENT_TOLERANZ
                && Math.Abs(clPkt.m_dY - m_dY) <= IDENT_TOLERANZ;
        }

        /// <summary>
        /// TRUE, wenn X, Y und Z beider Punkte um höchstens IDENT_TOLERANZ (1e-6) abweichen.
        /// </summary>
        public bool IDENT_3D(Point3D clPkt)
        {
            return IDENT_2D(clPkt) && Math.Abs(clPkt.m_dZ - m_dZ) <= IDENT_TOLERANZ;
        }

        /// <summary>
        /// Richtungswinkel von diesem Punkt zum Punkt clZiel in gon [0, 400):
        /// 0 = Norden (+Y), im Uhrzeigersinn, 100 = Osten (+X). Bei identischen Punkten 0.
        /// </summary>
        public double Richtungswinkel(Point3D clZiel)
        {
            double dX = clZiel.m_dX - m_dX;
            double dY = clZiel.m_dY - m_dY;
            if (dX == 0.0 && dY == 0.0)
                return 0.0;

            double dRiWkl = Math.Atan2(dX, dY) / m_dGonToRad;
            if (dRiWkl < 0.0)
                dRiWkl += 400.0;
            if (dRiWkl >= 400.0)
                dRiWkl -= 400.0;
            return dRiWkl;
        }

        /// <summary>
        /// Verschiebt den Punkt horizontal um dStrecke in Richtung dRiWklGon (gon, geodätisch).
        /// Z bleibt unverändert.
        /// </summary>
        public void AddOffset2D_RiWklGon(double dRiWklGon, double dStrecke)
        {
            double dRad = dRiWklGon * m_dGonToRad;
            m_dX += dStrecke * Math.Sin(dRad);
            m_dY += dStrecke * Math.Cos(dRad);
        }

        /// <summary>
        /// Setzt die eigene Höhe durch lineare Interpolation entlang clA-clB: der Parameter ist
        /// die Lage der Projektion dieses Punktes auf die Gerade clA-clB im Grundriss
        /// (0 bei clA, 1 bei clB; für Punkte auf der Geraden das Streckenverhältnis).
        /// Fallen clA und clB im Grundriss zusammen, gilt die Höhe von clA.
        /// </summary>
        public void Interpoliere_Z(Point3D clA, Point3D clB)
        {
            double dX = clB.m_dX - clA.m_dX;
            double dY = clB.m_dY - clA.m_dY;
            double dLaenge2 = dX * dX + dY * dY;
            if (dLaenge2 <= 0.0)
            {
                m_dZ = clA.m_dZ;
                return;
            }

            double dT = ((m_dX - clA.m_dX) * dX + (m_dY - clA.m_dY) * dY) / dLaenge2;
            m_dZ = clA.m_dZ + dT * (clB.m_dZ - clA.m_dZ);
        }

        #endregion Methoden
    }
}
