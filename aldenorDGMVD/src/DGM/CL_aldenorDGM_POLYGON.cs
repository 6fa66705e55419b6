using System.Collections.Generic;
using aldenor.GEO;

namespace aldenor.DGM
{
    /// <summary>
    /// DGM: Bruchkante, Innen- oder Außenrand als Folge von Punktindizes in Punkte.
    /// Ein geschlossenes Polygon wiederholt am Ende den ersten Index.
    /// </summary>
    public class CL_aldenorDGM_POLYGON
    {
        #region Variablen
        private List<int> m_vnIndizes = new List<int>();
        private E_aldenorDGM_Poly m_ePolyType = E_aldenorDGM_Poly.BruchkanteIn;
        #endregion Variablen

        #region Konstruktoren
        /// <summary>Leeres Polygon der Art ePolyType</summary>
        internal CL_aldenorDGM_POLYGON(E_aldenorDGM_Poly ePolyType)
        {
            m_ePolyType = ePolyType;
        }

        /// <summary>
        /// Polygon aus einer Polylinie: jeder Stützpunkt wird auf einen vorhandenen Punkt
        /// (Lage höchstens dToleranz entfernt) gefangen oder als neuer Punkt hinzugefügt.
        /// Ein Außenrand ist immer geschlossen.
        /// </summary>
        public CL_aldenorDGM_POLYGON(PolyLine3D clPolyLine, E_aldenorDGM_Poly ePolyType, CL_aldenorDGM_Punkte clPunkte, double dToleranz)
        {
            m_ePolyType = ePolyType;
            if (clPolyLine == null) return;
            for (int i = 0; i < clPolyLine.Count; i++)
            {
                int nIndex = -1;
                if (!clPunkte.PunktExistiert(clPolyLine[i], dToleranz, ref nIndex))
                    clPunkte.AddNewPunkt(clPolyLine[i], null, ref nIndex);
                Add(nIndex);
            }
            bool bClosed = clPolyLine.Closed || ePolyType == E_aldenorDGM_Poly.eDgmPoly_Border;
            if (bClosed && m_vnIndizes.Count > 2 && m_vnIndizes[0] != m_vnIndizes[m_vnIndizes.Count - 1])
                m_vnIndizes.Add(m_vnIndizes[0]);
        }
        #endregion Konstruktoren

        #region Eigenschaften
        /// <summary>Anzahl der Indizes (bei geschlossenen Polygonen einschließlich des wiederholten ersten)</summary>
        public int Count
        {
            get { return m_vnIndizes.Count; }
        }

        /// <summary>Punktindex an der Stelle nIndex</summary>
        public int this[int nIndex]
        {
            get { return m_vnIndizes[nIndex]; }
        }

        /// <summary>TRUE, wenn der letzte Index den ersten wiederholt</summary>
        public bool Closed
        {
            get { return m_vnIndizes.Count > 3 && m_vnIndizes[0] == m_vnIndizes[m_vnIndizes.Count - 1]; }
        }

        /// <summary>Art des Polygons</summary>
        public E_aldenorDGM_Poly PolyType
        {
            get { return m_ePolyType; }
        }
        #endregion Eigenschaften

        #region Methoden
        /// <summary>Hängt einen Punktindex an; ein gleicher Index direkt hintereinander wird übergangen</summary>
        internal void Add(int nIndex)
        {
            if (m_vnIndizes.Count > 0 && m_vnIndizes[m_vnIndizes.Count - 1] == nIndex) return;
            m_vnIndizes.Add(nIndex);
        }

        /// <summary>Kopie mit umgerechneten Indizes (vnNeu[alt] = neu, -1 = Punkt entfällt)</summary>
        internal CL_aldenorDGM_POLYGON Kopie(int[] vnNeu)
        {
            CL_aldenorDGM_POLYGON clKopie = new CL_aldenorDGM_POLYGON(m_ePolyType);
            foreach (int n in m_vnIndizes)
            {
                int nNeu = vnNeu == null ? n : vnNeu[n];
                if (nNeu >= 0) clKopie.Add(nNeu);
            }
            return clKopie;
        }
        #endregion Methoden
    }
}
