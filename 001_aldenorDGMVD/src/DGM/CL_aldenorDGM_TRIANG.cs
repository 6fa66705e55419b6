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
        /// Volumen zwischen Gelände (Z) und zweiter Fläche (Attribut) über dem Dreieck,
        /// bezogen auf die Bezugshöhe dBezugsHoehe (Massenberechnung, DG3).
        /// </summary>
        public double DeltaVolumen_DG3(CL_aldenorDGM_Punkte clPunkte, double dBezugsHoehe, ref double dX, ref double dY, ref double dZ)
        {
            throw new NotImplementedException("Volumes (cut and fill) and intersection lines between two terrain models");
        }
        #endregion Methoden
    }
}
