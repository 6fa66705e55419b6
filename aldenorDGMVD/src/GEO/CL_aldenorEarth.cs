using System;

namespace aldenor.GEO
{
    /// <summary>
    /// Abbildung geographischer Koordinaten in die Ebene. Unterstützt: Gauß-Krüger
    /// (transversale Mercatorabbildung, Maßstab 1 im Mittelmeridian) auf dem Bessel-Ellipsoid 1841.
    /// Rechtswert = 500000 + Kennziffer·1000000 + Abstand vom Mittelmeridian, Kennziffer =
    /// Mittelmeridian / 3; Hochwert = Meridianbogenlänge ab Äquator + Reihenglieder.
    /// </summary>
    public class CL_aldenorEarth
    {
        #region Variablen

        /// <summary>Große Halbachse in m.</summary>
        private double m_dA = 6377397.155;

        /// <summary>Abplattung.</summary>
        private double m_dF = 1.0 / 299.1528128;

        /// <summary>Mittelmeridian in Grad.</summary>
        private double m_dMittelmeridian = 9.0;

        #endregion Variablen

        #region Konstruktoren

        /// <summary>Bessel 1841, Mittelmeridian 9°.</summary>
        public CL_aldenorEarth()
        {
        }

        #endregion Konstruktoren

        #region Methoden

        /// <summary>
        /// Wählt Ellipsoid und Abbildung sowie den Mittelmeridian (Grad; Gauß-Krüger: ein
        /// Vielfaches von 3).
        /// </summary>
        public void SetEllipsoid(eEARTH_ELLIPSOIDS eEllipsoid, double dMittelmeridian)
        {
            switch (eEllipsoid)
            {
                case eEARTH_ELLIPSOIDS.EE_BESSEL_1841__GAUSS_KRUEGER:
                    m_dA = 6377397.155;
                    m_dF = 1.0 / 299.1528128;
                    break;
            }
            m_dMittelmeridian = dMittelmeridian;
        }

        /// <summary>
        /// Rechnet die geographischen Koordinaten clGeo (Breite, Länge in Grad) in Gauß-Krüger-
        /// Koordinaten um: clErgebnis.X = Rechtswert, clErgebnis.Y = Hochwert; Z bleibt.
        /// </summary>
        public void Geo2Iso(CL_aldenorPolarPoint clGeo, Point3D clErgebnis)
        {
            double dB = m_dA * (1.0 - m_dF);
            double dE2 = (m_dA * m_dA - dB * dB) / (m_dA * m_dA);      // 1. num. Exzentrizität²
            double dEs2 = (m_dA * m_dA - dB * dB) / (dB * dB);         // 2. num. Exzentrizität²

            double dPhi = clGeo.m_dUpDownAngleInDegrees * Math.PI / 180.0;
            double dL = (clGeo.m_dLeftRightAngleInDegrees - m_dMittelmeridian) * Math.PI / 180.0;

            double dSin = Math.Sin(dPhi);
            double dCos = Math.Cos(dPhi);
            double dT = Math.Tan(dPhi);
            double dT2 = dT * dT;
            double dEta2 = dEs2 * dCos * dCos;
            double dN = m_dA / Math.Sqrt(1.0 - dE2 * dSin * dSin);     // Querkrümmungsradius

            double dL2 = dL * dL;
            double dCos2 = dCos * dCos;

            // Hochwert: Meridianbogen + gerade Potenzen von l
            double dHoch = Meridianbogen(dPhi, dB)
                + dT / 2.0 * dN * dCos2 * dL2
                + dT / 24.0 * dN * Math.Pow(dCos, 4) * (5.0 - dT2 + 9.0 * dEta2 + 4.0 * dEta2 * dEta2) * dL2 * dL2
                + dT / 720.0 * dN * Math.Pow(dCos, 6) * (61.0 - 58.0 * dT2 + dT2 * dT2 + 270.0 * dEta2 - 330.0 * dT2 * dEta2) * Math.Pow(dL, 6)
                + dT / 40320.0 * dN * Math.Pow(dCos, 8) * (1385.0 - 3111.0 * dT2 + 543.0 * dT2 * dT2 - dT2 * dT2 * dT2) * Math.Pow(dL, 8);

            // Abstand vom Mittelmeridian: ungerade Potenzen von l
            double dRechts = dN * dCos * dL
                + dN / 6.0 * Math.Pow(dCos, 3) * (1.0 - dT2 + dEta2) * dL2 * dL
                + dN / 120.0 * Math.Pow(dCos, 5) * (5.0 - 18.0 * dT2 + dT2 * dT2 + 14.0 * dEta2 - 58.0 * dT2 * dEta2) * Math.Pow(dL, 5)
                + dN / 5040.0 * Math.Pow(dCos, 7) * (61.0 - 479.0 * dT2 + 179.0 * dT2 * dT2 - dT2 * dT2 * dT2) * Math.Pow(dL, 7);

            double dKennziffer = Math.Round(m_dMittelmeridian / 3.0);
            clErgebnis.X = 500000.0 + dKennziffer * 1000000.0 + dRechts;
            clErgebnis.Y = dHoch;
        }

        #endregion Methoden

        #region Hilfsmethoden

        /// <summary>Meridianbogenlänge vom Äquator bis zur Breite dPhi (Bogenmaß), Reihe nach Helmert.</summary>
        private double Meridianbogen(double dPhi, double dB)
        {
            double dNn = (m_dA - dB) / (m_dA + dB);
            double dNn2 = dNn * dNn;
            double dNn3 = dNn2 * dNn;
            double dNn4 = dNn2 * dNn2;
            double dNn5 = dNn4 * dNn;

            double dAlpha = (m_dA + dB) / 2.0 * (1.0 + dNn2 / 4.0 + dNn4 / 64.0);
            double dBeta = -1.5 * dNn + 9.0 / 16.0 * dNn3 - 3.0 / 32.0 * dNn5;
            double dGamma = 15.0 / 16.0 * dNn2 - 15.0 / 32.0 * dNn4;
            double dDelta = -35.0 / 48.0 * dNn3 + 105.0 / 256.0 * dNn5;
            double dEpsilon = 315.0 / 512.0 * dNn4;

            return dAlpha * (dPhi
                + dBeta * Math.Sin(2.0 * dPhi)
                + dGamma * Math.Sin(4.0 * dPhi)
                + dDelta * Math.Sin(6.0 * dPhi)
                + dEpsilon * Math.Sin(8.0 * dPhi));
        }

        #endregion Hilfsmethoden
    }
}
