using System;
using aldenor.GEO;

namespace aldenor.TG
{
    /// <summary>
    /// Schnittberechnungen im Grundriss mit der gemeinsamen Rundungstoleranz georoundoff.
    /// </summary>
    public static class CLgtcTG
    {
        #region Variablen

        private static double m_dGeoRoundOff = 1.0e-9;

        #endregion Variablen

        #region Eigenschaften

        /// <summary>
        /// Globale geometrische Rundungstoleranz (Standard 1e-9): Schnittpunkte, die um höchstens
        /// diesen Wert (relativ zur Streckenlänge) vor dem Anfang oder hinter dem Ende einer
        /// Strecke liegen, zählen noch als auf der Strecke; ein Abstand Gerade–Kreis, der den
        /// Radius um höchstens diesen Wert übersteigt, gilt als Berührung.
        /// </summary>
        public static double georoundoff
        {
            get { return m_dGeoRoundOff; }
            set { m_dGeoRoundOff = value; }
        }

        #endregion Eigenschaften

        #region Schnitte

        /// <summary>
        /// Schnitt des Kreises clKreis mit der Strecke clP1-clP2 im Grundriss. nAnzahl = Zahl der
        /// Schnittpunkte auf der Strecke (0, 1 oder 2); sie werden in der Reihenfolge von clP1 nach
        /// clP2 in clSchnitt1 und clSchnitt2 geschrieben (ihre Höhe linear entlang der Strecke).
        /// Nicht benötigte Ergebnispunkte bleiben unverändert. Rückgabe TRUE, wenn es mindestens
        /// einen Schnittpunkt gibt.
        /// </summary>
        public static bool intcircleln_ls(CIRCLE_2D clKreis, Point3D clP1, Point3D clP2,
                                          Point3D clSchnitt1, Point3D clSchnitt2, out int nAnzahl)
        {
            nAnzahl = 0;

            double dX = clP2.X - clP1.X;
            double dY = clP2.Y - clP1.Y;
            double dA = dX * dX + dY * dY;
            if (dA <= 0.0)
                return false;

            // |P1 + t·d - cp|² = r²  →  a·t² + 2·b·t + c = 0
            double dFx = clP1.X - clKreis.cp.X;
            double dFy = clP1.Y - clKreis.cp.Y;
            double dB = dFx * dX + dFy * dY;
            double dC = dFx * dFx + dFy * dFy - clKreis.rad * clKreis.rad;

            double dDiskr = dB * dB - dA * dC;
            double dLaenge = Math.Sqrt(dA);
            // Abstand Gerade–Mittelpunkt = sqrt(r² - Diskr/a); Berührung innerhalb georoundoff
            if (dDiskr < 0.0)
            {
                double dAbstand = Math.Sqrt(Math.Max(0.0, clKreis.rad * clKreis.rad - dDiskr / dA));
                if (dAbstand - clKreis.rad > m_dGeoRoundOff)
                    return false;
                dDiskr = 0.0;
            }

            double dWurzel = Math.Sqrt(dDiskr);
            double dT1 = (-dB - dWurzel) / dA;
            double dT2 = (-dB + dWurzel) / dA;
            double dTol = m_dGeoRoundOff / dLaenge;

            double[] vdT = (dWurzel == 0.0) ? new double[] { dT1 } : new double[] { dT1, dT2 };
            foreach (double dT in vdT)
            {
                if (dT < -dTol || dT > 1.0 + dTol)
                    continue;
                double dTs = Math.Max(0.0, Math.Min(1.0, dT));
                Point3D clZiel = (nAnzahl == 0) ? clSchnitt1 : clSchnitt2;
                clZiel.Set(clP1.X + dTs * dX, clP1.Y + dTs * dY, clP1.Z + dTs * (clP2.Z - clP1.Z));
                nAnzahl++;
            }
            return nAnzahl > 0;
        }

        #endregion Schnitte
    }
}
