/*
 * Höhenlinien des Dreiecksnetzes.
 * IsolinienBerechnen(z) schneidet jedes Dreieck mit der Ebene z. Eine Ecke gilt als "oben",
 * wenn ihre Höhe >= z ist; so ist die Höhenlinie der Rand des Gebiets unter z, und eine Ecke
 * genau auf z liefert weder doppelte noch fehlende Segmente (Segmente der Länge 0 entfallen).
 * Der Schnittpunkt einer Kante wird immer vom kleineren Punktindex aus gerechnet, damit beide
 * Nachbardreiecke denselben Punkt liefern. Jedes Segment ist so gerichtet, dass das höhere
 * Gelände links liegt; die Segmente stehen in ContourLines zu Zügen verkettet
 * (Pkt0 eines Segments = Pkt1 des vorigen), zuerst die offenen Züge, dann die geschlossenen.
 * GetContourLines(z, ...) liefert die Flächen über z als geschlossene Polygone: geschlossene
 * Züge unverändert, offene Züge entlang des Netzrandes (in Randrichtung, Netz links) zum
 * nächsten Zuganfang geschlossen.
 */
using System;
using System.Collections.Generic;
using aldenor.GEO;

namespace aldenor.DGM
{
    public partial class CL_aldenorDGM
    {
        #region Höhenlinien
        /// <summary>
        /// Berechnet die Höhenlinien-Segmente der Höhe dZ nach ContourLines (verkettet, höheres Gelände links)
        /// </summary>
        public void IsolinienBerechnen(double dZ)
        {
            m_vclContourLines.Clear();
            List<Line3D> vclSegmente = new List<Line3D>();
            foreach (CL_aldenorDGM_TRIANG clDr in m_vclDreiecke)
            {
                if (clDr.m_lIndPkt1 < 0) continue;
                Line3D clSeg = DreieckSchnitt(clDr, dZ);
                if (clSeg != null) vclSegmente.Add(clSeg);
            }

            // Anfangs- und Endpunkte der Segmente
            Dictionary<Tuple<double, double>, List<int>> dicAnfang = new Dictionary<Tuple<double, double>, List<int>>();
            HashSet<Tuple<double, double>> hsEnde = new HashSet<Tuple<double, double>>();
            for (int i = 0; i < vclSegmente.Count; i++)
            {
                List<int> vnListe;
                if (!dicAnfang.TryGetValue(Schluessel(vclSegmente[i].Pkt0), out vnListe))
                    dicAnfang[Schluessel(vclSegmente[i].Pkt0)] = vnListe = new List<int>();
                vnListe.Add(i);
                hsEnde.Add(Schluessel(vclSegmente[i].Pkt1));
            }

            // erst die offenen Züge (Anfang ohne Vorgänger), dann die geschlossenen
            bool[] vbFertig = new bool[vclSegmente.Count];
            for (int nDurchgang = 0; nDurchgang < 2; nDurchgang++)
            {
                for (int i = 0; i < vclSegmente.Count; i++)
                {
                    if (vbFertig[i] || (nDurchgang == 0 && hsEnde.Contains(Schluessel(vclSegmente[i].Pkt0)))) continue;
                    int n = i;
                    while (n >= 0)
                    {
                        vbFertig[n] = true;
                        m_vclContourLines.Add(vclSegmente[n]);
                        List<int> vnNext;
                        int nNext = -1;
                        if (dicAnfang.TryGetValue(Schluessel(vclSegmente[n].Pkt1), out vnNext))
                            foreach (int k in vnNext)
                                if (!vbFertig[k]) { nNext = k; break; }
                        n = nNext;
                    }
                }
            }
        }

        /// <summary>
        /// Die Flächen über der Höhe dZ als geschlossene Polylinien (aus ContourLines der letzten
        /// Berechnung; offene Züge werden entlang des Netzrandes geschlossen). Textlücken werden
        /// nicht gebildet.
        /// </summary>
        public List<PolyLine3D> GetContourLines(double dZ, bool bMitTextluecken, double dTextAbstand)
        {
            List<PolyLine3D> vclErgebnis = new List<PolyLine3D>();
            List<PolyLine3D> vclOffen = new List<PolyLine3D>();
            for (int i = 0; i < m_vclContourLines.Count; i++)
            {
                PolyLine3D clZug = new PolyLine3D();
                clZug.Add(new Point3D(m_vclContourLines[i].Pkt0));
                clZug.Add(new Point3D(m_vclContourLines[i].Pkt1));
                while (i + 1 < m_vclContourLines.Count && m_vclContourLines[i + 1].Pkt0.IDENT_2D(m_vclContourLines[i].Pkt1))
                    clZug.Add(new Point3D(m_vclContourLines[++i].Pkt1));
                clZug.CheckClosed();
                if (clZug.Closed) vclErgebnis.Add(clZug);
                else vclOffen.Add(clZug);
            }
            if (vclOffen.Count == 0) return vclErgebnis;

            // Lage der Zugenden auf dem Rand: Schleife und Position (Kante + Anteil)
            List<List<int>> vvnRand = RandSchleifen();
            int nOffen = vclOffen.Count;
            int[] vnSchleife = new int[nOffen];
            double[] vdAnf = new double[nOffen], vdEnd = new double[nOffen];
            for (int r = 0; r < nOffen; r++)
            {
                int nS2;
                if (!RandPosition(vvnRand, vclOffen[r][0], out vnSchleife[r], out vdAnf[r])
                    || !RandPosition(vvnRand, vclOffen[r][vclOffen[r].Count - 1], out nS2, out vdEnd[r]) || nS2 != vnSchleife[r])
                    vnSchleife[r] = -1;
            }

            bool[] vbBenutzt = new bool[nOffen];
            for (int r = 0; r < nOffen; r++)
            {
                if (vbBenutzt[r] || vnSchleife[r] < 0) continue;
                PolyLine3D clPoly = new PolyLine3D();
                int k = r;
                while (!vbBenutzt[k])
                {
                    vbBenutzt[k] = true;
                    clPoly.AddRange(vclOffen[k]);
                    List<int> vnSchl = vvnRand[vnSchleife[k]];
                    int nL = vnSchl.Count;

                    // nächster Zuganfang in Randrichtung
                    int m = k;
                    double dMin = double.MaxValue;
                    for (int j = 0; j < nOffen; j++)
                    {
                        if (vnSchleife[j] != vnSchleife[k]) continue;
                        double d = ((vdAnf[j] - vdEnd[k]) % nL + nL) % nL;
                        if (d < dMin) { dMin = d; m = j; }
                    }
                    // Randpunkte dazwischen
                    int nKante = (int)Math.Floor(vdEnd[k]);
                    for (int j = 1; j <= nL && j - (vdEnd[k] - nKante) < dMin - 1e-9; j++)
                        clPoly.Add(new Point3D(m_clPunkte[vnSchl[(nKante + j) % nL]].Koordinaten));
                    k = m;
                }
                clPoly.Closed = true;
                vclErgebnis.Add(clPoly);
            }
            return vclErgebnis;
        }
        #endregion Höhenlinien

        #region Hilfsmethoden Höhenlinien
        /// <summary>Schnittsegment des Dreiecks mit der Höhe dZ (höheres Gelände links), null wenn keines</summary>
        private Line3D DreieckSchnitt(CL_aldenorDGM_TRIANG clDr, double dZ)
        {
            int[] vn = { clDr.m_lIndPkt1, clDr.m_lIndPkt2, clDr.m_lIndPkt3 };
            int nOben = 0;
            for (int k = 0; k < 3; k++)
                if (m_clPunkte[vn[k]].Koordinaten.Z >= dZ) nOben++;
            if (nOben == 0 || nOben == 3) return null;

            // die einzelne Ecke auf ihrer Seite
            bool bEinzelOben = nOben == 1;
            int e = 0;
            while ((m_clPunkte[vn[e]].Koordinaten.Z >= dZ) != bEinzelOben) e++;
            int s = vn[e], a = vn[(e + 1) % 3], b = vn[(e + 2) % 3];
            Point3D clP = KantenSchnitt(s, a, dZ);
            Point3D clQ = KantenSchnitt(s, b, dZ);
            if (clP.IDENT_2D(clQ)) return null;

            // eine Ecke unter dZ muss rechts liegen
            Point3D clUnten = m_clPunkte[bEinzelOben ? a : s].Koordinaten;
            if (Orient(clP, clQ, clUnten) > 0.0) return new Line3D(clQ, clP);
            return new Line3D(clP, clQ);
        }

        /// <summary>Schnittpunkt der Kante i-j mit der Höhe dZ, immer vom kleineren Index aus gerechnet</summary>
        private Point3D KantenSchnitt(int i, int j, double dZ)
        {
            Point3D p = m_clPunkte[Math.Min(i, j)].Koordinaten;
            Point3D q = m_clPunkte[Math.Max(i, j)].Koordinaten;
            if (p.Z == dZ) return new Point3D(p.X, p.Y, dZ);
            if (q.Z == dZ) return new Point3D(q.X, q.Y, dZ);
            double t = (dZ - p.Z) / (q.Z - p.Z);
            return new Point3D(p.X + t * (q.X - p.X), p.Y + t * (q.Y - p.Y), dZ);
        }

        private static Tuple<double, double> Schluessel(Point3D clPkt)
        {
            return Tuple.Create(clPkt.X, clPkt.Y);
        }

        /// <summary>
        /// Die Randschleifen des Netzes als Punktindizes, so gerichtet, dass das Netz links liegt
        /// </summary>
        private List<List<int>> RandSchleifen()
        {
            Dictionary<int, int> dicNachfolger = new Dictionary<int, int>();
            foreach (int[] vnKante in Randkanten())
                dicNachfolger[vnKante[0]] = vnKante[1];

            List<List<int>> vvnSchleifen = new List<List<int>>();
            while (dicNachfolger.Count > 0)
            {
                List<int> vnSchleife = new List<int>();
                int n = -1;
                foreach (int nKey in dicNachfolger.Keys) { n = nKey; break; }
                int nNext;
                while (dicNachfolger.TryGetValue(n, out nNext))
                {
                    vnSchleife.Add(n);
                    dicNachfolger.Remove(n);
                    n = nNext;
                }
                vvnSchleifen.Add(vnSchleife);
            }
            return vvnSchleifen;
        }

        /// <summary>
        /// Lage des Punktes auf dem Rand: Schleife und Position (Kantenindex + Anteil); FALSE, wenn er nicht auf dem Rand liegt
        /// </summary>
        private bool RandPosition(List<List<int>> vvnRand, Point3D clPkt, out int nSchleife, out double dPos)
        {
            for (nSchleife = 0; nSchleife < vvnRand.Count; nSchleife++)
            {
                List<int> vnSchl = vvnRand[nSchleife];
                for (int k = 0; k < vnSchl.Count; k++)
                {
                    Point3D a = m_clPunkte[vnSchl[k]].Koordinaten;
                    Point3D b = m_clPunkte[vnSchl[(k + 1) % vnSchl.Count]].Koordinaten;
                    if (clPkt.IDENT_2D(a)) { dPos = k; return true; }
                    if (clPkt.IDENT_2D(b)) { dPos = (k + 1) % vnSchl.Count; return true; }
                    double dL = a.Distance2D(b);
                    if (dL <= 0.0 || Math.Abs(Orient(a, b, clPkt)) / dL > 1e-6) continue;
                    double t = ((clPkt.X - a.X) * (b.X - a.X) + (clPkt.Y - a.Y) * (b.Y - a.Y)) / (dL * dL);
                    if (t < 0.0 || t > 1.0) continue;
                    dPos = k + t;
                    return true;
                }
            }
            dPos = 0.0;
            return false;
        }
        #endregion Hilfsmethoden Höhenlinien
    }
}
