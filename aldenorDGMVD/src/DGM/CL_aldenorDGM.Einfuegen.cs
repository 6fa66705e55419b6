// written by issue 11
using System;
using System.Collections.Generic;
using aldenor.GEO;

namespace aldenor.DGM
{
    /// <summary>
    /// Netz ändern: Punkt in ein Dreieck (oder auf eine Kante) einfügen, gemeinsame Kante zweier
    /// Dreiecke tauschen. Die Kanten der Punkte werden dabei nachgeführt.
    /// </summary>
    public partial class CL_aldenorDGM
    {
        #region Punkt einfügen
        /// <summary>
        /// Fügt einen Punkt in das Netz ein: das Dreieck, in dem er liegt, wird in drei geteilt,
        /// liegt er auf einer Kante, werden die beiden Dreiecke an ihr in je zwei geteilt
        /// (Bruchkanten und Rand erhalten den Punkt). Die Suche beginnt beim Dreieck nStartTriang.
        /// FALSE außerhalb des Netzes oder auf einem Eckpunkt.
        /// </summary>
        public bool PunktInclTriangHinzufuegen(Point3D clPkt, int nStartTriang, out int nNeuerPunkt)
        {
            nNeuerPunkt = -1;
            int nTriang = SucheDreieckFuerPkt(clPkt, nStartTriang);
            if (nTriang < 0) return false;
            CL_aldenorDGM_TRIANG clDr = m_vclDreiecke[nTriang];
            int[] vn = { clDr.m_lIndPkt1, clDr.m_lIndPkt2, clDr.m_lIndPkt3 };
            int kKante = -1;
            for (int k = 0; k < 3; k++)
            {
                Point3D a = m_clPunkte[vn[k]].Koordinaten, b = m_clPunkte[vn[(k + 1) % 3]].Koordinaten;
                double dL = a.Distance2D(b);
                if (a.Distance2D(clPkt) <= 1e-9 * dL) return false;
                if (Math.Abs(Orient(a, b, clPkt)) <= 1e-9 * dL * dL) kKante = k;
            }
            m_clPunkte.AddNewPunkt(clPkt, null, ref nNeuerPunkt);
            int p = nNeuerPunkt;
            if (kKante < 0)
            {
                KantenAustragen(clDr);
                DreieckSetzen(clDr, vn[0], vn[1], p);
                KantenEintragen(clDr);
                AddDreieck(vn[1], vn[2], p);
                AddDreieck(vn[2], vn[0], p);
                return true;
            }
            int nA = vn[kKante], nB = vn[(kKante + 1) % 3];
            CL_aldenorDGM_Kante clKante = m_clPunkte[nA].Kanten[m_clPunkte[nA].SucheKante(nB)];
            CL_aldenorDGM_TRIANG clNachbar = clKante.Dreieck1 == clDr ? clKante.Dreieck2 : clKante.Dreieck1;
            DreieckTeilen(clDr, nA, nB, p);
            if (clNachbar != null) DreieckTeilen(clNachbar, nA, nB, p);
            PolygoneUmbauen(vnPoly => PunktInKante(vnPoly, nA, nB, p));
            KantenMarkieren();
            return true;
        }

        /// <summary>Teilt das Dreieck an seiner Kante a–b durch den Punkt p in zwei Dreiecke</summary>
        private void DreieckTeilen(CL_aldenorDGM_TRIANG clDr, int a, int b, int p)
        {
            int[] vn = { clDr.m_lIndPkt1, clDr.m_lIndPkt2, clDr.m_lIndPkt3 };
            int k = 0;
            while (!((vn[k] == a || vn[k] == b) && (vn[(k + 1) % 3] == a || vn[(k + 1) % 3] == b))) k++;
            int u = vn[k], w = vn[(k + 1) % 3], o = vn[(k + 2) % 3];
            KantenAustragen(clDr);
            DreieckSetzen(clDr, u, p, o);
            KantenEintragen(clDr);
            AddDreieck(p, w, o);
        }
        #endregion Punkt einfügen

        #region Dreiecke tauschen
        /// <summary>
        /// Tauscht die gemeinsame Kante nKantePkt1–nKantePkt2 der Dreiecke clDreieck1 (Gegenpunkt
        /// nGegenPkt1) und clDreieck2 (Gegenpunkt nGegenPkt2) gegen die Kante nGegenPkt1–nGegenPkt2.
        /// FALSE, wenn die Dreiecke diese Kante nicht teilen oder das Viereck nicht konvex ist.
        /// </summary>
        public bool TauscheDreiecke(CL_aldenorDGM_TRIANG clDreieck1, CL_aldenorDGM_TRIANG clDreieck2, int nKantePkt1, int nKantePkt2, int nGegenPkt1, int nGegenPkt2)
        {
            if (clDreieck1 == null || clDreieck2 == null
                || clDreieck1.Index3(nKantePkt1, nKantePkt2) != nGegenPkt1 || clDreieck2.Index3(nKantePkt1, nKantePkt2) != nGegenPkt2)
                return false;
            if (!Dreieckspaar_konvex(nKantePkt1, nKantePkt2, nGegenPkt1, nGegenPkt2)) return false;
            KantenAustragen(clDreieck1);
            KantenAustragen(clDreieck2);
            DreieckSetzen(clDreieck1, nGegenPkt1, nKantePkt1, nGegenPkt2);
            DreieckSetzen(clDreieck2, nGegenPkt2, nKantePkt2, nGegenPkt1);
            KantenEintragen(clDreieck1);
            KantenEintragen(clDreieck2);
            KantenMarkieren();
            return true;
        }
        #endregion Dreiecke tauschen

        #region Hilfen
        /// <summary>Setzt die Punkte des Dreiecks gegen den Uhrzeigersinn</summary>
        private void DreieckSetzen(CL_aldenorDGM_TRIANG clDr, int a, int b, int c)
        {
            bool bLinks = Orient(m_clPunkte[a].Koordinaten, m_clPunkte[b].Koordinaten, m_clPunkte[c].Koordinaten) >= 0.0;
            clDr.m_lIndPkt1 = a;
            clDr.m_lIndPkt2 = bLinks ? b : c;
            clDr.m_lIndPkt3 = bLinks ? c : b;
        }

        /// <summary>Trägt ein Dreieck aus den Kanten seiner Punkte aus; Kanten ohne Dreieck entfallen</summary>
        private void KantenAustragen(CL_aldenorDGM_TRIANG clDr)
        {
            int[] vn = { clDr.m_lIndPkt1, clDr.m_lIndPkt2, clDr.m_lIndPkt3 };
            for (int k = 0; k < 6; k++)
            {
                CL_aldenorDGM_Punkt clPkt = m_clPunkte[vn[k % 3]];
                int nKante = clPkt.SucheKante(vn[(k + 1 + k / 3) % 3]);
                if (nKante < 0) continue;
                CL_aldenorDGM_Kante clKante = clPkt.Kanten[nKante];
                if (clKante.Dreieck1 == clDr) { clKante.Dreieck1 = clKante.Dreieck2; clKante.Dreieck2 = null; }
                else if (clKante.Dreieck2 == clDr) clKante.Dreieck2 = null;
                if (clKante.CountTriang == 0) clPkt.Kanten.RemoveAt(nKante);
            }
        }

        /// <summary>Baut Bruchkanten und Rand über ihre Punktliste um (fnUmbau ändert die Liste)</summary>
        private void PolygoneUmbauen(Action<List<int>> fnUmbau)
        {
            for (int i = 0; i < m_vclBruchkanten.Count; i++) m_vclBruchkanten[i] = PolygonUmbauen(m_vclBruchkanten[i], fnUmbau);
            if (m_clRand != null) m_clRand = PolygonUmbauen(m_clRand, fnUmbau);
        }

        private static CL_aldenorDGM_POLYGON PolygonUmbauen(CL_aldenorDGM_POLYGON clPoly, Action<List<int>> fnUmbau)
        {
            List<int> vn = new List<int>();
            for (int i = 0; i < clPoly.Count; i++) vn.Add(clPoly[i]);
            fnUmbau(vn);
            CL_aldenorDGM_POLYGON clNeu = new CL_aldenorDGM_POLYGON(clPoly.PolyType);
            foreach (int n in vn) clNeu.Add(n);
            return clNeu;
        }

        /// <summary>Setzt p zwischen jedes Paar a, b (oder b, a), das in der Liste aufeinander folgt</summary>
        private static void PunktInKante(List<int> vn, int a, int b, int p)
        {
            for (int i = vn.Count - 1; i > 0; i--)
                if ((vn[i - 1] == a && vn[i] == b) || (vn[i - 1] == b && vn[i] == a)) vn.Insert(i, p);
        }
        #endregion Hilfen
    }
}
