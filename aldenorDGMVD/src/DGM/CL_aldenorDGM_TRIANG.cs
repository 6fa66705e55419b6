using System;

namespace aldenor.DGM
{
    /// <summary>
    /// DGM: ein Dreieck des Netzes, gegeben durch die Indizes seiner drei Punkte in Punkte.
    /// Ein Dreieck mit m_lIndPkt1 == -1 gilt als entfernt.
    /// </summary>
    public class CL_aldenorDGM_TRIANG
    {
        #region Variablen
        /// <summary>Index des 1. Punktes (-1 = Dreieck entfernt)</summary>
        public int m_lIndPkt1 = -1;
        /// <summary>Index des 2. Punktes</summary>
        public int m_lIndPkt2 = -1;
        /// <summary>Index des 3. Punktes</summary>
        public int m_lIndPkt3 = -1;
        #endregion Variablen

        #region Konstruktor
        /// <summary>Dreieck aus drei Punktindizes</summary>
        public CL_aldenorDGM_TRIANG(int nIndPkt1, int nIndPkt2, int nIndPkt3)
        {
            m_lIndPkt1 = nIndPkt1;
            m_lIndPkt2 = nIndPkt2;
            m_lIndPkt3 = nIndPkt3;
        }
        #endregion Konstruktor

        #region Methoden
        /// <summary>
        /// Liefert den dritten Punktindex des Dreiecks zu den zwei gegebenen Punkten,
        /// -1 wenn die beiden Punkte keine Kante des Dreiecks bilden.
        /// </summary>
        public int Index3(int nIndPktA, int nIndPktB)
        {
            if (m_lIndPkt1 < 0) return -1;
            if (Enthaelt(nIndPktA) && Enthaelt(nIndPktB) && nIndPktA != nIndPktB)
            {
                if (m_lIndPkt1 != nIndPktA && m_lIndPkt1 != nIndPktB) return m_lIndPkt1;
                if (m_lIndPkt2 != nIndPktA && m_lIndPkt2 != nIndPktB) return m_lIndPkt2;
                return m_lIndPkt3;
            }
            return -1;
        }

        /// <summary>TRUE, wenn der Punktindex eine Ecke des Dreiecks ist</summary>
        internal bool Enthaelt(int nIndPkt)
        {
            return m_lIndPkt1 == nIndPkt || m_lIndPkt2 == nIndPkt || m_lIndPkt3 == nIndPkt;
        }

        /// <summary>
        /// Volumen zwischen Gelände (Z) und zweiter Fläche (Attribut) über dem Dreieck: Prisma von
        /// der Bezugshöhe dBezugsHoehe bis zum Gelände minus Prisma bis zur zweiten Fläche, also
        /// positiv (Auftrag), wo die zweite Fläche höher liegt. dX, dY: Schwerpunkt, dZ: mittlere Differenz.
        /// </summary>
        public double DeltaVolumen_DG3(CL_aldenorDGM_Punkte clPunkte, double dBezugsHoehe, ref double dX, ref double dY, ref double dZ)
        {
            if (m_lIndPkt1 < 0) return 0.0;
            CL_aldenorDGM_Punkt p1 = clPunkte[m_lIndPkt1], p2 = clPunkte[m_lIndPkt2], p3 = clPunkte[m_lIndPkt3];
            aldenor.GEO.Point3D a = p1.Koordinaten, b = p2.Koordinaten, c = p3.Koordinaten;
            double dFlaeche = Math.Abs((b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X)) / 2.0;
            double dZGelaende = (a.Z + b.Z + c.Z) / 3.0;
            double dZFlaeche2 = (p1.Attribut + p2.Attribut + p3.Attribut) / 3.0;
            dX = (a.X + b.X + c.X) / 3.0;
            dY = (a.Y + b.Y + c.Y) / 3.0;
            dZ = dZFlaeche2 - dZGelaende;
            return dFlaeche * (dBezugsHoehe - dZGelaende) - dFlaeche * (dBezugsHoehe - dZFlaeche2);
        }
        #endregion Methoden
    }
}
