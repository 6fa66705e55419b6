using System;
using System.Collections.Generic;
using aldenor.GEO;

namespace aldenor.DGM
{
    public partial class CL_aldenorDGM
    {
        #region Topologie
        /// <summary>
        /// Hängt das Dreieck (nIndPkt1, nIndPkt2, nIndPkt3) an und trägt es in die Kanten seiner
        /// Punkte ein (Kante je Richtung, mit ein oder zwei angrenzenden Dreiecken).
        /// Liefert den Index des neuen Dreiecks.
        /// </summary>
        public int AddDreieck(int nIndPkt1, int nIndPkt2, int nIndPkt3)
        {
            CL_aldenorDGM_TRIANG clDreieck = new CL_aldenorDGM_TRIANG(nIndPkt1, nIndPkt2, nIndPkt3);
            m_vclDreiecke.Add(clDreieck);
            KantenEintragen(clDreieck);
            return m_vclDreiecke.Count - 1;
        }

        /// <summary>Trägt ein Dreieck in die Kanten seiner drei Punkte ein</summary>
        private void KantenEintragen(CL_aldenorDGM_TRIANG clDreieck)
        {
            int[] vn = { clDreieck.m_lIndPkt1, clDreieck.m_lIndPkt2, clDreieck.m_lIndPkt3 };
            for (int k = 0; k < 3; k++)
            {
                int a = vn[k], b = vn[(k + 1) % 3];
                if (a < 0 || b < 0 || a >= m_clPunkte.Count || b >= m_clPunkte.Count || a == b) continue;
                KanteHolen(a, b).AddDreieck(clDreieck);
                KanteHolen(b, a).AddDreieck(clDreieck);
            }
        }

        /// <summary>Die Kante a → b im Kantenverzeichnis von a (wird bei Bedarf angelegt)</summary>
        private CL_aldenorDGM_Kante KanteHolen(int a, int b)
        {
            CL_aldenorDGM_Punkt clPkt = m_clPunkte[a];
            int k = clPkt.SucheKante(b);
            if (k >= 0) return clPkt.Kanten[k];
            CL_aldenorDGM_Kante clKante = new CL_aldenorDGM_Kante(b);
            clPkt.Kanten.Add(clKante);
            return clKante;
        }

        /// <summary>
        /// Baut die Kanten aller Punkte aus den Dreiecken neu auf und markiert
        /// Bruchkanten, Innen- und Außenrand.
        /// </summary>
        private void KantenAufbauen()
        {
            for (int i = 0; i < m_clPunkte.Count; i++) m_clPunkte[i].Kanten.Clear();
            foreach (CL_aldenorDGM_TRIANG clDr in m_vclDreiecke)
                if (clDr.m_lIndPkt1 >= 0) KantenEintragen(clDr);
            KantenMarkieren();
        }

        /// <summary>Setzt die Kantenart der Kanten, die auf Bruchkanten oder Rändern liegen</summary>
        private void KantenMarkieren()
        {
            List<CL_aldenorDGM_POLYGON> vclPolygone = new List<CL_aldenorDGM_POLYGON>(m_vclBruchkanten);
            if (m_clRand != null) vclPolygone.Add(m_clRand);
            foreach (CL_aldenorDGM_POLYGON clPoly in vclPolygone)
            {
                aldenorDGM_BrkCode eCode = clPoly.PolyType == E_aldenorDGM_Poly.Innerrand ? aldenorDGM_BrkCode.Innerrand
                    : clPoly.PolyType == E_aldenorDGM_Poly.eDgmPoly_Border ? aldenorDGM_BrkCode.Aussenrand : aldenorDGM_BrkCode.Bruchkante;
                for (int i = 1; i < clPoly.Count; i++)
                {
                    int a = clPoly[i - 1], b = clPoly[i];
                    if (a < 0 || b < 0 || a >= m_clPunkte.Count || b >= m_clPunkte.Count) continue;
                    int k = m_clPunkte[a].SucheKante(b);
                    if (k >= 0) m_clPunkte[a].Kanten[k].BrkCode = eCode;
                    k = m_clPunkte[b].SucheKante(a);
                    if (k >= 0) m_clPunkte[b].Kanten[k].BrkCode = eCode;
                }
            }
        }
        #endregion Topologie

        #region Punktsuche und Höheninterpolation
        /// <summary>Zuletzt gefundenes Dreieck (Suchbeginn der nächsten Interpolation)</summary>
        private int m_nLetztesDreieck = 0;

        /// <summary>
        /// Index des Dreiecks, das den Punkt (Lage) enthält (Rand eingeschlossen), -1 außerhalb.
        /// Die Suche beginnt beim Dreieck nStartTriang.
        /// </summary>
        public int SucheDreieckFuerPkt(Point3D clPkt, int nStartTriang = 0)
        {
            int nAnzahl = m_vclDreiecke.Count;
            if (nAnzahl == 0 || clPkt == null) return -1;
            if (nStartTriang < 0 || nStartTriang >= nAnzahl) nStartTriang = 0;
            for (int n = 0; n < nAnzahl; n++)
            {
                int i = (nStartTriang + n) % nAnzahl;
                if (PunktImDreieck(m_vclDreiecke[i], clPkt)) return i;
            }
            return -1;
        }

        /// <summary>TRUE, wenn der Punkt in der Lage im Dreieck oder auf seinem Rand liegt</summary>
        private bool PunktImDreieck(CL_aldenorDGM_TRIANG clDr, Point3D p)
        {
            if (clDr.m_lIndPkt1 < 0) return false;
            Point3D a = m_clPunkte[clDr.m_lIndPkt1].Koordinaten;
            Point3D b = m_clPunkte[clDr.m_lIndPkt2].Koordinaten;
            Point3D c = m_clPunkte[clDr.m_lIndPkt3].Koordinaten;
            if (p.X < Math.Min(a.X, Math.Min(b.X, c.X)) - 1e-9 || p.X > Math.Max(a.X, Math.Max(b.X, c.X)) + 1e-9 ||
                p.Y < Math.Min(a.Y, Math.Min(b.Y, c.Y)) - 1e-9 || p.Y > Math.Max(a.Y, Math.Max(b.Y, c.Y)) + 1e-9)
                return false;
            double dFlaeche = Orient(a, b, c);
            if (dFlaeche == 0.0) return false;
            double dEps = -1e-12 * Math.Abs(dFlaeche);
            double d1 = Orient(a, b, p), d2 = Orient(b, c, p), d3 = Orient(c, a, p);
            if (dFlaeche < 0) { d1 = -d1; d2 = -d2; d3 = -d3; }
            return d1 >= dEps && d2 >= dEps && d3 >= dEps;
        }

        /// <summary>Doppelte vorzeichenbehaftete Fläche (positiv, wenn c links von a→b liegt)</summary>
        private static double Orient(Point3D a, Point3D b, Point3D c)
        {
            return (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
        }

        /// <summary>
        /// Setzt clPkt.Z auf die Höhe des Netzes an der Lage des Punktes (Ebene des Dreiecks).
        /// nTriang ist das gefundene Dreieck; FALSE (und -1) außerhalb des Netzes.
        /// </summary>
        public bool InterpolPktHoehe(Point3D clPkt, out int nTriang)
        {
            double wa, wb;
            nTriang = Gewichte(clPkt, out wa, out wb);
            if (nTriang < 0) return false;
            CL_aldenorDGM_TRIANG clDr = m_vclDreiecke[nTriang];
            clPkt.Z = wa * m_clPunkte[clDr.m_lIndPkt1].Koordinaten.Z + wb * m_clPunkte[clDr.m_lIndPkt2].Koordinaten.Z
                + (1.0 - wa - wb) * m_clPunkte[clDr.m_lIndPkt3].Koordinaten.Z;
            return true;
        }

        /// <summary>
        /// Dreieck an der Lage des Punktes (Rückgabe, negativ außerhalb des Netzes) und die Gewichte
        /// seiner ersten beiden Ecken; die dritte wiegt 1 - wa - wb
        /// </summary>
        private int Gewichte(Point3D clPkt, out double wa, out double wb)
        {
            wa = wb = 0.0;
            int nTriang = SucheDreieckFuerPkt(clPkt, m_nLetztesDreieck);
            if (nTriang < 0) return nTriang;
            m_nLetztesDreieck = nTriang;
            CL_aldenorDGM_TRIANG clDr = m_vclDreiecke[nTriang];
            Point3D a = m_clPunkte[clDr.m_lIndPkt1].Koordinaten;
            Point3D b = m_clPunkte[clDr.m_lIndPkt2].Koordinaten;
            Point3D c = m_clPunkte[clDr.m_lIndPkt3].Koordinaten;
            double dFlaeche = Orient(a, b, c);
            wa = Orient(b, c, clPkt) / dFlaeche;
            wb = Orient(c, a, clPkt) / dFlaeche;
            return nTriang;
        }
        #endregion Punktsuche und Höheninterpolation

        #region Teilnetz
        /// <summary>
        /// Kopiert die Dreiecke, die ganz im Rechteck clPktMin–clPktMax (Lage) liegen, mit ihren
        /// Punkten (neu nummeriert) in das Modell clZiel. FALSE, wenn kein Dreieck darin liegt.
        /// </summary>
        public bool iCreateSubNet(CL_aldenorDGM clZiel, Point3D clPktMin, Point3D clPktMax)
        {
            if (clZiel == null || clPktMin == null || clPktMax == null) return false;
            double dXmin = Math.Min(clPktMin.X, clPktMax.X), dXmax = Math.Max(clPktMin.X, clPktMax.X);
            double dYmin = Math.Min(clPktMin.Y, clPktMax.Y), dYmax = Math.Max(clPktMin.Y, clPktMax.Y);
            Func<int, bool> fnInnen = n =>
            {
                Point3D p = m_clPunkte[n].Koordinaten;
                return p.X >= dXmin && p.X <= dXmax && p.Y >= dYmin && p.Y <= dYmax;
            };

            clZiel.Clear();
            int[] vnNeu = new int[m_clPunkte.Count];
            for (int i = 0; i < vnNeu.Length; i++) vnNeu[i] = -1;
            foreach (CL_aldenorDGM_TRIANG clDr in m_vclDreiecke)
            {
                if (clDr.m_lIndPkt1 < 0) continue;
                if (!fnInnen(clDr.m_lIndPkt1) || !fnInnen(clDr.m_lIndPkt2) || !fnInnen(clDr.m_lIndPkt3)) continue;
                int[] vnPkt = { clDr.m_lIndPkt1, clDr.m_lIndPkt2, clDr.m_lIndPkt3 };
                foreach (int n in vnPkt)
                {
                    if (vnNeu[n] >= 0) continue;
                    CL_aldenorDGM_Punkt clAlt = m_clPunkte[n];
                    CL_aldenorDGM_Punkt clNeu = new CL_aldenorDGM_Punkt(new Point3D(clAlt.Koordinaten), clAlt.PunktNr);
                    clNeu.Attribut = clAlt.Attribut;
                    clNeu.Beruecksichtigen = clAlt.Beruecksichtigen;
                    clZiel.m_clPunkte.Add(clNeu);
                    vnNeu[n] = clZiel.m_clPunkte.Count - 1;
                }
                clZiel.AddDreieck(vnNeu[vnPkt[0]], vnNeu[vnPkt[1]], vnNeu[vnPkt[2]]);
            }
            clZiel.m_bMitAttributen = m_bMitAttributen;
            clZiel.m_bImBksTrianguliert = m_bImBksTrianguliert;
            clZiel.m_clUCS.Set(m_clUCS);
            if (!string.IsNullOrEmpty(m_csFileName_Pkt))
                clZiel.FileName_Pkt = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(m_csFileName_Pkt) ?? "", BaseName + "_Sub.koo");
            return clZiel.m_vclDreiecke.Count > 0;
        }
        #endregion Teilnetz
    }
}
