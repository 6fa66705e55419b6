using System;
using System.Collections.Generic;
using aldenor.GEO;

namespace aldenor.DGM
{
    /// <summary>
    /// Dreiecksvermaschung: Delaunay-Triangulation mit Zwangskanten.
    /// 1. Alle Punkte werden nacheinander in ein umschließendes Hilfsdreieck eingefügt (Dreieck bzw.
    ///    Kante teilen, danach Kanten tauschen, bis das Umkreiskriterium erfüllt ist).
    /// 2. Bruchkanten, Innen- und Außenrand werden als Zwangskanten durch Kantentausch erzwungen
    ///    und die übrigen Kanten danach wieder nach dem Umkreiskriterium getauscht.
    /// 3. Dreiecke am Hilfsdreieck, außerhalb des Außenrandes und innerhalb von Innenrändern entfallen.
    /// Gerechnet wird in normierten Koordinaten (Schwerpunkt der Ausdehnung, Maßstab der Ausdehnung).
    /// </summary>
    public partial class CL_aldenorDGM
    {
        #region Variablen der Vermaschung
        private double[] m_vdTriX;      // normierte Lage der Punkte (danach die drei Hilfspunkte)
        private double[] m_vdTriY;
        private List<int> m_vnTriV;     // je Dreieck drei Punktindizes (gegen den Uhrzeigersinn)
        private List<int> m_vnTriN;     // je Dreieck drei Nachbarn, Nachbar k liegt gegenüber Punkt k
        private int[] m_vnTriVT;        // je Punkt ein Dreieck, das ihn enthält
        private HashSet<long> m_hsZwang;// Zwangskanten (Schlüssel aus beiden Punktindizes)
        private const double TRI_EPS = 1e-12;
        #endregion Variablen der Vermaschung

        #region DoTriangulation
        /// <summary>
        /// Vermascht die Punkte zu einem Dreiecksnetz (Delaunay). Mit bMitKanten werden
        /// Bruchkanten und Ränder als Kanten erzwungen, Dreiecke außerhalb des Außenrandes
        /// und innerhalb der Innenränder entfernt. Baut Dreiecke und Punkt-Kanten-Topologie auf.
        /// </summary>
        public bool DoTriangulation(bool bMitKanten)
        {
            int n = m_clPunkte.Count;
            m_vclDreiecke.Clear();
            for (int i = 0; i < n; i++) m_clPunkte[i].Kanten.Clear();
            if (n < 3)
            {
                PrintMessage(string.Format("Zu wenige Punkte ({0}) für ein Dreiecksnetz.", n));
                return false;
            }
            try
            {
                TriVorbereiten();
                TriPunkteEinfuegen();
                if (bMitKanten)
                {
                    List<CL_aldenorDGM_POLYGON> vclPolygone = new List<CL_aldenorDGM_POLYGON>(m_vclBruchkanten);
                    if (m_clRand != null) vclPolygone.Add(m_clRand);
                    foreach (CL_aldenorDGM_POLYGON clPoly in vclPolygone)
                        for (int i = 1; i < clPoly.Count; i++)
                            if (clPoly[i - 1] != clPoly[i]) TriKanteErzwingen(clPoly[i - 1], clPoly[i], 0);
                    TriDelaunayHerstellen();
                    TriPolygoneNachfuehren();
                }
                TriUebernehmen(bMitKanten);
            }
            finally
            {
                m_vdTriX = m_vdTriY = null;
                m_vnTriV = m_vnTriN = null;
                m_vnTriVT = null;
                m_hsZwang = null;
            }
            KantenMarkieren();
            PrintMessage(string.Format("Dreiecksnetz: {0} Punkte, {1} Dreiecke.", n, m_vclDreiecke.Count));
            if (m_vclDreiecke.Count == 0)
            {
                PrintMessage("Es konnte kein Dreieck gebildet werden (Punkte auf einer Linie?).");
                return false;
            }
            return true;
        }
        #endregion DoTriangulation

        #region Aufbau
        /// <summary>Normierte Koordinaten und das Hilfsdreieck</summary>
        private void TriVorbereiten()
        {
            int n = m_clPunkte.Count;
            double dXmin = double.MaxValue, dXmax = -double.MaxValue, dYmin = double.MaxValue, dYmax = -double.MaxValue;
            for (int i = 0; i < n; i++)
            {
                Point3D p = m_clPunkte[i].Koordinaten;
                dXmin = Math.Min(dXmin, p.X); dXmax = Math.Max(dXmax, p.X);
                dYmin = Math.Min(dYmin, p.Y); dYmax = Math.Max(dYmax, p.Y);
            }
            double dMx = (dXmin + dXmax) / 2.0, dMy = (dYmin + dYmax) / 2.0;
            double dS = Math.Max(dXmax - dXmin, dYmax - dYmin);
            if (dS <= 0.0) dS = 1.0;
            m_vdTriX = new double[n + 3];
            m_vdTriY = new double[n + 3];
            for (int i = 0; i < n; i++)
            {
                m_vdTriX[i] = (m_clPunkte[i].Koordinaten.X - dMx) / dS;
                m_vdTriY[i] = (m_clPunkte[i].Koordinaten.Y - dMy) / dS;
            }
            const double M = 1.0e5;
            m_vdTriX[n] = -M; m_vdTriY[n] = -M;
            m_vdTriX[n + 1] = M; m_vdTriY[n + 1] = -M;
            m_vdTriX[n + 2] = 0.0; m_vdTriY[n + 2] = M;
            m_vnTriV = new List<int>();
            m_vnTriN = new List<int>();
            m_vnTriVT = new int[n + 3];
            m_hsZwang = new HashSet<long>();
            for (int i = 0; i < n + 3; i++) m_vnTriVT[i] = -1;
            TriNeu(n, n + 1, n + 2, -1, -1, -1);
        }

        /// <summary>Fügt die Punkte in Schlangenlinien-Reihenfolge (Zeilen nach Y) ein</summary>
        private void TriPunkteEinfuegen()
        {
            int n = m_clPunkte.Count;
            int nZeilen = Math.Max(1, (int)Math.Sqrt(n / 4.0));
            List<int> vnFolge = new List<int>();
            for (int i = 0; i < n; i++) vnFolge.Add(i);
            Func<int, int> fnZeile = i => Math.Min(nZeilen - 1, (int)((m_vdTriY[i] + 0.5) * nZeilen));
            vnFolge.Sort((a, b) =>
            {
                int za = fnZeile(a), zb = fnZeile(b);
                if (za != zb) return za.CompareTo(zb);
                int c = m_vdTriX[a].CompareTo(m_vdTriX[b]);
                if (c == 0) c = a.CompareTo(b);
                return za % 2 == 0 ? c : -c;
            });
            int nStart = 0;
            int nDoppelt = 0;
            foreach (int p in vnFolge)
            {
                int t = TriSuchen(p, nStart);
                if (t < 0)
                {
                    nDoppelt++;
                    PrintMessage(string.Format("Punkt {0} fällt mit einem anderen Punkt zusammen und bleibt unvermascht.", m_clPunkte[p].PunktNr ?? (p + 1).ToString()));
                    continue;
                }
                nStart = TriEinfuegen(p, t);
            }
        }

        /// <summary>Legt ein Dreieck an (Punkte und Nachbarn) und liefert seinen Index</summary>
        private int TriNeu(int v0, int v1, int v2, int n0, int n1, int n2)
        {
            int t = m_vnTriV.Count / 3;
            m_vnTriV.Add(0); m_vnTriV.Add(0); m_vnTriV.Add(0);
            m_vnTriN.Add(-1); m_vnTriN.Add(-1); m_vnTriN.Add(-1);
            TriSetzen(t, v0, v1, v2, n0, n1, n2);
            return t;
        }

        /// <summary>Setzt Punkte und Nachbarn eines Dreiecks</summary>
        private void TriSetzen(int t, int v0, int v1, int v2, int n0, int n1, int n2)
        {
            m_vnTriV[3 * t] = v0; m_vnTriV[3 * t + 1] = v1; m_vnTriV[3 * t + 2] = v2;
            m_vnTriN[3 * t] = n0; m_vnTriN[3 * t + 1] = n1; m_vnTriN[3 * t + 2] = n2;
            m_vnTriVT[v0] = t; m_vnTriVT[v1] = t; m_vnTriVT[v2] = t;
        }

        private int TV(int t, int k) { return m_vnTriV[3 * t + (k % 3)]; }
        private int TN(int t, int k) { return m_vnTriN[3 * t + (k % 3)]; }

        /// <summary>Ersetzt im Dreieck t den Nachbarn nAlt durch nNeu</summary>
        private void TriNachbarErsetzen(int t, int nAlt, int nNeu)
        {
            if (t < 0) return;
            for (int k = 0; k < 3; k++)
                if (m_vnTriN[3 * t + k] == nAlt) { m_vnTriN[3 * t + k] = nNeu; return; }
        }

        /// <summary>Stelle des Punktes v im Dreieck t, -1 wenn nicht enthalten</summary>
        private int TriIndex(int t, int v)
        {
            for (int k = 0; k < 3; k++) if (m_vnTriV[3 * t + k] == v) return k;
            return -1;
        }

        /// <summary>Doppelte Fläche des Dreiecks (a, b, c) in normierten Koordinaten (positiv: gegen den Uhrzeigersinn)</summary>
        private double TriOrient(int a, int b, int c)
        {
            return (m_vdTriX[b] - m_vdTriX[a]) * (m_vdTriY[c] - m_vdTriY[a]) - (m_vdTriY[b] - m_vdTriY[a]) * (m_vdTriX[c] - m_vdTriX[a]);
        }

        /// <summary>Positiv, wenn d im Umkreis des Dreiecks (a, b, c) (gegen den Uhrzeigersinn) liegt</summary>
        private double TriUmkreis(int a, int b, int c, int d)
        {
            double adx = m_vdTriX[a] - m_vdTriX[d], ady = m_vdTriY[a] - m_vdTriY[d];
            double bdx = m_vdTriX[b] - m_vdTriX[d], bdy = m_vdTriY[b] - m_vdTriY[d];
            double cdx = m_vdTriX[c] - m_vdTriX[d], cdy = m_vdTriY[c] - m_vdTriY[d];
            double ad = adx * adx + ady * ady, bd = bdx * bdx + bdy * bdy, cd = cdx * cdx + cdy * cdy;
            return adx * (bdy * cd - bd * cdy) - ady * (bdx * cd - bd * cdx) + ad * (bdx * cdy - bdy * cdx);
        }

        /// <summary>Abstand des Punktes p von der Geraden durch a und b (normiert, vorzeichenbehaftet)</summary>
        private double TriAbstand(int a, int b, int p)
        {
            double dx = m_vdTriX[b] - m_vdTriX[a], dy = m_vdTriY[b] - m_vdTriY[a];
            double dL = Math.Sqrt(dx * dx + dy * dy);
            return dL > 0.0 ? TriOrient(a, b, p) / dL : 0.0;
        }

        /// <summary>
        /// Sucht das Dreieck, das den Punkt p enthält (Lauf durch das Netz ab nStart).
        /// -1, wenn p mit einem Eckpunkt zusammenfällt.
        /// </summary>
        private int TriSuchen(int p, int nStart)
        {
            int nDreiecke = m_vnTriV.Count / 3;
            int t = nStart >= 0 && nStart < nDreiecke ? nStart : 0;
            for (int nSchritt = 0; nSchritt < 4 * nDreiecke + 10; nSchritt++)
            {
                int nWeiter = -1;
                for (int k = 0; k < 3 && nWeiter < 0; k++)
                {
                    int kk = (k + nSchritt) % 3;
                    if (TriAbstand(TV(t, kk + 1), TV(t, kk + 2), p) < -TRI_EPS && TN(t, kk) >= 0) nWeiter = TN(t, kk);
                }
                if (nWeiter < 0) return TriEckpunkt(t, p) ? -1 : t;
                t = nWeiter;
            }
            for (t = 0; t < nDreiecke; t++)
            {
                if (TriAbstand(TV(t, 0), TV(t, 1), p) >= -TRI_EPS && TriAbstand(TV(t, 1), TV(t, 2), p) >= -TRI_EPS &&
                    TriAbstand(TV(t, 2), TV(t, 0), p) >= -TRI_EPS)
                    return TriEckpunkt(t, p) ? -1 : t;
            }
            return -1;
        }

        /// <summary>TRUE, wenn p mit einem Eckpunkt des Dreiecks t zusammenfällt</summary>
        private bool TriEckpunkt(int t, int p)
        {
            for (int k = 0; k < 3; k++)
            {
                int v = TV(t, k);
                if (Math.Abs(m_vdTriX[v] - m_vdTriX[p]) <= TRI_EPS && Math.Abs(m_vdTriY[v] - m_vdTriY[p]) <= TRI_EPS) return true;
            }
            return false;
        }

        /// <summary>Fügt den Punkt p in das Dreieck t ein (oder teilt die Kante, auf der er liegt)</summary>
        private int TriEinfuegen(int p, int t)
        {
            int kKante = -1;
            for (int k = 0; k < 3; k++)
                if (Math.Abs(TriAbstand(TV(t, k + 1), TV(t, k + 2), p)) <= TRI_EPS) kKante = k;

            Stack<int> stTauschen = new Stack<int>();
            if (kKante < 0)
            {
                int a = TV(t, 0), b = TV(t, 1), c = TV(t, 2);
                int na = TN(t, 0), nb = TN(t, 1), nc = TN(t, 2);
                int t2 = TriNeu(b, c, p, -1, -1, na);
                int t3 = TriNeu(c, a, p, -1, -1, nb);
                TriSetzen(t, a, b, p, t2, t3, nc);
                TriSetzen(t2, b, c, p, t3, t, na);
                TriSetzen(t3, c, a, p, t, t2, nb);
                TriNachbarErsetzen(na, t, t2);
                TriNachbarErsetzen(nb, t, t3);
                stTauschen.Push(t); stTauschen.Push(t2); stTauschen.Push(t3);
            }
            else
            {
                int c = TV(t, kKante), a = TV(t, kKante + 1), b = TV(t, kKante + 2);
                int tBC = TN(t, kKante + 1), tCA = TN(t, kKante + 2);
                int o = TN(t, kKante);
                int t2 = TriNeu(c, p, b, -1, -1, -1);
                if (o < 0)
                {
                    TriSetzen(t, c, a, p, -1, t2, tCA);
                    TriSetzen(t2, c, p, b, -1, tBC, t);
                    TriNachbarErsetzen(tBC, t, t2);
                    stTauschen.Push(t); stTauschen.Push(t2);
                }
                else
                {
                    int j = TriIndex(o, TriDrittPunkt(o, a, b));
                    int d = TV(o, j);
                    int oAD = TN(o, j + 1), oDB = TN(o, j + 2);
                    int o2 = TriNeu(d, p, a, -1, -1, -1);
                    TriSetzen(t, c, a, p, o2, t2, tCA);
                    TriSetzen(t2, c, p, b, o, tBC, t);
                    TriSetzen(o, d, b, p, t2, o2, oDB);
                    TriSetzen(o2, d, p, a, t, oAD, o);
                    TriNachbarErsetzen(tBC, t, t2);
                    TriNachbarErsetzen(oAD, o, o2);
                    stTauschen.Push(t); stTauschen.Push(t2); stTauschen.Push(o); stTauschen.Push(o2);
                }
            }
            while (stTauschen.Count > 0)
            {
                int tt = stTauschen.Pop();
                int kp = TriIndex(tt, p);
                if (kp < 0) continue;
                int o = TN(tt, kp);
                if (o < 0 || TriZwang(TV(tt, kp + 1), TV(tt, kp + 2))) continue;
                int j = TriIndex(o, TriDrittPunkt(o, TV(tt, kp + 1), TV(tt, kp + 2)));
                if (TriUmkreis(TV(tt, 0), TV(tt, 1), TV(tt, 2), TV(o, j)) > 0.0)
                {
                    TriTauschen(tt, kp);
                    stTauschen.Push(tt);
                    stTauschen.Push(o);
                }
            }
            return m_vnTriVT[p];
        }

        /// <summary>Der dritte Punkt des Dreiecks t neben a und b</summary>
        private int TriDrittPunkt(int t, int a, int b)
        {
            for (int k = 0; k < 3; k++)
            {
                int v = TV(t, k);
                if (v != a && v != b) return v;
            }
            return -1;
        }

        /// <summary>
        /// Tauscht die Kante gegenüber dem Punkt k des Dreiecks t gegen die Diagonale zum
        /// gegenüberliegenden Punkt des Nachbarn. Danach: t = (p, a, d), Nachbar = (p, d, b).
        /// </summary>
        private void TriTauschen(int t, int k)
        {
            int p = TV(t, k), a = TV(t, k + 1), b = TV(t, k + 2);
            int o = TN(t, k);
            int tBP = TN(t, k + 1), tPA = TN(t, k + 2);
            int j = TriIndex(o, TriDrittPunkt(o, a, b));
            int d = TV(o, j);
            int oAD = TN(o, j + 1), oDB = TN(o, j + 2);
            TriSetzen(t, p, a, d, oAD, o, tPA);
            TriSetzen(o, p, d, b, oDB, tBP, t);
            TriNachbarErsetzen(oAD, o, t);
            TriNachbarErsetzen(tBP, t, o);
        }
        #endregion Aufbau

        #region Zwangskanten
        private long TriSchluessel(int a, int b)
        {
            return a < b ? (long)a * (m_vdTriX.Length + 1) + b : (long)b * (m_vdTriX.Length + 1) + a;
        }

        private bool TriZwang(int a, int b)
        {
            return m_hsZwang.Contains(TriSchluessel(a, b));
        }

        /// <summary>Sucht das Dreieck mit der Kante a–b; k = Stelle des dritten Punktes. -1, wenn es die Kante nicht gibt</summary>
        private int TriKanteSuchen(int a, int b, out int k)
        {
            foreach (int t in TriFaecher(a))
            {
                int ib = TriIndex(t, b);
                if (ib >= 0)
                {
                    k = 3 - TriIndex(t, a) - ib;
                    return t;
                }
            }
            k = -1;
            return -1;
        }

        /// <summary>Die Dreiecke um den Punkt a</summary>
        private List<int> TriFaecher(int a)
        {
            List<int> vnFaecher = new List<int>();
            int t0 = m_vnTriVT[a];
            if (t0 < 0) return vnFaecher;
            int t = t0;
            do
            {
                vnFaecher.Add(t);
                t = TN(t, TriIndex(t, a) + 1);
            } while (t >= 0 && t != t0 && vnFaecher.Count < 10000);
            if (t < 0)
            {
                t = TN(t0, TriIndex(t0, a) + 2);
                while (t >= 0 && !vnFaecher.Contains(t))
                {
                    vnFaecher.Add(t);
                    t = TN(t, TriIndex(t, a) + 2);
                }
            }
            return vnFaecher;
        }

        /// <summary>TRUE, wenn die Strecken p–q und a–b sich echt schneiden</summary>
        private bool TriSchnitt(int p, int q, int a, int b)
        {
            double d1 = TriOrient(a, b, p), d2 = TriOrient(a, b, q);
            double d3 = TriOrient(p, q, a), d4 = TriOrient(p, q, b);
            return ((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0));
        }

        /// <summary>
        /// Erzwingt die Kante a–b durch Kantentausch. Liegt ein Punkt auf der Strecke, wird die
        /// Kante an ihm geteilt. Kreuzt sie eine andere Zwangskante, wird sie übergangen (Meldung).
        /// </summary>
        private void TriKanteErzwingen(int a, int b, int nTiefe)
        {
            int k;
            if (a == b || nTiefe > 1000) return;
            if (TriKanteSuchen(a, b, out k) >= 0)
            {
                m_hsZwang.Add(TriSchluessel(a, b));
                return;
            }

            // Kanten sammeln, die a–b kreuzen (links/rechts von a→b)
            List<int[]> vnKreuzend = new List<int[]>();
            int t = -1, nL = -1, nR = -1;
            foreach (int tf in TriFaecher(a))
            {
                int ia = TriIndex(tf, a);
                int u = TV(tf, ia + 1), w = TV(tf, ia + 2);
                if (TriAufStrecke(a, b, u)) { TriKanteErzwingen(a, u, nTiefe + 1); TriKanteErzwingen(u, b, nTiefe + 1); return; }
                if (TriAufStrecke(a, b, w)) { TriKanteErzwingen(a, w, nTiefe + 1); TriKanteErzwingen(w, b, nTiefe + 1); return; }
                if (TriOrient(a, b, u) < 0 && TriOrient(a, b, w) > 0 && TriOrient(a, u, b) > 0 && TriOrient(a, w, b) < 0)
                {
                    t = tf; nR = u; nL = w;
                    break;
                }
            }
            if (t < 0)
            {
                PrintMessage(string.Format("Kante {0}–{1} kann nicht eingepasst werden.", PunktName(a), PunktName(b)));
                return;
            }
            while (true)
            {
                if (TriZwang(nL, nR))
                {
                    PrintMessage(string.Format("Kante {0}–{1} kreuzt die Kante {2}–{3} und wird übergangen.", PunktName(a), PunktName(b), PunktName(nL), PunktName(nR)));
                    return;
                }
                vnKreuzend.Add(new int[] { nL, nR });
                int o = TN(t, 3 - TriIndex(t, nL) - TriIndex(t, nR));
                if (o < 0) return;
                int d = TriDrittPunkt(o, nL, nR);
                if (d == b) break;
                if (TriAufStrecke(a, b, d))
                {
                    // erst bis d, dann weiter von d aus
                    TriKanteErzwingen(a, d, nTiefe + 1);
                    TriKanteErzwingen(d, b, nTiefe + 1);
                    return;
                }
                if (TriOrient(a, b, d) > 0) nL = d; else nR = d;
                t = o;
            }

            // Tauschen, bis keine Kante mehr kreuzt
            Queue<int[]> quKanten = new Queue<int[]>(vnKreuzend);
            List<int[]> vnNeu = new List<int[]>();
            int nVersuche = 0;
            while (quKanten.Count > 0)
            {
                if (++nVersuche > 100000 + 100 * vnKreuzend.Count)
                {
                    PrintMessage(string.Format("Kante {0}–{1} konnte nicht eingepasst werden.", PunktName(a), PunktName(b)));
                    return;
                }
                int[] e = quKanten.Dequeue();
                int tk = TriKanteSuchen(e[0], e[1], out k);
                if (tk < 0) continue;
                int o = TN(tk, k);
                int p = TV(tk, k);
                int d = TriDrittPunkt(o, e[0], e[1]);
                // nur ein konvexes Viereck darf getauscht werden
                if (!TriSchnitt(p, d, e[0], e[1]))
                {
                    quKanten.Enqueue(e);
                    continue;
                }
                TriTauschen(tk, k);
                if (TriSchnitt(p, d, a, b)) quKanten.Enqueue(new int[] { p, d });
                else vnNeu.Add(new int[] { p, d });
            }
            m_hsZwang.Add(TriSchluessel(a, b));

            // neue Kanten wieder nach dem Umkreiskriterium
            bool bGetauscht = true;
            for (int nRunde = 0; bGetauscht && nRunde < 100; nRunde++)
            {
                bGetauscht = false;
                for (int i = 0; i < vnNeu.Count; i++)
                {
                    int[] e = vnNeu[i];
                    if (TriZwang(e[0], e[1])) continue;
                    int tk = TriKanteSuchen(e[0], e[1], out k);
                    if (tk < 0) continue;
                    if (TriKanteIllegal(tk, k))
                    {
                        int p = TV(tk, k), d = TriDrittPunkt(TN(tk, k), e[0], e[1]);
                        TriTauschen(tk, k);
                        vnNeu[i] = new int[] { p, d };
                        bGetauscht = true;
                    }
                }
            }
        }

        /// <summary>TRUE, wenn v echt zwischen a und b auf der Strecke a–b liegt</summary>
        private bool TriAufStrecke(int a, int b, int v)
        {
            if (v == a || v == b) return false;
            if (Math.Abs(TriAbstand(a, b, v)) > TRI_EPS) return false;
            double dx = m_vdTriX[b] - m_vdTriX[a], dy = m_vdTriY[b] - m_vdTriY[a];
            double s = ((m_vdTriX[v] - m_vdTriX[a]) * dx + (m_vdTriY[v] - m_vdTriY[a]) * dy) / (dx * dx + dy * dy);
            return s > 0.0 && s < 1.0;
        }

        /// <summary>
        /// TRUE, wenn die Kante gegenüber Punkt k des Dreiecks t keine Zwangskante ist, das Umkreiskriterium
        /// verletzt und das Viereck konvex ist (Tausch möglich). Vierecke mit Hilfspunkten bleiben,
        /// wie sie sind (sie entfallen am Ende).
        /// </summary>
        private bool TriKanteIllegal(int t, int k)
        {
            int o = TN(t, k);
            if (o < 0) return false;
            int a = TV(t, k + 1), b = TV(t, k + 2);
            if (TriZwang(a, b)) return false;
            int p = TV(t, k), d = TriDrittPunkt(o, a, b);
            int n = m_clPunkte.Count;
            if (p >= n || d >= n || a >= n || b >= n) return false;
            if (TriUmkreis(TV(t, 0), TV(t, 1), TV(t, 2), d) <= 1e-14) return false;
            return TriSchnitt(p, d, a, b);
        }

        /// <summary>Tauscht alle Kanten (außer Zwangskanten), bis das Umkreiskriterium überall gilt</summary>
        private void TriDelaunayHerstellen()
        {
            int nDreiecke = m_vnTriV.Count / 3;
            for (int nRunde = 0; nRunde < 1000; nRunde++)
            {
                bool bGetauscht = false;
                for (int t = 0; t < nDreiecke; t++)
                    for (int k = 0; k < 3; k++)
                        if (TriKanteIllegal(t, k))
                        {
                            TriTauschen(t, k);
                            bGetauscht = true;
                        }
                if (!bGetauscht) break;
            }
        }

        /// <summary>
        /// Nimmt Punkte, die auf einer Polygonkante liegen und an denen die Zwangskante geteilt
        /// wurde, in Bruchkanten und Rand auf, so dass jede Polygonkante eine Netzkante ist.
        /// </summary>
        private void TriPolygoneNachfuehren()
        {
            for (int i = 0; i < m_vclBruchkanten.Count; i++) m_vclBruchkanten[i] = TriPolygonNachfuehren(m_vclBruchkanten[i]);
            if (m_clRand != null) m_clRand = TriPolygonNachfuehren(m_clRand);
        }

        private CL_aldenorDGM_POLYGON TriPolygonNachfuehren(CL_aldenorDGM_POLYGON clPoly)
        {
            if (clPoly.Count < 2) return clPoly;
            CL_aldenorDGM_POLYGON clNeu = new CL_aldenorDGM_POLYGON(clPoly.PolyType);
            clNeu.Add(clPoly[0]);
            for (int i = 1; i < clPoly.Count; i++)
            {
                int a = clPoly[i - 1], b = clPoly[i], k;
                for (int nSchritt = 0; nSchritt < m_clPunkte.Count && a != b; nSchritt++)
                {
                    int v = b;
                    if (TriKanteSuchen(a, b, out k) < 0)
                        foreach (int t in TriFaecher(a))
                            for (int j = 0; j < 3; j++)
                                if (TriAufStrecke(a, b, TV(t, j))) v = TV(t, j);
                    clNeu.Add(v);
                    a = v;
                }
            }
            return clNeu;
        }

        private string PunktName(int n)
        {
            if (n >= m_clPunkte.Count) return "Hilfspunkt";
            return m_clPunkte[n].PunktNr ?? ("Nr. " + (n + 1));
        }
        #endregion Zwangskanten

        #region Übernahme
        /// <summary>
        /// Übernimmt die Dreiecke ohne Hilfspunkte nach Dreiecke; mit bMitKanten nur die
        /// innerhalb des Außenrandes und außerhalb der Innenränder.
        /// </summary>
        private void TriUebernehmen(bool bMitKanten)
        {
            int n = m_clPunkte.Count;
            int nDreiecke = m_vnTriV.Count / 3;
            List<CL_aldenorDGM_POLYGON> vclLoecher = new List<CL_aldenorDGM_POLYGON>();
            if (bMitKanten)
                foreach (CL_aldenorDGM_POLYGON clPoly in m_vclBruchkanten)
                    if (clPoly.PolyType == E_aldenorDGM_Poly.Innerrand) vclLoecher.Add(clPoly);
            CL_aldenorDGM_POLYGON clRand = bMitKanten && m_clRand != null && m_clRand.Count > 3 ? m_clRand : null;

            m_vclDreiecke.Clear();
            for (int t = 0; t < nDreiecke; t++)
            {
                int a = TV(t, 0), b = TV(t, 1), c = TV(t, 2);
                if (a >= n || b >= n || c >= n) continue;
                if (TriOrient(a, b, c) <= 0.0) continue;
                double x = (m_vdTriX[a] + m_vdTriX[b] + m_vdTriX[c]) / 3.0;
                double y = (m_vdTriY[a] + m_vdTriY[b] + m_vdTriY[c]) / 3.0;
                if (clRand != null && !TriImPolygon(clRand, x, y)) continue;
                bool bImLoch = false;
                foreach (CL_aldenorDGM_POLYGON clLoch in vclLoecher)
                    if (TriImPolygon(clLoch, x, y)) { bImLoch = true; break; }
                if (bImLoch) continue;
                m_vclDreiecke.Add(new CL_aldenorDGM_TRIANG(a, b, c));
            }
            foreach (CL_aldenorDGM_TRIANG clDr in m_vclDreiecke) KantenEintragen(clDr);
        }

        /// <summary>Punkt-in-Polygon (normierte Koordinaten, Strahlverfahren)</summary>
        private bool TriImPolygon(CL_aldenorDGM_POLYGON clPoly, double x, double y)
        {
            bool bInnen = false;
            int nAnzahl = clPoly.Count;
            for (int i = 0, j = nAnzahl - 1; i < nAnzahl; j = i++)
            {
                double xi = m_vdTriX[clPoly[i]], yi = m_vdTriY[clPoly[i]];
                double xj = m_vdTriX[clPoly[j]], yj = m_vdTriY[clPoly[j]];
                if ((yi > y) != (yj > y) && x < (xj - xi) * (y - yi) / (yj - yi) + xi) bInnen = !bInnen;
            }
            return bInnen;
        }
        #endregion Übernahme
    }
}
