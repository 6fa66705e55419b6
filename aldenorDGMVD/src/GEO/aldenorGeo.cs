using System;

namespace aldenor.GEO
{
    /// <summary>
    /// Geometrische Grundfunktionen. Richtungswinkel und Winkeldifferenzen in gon (400 gon =
    /// Vollkreis; geodätisch: 0 = Norden, im Uhrzeigersinn), Drehungen mathematisch in Bogenmaß.
    /// </summary>
    public static class aldenorGeo
    {
        #region Konstanten

        private const double m_dRadToGon = 200.0 / Math.PI;

        #endregion Konstanten

        #region Winkel

        /// <summary>Richtungswinkel von clVon nach clNach in gon [0, 400).</summary>
        public static double Richtungswinkel(Point3D clVon, Point3D clNach)
        {
            return clVon.Richtungswinkel(clNach);
        }

        /// <summary>
        /// Vorzeichenbehaftete Differenz dRiWkl2 - dRiWkl1 in gon, auf (-200, 200] gebracht:
        /// positiv, wenn dRiWkl2 im Uhrzeigersinn von dRiWkl1 liegt.
        /// </summary>
        public static double DiffRichtungswinkel(double dRiWkl1, double dRiWkl2)
        {
            double dDiff = (dRiWkl2 - dRiWkl1) % 400.0;
            if (dDiff > 200.0)
                dDiff -= 400.0;
            else if (dDiff <= -200.0)
                dDiff += 400.0;
            return dDiff;
        }

        /// <summary>Kleinster Betrag der Differenz zweier Winkel in gon, modulo 400: [0, 200].</summary>
        public static double MinAbsDiffWinkel(double dWinkel1, double dWinkel2)
        {
            return Math.Abs(DiffRichtungswinkel(dWinkel1, dWinkel2));
        }

        #endregion Winkel

        #region Transformation

        /// <summary>
        /// Dreht clPkt im Grundriss um clZentrum um dWinkelMathRad (Bogenmaß, mathematisch positiv
        /// = gegen den Uhrzeigersinn). Der Punkt wird verändert, Z bleibt.
        /// </summary>
        public static void Rotate(Point3D clPkt, Point3D clZentrum, double dWinkelMathRad)
        {
            double dCos = Math.Cos(dWinkelMathRad);
            double dSin = Math.Sin(dWinkelMathRad);
            double dX = clPkt.X - clZentrum.X;
            double dY = clPkt.Y - clZentrum.Y;
            clPkt.X = clZentrum.X + dX * dCos - dY * dSin;
            clPkt.Y = clZentrum.Y + dX * dSin + dY * dCos;
        }

        #endregion Transformation

        #region Strecken

        /// <summary>Setzt clZiel auf den Punkt der Strecke clA-clB beim Parameter dT (0 bis 1, auch Z linear).</summary>
        public static void PunktAufStrecke(Point3D clA, Point3D clB, double dT, Point3D clZiel)
        {
            clZiel.Set(clA.X + dT * (clB.X - clA.X), clA.Y + dT * (clB.Y - clA.Y), clA.Z + dT * (clB.Z - clA.Z));
        }

        /// <summary>
        /// Parameter dT (0 bis 1), bei dem fnAbstand das Vorzeichen wechselt (Intervallhalbierung,
        /// 60 Schritte; ≤ 0 zählt als unten). FALSE, wenn beide Enden auf derselben Seite liegen
        /// oder ein Wert NaN ist.
        /// </summary>
        public static bool Nullstelle(Func<double, double> fnAbstand, out double dT)
        {
            double dT1 = 0.0, dT2 = 1.0;
            double dF1 = fnAbstand(dT1), dF2 = fnAbstand(dT2);
            dT = double.NaN;
            if (double.IsNaN(dF1) || double.IsNaN(dF2) || (dF1 <= 0.0) == (dF2 <= 0.0))
                return false;
            for (int n = 0; n < 60; n++)
            {
                dT = 0.5 * (dT1 + dT2);
                double dF = fnAbstand(dT);
                if (double.IsNaN(dF))
                    return false;
                if ((dF <= 0.0) == (dF1 <= 0.0))
                    dT1 = dT;
                else
                    dT2 = dT;
            }
            dT = 0.5 * (dT1 + dT2);
            return true;
        }

        #endregion Strecken

        #region Ebene

        /// <summary>
        /// Ausgleichsebene z = a·x + b·y + c durch die ersten nAnzahl Punkte (kleinste Quadrate
        /// der Höhenabweichungen) mit Einfallen und Streichen:
        /// dHorizontal = Höhe der Ebene im Schwerpunkt der Punkte;
        /// dEinfallen = Neigungswinkel der Ebene gegen die Horizontale in gon (0 = waagrecht, 100 = senkrecht);
        /// dStreichen = Richtungswinkel der Streichrichtung (waagrechte Linie in der Ebene) in gon [0, 400),
        /// so gewählt, dass die Ebene nach rechts fällt (Fallrichtung = Streichen + 100).
        /// Bei waagrechter Ebene ist dStreichen 0.
        /// Rückgabe 0 = OK, 1 = weniger als 3 Punkte, 2 = Punkte im Grundriss auf einer Geraden.
        /// </summary>
        public static int EinfallenStreichen(Point3D[] vPkt, int nAnzahl,
                                             out double dHorizontal, out double dEinfallen, out double dStreichen)
        {
            dHorizontal = 0.0;
            dEinfallen = 0.0;
            dStreichen = 0.0;

            if (vPkt == null || nAnzahl < 3 || vPkt.Length < nAnzahl)
                return 1;

            // Schwerpunkt
            double dMx = 0.0, dMy = 0.0, dMz = 0.0;
            for (int i = 0; i < nAnzahl; i++)
            {
                dMx += vPkt[i].X;
                dMy += vPkt[i].Y;
                dMz += vPkt[i].Z;
            }
            dMx /= nAnzahl;
            dMy /= nAnzahl;
            dMz /= nAnzahl;

            // Normalgleichungen mit zentrierten Koordinaten
            double dSxx = 0.0, dSxy = 0.0, dSyy = 0.0, dSxz = 0.0, dSyz = 0.0;
            for (int i = 0; i < nAnzahl; i++)
            {
                double dX = vPkt[i].X - dMx;
                double dY = vPkt[i].Y - dMy;
                double dZ = vPkt[i].Z - dMz;
                dSxx += dX * dX;
                dSxy += dX * dY;
                dSyy += dY * dY;
                dSxz += dX * dZ;
                dSyz += dY * dZ;
            }

            double dDet = dSxx * dSyy - dSxy * dSxy;
            if (Math.Abs(dDet) <= 1.0e-12 * Math.Max(1.0, (dSxx + dSyy) * (dSxx + dSyy)))
                return 2;

            double dA = (dSxz * dSyy - dSyz * dSxy) / dDet;   // Steigung in X
            double dB = (dSyz * dSxx - dSxz * dSxy) / dDet;   // Steigung in Y

            dHorizontal = dMz;

            double dGefaelle = Math.Sqrt(dA * dA + dB * dB);
            dEinfallen = Math.Atan(dGefaelle) * m_dRadToGon;
            if (dGefaelle > 0.0)
            {
                // Fallrichtung zeigt gegen den Gradienten (-a, -b)
                double dFallrichtung = Math.Atan2(-dA, -dB) * m_dRadToGon;
                dStreichen = dFallrichtung - 100.0;
                while (dStreichen < 0.0)
                    dStreichen += 400.0;
                while (dStreichen >= 400.0)
                    dStreichen -= 400.0;
            }
            return 0;
        }

        #endregion Ebene
    }
}
