using System;
using aldenor.GEO;

namespace aldenor.DGM
{
    /// <summary>
    /// Dynamisches DGM: Lage von Punkten zur Netzoberfläche, Schnitt einer Strecke mit der
    /// Oberfläche und mit den Netzkanten.
    /// </summary>
    public partial class CL_aldenorDGM
    {
        #region Konstanten
        /// <summary>Höhentoleranz für "auf dem Netz"</summary>
        private const double m_dDynToleranzZ = 1.0e-6;

        /// <summary>Parametertoleranz für Schnitte auf Strecken</summary>
        private const double m_dDynToleranzT = 1.0e-9;
        #endregion Konstanten

        #region Ebenen
        /// <summary>
        /// Berechnet die Ebenen aller Dreiecke (Höhen werden über sie interpoliert).
        /// FALSE, wenn ein Dreieck im Grundriss keine Fläche hat und so keine Ebene trägt.
        /// </summary>
        public bool EbenenParameterBerechnen()
        {
            foreach (CL_aldenorDGM_TRIANG clDr in m_vclDreiecke)
            {
                if (clDr.m_lIndPkt1 < 0) continue;
                if (Orient(m_clPunkte[clDr.m_lIndPkt1].Koordinaten, m_clPunkte[clDr.m_lIndPkt2].Koordinaten,
                           m_clPunkte[clDr.m_lIndPkt3].Koordinaten) == 0.0)
                    return false;
            }
            return true;
        }
        #endregion Ebenen

        #region Lage zum Netz
        /// <summary>
        /// TRUE, wenn der Punkt (um mehr als die Toleranz) unter dem Netz liegt. dZdgm = Netzhöhe,
        /// clPktDgm = der Punkt auf dem Netz. Außerhalb des Netzes FALSE und dZdgm = Höhe des Punktes.
        /// </summary>
        public bool PunktUnterhalbVomDGM(Point3D clPkt, out double dZdgm, ref Point3D clPktDgm)
        {
            if (!DynHoeheDGM(clPkt, out dZdgm, clPktDgm)) return false;
            return clPkt.Z < dZdgm - m_dDynToleranzZ;
        }

        /// <summary>TRUE, wenn der Punkt unter oder (in der Toleranz) auf dem Netz liegt; sonst wie PunktUnterhalbVomDGM</summary>
        public bool PunktUnterhalbVomOderAufDGM(Point3D clPkt, out double dZdgm, ref Point3D clPktDgm)
        {
            if (!DynHoeheDGM(clPkt, out dZdgm, clPktDgm)) return false;
            return clPkt.Z <= dZdgm + m_dDynToleranzZ;
        }

        /// <summary>Netzhöhe an der Lage des Punktes nach dZdgm und clPktDgm; FALSE außerhalb (dZdgm = Höhe des Punktes)</summary>
        private bool DynHoeheDGM(Point3D clPkt, out double dZdgm, Point3D clPktDgm)
        {
            int nTriang;
            clPktDgm.Set(clPkt);
            bool bImNetz = InterpolPktHoehe(clPktDgm, out nTriang);
            if (!bImNetz) clPktDgm.Z = clPkt.Z;
            dZdgm = clPktDgm.Z;
            return bImNetz;
        }
        #endregion Lage zum Netz

        #region Schnitte
        /// <summary>
        /// Schnittpunkt der Strecke clPkt1–clPkt2 mit der Netzoberfläche (Intervallhalbierung):
        /// ein Ende muss unter oder auf, das andere über dem Netz liegen, die Strecke ganz im Netz.
        /// </summary>
        public bool Get_IntersectionPoint(Point3D clPkt1, Point3D clPkt2, ref Point3D clSchnitt)
        {
            double dT;
            if (!aldenorGeo.Nullstelle(t => DynAbstandZ(clPkt1, clPkt2, t), out dT)) return false;
            aldenorGeo.PunktAufStrecke(clPkt1, clPkt2, dT, clSchnitt);
            return true;
        }

        /// <summary>Höhe des Streckenpunktes beim Parameter dT über dem Netz (NaN außerhalb)</summary>
        private double DynAbstandZ(Point3D clPkt1, Point3D clPkt2, double dT)
        {
            Point3D clPkt = new Point3D();
            aldenorGeo.PunktAufStrecke(clPkt1, clPkt2, dT, clPkt);
            double dZ = clPkt.Z;
            int nTriang;
            return InterpolPktHoehe(clPkt, out nTriang) ? dZ - clPkt.Z : double.NaN;
        }

        /// <summary>
        /// Erster Schnitt (vom Anfang clPkt1 her) der Strecke clPkt1–clPkt2 mit einer Netzkante im
        /// Grundriss, ohne die Enden der Strecke; Z linear entlang der Strecke. Ohne bMitEndpunkten
        /// zählen nur echte Kreuzungen, nicht die Berührung eines Kantenendpunktes.
        /// </summary>
        public bool KantenSchnitt(Point3D clPkt1, Point3D clPkt2, ref Point3D clSchnitt, bool bMitEndpunkten)
        {
            double dTmin = double.MaxValue;
            double dRx = clPkt2.X - clPkt1.X, dRy = clPkt2.Y - clPkt1.Y;
            double dEps = bMitEndpunkten ? -m_dDynToleranzT : m_dDynToleranzT;
            for (int i = 0; i < m_clPunkte.Count; i++)
            {
                Point3D a = m_clPunkte[i].Koordinaten;
                foreach (CL_aldenorDGM_Kante clKante in m_clPunkte[i].Kanten)
                {
                    if (clKante.IndexPkt2 < i) continue;
                    Point3D b = m_clPunkte[clKante.IndexPkt2].Koordinaten;
                    double dSx = b.X - a.X, dSy = b.Y - a.Y;
                    double dNenner = dRx * dSy - dRy * dSx;
                    if (dNenner == 0.0) continue;
                    double dT = ((a.X - clPkt1.X) * dSy - (a.Y - clPkt1.Y) * dSx) / dNenner;
                    double dU = ((a.X - clPkt1.X) * dRy - (a.Y - clPkt1.Y) * dRx) / dNenner;
                    if (dT <= m_dDynToleranzT || dT >= 1.0 - m_dDynToleranzT || dU < dEps || dU > 1.0 - dEps) continue;
                    dTmin = Math.Min(dTmin, dT);
                }
            }
            if (dTmin == double.MaxValue) return false;
            aldenorGeo.PunktAufStrecke(clPkt1, clPkt2, dTmin, clSchnitt);
            return true;
        }
        #endregion Schnitte
    }
}
