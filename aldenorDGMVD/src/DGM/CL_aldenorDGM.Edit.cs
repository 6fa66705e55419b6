using System;
using System.Collections.Generic;
using aldenor.GEO;

namespace aldenor.DGM
{
    /// <summary>
    /// Bearbeiten des Netzes: Attribut interpolieren, Punkt außerhalb des Randes anfügen,
    /// Höhen verschieben und skalieren, Dreiecke löschen (nach Punkt oder Linie) und das
    /// Modell danach verdichten.
    /// </summary>
    public partial class CL_aldenorDGM
    {
        #region Attribut
        /// <summary>Interpoliert das Attribut an der Lage des Punktes (Ebene des Dreiecks nTriang)</summary>
        public bool InterpolPktAttribut(Point3D clPkt, out int nTriang, out double dAttribut)
        {
            double wa, wb;
            dAttribut = 0.0;
            nTriang = Gewichte(clPkt, out wa, out wb);
            if (nTriang < 0) return false;
            CL_aldenorDGM_TRIANG clDr = m_vclDreiecke[nTriang];
            dAttribut = wa * m_clPunkte[clDr.m_lIndPkt1].Attribut + wb * m_clPunkte[clDr.m_lIndPkt2].Attribut + (1.0 - wa - wb) * m_clPunkte[clDr.m_lIndPkt3].Attribut;
            return true;
        }
        #endregion Attribut

        #region Rand
        /// <summary>
        /// TRUE, wenn der Punkt im oder auf dem Rand des Netzes liegt: im Außenrand, ohne
        /// Außenrand innerhalb der Randkanten des Netzes oder in einem Innenrand.
        /// </summary>
        public bool IsPunktInOnDgmRand(Point3D clPkt)
        {
            if (m_clRand != null && m_clRand.Count > 3) return ImPolygon(m_clRand, clPkt);
            bool bInnen = false;
            foreach (int[] vn in Randkanten())
                if (Strahl(m_clPunkte[vn[0]].Koordinaten, m_clPunkte[vn[1]].Koordinaten, clPkt, ref bInnen)) return true;
            foreach (CL_aldenorDGM_POLYGON clPoly in m_vclBruchkanten)
                if (clPoly.PolyType == E_aldenorDGM_Poly.Innerrand && ImPolygon(clPoly, clPkt)) return true;
            return bInnen;
        }

        /// <summary>
        /// Fügt einen Punkt außerhalb des Netzes hinzu (Attribut dHoehe) und verbindet ihn mit jeder
        /// Randkante, die er ganz sieht. Der Außenrand wird über den Punkt geführt.
        /// </summary>
        public bool AddPunktAusserhalbVomRand(Point3D clPkt, double dHoehe)
        {
            List<int[]> vnSichtbar = new List<int[]>();
            List<int[]> vnKanten = new List<int[]>();
            for (int i = 0; i < m_clPunkte.Count; i++)
                foreach (CL_aldenorDGM_Kante clKante in m_clPunkte[i].Kanten)
                    if (i < clKante.IndexPkt2) vnKanten.Add(new int[] { i, clKante.IndexPkt2 });
            foreach (int[] vn in Randkanten())
            {
                Point3D a = m_clPunkte[vn[0]].Koordinaten, b = m_clPunkte[vn[1]].Koordinaten;
                double dL = a.Distance2D(b);
                if (Orient(a, b, clPkt) > -1e-9 * dL * dL) continue;
                bool bFrei = true;
                foreach (int[] vnK in vnKanten)
                {
                    Point3D u = m_clPunkte[vnK[0]].Koordinaten, w = m_clPunkte[vnK[1]].Koordinaten;
                    if (Kreuzen(clPkt, a, u, w) || Kreuzen(clPkt, b, u, w)) { bFrei = false; break; }
                }
                for (int i = 0; bFrei && i < m_clPunkte.Count; i++)
                {
                    Point3D p = m_clPunkte[i].Koordinaten;
                    if (Orient(b, a, p) > 0 && Orient(a, clPkt, p) > 0 && Orient(clPkt, b, p) > 0) bFrei = false;
                }
                if (bFrei) vnSichtbar.Add(vn);
            }
            if (vnSichtbar.Count == 0) return false;
            int nNeu = -1;
            m_clPunkte.AddNewPunkt(clPkt, null, ref nNeu);
            m_clPunkte[nNeu].Attribut = dHoehe;
            foreach (int[] vn in vnSichtbar) AddDreieck(vn[1], vn[0], nNeu);
            if (m_clRand != null)
                m_clRand = PolygonUmbauen(m_clRand, vnRand =>
                {
                    foreach (int[] vn in vnSichtbar) PunktInKante(vnRand, vn[0], vn[1], nNeu);
                    RandBereinigen(vnRand);
                });
            KantenMarkieren();
            return true;
        }

        /// <summary>Kanten mit nur einem Dreieck, so gerichtet, dass das Dreieck links liegt</summary>
        private List<int[]> Randkanten()
        {
            List<int[]> vnRand = new List<int[]>();
            for (int i = 0; i < m_clPunkte.Count; i++)
                foreach (CL_aldenorDGM_Kante clKante in m_clPunkte[i].Kanten)
                {
                    int j = clKante.IndexPkt2;
                    if (clKante.CountTriang != 1 || i > j) continue;
                    int c = clKante.Dreieck1.Index3(i, j);
                    bool bLinks = Orient(m_clPunkte[i].Koordinaten, m_clPunkte[j].Koordinaten, m_clPunkte[c].Koordinaten) > 0;
                    vnRand.Add(bLinks ? new int[] { i, j } : new int[] { j, i });
                }
            return vnRand;
        }

        /// <summary>Punkt-in-Polygon (Strahlverfahren), auf dem Polygon gilt als innen</summary>
        private bool ImPolygon(CL_aldenorDGM_POLYGON clPoly, Point3D p)
        {
            bool bInnen = false;
            for (int i = 0, j = clPoly.Count - 1; i < clPoly.Count; j = i++)
                if (Strahl(m_clPunkte[clPoly[j]].Koordinaten, m_clPunkte[clPoly[i]].Koordinaten, p, ref bInnen)) return true;
            return bInnen;
        }

        /// <summary>Schaltet bInnen um, wenn der Strahl von p nach +X die Strecke a–b kreuzt; TRUE, wenn p auf ihr liegt</summary>
        private static bool Strahl(Point3D a, Point3D b, Point3D p, ref bool bInnen)
        {
            if (Orient(a, b, p) == 0.0 && p.X >= Math.Min(a.X, b.X) && p.X <= Math.Max(a.X, b.X)
                && p.Y >= Math.Min(a.Y, b.Y) && p.Y <= Math.Max(a.Y, b.Y)) return true;
            if ((a.Y > p.Y) != (b.Y > p.Y) && p.X < (b.X - a.X) * (p.Y - a.Y) / (b.Y - a.Y) + a.X) bInnen = !bInnen;
            return false;
        }

        /// <summary>TRUE, wenn die Strecken p–q und a–b sich echt kreuzen</summary>
        private static bool Kreuzen(Point3D p, Point3D q, Point3D a, Point3D b)
        {
            double d1 = Orient(a, b, p), d2 = Orient(a, b, q), d3 = Orient(p, q, a), d4 = Orient(p, q, b);
            return ((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0));
        }

        /// <summary>Entfernt Umkehrungen x y x → x aus dem geschlossenen Rand</summary>
        private static void RandBereinigen(List<int> vn)
        {
            if (vn.Count > 1 && vn[0] == vn[vn.Count - 1]) vn.RemoveAt(vn.Count - 1);
            for (int i = 0; vn.Count > 2 && i < vn.Count; i++)
            {
                int n = vn.Count, j = (i + 1) % n;
                if (vn[(i + n - 1) % n] != vn[j]) continue;
                vn.RemoveAt(Math.Max(i, j));
                vn.RemoveAt(Math.Min(i, j));
                i = -1;
            }
            if (vn.Count > 2) vn.Add(vn[0]);
            else vn.Clear();
        }
        #endregion Rand

        #region Höhen
        /// <summary>Verschiebt alle Höhen um dOffset</summary>
        public void Translation_Z(double dOffset)
        {
            if (dOffset == 0.0) return;
            for (int i = 0; i < m_clPunkte.Count; i++) m_clPunkte[i].Koordinaten.Z += dOffset;
            m_clPunkte.m_dZ_min += dOffset;
            m_clPunkte.m_dZ_max += dOffset;
            m_bCoordinatesModified = true;
        }

        /// <summary>Skaliert alle Höhen mit dFaktor</summary>
        public void Scale_Z(double dFaktor)
        {
            if (dFaktor == 1.0) return;
            for (int i = 0; i < m_clPunkte.Count; i++) m_clPunkte[i].Koordinaten.Z *= dFaktor;
            double dMin = m_clPunkte.m_dZ_min * dFaktor, dMax = m_clPunkte.m_dZ_max * dFaktor;
            m_clPunkte.m_dZ_min = Math.Min(dMin, dMax);
            m_clPunkte.m_dZ_max = Math.Max(dMin, dMax);
            m_bCoordinatesModified = true;
        }
        #endregion Höhen

        #region Dreiecke
        /// <summary>
        /// TRUE, wenn das Viereck der Dreiecke an der Kante nKantePkt1–nKantePkt2 mit den
        /// Gegenpunkten nGegenPkt1 und nGegenPkt2 echt konvex ist (die Diagonalen kreuzen sich).
        /// </summary>
        public bool Dreieckspaar_konvex(int nKantePkt1, int nKantePkt2, int nGegenPkt1, int nGegenPkt2)
        {
            return Kreuzen(m_clPunkte[nKantePkt1].Koordinaten, m_clPunkte[nKantePkt2].Koordinaten,
                m_clPunkte[nGegenPkt1].Koordinaten, m_clPunkte[nGegenPkt2].Koordinaten);
        }

        /// <summary>
        /// Löscht die Dreiecke, durch deren Inneres die Linie clPkt1–clPkt2 (Lage) geht, vom Netzrand
        /// her zuerst (damit der Außenrand ihnen folgt)
        /// </summary>
        public bool DeleteTrianglesByLine(Point3D clPkt1, Point3D clPkt2)
        {
            List<int> vnTreffer = new List<int>();
            Point3D clMitte = new Point3D((clPkt1.X + clPkt2.X) / 2.0, (clPkt1.Y + clPkt2.Y) / 2.0, 0.0);
            for (int t = 0; t < m_vclDreiecke.Count; t++)
            {
                CL_aldenorDGM_TRIANG clDr = m_vclDreiecke[t];
                if (clDr.m_lIndPkt1 < 0) continue;
                Point3D[] vp = { m_clPunkte[clDr.m_lIndPkt1].Koordinaten, m_clPunkte[clDr.m_lIndPkt2].Koordinaten, m_clPunkte[clDr.m_lIndPkt3].Koordinaten };
                double dS = Math.Sign(Orient(vp[0], vp[1], vp[2]));
                bool bTreffer = false;
                foreach (Point3D p in new Point3D[] { clPkt1, clPkt2, clMitte })
                    bTreffer |= dS * Orient(vp[0], vp[1], p) > 0 && dS * Orient(vp[1], vp[2], p) > 0 && dS * Orient(vp[2], vp[0], p) > 0;
                for (int k = 0; k < 3; k++) bTreffer |= Kreuzen(clPkt1, clPkt2, vp[k], vp[(k + 1) % 3]);
                if (bTreffer) vnTreffer.Add(t);
            }
            bool bGeloescht = vnTreffer.Count > 0;
            while (vnTreffer.Count > 0)
            {
                int nVorher = vnTreffer.Count;
                vnTreffer.RemoveAll(t => AmNetzrand(t) && Loeschen(t));
                if (vnTreffer.Count == nVorher) { Loeschen(vnTreffer[0]); vnTreffer.RemoveAt(0); }
            }
            return bGeloescht;
        }

        /// <summary>TRUE, wenn eine Kante des Dreiecks t nur dieses Dreieck hat</summary>
        private bool AmNetzrand(int t)
        {
            CL_aldenorDGM_TRIANG clDr = m_vclDreiecke[t];
            int[] vn = { clDr.m_lIndPkt1, clDr.m_lIndPkt2, clDr.m_lIndPkt3 };
            for (int k = 0; k < 3; k++)
            {
                int nKante = m_clPunkte[vn[k]].SucheKante(vn[(k + 1) % 3]);
                if (nKante >= 0 && m_clPunkte[vn[k]].Kanten[nKante].CountTriang == 1) return true;
            }
            return false;
        }

        private bool Loeschen(int t)
        {
            UpdateBrksAndDelTriang(t);
            return true;
        }

        /// <summary>
        /// Löscht das Dreieck nTriang (Punkte -1). Liegt es am Außenrand, wird der Rand über seinen
        /// dritten Punkt geführt; Bruchkanten, deren Kante damit wegfällt, werden dort getrennt.
        /// </summary>
        public void UpdateBrksAndDelTriang(int nTriang)
        {
            CL_aldenorDGM_TRIANG clDr = m_vclDreiecke[nTriang];
            if (clDr.m_lIndPkt1 < 0) return;
            int[] vn = { clDr.m_lIndPkt1, clDr.m_lIndPkt2, clDr.m_lIndPkt3 };
            KantenAustragen(clDr);
            clDr.m_lIndPkt1 = clDr.m_lIndPkt2 = clDr.m_lIndPkt3 = -1;

            if (m_clRand != null)
                m_clRand = PolygonUmbauen(m_clRand, vnRand =>
                {
                    for (int k = 0; k < 3; k++)
                    {
                        int nAnz = vnRand.Count;
                        PunktInKante(vnRand, vn[k], vn[(k + 1) % 3], vn[(k + 2) % 3]);
                        if (vnRand.Count > nAnz) break;
                    }
                    RandBereinigen(vnRand);
                });
            if (m_clRand != null && m_clRand.Count < 4) m_clRand = null;

            List<CL_aldenorDGM_POLYGON> vclNeu = new List<CL_aldenorDGM_POLYGON>();
            foreach (CL_aldenorDGM_POLYGON clPoly in m_vclBruchkanten)
            {
                CL_aldenorDGM_POLYGON clTeil = new CL_aldenorDGM_POLYGON(clPoly.PolyType);
                for (int i = 0; i < clPoly.Count; i++)
                {
                    int nNeben = -1;
                    if (i > 0 && Array.IndexOf(vn, clPoly[i]) >= 0 && Array.IndexOf(vn, clPoly[i - 1]) >= 0
                        && m_clPunkte.GetKante(clPoly[i - 1], clPoly[i], ref nNeben) < 0)
                    {
                        if (clTeil.Count > 1) vclNeu.Add(clTeil);
                        clTeil = new CL_aldenorDGM_POLYGON(clPoly.PolyType);
                    }
                    clTeil.Add(clPoly[i]);
                }
                if (clTeil.Count > 1) vclNeu.Add(clTeil);
            }
            m_vclBruchkanten.Clear();
            m_vclBruchkanten.AddRange(vclNeu);
        }

        /// <summary>
        /// Entfernt die gelöschten Dreiecke aus der Liste, mit bPunkteEntfernen auch die Punkte ohne
        /// Dreieck (Indizes in Dreiecken und Polygonen werden umgerechnet), und baut die Kanten neu auf.
        /// </summary>
        public void KomprimiereDGM(bool bPunkteEntfernen)
        {
            m_vclDreiecke.RemoveAll(clDr => clDr.m_lIndPkt1 < 0);
            m_nLetztesDreieck = 0;
            if (bPunkteEntfernen)
            {
                int[] vnNeu = new int[m_clPunkte.Count];
                for (int i = 0; i < vnNeu.Length; i++) vnNeu[i] = -1;
                foreach (CL_aldenorDGM_TRIANG clDr in m_vclDreiecke)
                    vnNeu[clDr.m_lIndPkt1] = vnNeu[clDr.m_lIndPkt2] = vnNeu[clDr.m_lIndPkt3] = 0;
                CL_aldenorDGM_Punkte clAlt = m_clPunkte.FlatClone();
                m_clPunkte.Clear();
                for (int i = 0; i < vnNeu.Length; i++)
                {
                    if (vnNeu[i] < 0) continue;
                    vnNeu[i] = m_clPunkte.Count;
                    m_clPunkte.Add(clAlt[i]);
                }
                foreach (CL_aldenorDGM_TRIANG clDr in m_vclDreiecke)
                {
                    clDr.m_lIndPkt1 = vnNeu[clDr.m_lIndPkt1];
                    clDr.m_lIndPkt2 = vnNeu[clDr.m_lIndPkt2];
                    clDr.m_lIndPkt3 = vnNeu[clDr.m_lIndPkt3];
                }
                for (int i = m_vclBruchkanten.Count - 1; i >= 0; i--)
                {
                    m_vclBruchkanten[i] = m_vclBruchkanten[i].Kopie(vnNeu);
                    if (m_vclBruchkanten[i].Count < 2) m_vclBruchkanten.RemoveAt(i);
                }
                if (m_clRand != null)
                {
                    m_clRand = PolygonUmbauen(m_clRand.Kopie(vnNeu), RandBereinigen);
                    if (m_clRand.Count < 4) m_clRand = null;
                }
            }
            KantenAufbauen();
        }
        #endregion Dreiecke
    }
}
