/*
 * Massenberechnung zwischen zwei DGMs: Auf- und Abtrag, Durchdringungslinien, Beschneiden an
 * einem Polygon und das Differenzmodell (.dg3).
 * Die Dreiecke beider Netze werden in der Lage miteinander verschnitten (konvexe Teilstücke).
 * Auf jedem Teilstück sind beide Flächen Ebenen; die Differenz d = Z(DGM 2) - Z(dieses DGM) ist
 * linear und wird an ihrer Nulllinie geteilt: d > 0 ist Auftrag, d < 0 Abtrag.
 *
 * Differenzmodell .dg3, Version 5 (binär, BinaryWriter), gelesen von LoadKomplett_DG3:
 *   18 Zeichen "G" + DgmDGXversion + "005", mit Leerzeichen aufgefüllt
 *   bool ImBksTrianguliert, UCS (vier Doubles)
 *   int n, dann n mal X Y Z Attribut (Z = Höhe dieses DGMs, Attribut = Höhe des zweiten DGMs)
 *   int m, dann m mal drei Punktindizes (int)
 *
 * REB-Datei (22) mit m_bCreateREB22: <Name dieses DGMs>_<Name von DGM 2>.reb im Ordner des
 * Differenzmodells (.dg3); beide Modelle der Bilanz als je ein Datensatz in den Spalten, die
 * Import_REB_Dialog liest: 00 mit dem Namen des DGMs, 45 je Punkt (Punktnummer = Index + 1), 58 je Dreieck.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using aldenor.GEO;

namespace aldenor.DGM
{
    public partial class CL_aldenorDGM
    {
        #region Konstanten der Massenberechnung
        /// <summary>Höhendifferenz, die als 0 gilt</summary>
        private const double MAS_EPS_Z = 1e-9;
        /// <summary>Kleinste Fläche eines Teilstücks</summary>
        private const double MAS_EPS_FL = 1e-9;
        #endregion Konstanten der Massenberechnung

        #region Dreiecke als Ebenen
        /// <summary>Ein Dreieck in der Lage (gegen den Uhrzeigersinn) mit seiner Ebene z = a·x + b·y + c</summary>
        private sealed class Flaeche
        {
            public CL_aldenorDGM_TRIANG Dreieck;
            public List<Point3D> Poly;
            public double[] Ebene;
            public double Xmin, Xmax, Ymin, Ymax;
        }

        /// <summary>Die (nicht entfernten, nicht entarteten) Dreiecke des Netzes als Flächen</summary>
        private List<Flaeche> Flaechen()
        {
            List<Flaeche> vclFlaechen = new List<Flaeche>();
            foreach (CL_aldenorDGM_TRIANG clDr in m_vclDreiecke)
            {
                if (clDr.m_lIndPkt1 < 0) continue;
                Point3D a = m_clPunkte[clDr.m_lIndPkt1].Koordinaten;
                Point3D b = m_clPunkte[clDr.m_lIndPkt2].Koordinaten;
                Point3D c = m_clPunkte[clDr.m_lIndPkt3].Koordinaten;
                double dOrient = Orient(a, b, c);
                if (Math.Abs(dOrient) < MAS_EPS_FL) continue;
                Flaeche clFl = new Flaeche();
                clFl.Dreieck = clDr;
                clFl.Poly = dOrient > 0 ? new List<Point3D> { a, b, c } : new List<Point3D> { a, c, b };
                clFl.Ebene = Ebene(a, b, c, a.Z, b.Z, c.Z);
                clFl.Xmin = Math.Min(a.X, Math.Min(b.X, c.X)); clFl.Xmax = Math.Max(a.X, Math.Max(b.X, c.X));
                clFl.Ymin = Math.Min(a.Y, Math.Min(b.Y, c.Y)); clFl.Ymax = Math.Max(a.Y, Math.Max(b.Y, c.Y));
                vclFlaechen.Add(clFl);
            }
            return vclFlaechen;
        }

        /// <summary>Ebene z = a·x + b·y + c durch die Lage von a, b, c mit den Werten za, zb, zc</summary>
        private static double[] Ebene(Point3D a, Point3D b, Point3D c, double za, double zb, double zc)
        {
            double dDet = Orient(a, b, c);
            double dA = ((zb - za) * (c.Y - a.Y) - (zc - za) * (b.Y - a.Y)) / dDet;
            double dB = ((zc - za) * (b.X - a.X) - (zb - za) * (c.X - a.X)) / dDet;
            return new double[] { dA, dB, za - dA * a.X - dB * a.Y };
        }

        /// <summary>Wert der Ebene an der Lage des Punktes</summary>
        private static double Wert(double[] vdEbene, Point3D p)
        {
            return vdEbene[0] * p.X + vdEbene[1] * p.Y + vdEbene[2];
        }

        /// <summary>
        /// Ausdehnung der Punkte, die in Dreiecken liegen; FALSE ohne Dreiecke
        /// </summary>
        internal bool NetzAusdehnung(out double dXmin, out double dYmin, out double dXmax, out double dYmax)
        {
            dXmin = dYmin = double.MaxValue;
            dXmax = dYmax = -double.MaxValue;
            foreach (Flaeche clFl in Flaechen())
            {
                dXmin = Math.Min(dXmin, clFl.Xmin); dXmax = Math.Max(dXmax, clFl.Xmax);
                dYmin = Math.Min(dYmin, clFl.Ymin); dYmax = Math.Max(dYmax, clFl.Ymax);
            }
            return dXmax >= dXmin;
        }
        #endregion Dreiecke als Ebenen

        #region Polygone
        /// <summary>
        /// Schneidet das konvexe Polygon an der Geraden fnSeite = 0 ab; es bleibt der Teil mit fnSeite ≥ 0
        /// (fnSeite ist linear in der Lage).
        /// </summary>
        private static List<Point3D> Abschneiden(List<Point3D> vclPoly, Func<Point3D, double> fnSeite)
        {
            List<Point3D> vclNeu = new List<Point3D>();
            for (int i = 0; i < vclPoly.Count; i++)
            {
                Point3D a = vclPoly[i], b = vclPoly[(i + 1) % vclPoly.Count];
                double da = fnSeite(a), db = fnSeite(b);
                if (da >= 0) vclNeu.Add(a);
                if ((da > 0 && db < 0) || (da < 0 && db > 0))
                {
                    double t = da / (da - db);
                    vclNeu.Add(new Point3D(a.X + t * (b.X - a.X), a.Y + t * (b.Y - a.Y), a.Z + t * (b.Z - a.Z)));
                }
            }
            return vclNeu;
        }

        /// <summary>Schnitt eines konvexen Polygons mit dem konvexen Polygon vclKonvex (beide gegen den Uhrzeigersinn)</summary>
        private static List<Point3D> KonvexSchnitt(List<Point3D> vclPoly, List<Point3D> vclKonvex)
        {
            for (int i = 0; i < vclKonvex.Count && vclPoly.Count >= 3; i++)
            {
                Point3D p = vclKonvex[i], q = vclKonvex[(i + 1) % vclKonvex.Count];
                vclPoly = Abschneiden(vclPoly, v => Orient(p, q, v));
            }
            return vclPoly;
        }

        /// <summary>
        /// Volumen der linearen Funktion vdD über dem konvexen Polygon (Fächer aus Dreiecken);
        /// dFlaeche ist die Grundfläche.
        /// </summary>
        private static double Integral(List<Point3D> vclPoly, double[] vdD, out double dFlaeche)
        {
            double dVolumen = 0.0;
            dFlaeche = 0.0;
            for (int k = 1; k + 1 < vclPoly.Count; k++)
            {
                double dFl = Orient(vclPoly[0], vclPoly[k], vclPoly[k + 1]) / 2.0;
                dFlaeche += dFl;
                dVolumen += dFl * (Wert(vdD, vclPoly[0]) + Wert(vdD, vclPoly[k]) + Wert(vdD, vclPoly[k + 1])) / 3.0;
            }
            return dVolumen;
        }

        /// <summary>Zerlegt das (einfache) Polygon in Dreiecke (Ohrenschneiden), jedes gegen den Uhrzeigersinn</summary>
        private static List<List<Point3D>> Ohren(PolyLine3D clPolygon)
        {
            List<List<Point3D>> vclOhren = new List<List<Point3D>>();
            List<Point3D> v = new List<Point3D>();
            if (clPolygon == null) return vclOhren;
            foreach (Point3D p in clPolygon)
                if (v.Count == 0 || !p.IDENT_2D(v[v.Count - 1])) v.Add(p);
            if (v.Count > 1 && v[0].IDENT_2D(v[v.Count - 1])) v.RemoveAt(v.Count - 1);
            if (v.Count < 3) return vclOhren;
            double dFl = 0.0;
            for (int i = 0; i < v.Count; i++) dFl += Orient(v[0], v[i], v[(i + 1) % v.Count]);
            if (dFl < 0) v.Reverse();

            int n = 0, nOhneOhr = 0;
            while (v.Count > 3 && nOhneOhr < v.Count)
            {
                n %= v.Count;
                Point3D a = v[(n + v.Count - 1) % v.Count], b = v[n], c = v[(n + 1) % v.Count];
                double dOrient = Orient(a, b, c);
                bool bOhr = dOrient > MAS_EPS_FL;
                for (int k = 0; k < v.Count && bOhr; k++)
                {
                    Point3D p = v[k];
                    if (p != a && p != b && p != c && Orient(a, b, p) >= 0 && Orient(b, c, p) >= 0 && Orient(c, a, p) >= 0) bOhr = false;
                }
                if (bOhr || Math.Abs(dOrient) <= MAS_EPS_FL)
                {
                    // Ohr abschneiden, eine Ecke auf einer Geraden nur entfernen
                    if (bOhr) vclOhren.Add(new List<Point3D> { a, b, c });
                    v.RemoveAt(n);
                    nOhneOhr = 0;
                }
                else
                {
                    n++;
                    nOhneOhr++;
                }
            }
            if (v.Count == 3 && Orient(v[0], v[1], v[2]) > MAS_EPS_FL) vclOhren.Add(v);
            return vclOhren;
        }

        /// <summary>
        /// Index des Punktes an der Lage (x, y) im Modell (über dicPunkte gesucht), sonst neu mit
        /// Höhe dZ und Attribut dAttribut angehängt
        /// </summary>
        private static int PunktIndex(CL_aldenorDGM clModell, Dictionary<Tuple<long, long>, int> dicPunkte, double x, double y, double dZ, double dAttribut)
        {
            Tuple<long, long> clSchluessel = Tuple.Create((long)Math.Round(x * 1e6), (long)Math.Round(y * 1e6));
            int n;
            if (dicPunkte.TryGetValue(clSchluessel, out n)) return n;
            CL_aldenorDGM_Punkt clPkt = new CL_aldenorDGM_Punkt(new Point3D(x, y, dZ), null);
            clPkt.Attribut = dAttribut;
            clModell.m_clPunkte.Add(clPkt);
            n = clModell.m_clPunkte.Count - 1;
            dicPunkte[clSchluessel] = n;
            return n;
        }

        /// <summary>
        /// Hängt das konvexe Polygon als Dreiecksfächer an vclDreiecke an; Höhe und Attribut der
        /// Ecken aus den Ebenen vdZ und vdAttribut
        /// </summary>
        private static void FaecherAnhaengen(CL_aldenorDGM clModell, Dictionary<Tuple<long, long>, int> dicPunkte, List<CL_aldenorDGM_TRIANG> vclDreiecke,
            List<Point3D> vclPoly, double[] vdZ, double[] vdAttribut)
        {
            int[] vn = new int[vclPoly.Count];
            for (int k = 0; k < vclPoly.Count; k++)
                vn[k] = PunktIndex(clModell, dicPunkte, vclPoly[k].X, vclPoly[k].Y, Wert(vdZ, vclPoly[k]), Wert(vdAttribut, vclPoly[k]));
            for (int k = 1; k + 1 < vclPoly.Count; k++)
            {
                if (vn[0] == vn[k] || vn[k] == vn[k + 1] || vn[0] == vn[k + 1]) continue;
                if (Orient(vclPoly[0], vclPoly[k], vclPoly[k + 1]) < MAS_EPS_FL) continue;
                vclDreiecke.Add(new CL_aldenorDGM_TRIANG(vn[0], vn[k], vn[k + 1]));
            }
        }
        #endregion Polygone

        #region Überdeckung zweier Netze
        /// <summary>
        /// Ruft fnTeil für jedes Teilstück auf, in dem sich ein Dreieck dieses Modells und eines von
        /// clDgm2 in der Lage überdecken: das konvexe Teilpolygon (gegen den Uhrzeigersinn) und die
        /// Ebenen beider Dreiecke. Die Dreiecke von clDgm2 werden über Fächer eines Rasters gesucht.
        /// </summary>
        private void Ueberdeckungen(CL_aldenorDGM clDgm2, Action<List<Point3D>, double[], double[]> fnTeil)
        {
            List<Flaeche> vclFl1 = Flaechen(), vclFl2 = clDgm2.Flaechen();
            double dXmin, dYmin, dXmax, dYmax;
            if (vclFl1.Count == 0 || !clDgm2.NetzAusdehnung(out dXmin, out dYmin, out dXmax, out dYmax)) return;
            double dZelle = Math.Max(dXmax - dXmin, dYmax - dYmin) / Math.Max(1.0, Math.Sqrt(vclFl2.Count));
            if (dZelle <= 0) dZelle = 1.0;
            int nMaxI = (int)((dXmax - dXmin) / dZelle), nMaxJ = (int)((dYmax - dYmin) / dZelle);
            List<int>[,] vvnFach = new List<int>[nMaxI + 1, nMaxJ + 1];
            Func<double, double, int, int> fnFach = (d, d0, nMax) => Math.Max(0, Math.Min(nMax, (int)Math.Floor((d - d0) / dZelle)));
            for (int k = 0; k < vclFl2.Count; k++)
            {
                Flaeche f = vclFl2[k];
                for (int i = fnFach(f.Xmin, dXmin, nMaxI); i <= fnFach(f.Xmax, dXmin, nMaxI); i++)
                    for (int j = fnFach(f.Ymin, dYmin, nMaxJ); j <= fnFach(f.Ymax, dYmin, nMaxJ); j++)
                        (vvnFach[i, j] ?? (vvnFach[i, j] = new List<int>())).Add(k);
            }

            int[] vnStempel = new int[vclFl2.Count];
            for (int k = 0; k < vnStempel.Length; k++) vnStempel[k] = -1;
            for (int n = 0; n < vclFl1.Count; n++)
            {
                Flaeche f1 = vclFl1[n];
                if (f1.Xmax < dXmin || f1.Xmin > dXmax || f1.Ymax < dYmin || f1.Ymin > dYmax) continue;
                for (int i = fnFach(f1.Xmin, dXmin, nMaxI); i <= fnFach(f1.Xmax, dXmin, nMaxI); i++)
                    for (int j = fnFach(f1.Ymin, dYmin, nMaxJ); j <= fnFach(f1.Ymax, dYmin, nMaxJ); j++)
                    {
                        if (vvnFach[i, j] == null) continue;
                        foreach (int k in vvnFach[i, j])
                        {
                            if (vnStempel[k] == n) continue;
                            vnStempel[k] = n;
                            Flaeche f2 = vclFl2[k];
                            if (f2.Xmax < f1.Xmin || f2.Xmin > f1.Xmax || f2.Ymax < f1.Ymin || f2.Ymin > f1.Ymax) continue;
                            List<Point3D> vclTeil = KonvexSchnitt(f1.Poly, f2.Poly);
                            double dFl;
                            if (vclTeil.Count < 3) continue;
                            Integral(vclTeil, f1.Ebene, out dFl);
                            if (dFl > MAS_EPS_FL) fnTeil(vclTeil, f1.Ebene, f2.Ebene);
                        }
                    }
            }
        }

        /// <summary>Differenz zweier Ebenen (vdE2 - vdE1)</summary>
        private static double[] Differenz(double[] vdE1, double[] vdE2)
        {
            return new double[] { vdE2[0] - vdE1[0], vdE2[1] - vdE1[1], vdE2[2] - vdE1[2] };
        }
        #endregion Überdeckung zweier Netze

        #region Massen (Issue 8)
        /// <summary>
        /// Massenbilanz zwischen diesem Modell (Bestand) und clDgm2: Auftrag, wo clDgm2 höher liegt,
        /// Abtrag, wo es tiefer liegt, beide positiv, mit ihren Grundflächen über der gemeinsamen
        /// Fläche. Mit clParameter.m_bMitRaster auch je Zelle des Rasters nach clRaster. Schreibt das
        /// Differenzmodell nach clDgm2.FileName_Dg3, wenn Flächen gezeichnet oder behalten werden,
        /// und mit clParameter.m_bCreateREB22 beide Modelle in die REB-Datei (22).
        /// FALSE, wenn sich die Modelle nicht überdecken.
        /// </summary>
        public bool Massenbilanz(CL_aldenorDGM clDgm2, CL_aldenorDGM_Parameter_Massen clParameter, ref CL_aldenorDGM_AufAbtragRaster clRaster,
            out double dSummeAuftrag, out double dSummeAbtrag, out double dGrundflaecheAuftrag, out double dGrundflaecheAbtrag)
        {
            double dAuftrag = 0.0, dAbtrag = 0.0, dFlAuftrag = 0.0, dFlAbtrag = 0.0, dGemeinsam = 0.0;
            aldenorGridNet clGrid = clParameter.m_bMitRaster ? clParameter.m_clGridNet : null;
            CL_aldenorDGM_AufAbtragRaster clZellen = clGrid == null ? null
                : new CL_aldenorDGM_AufAbtragRaster(Math.Max(0, clGrid.Count_RX), Math.Max(0, clGrid.Count_HY));
            CL_aldenorDGM clDiff = new CL_aldenorDGM(m_clApplication);
            Dictionary<Tuple<long, long>, int> dicPunkte = new Dictionary<Tuple<long, long>, int>();

            Ueberdeckungen(clDgm2, (vclTeil, vdE1, vdE2) =>
            {
                double[] vdD = Differenz(vdE1, vdE2);
                double dFl, dVol;
                Integral(vclTeil, vdD, out dFl);
                dGemeinsam += dFl;
                // Teilung an der Nulllinie: erst der Auftrags-, dann der Abtragsteil
                for (int s = 1; s >= -1; s -= 2)
                {
                    int nSeite = s;
                    List<Point3D> vclSeite = Abschneiden(vclTeil, v => nSeite * Wert(vdD, v));
                    if (vclSeite.Count < 3 || !vclSeite.Exists(v => nSeite * Wert(vdD, v) > MAS_EPS_Z)) continue;
                    dVol = Integral(vclSeite, vdD, out dFl);
                    if (nSeite > 0) { dAuftrag += dVol; dFlAuftrag += dFl; }
                    else { dAbtrag -= dVol; dFlAbtrag += dFl; }
                    if (clZellen != null) RasterzellenAddieren(clGrid, clZellen, vclSeite, vdD);
                    FaecherAnhaengen(clDiff, dicPunkte, clDiff.m_vclDreiecke, vclSeite, vdE1, vdE2);
                }
            });

            dSummeAuftrag = dAuftrag;
            dSummeAbtrag = dAbtrag;
            dGrundflaecheAuftrag = dFlAuftrag;
            dGrundflaecheAbtrag = dFlAbtrag;
            clRaster = clZellen;
            if (dGemeinsam <= MAS_EPS_FL)
            {
                PrintMessage("Massenberechnung: die beiden DGMs überdecken sich nicht.");
                return false;
            }
            if ((clParameter.m_bDrawAufAbtrag || clParameter.m_bCreateDG3) && !string.IsNullOrEmpty(clDgm2.FileName_Dg3))
            {
                clDiff.m_bImBksTrianguliert = m_bImBksTrianguliert;
                clDiff.m_clUCS.Set(m_clUCS);
                clDiff.SchreibeDg3(clDgm2.FileName_Dg3);
            }
            if (clParameter.m_bCreateREB22 && !string.IsNullOrEmpty(clDgm2.FileName_Dg3))
                SchreibeReb22(Path.Combine(Path.GetDirectoryName(clDgm2.FileName_Dg3), BaseName + "_" + clDgm2.BaseName + ".reb"), clDgm2);
            return true;
        }

        /// <summary>Addiert Auf- bzw. Abtrag des Teilstücks (d einheitlichen Vorzeichens) je Rasterzelle</summary>
        private static void RasterzellenAddieren(aldenorGridNet clGrid, CL_aldenorDGM_AufAbtragRaster clZellen, List<Point3D> vclTeil, double[] vdD)
        {
            double dX0 = clGrid.Point_BottomLeft.X, dY0 = clGrid.Point_BottomLeft.Y, dSx = clGrid.Step_RX, dSy = clGrid.Step_HY;
            if (dSx <= 0 || dSy <= 0) return;
            double dXmin = double.MaxValue, dXmax = -double.MaxValue, dYmin = double.MaxValue, dYmax = -double.MaxValue;
            foreach (Point3D p in vclTeil)
            {
                dXmin = Math.Min(dXmin, p.X); dXmax = Math.Max(dXmax, p.X);
                dYmin = Math.Min(dYmin, p.Y); dYmax = Math.Max(dYmax, p.Y);
            }
            int i1 = Math.Min(clGrid.Count_RX - 1, (int)Math.Floor((dXmax - dX0) / dSx));
            int j1 = Math.Min(clGrid.Count_HY - 1, (int)Math.Floor((dYmax - dY0) / dSy));
            for (int i = Math.Max(0, (int)Math.Floor((dXmin - dX0) / dSx)); i <= i1; i++)
                for (int j = Math.Max(0, (int)Math.Floor((dYmin - dY0) / dSy)); j <= j1; j++)
                {
                    double dXa = dX0 + i * dSx, dYa = dY0 + j * dSy;
                    List<Point3D> vclZelle = Abschneiden(vclTeil, v => v.X - dXa);
                    vclZelle = Abschneiden(vclZelle, v => dXa + dSx - v.X);
                    vclZelle = Abschneiden(vclZelle, v => v.Y - dYa);
                    vclZelle = Abschneiden(vclZelle, v => dYa + dSy - v.Y);
                    if (vclZelle.Count < 3) continue;
                    double dFl, dVol = Integral(vclZelle, vdD, out dFl);
                    clZellen.Hinzufuegen(i, j, Math.Max(dVol, 0.0), Math.Max(-dVol, 0.0));
                }
        }

        /// <summary>
        /// Durchdringungslinien dieses Modells mit clDgm2 (wo beide Flächen gleich hoch sind) als
        /// aneinanderhängende Segmente nach ContourLines
        /// </summary>
        public void Durchdringungslinien(CL_aldenorDGM clDgm2)
        {
            List<Line3D> vclSegmente = new List<Line3D>();
            m_vclContourLines.Clear();
            Ueberdeckungen(clDgm2, (vclTeil, vdE1, vdE2) =>
            {
                double[] vdD = Differenz(vdE1, vdE2);
                List<Point3D> vclNull = new List<Point3D>();
                bool bPositiv = false;
                for (int i = 0; i < vclTeil.Count; i++)
                {
                    Point3D a = vclTeil[i], b = vclTeil[(i + 1) % vclTeil.Count];
                    double da = Wert(vdD, a), db = Wert(vdD, b);
                    bPositiv |= da > MAS_EPS_Z;
                    if (Math.Abs(da) <= MAS_EPS_Z) vclNull.Add(a);
                    else if (Math.Abs(db) > MAS_EPS_Z && (da > 0) != (db > 0))
                    {
                        double t = da / (da - db);
                        vclNull.Add(new Point3D(a.X + t * (b.X - a.X), a.Y + t * (b.Y - a.Y), 0.0));
                    }
                }
                // Eine Linie auf dem Rand des Teilstücks liefert nur das Teilstück mit Auftrag
                if (!bPositiv) return;
                Point3D clA = null, clB = null;
                double dMax = 1e-6;
                for (int i = 0; i < vclNull.Count; i++)
                    for (int k = i + 1; k < vclNull.Count; k++)
                        if (vclNull[i].Distance2D(vclNull[k]) > dMax) { dMax = vclNull[i].Distance2D(vclNull[k]); clA = vclNull[i]; clB = vclNull[k]; }
                if (clA == null) return;
                vclSegmente.Add(new Line3D(new Point3D(clA.X, clA.Y, Wert(vdE1, clA)), new Point3D(clB.X, clB.Y, Wert(vdE1, clB))));
            });

            // Segmente zu Linienzügen verketten (Ende eines Segments = Anfang des nächsten)
            bool[] vbFertig = new bool[vclSegmente.Count];
            for (int s = 0; s < vclSegmente.Count; s++)
            {
                if (vbFertig[s]) continue;
                vbFertig[s] = true;
                LinkedList<Line3D> vclKette = new LinkedList<Line3D>();
                vclKette.AddLast(vclSegmente[s]);
                bool bWeiter = true;
                while (bWeiter)
                {
                    bWeiter = false;
                    for (int k = 0; k < vclSegmente.Count; k++)
                    {
                        if (vbFertig[k]) continue;
                        Line3D l = vclSegmente[k];
                        Point3D clEnde = vclKette.Last.Value.Pkt1, clAnfang = vclKette.First.Value.Pkt0;
                        if (clEnde.IDENT_2D(l.Pkt0)) vclKette.AddLast(l);
                        else if (clEnde.IDENT_2D(l.Pkt1)) vclKette.AddLast(new Line3D(l.Pkt1, l.Pkt0));
                        else if (clAnfang.IDENT_2D(l.Pkt1)) vclKette.AddFirst(l);
                        else if (clAnfang.IDENT_2D(l.Pkt0)) vclKette.AddFirst(new Line3D(l.Pkt1, l.Pkt0));
                        else continue;
                        vbFertig[k] = true;
                        bWeiter = true;
                    }
                }
                m_vclContourLines.AddRange(vclKette);
            }
        }

        /// <summary>
        /// Beschneidet das Netz am Polygon: Dreiecke außerhalb entfallen, Dreiecke auf dem Rand
        /// werden an ihm geteilt (neue Punkte mit Höhe und Attribut aus der Dreiecksebene).
        /// FALSE, wenn das Polygon keine Fläche hat oder kein Dreieck darin liegt.
        /// </summary>
        public bool DelTriangsOutOfPolygon(PolyLine3D clPolygon)
        {
            List<List<Point3D>> vclOhren = Ohren(clPolygon);
            if (vclOhren.Count == 0) return false;
            Dictionary<Tuple<long, long>, int> dicPunkte = new Dictionary<Tuple<long, long>, int>();
            for (int i = 0; i < m_clPunkte.Count; i++)
            {
                Point3D p = m_clPunkte[i].Koordinaten;
                Tuple<long, long> clSchluessel = Tuple.Create((long)Math.Round(p.X * 1e6), (long)Math.Round(p.Y * 1e6));
                if (!dicPunkte.ContainsKey(clSchluessel)) dicPunkte[clSchluessel] = i;
            }
            List<CL_aldenorDGM_TRIANG> vclNeu = new List<CL_aldenorDGM_TRIANG>();
            foreach (Flaeche clFl in Flaechen())
            {
                CL_aldenorDGM_TRIANG clDr = clFl.Dreieck;
                double[] vdAttribut = Ebene(m_clPunkte[clDr.m_lIndPkt1].Koordinaten, m_clPunkte[clDr.m_lIndPkt2].Koordinaten, m_clPunkte[clDr.m_lIndPkt3].Koordinaten,
                    m_clPunkte[clDr.m_lIndPkt1].Attribut, m_clPunkte[clDr.m_lIndPkt2].Attribut, m_clPunkte[clDr.m_lIndPkt3].Attribut);
                foreach (List<Point3D> vclOhr in vclOhren)
                {
                    List<Point3D> vclTeil = KonvexSchnitt(clFl.Poly, vclOhr);
                    if (vclTeil.Count >= 3) FaecherAnhaengen(this, dicPunkte, vclNeu, vclTeil, clFl.Ebene, vdAttribut);
                }
            }
            m_vclDreiecke.Clear();
            m_vclDreiecke.AddRange(vclNeu);
            KantenAufbauen();
            return vclNeu.Count > 0;
        }
        #endregion Massen (Issue 8)

        #region Differenzmodell DG3
        /// <summary>Schreibt dieses Modell als Differenzmodell (Version 5) nach csDatei</summary>
        private void SchreibeDg3(string csDatei)
        {
            using (BinaryWriter clWriter = new BinaryWriter(new FileStream(csDatei, FileMode.Create, FileAccess.Write)))
            {
                clWriter.Write(("G" + DgmDGXversion + "005").PadRight(18).ToCharArray());
                clWriter.Write(m_bImBksTrianguliert);
                m_clUCS.Save(clWriter);
                clWriter.Write(m_clPunkte.Count);
                for (int i = 0; i < m_clPunkte.Count; i++)
                {
                    Point3D p = m_clPunkte[i].Koordinaten;
                    clWriter.Write(p.X); clWriter.Write(p.Y); clWriter.Write(p.Z);
                    clWriter.Write(m_clPunkte[i].Attribut);
                }
                List<CL_aldenorDGM_TRIANG> vclDreiecke = m_vclDreiecke.FindAll(d => d.m_lIndPkt1 >= 0);
                clWriter.Write(vclDreiecke.Count);
                foreach (CL_aldenorDGM_TRIANG clDr in vclDreiecke)
                {
                    clWriter.Write(clDr.m_lIndPkt1); clWriter.Write(clDr.m_lIndPkt2); clWriter.Write(clDr.m_lIndPkt3);
                }
            }
        }

        /// <summary>Schreibt dieses Modell und clDgm2 als zwei REB-Datensätze (00, 45, 58) nach csDatei</summary>
        private void SchreibeReb22(string csDatei, CL_aldenorDGM clDgm2)
        {
            using (StreamWriter clWriter = new StreamWriter(csDatei))
                foreach (CL_aldenorDGM clModell in new CL_aldenorDGM[] { this, clDgm2 })
                {
                    clWriter.WriteLine("00" + clModell.BaseName);
                    for (int i = 0; i < clModell.m_clPunkte.Count; i++)
                    {
                        Point3D p = clModell.m_clPunkte[i].Koordinaten;
                        clWriter.WriteLine(string.Format(CultureInfo.InvariantCulture, "45{0,7}{1,11:F3}{2,11:F3}{3,9:F3}", i + 1, p.X, p.Y, p.Z));
                    }
                    foreach (CL_aldenorDGM_TRIANG clDr in clModell.m_vclDreiecke.FindAll(d => d.m_lIndPkt1 >= 0))
                        clWriter.WriteLine(string.Format("58{0,7}{1,7}{2,7}", clDr.m_lIndPkt1 + 1, clDr.m_lIndPkt2 + 1, clDr.m_lIndPkt3 + 1));
                }
        }

        /// <summary>
        /// Lädt das Differenzmodell (FileName_Dg3, ab Version 5) komplett: Punkte mit Attribut und
        /// Dreiecke. Mit bMitFehlerdatei wird dabei die Fehlerdatei geöffnet und geschlossen.
        /// </summary>
        public bool LoadKomplett_DG3(bool bMitFehlerdatei)
        {
            if (bMitFehlerdatei) OpenErrorDatei("LoadKomplett_DG3");
            string csDatei = FileName_Dg3;
            DatenLeeren();
            try
            {
                using (BinaryReader clReader = new BinaryReader(new FileStream(csDatei, FileMode.Open, FileAccess.Read)))
                {
                    string csKopf = new string(clReader.ReadChars(18));
                    int nVersion;
                    if (!csKopf.StartsWith("G" + DgmDGXversion) || !int.TryParse(csKopf.Substring(11, 3), out nVersion) || nVersion < 5)
                        throw new InvalidDataException("kein Differenzmodell ab Version 5");
                    m_bImBksTrianguliert = clReader.ReadBoolean();
                    m_clUCS.Load(clReader);
                    int nPunkte = clReader.ReadInt32();
                    for (int i = 0; i < nPunkte; i++)
                    {
                        CL_aldenorDGM_Punkt clPkt = new CL_aldenorDGM_Punkt(new Point3D(clReader.ReadDouble(), clReader.ReadDouble(), clReader.ReadDouble()), null);
                        clPkt.Attribut = clReader.ReadDouble();
                        m_clPunkte.Add(clPkt);
                    }
                    int nDreiecke = clReader.ReadInt32();
                    for (int i = 0; i < nDreiecke; i++)
                        m_vclDreiecke.Add(new CL_aldenorDGM_TRIANG(clReader.ReadInt32(), clReader.ReadInt32(), clReader.ReadInt32()));
                }
                m_bMitAttributen = true;
                KantenAufbauen();
                return true;
            }
            catch (Exception e)
            {
                PrintMessage(string.Format("Differenzmodell {0} ist nicht lesbar: {1}", csDatei, e.Message));
                m_clPunkte.Clear();
                m_vclDreiecke.Clear();
                return false;
            }
            finally
            {
                if (bMitFehlerdatei) CloseErrorDatei("LoadKomplett_DG3");
            }
        }
        #endregion Differenzmodell DG3
    }
}
