using System;
using System.Collections.Generic;
using aldenor.GEO;

namespace aldenor.DGM
{
    /// <summary>
    /// DGM: die Punkte des Netzes. Führt die Ausdehnung (m_dR/H/Z_min/max) beim Hinzufügen mit.
    /// </summary>
    public class CL_aldenorDGM_Punkte
    {
        #region Variablen
        private List<CL_aldenorDGM_Punkt> m_vclPunkte = new List<CL_aldenorDGM_Punkt>();

        /// <summary>kleinster Rechtswert</summary>
        public double m_dR_min = double.MaxValue;
        /// <summary>größter Rechtswert</summary>
        public double m_dR_max = -double.MaxValue;
        /// <summary>kleinster Hochwert</summary>
        public double m_dH_min = double.MaxValue;
        /// <summary>größter Hochwert</summary>
        public double m_dH_max = -double.MaxValue;
        /// <summary>kleinste Höhe</summary>
        public double m_dZ_min = double.MaxValue;
        /// <summary>größte Höhe</summary>
        public double m_dZ_max = -double.MaxValue;

        /// <summary>Anzahl identischer Punkte (Ergebnis von CheckIdentPkt)</summary>
        public int m_lAnzPktIdent = 0;
        #endregion Variablen

        #region Eigenschaften
        /// <summary>Anzahl der Punkte</summary>
        public int Count
        {
            get { return m_vclPunkte.Count; }
        }

        /// <summary>Punkt mit dem Index nIndex</summary>
        public CL_aldenorDGM_Punkt this[int nIndex]
        {
            get { return m_vclPunkte[nIndex]; }
        }
        #endregion Eigenschaften

        #region Methoden
        /// <summary>Entfernt alle Punkte und setzt die Ausdehnung zurück</summary>
        public void Clear()
        {
            m_vclPunkte.Clear();
            m_dR_min = m_dH_min = m_dZ_min = double.MaxValue;
            m_dR_max = m_dH_max = m_dZ_max = -double.MaxValue;
            m_lAnzPktIdent = 0;
        }

        /// <summary>
        /// Sucht einen Punkt, der in der Lage (X, Y) höchstens dToleranz vom Punkt entfernt ist.
        /// TRUE und dessen Index in nIndex, wenn gefunden.
        /// </summary>
        public bool PunktExistiert(Point3D clPunkt, double dToleranz, ref int nIndex)
        {
            for (int i = 0; i < m_vclPunkte.Count; i++)
            {
                Point3D clKoord = m_vclPunkte[i].Koordinaten;
                if (Math.Abs(clKoord.X - clPunkt.X) > dToleranz || Math.Abs(clKoord.Y - clPunkt.Y) > dToleranz)
                    continue;
                if (clKoord.Distance2D(clPunkt) <= dToleranz)
                {
                    nIndex = i;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Hängt eine Kopie des Punktes an (mit Punktnummer, null = keine) und liefert seinen Index.
        /// </summary>
        public bool AddNewPunkt(Point3D clPunkt, string csPunktNr, ref int nIndex)
        {
            if (clPunkt == null) return false;
            Add(new CL_aldenorDGM_Punkt(new Point3D(clPunkt), csPunktNr));
            nIndex = m_vclPunkte.Count - 1;
            return true;
        }

        /// <summary>Hängt einen Punkt an und führt die Ausdehnung nach</summary>
        internal void Add(CL_aldenorDGM_Punkt clPunkt)
        {
            m_vclPunkte.Add(clPunkt);
            Point3D p = clPunkt.Koordinaten;
            m_dR_min = Math.Min(m_dR_min, p.X); m_dR_max = Math.Max(m_dR_max, p.X);
            m_dH_min = Math.Min(m_dH_min, p.Y); m_dH_max = Math.Max(m_dH_max, p.Y);
            m_dZ_min = Math.Min(m_dZ_min, p.Z); m_dZ_max = Math.Max(m_dZ_max, p.Z);
        }

        /// <summary>Flache Kopie: neue Liste mit denselben Punktobjekten</summary>
        public CL_aldenorDGM_Punkte FlatClone()
        {
            CL_aldenorDGM_Punkte clKopie = new CL_aldenorDGM_Punkte();
            foreach (CL_aldenorDGM_Punkt clPunkt in m_vclPunkte) clKopie.Add(clPunkt);
            return clKopie;
        }

        /// <summary>
        /// Zählt die Punkte, die in der Lage höchstens dToleranz von einem früheren Punkt
        /// entfernt sind, nach m_lAnzPktIdent.
        /// </summary>
        public void CheckIdentPkt(double dToleranz)
        {
            m_lAnzPktIdent = 0;
            List<int> vnSortiert = new List<int>();
            for (int i = 0; i < m_vclPunkte.Count; i++) vnSortiert.Add(i);
            vnSortiert.Sort((a, b) => m_vclPunkte[a].Koordinaten.X.CompareTo(m_vclPunkte[b].Koordinaten.X));
            for (int i = 0; i < vnSortiert.Count; i++)
            {
                Point3D p = m_vclPunkte[vnSortiert[i]].Koordinaten;
                for (int j = i - 1; j >= 0; j--)
                {
                    Point3D q = m_vclPunkte[vnSortiert[j]].Koordinaten;
                    if (p.X - q.X > dToleranz) break;
                    if (p.Distance2D(q) <= dToleranz)
                    {
                        m_lAnzPktIdent++;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Sucht die Kante nIndPkt1 → nIndPkt2. Liefert ihren Index in Punkte[nIndPkt1].Kanten
        /// (-1 wenn nicht vorhanden) und in nIndGegenKante den Index der Gegenkante in Punkte[nIndPkt2].Kanten.
        /// </summary>
        public int GetKante(int nIndPkt1, int nIndPkt2, ref int nIndGegenKante)
        {
            if (nIndPkt1 < 0 || nIndPkt1 >= Count || nIndPkt2 < 0 || nIndPkt2 >= Count) return -1;
            int nKante = m_vclPunkte[nIndPkt1].SucheKante(nIndPkt2);
            if (nKante >= 0) nIndGegenKante = m_vclPunkte[nIndPkt2].SucheKante(nIndPkt1);
            return nKante;
        }

        /// <summary>Art der Kante nIndPkt1 – nIndPkt2 (not_Break, wenn keine Bruch- oder Randkante)</summary>
        public aldenorDGM_BrkCode IsBruchkante(int nIndPkt1, int nIndPkt2)
        {
            int nGegen = -1;
            int nKante = GetKante(nIndPkt1, nIndPkt2, ref nGegen);
            if (nKante < 0) return aldenorDGM_BrkCode.not_Break;
            return m_vclPunkte[nIndPkt1].Kanten[nKante].BrkCode;
        }

        /// <summary>
        /// Einfallen und Streichen der Ebene durch drei Punkte (wie aldenorGeo.EinfallenStreichen),
        /// in gon, ohne bGon in Grad; dDiff = Höhenunterschied der drei Punkte.
        /// </summary>
        public void Einfallen(int nIndPkt1, int nIndPkt2, int nIndPkt3, bool bGon, out double dEinfallen, out double dStreichen, out double dDiff)
        {
            Point3D[] vPkt = { this[nIndPkt1].Koordinaten, this[nIndPkt2].Koordinaten, this[nIndPkt3].Koordinaten };
            double dHorizontal;
            aldenorGeo.EinfallenStreichen(vPkt, 3, out dHorizontal, out dEinfallen, out dStreichen);
            dDiff = Math.Max(vPkt[0].Z, Math.Max(vPkt[1].Z, vPkt[2].Z)) - Math.Min(vPkt[0].Z, Math.Min(vPkt[1].Z, vPkt[2].Z));
            if (!bGon)
            {
                dEinfallen *= 0.9;
                dStreichen *= 0.9;
            }
        }
        #endregion Methoden
    }
}
