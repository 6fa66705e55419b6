/*
 * Tests for the dynamic terrain model, built on a flat model at height 100 that is saved as .dg1
 * in a temporary folder. A tool path of cross sections is pushed into it either as a triangle net
 * (Using_DGM) or as a 2D grid (Using_Grid2D). Resulting heights are read back through
 * interpolation on the live model, on a second instance that reloads the saved data, and on the
 * grid itself. Further tests check grid-to-net conversion, drawing, fitting a missing edge, and
 * the below/on/intersection queries the cutting relies on.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using aldenor.DGM;
using aldenor.DGM_VD;
using aldenor.GEO;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using Xunit;

namespace aldenorDGMVD.Tests
{
    /// <summary>Issue 10: dynamic terrain model, a tool's path cut into the net or into a grid.</summary>
    public class DynDgmTests
    {
        #region Gelände und Werkzeug
        /// <summary>Ebenes Modell in Höhe 100, Punkte im 5-m-Raster über 0..60 x 0..40 (oder die Zeilen vcsKoo), gespeichert als .dg1</summary>
        private static CL_dorvoVioRAW Eben(out vdDocument clDoc, string[] vcsKoo = null)
        {
            string csOrdner = Path.Combine(Path.GetTempPath(), "dyn_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(csOrdner);
            string csKoo = Path.Combine(csOrdner, "eben.koo");
            // 13·9 = 117 points: i % 13·5 gives x 0..60 and i / 13·5 gives y 0..40, e.g. i = 14 →
            // (5,5).
            File.WriteAllLines(csKoo, vcsKoo ?? Enumerable.Range(0, 13 * 9).Select(i => string.Format(CultureInfo.InvariantCulture, "{0} {1} 100", i % 13 * 5, i / 13 * 5)));
            clDoc = new vdDocument { CommandLineInput = new StringReader(""), CommandLineOutput = new StringWriter() };
            CL_dorvoVioRAW clDgm = new CL_dorvoVioRAW(new CL_aldenorDGM_App(), clDoc);
            clDgm.FileName_Pkt = csKoo;
            Assert.True(clDgm.LoadAndPrepareData() && clDgm.DoTriangulation(true));
            // Saving lets a second CL_dorvoVioRAW load the same model through FileName_Pkt.
            clDgm.SaveDgmToFile();
            return clDgm;
        }

        /// <summary>Acht Querschnitte nach Osten bei y = 22.3, Mitte 101, 99, 98, 98, 98, 98, 99, 101, Ränder 1.5 höher</summary>
        private static DGM_Result[] Werkzeugweg(CL_dorvoVioRAW clDgm)
        {
            // Section k lies at x = 12.7 + 4k, from 12.7 to 40.7. The centre is at y 22.3 and the
            // edges at y 24.3 and 20.3, 1.5 m higher. The first centre, 101, lies above the
            // terrain.
            double[] vdZ = { 101, 99, 98, 98, 98, 98, 99, 101 };
            return vdZ.Select((z, k) => clDgm.DynDGM_Add_Points(new Point3D(12.7 + 4 * k, 24.3, z + 1.5), new Point3D(12.7 + 4 * k, 22.3, z),
                new Point3D(12.7 + 4 * k, 20.3, z + 1.5), false, false)).ToArray();
        }

        private static double Hoehe(CL_aldenorDGM clDgm, double x, double y)
        {
            Point3D p = new Point3D(x, y, 0);
            int n;
            // InterpolPktHoehe writes the height into p.Z and returns false if p is off the model.
            Assert.True(clDgm.InterpolPktHoehe(p, out n));
            return p.Z;
        }
        #endregion Gelände und Werkzeug

        #region Jobs
        [Fact]
        public void WerkzeugwegSenktDasNetzUndWirdGespeichert()
        {
            vdDocument clDoc;
            CL_dorvoVioRAW clDgm = Eben(out clDoc);
            Assert.Equal(DGM_Result.S_OK, clDgm.DynDGM_Init(false, false, true, eDynDGM_Algorithmus.Using_DGM));
            // With attributes on, each point's attribute holds its original height, 100 here.
            Assert.True(clDgm.MitAttributen && clDgm.IsDynDGM && clDgm.Punkte[5].Attribut == 100);
            DGM_Result[] veRes = Werkzeugweg(clDgm);
            // The first section lies above the terrain at 101, so it cannot start the cut.
            Assert.Equal(DGM_Result.Insert_NotStartOfSequence, veRes[0]);
            Assert.Equal(DGM_Result.OK, veRes[7]);

            CL_dorvoVioRAW clGeladen = new CL_dorvoVioRAW(new CL_aldenorDGM_App(), clDoc) { FileName_Pkt = clDgm.FileName_Pkt };
            Assert.True(clGeladen.LoadKomplett(false));
            // These x values lie around and between the sections k = 2..5 at x 20.7..32.7, all
            // with a centre at 98.
            foreach (double x in new[] { 20.7, 23.1, 26.0, 30.2, 32.7 })
                Assert.Equal(98.0, Hoehe(clGeladen, x, 22.3), 6);
            // At x 16.7 (k = 1) the centre lies at 99.
            Assert.Equal(99.0, Hoehe(clGeladen, 16.7, 22.3), 6);
            // Points outside the strip, at the edge lines y 24.3/20.3 and beyond the path in x,
            // stay at 100.
            foreach (double[] p in new[] { new[] { 5.0, 5 }, new[] { 30.0, 30 }, new[] { 30.0, 24.3 }, new[] { 30.0, 20.3 }, new[] { 55.0, 22.3 }, new[] { 8.0, 22.3 } })
                Assert.Equal(100.0, Hoehe(clGeladen, p[0], p[1]), 6);
            // The cut added points beyond the original 117, and every attribute, old or new, still
            // records 100.
            Assert.True(clGeladen.Punkte.Count > 117 && Enumerable.Range(0, clGeladen.Punkte.Count).All(i => Math.Abs(clGeladen.Punkte[i].Attribut - 100) < 1e-9));
        }

        /// <summary>Issue 18: der Streifen im Netz endet am Austritt auf dem Gelände, dahinter bleibt das Gelände</summary>
        [Fact]
        public void NetzStreifenEndetAmAustrittAufDemGelaende()
        {
            vdDocument clDoc;
            // The eight corner points fit this plane exactly, e.g. (10,0) → 101 and (0,20) → 101.
            Func<double, double, double> s = (x, y) => 100 + 0.1 * x + 0.05 * y;
            CL_dorvoVioRAW clDgm = Eben(out clDoc, new[] { "0 0 100", "10 0 101", "20 0 102", "30 0 103", "0 20 101", "10 20 102", "20 20 103", "30 20 104" });
            clDgm.DynDGM_Init(false, false, true, eDynDGM_Algorithmus.Using_DGM);
            // The edges lie max(1, offset) above the terrain, so they are always above it. Only x
            // = 5, 6, 7 have their centre 2 m below.
            double[] vdMi = { 1, -2, -2, -2, 5 }; // Anfahrt bei x = 4, Schnitt bei 5..7, Austritt bei 8
            for (int k = 0; k < 5; k++)
                clDgm.DynDGM_Add_Points(new Point3D(4 + k, 7, s(4 + k, 7) + Math.Max(1, vdMi[k])), new Point3D(4 + k, 5, s(4 + k, 5) + vdMi[k]),
                    new Point3D(4 + k, 3, s(4 + k, 3) + Math.Max(1, vdMi[k])), false, false);
            // Expected: a 2 m dip at y 5 that shrinks linearly to 0 at y 3 and 7 for x 5..7, and
            // the undisturbed plane elsewhere, including beyond the exit at 8. The column x = 4.5
            // is not checked.
            for (double x = 0; x <= 30; x += 0.5)
                for (double y = 0; y <= 20 && x != 4.5; y += 0.5)
                    Assert.Equal(s(x, y) - (x >= 5 && x <= 7 ? Math.Max(0, 2 - Math.Abs(y - 5)) : 0), Hoehe(clDgm, x, y), 6);
        }

        [Fact]
        public void WerkzeugwegSenktDasRasterUndDg4xLaedtGleich()
        {
            vdDocument clDoc;
            CL_dorvoVioRAW clDgm = Eben(out clDoc);
            // Cell size 0.5 around (30,20). With the values used in RasterHoehenUndErweiterung, 20
            // − 5 gives a left edge of 15 and 11 nodes.
            Assert.Equal(DGM_Result.S_OK, clDgm.DynDGM_Init(false, false, false, eDynDGM_Algorithmus.Using_Grid2D, 0.5, new Point3D(30, 20, 0), 25));
            // On the grid a finished path reports DGM_SUCCESS, where the net reports OK.
            Assert.Equal(DGM_Result.DGM_SUCCESS, Werkzeugweg(clDgm)[7]);
            Point3D p = new Point3D(26, 22.5, 0);
            // At x 26 between centres at 98, grid resolution allows up to 0.1 above 98; y 30 lies
            // outside the strip.
            Assert.True(clDgm.DynDGM_InterpolPktHoehe(p) && Math.Abs(p.Z - 98.1) < 0.1);
            p = new Point3D(26, 30, 0);
            Assert.True(clDgm.DynDGM_InterpolPktHoehe(p) && p.Z == 100);

            CL_dorvoVioRAW clGeladen = new CL_dorvoVioRAW(new CL_aldenorDGM_App(), clDoc) { FileName_Pkt = clDgm.FileName_Pkt };
            // Without size arguments, the second instance takes the grid saved by the first, so
            // sizes, corner, Data and ValueZ must match.
            Assert.Equal(DGM_Result.S_OK, clGeladen.DynDGM_Init(false, false, false, eDynDGM_Algorithmus.Using_Grid2D));
            aldenorGridNetExtended g1 = clDgm.m_clDynDGM_Grid, g2 = clGeladen.m_clDynDGM_Grid;
            Assert.True(g1.Count_RX == g2.Count_RX && g1.Count_HY == g2.Count_HY && g1.Point_BottomLeft.IDENT_3D(g2.Point_BottomLeft));
            for (int i = 0; i < g1.Count_RX; i++)
                Assert.True(g1.Data[i].SequenceEqual(g2.Data[i]) && g1.ValueZ[i].SequenceEqual(g2.ValueZ[i]));
        }

        [Fact]
        public void QuerschnittUeberDemGelaendeStartetNichts()
        {
            vdDocument clDoc;
            CL_dorvoVioRAW clDgm = Eben(out clDoc);
            for (int k = 0; k < 4; k++)
                Assert.Equal(DGM_Result.Insert_NotStartOfSequence,
                    clDgm.DynDGM_Add_Points(new Point3D(10 + k, 24, 100.5), new Point3D(10 + k, 22, 100.2), new Point3D(10 + k, 20, 100.5), false, false));
            Assert.Equal(2, clDgm.m_vclDynDGM_Pkt_Li.Count);
            // No point was added to the 117.
            Assert.Equal(117, clDgm.Punkte.Count);
        }

        [Fact]
        public void RasterWirdZumNetzMitDenKnotenhoehen()
        {
            vdDocument clDoc;
            CL_dorvoVioRAW clDgm = Eben(out clDoc);
            clDgm.DynDGM_Init(false, false, false, eDynDGM_Algorithmus.Using_Grid2D, 2.5);
            Werkzeugweg(clDgm);
            aldenorGridNetExtended g = clDgm.m_clDynDGM_Grid;
            // The 60 × 40 extent gives unequal node counts, so swapped indices would be noticed.
            Assert.NotEqual(g.Count_RX, g.Count_HY);
            // die Zelle unten in der letzten Spalte mit drei Ecken (die linke untere fehlt)
            for (int i = g.Count_RX - 2; i < g.Count_RX; i++)
                for (int j = 0; j < 2; j++) g.Data[i][j] = new aldenorGridNet_DataItem { Value = 100, Defined = i + j > g.Count_RX - 2 };
            Assert.Equal(DGM_Result.OK, clDgm.DynDGM_ConvertDg4xToDg1());
            int nKnoten = 0, nDreiecke = 0;
            for (int i = 0; i < g.Count_RX; i++)
                for (int j = 0; j < g.Count_HY; j++)
                {
                    // A cell yields defined corners minus two triangles: 4 → 2, 3 → 1, 2 or fewer
                    // → 0.
                    int nEcken = i + 1 < g.Count_RX && j + 1 < g.Count_HY ? new[] { g.Data[i][j], g.Data[i + 1][j], g.Data[i][j + 1], g.Data[i + 1][j + 1] }.Count(d => d.Defined) : 0;
                    nDreiecke += Math.Max(0, nEcken - 2);
                    if (!g.Data[i][j].Defined) continue;
                    nKnoten++;
                    Point3D p = g.PunktKoordinaten(i, j);
                    // Each defined node must become a net point at its own value.
                    Assert.Equal(g.Data[i][j].Value, Hoehe(clDgm, p.X, p.Y), 9);
                }
            Assert.Equal(nKnoten, clDgm.Punkte.Count);
            Assert.Equal(nDreiecke, clDgm.Dreiecke.Count);
        }

        [Fact]
        public void SchnittspurWirdAusDemRasterErweitertUndInterpoliert()
        {
            vdDocument clDoc;
            CL_dorvoVioRAW clDgm = Eben(out clDoc);
            clDgm.DynDGM_Init(false, false, false, eDynDGM_Algorithmus.Using_Grid2D, 1.0);
            // With cell size 1 and corner (0,0), Data[3][2] is the node (3,2).
            clDgm.m_clDynDGM_Grid.Data[3][2].Value = 90;
            CL_aldenorProfilePoly clSpur = new CL_aldenorProfilePoly { new Point3D(1.5, 2, 0), new Point3D(4.5, 2, 0) };
            Assert.True(clDgm.DynDGM_SchnittspurErweitern(clSpur, -1));
            // The track gains a point at each node column it crosses, x 2, 3, 4, between its ends.
            Assert.Equal(new[] { 1.5, 2, 3, 4, 4.5 }, clSpur.Select(p => p.X));
            Assert.Equal(new[] { 100.0, 100, 90, 100, 100 }, clSpur.Select(p => p.Z));
            clSpur.Add(new Point3D(70, 2, 0));
            Assert.False(clDgm.DynDGM_SchnittspurInterpolieren(clSpur, -1));
            // x 70 is outside the grid, so interpolation fails and that point takes the default
            // −1.
            Assert.Equal(-1.0, clSpur[5].Z);
        }

        [Fact]
        public void DynDgmWirdGezeichnet()
        {
            vdDocument clDoc;
            CL_dorvoVioRAW clDgm = Eben(out clDoc);
            clDgm.DynDGM_Init(true, false, false);
            // The first call draws the net itself as one polyface with all 117 points.
            Assert.Equal(117, clDoc.Model.Entities.OfType<vdPolyface>().Single(f => !f.Deleted && f.Layer.Name == clDgm.CurrentLayerDgm).VertexList.Count);
            clDgm.DynDGM_Init(false, false, false, eDynDGM_Algorithmus.Using_Grid2D, 5.0);
            clDgm.DynDGM_Draw(false);
            // Drawing twice still leaves exactly one live grid polyface, as Single checks.
            clDgm.DynDGM_Draw(false);
            // 5 m cells over 0..60 × 0..40 give 13 · 9 nodes.
            Assert.Equal(13 * 9, clDoc.Model.Entities.OfType<vdPolyface>().Single(f => !f.Deleted && f.Layer.Name == clDgm.CurrentLayerDgm_DynDgm_Grid).VertexList.Count);
        }

        [Fact]
        public void KanteWirdEingepasst()
        {
            vdDocument clDoc;
            CL_dorvoVioRAW clDgm = Eben(out clDoc);
            // Point 14 is (5,5) and point 43 is (20,15); there is no edge between them at first.
            int n1 = 13 + 1, n2 = 3 * 13 + 4, nGegen = 0;
            Assert.True(clDgm.Punkte.GetKante(n1, n2, ref nGegen) < 0);
            CL_aldenorDGM_Punkt clNeu;
            int nSchritte = 0;
            // Each inserted point is the newest, so n1 moves to it until the edge exists; at most
            // 20 steps.
            while (clDgm.KanteEinpassen(n1, n2, out clNeu) && clNeu != null && nSchritte++ < 20)
                n1 = clDgm.Punkte.Count - 1;
            Assert.True(clDgm.Punkte.GetKante(n1, n2, ref nGegen) >= 0);
            // Once the edge exists, fitting has nothing more to do and returns false.
            Assert.False(clDgm.KanteEinpassen(n1, n2, out clNeu));
        }
        #endregion Jobs

        #region Regeln
        [Fact]
        public void LageZumNetzUndSchnitte()
        {
            vdDocument clDoc;
            CL_dorvoVioRAW d = Eben(out clDoc);
            double dZ;
            Point3D q = new Point3D(), s = new Point3D();
            // Strictly below needs z < 100; z = 100 counts only for below-or-on.
            Assert.True(d.PunktUnterhalbVomDGM(new Point3D(7, 7, 99.99), out dZ, ref q) && dZ == 100 && q.Z == 100);
            Assert.False(d.PunktUnterhalbVomDGM(new Point3D(7, 7, 100), out dZ, ref q));
            Assert.True(d.PunktUnterhalbVomOderAufDGM(new Point3D(7, 7, 100), out dZ, ref q));
            Assert.False(d.PunktUnterhalbVomOderAufDGM(new Point3D(7, 7, 100.01), out dZ, ref q));
            Assert.False(d.PunktUnterhalbVomOderAufDGM(new Point3D(70, 7, 50), out dZ, ref q));
            // For the point off the model, dZ ends as 50, the query point's own z.
            Assert.Equal(50, dZ);
            Assert.True(d.Get_IntersectionPoint(new Point3D(7, 7, 99), new Point3D(9, 7, 101), ref s));
            // From 99 to 101 over x 7..9, the segment crosses 100 at x 8.
            Assert.True(Math.Abs(s.X - 8) < 1e-9 && Math.Abs(s.Z - 100) < 1e-9);
            Assert.False(d.Get_IntersectionPoint(new Point3D(7, 7, 100.5), new Point3D(9, 7, 101), ref s));
            Assert.True(d.KantenSchnitt(new Point3D(6, 7, 0), new Point3D(16, 7, 10), ref s, false));
            // On this segment z = x − 6, and the first edge crossing lies before x 10.
            Assert.True(s.X < 10 && Math.Abs(s.Z - (s.X - 6)) < 1e-9 && s.Y == 7);
            Assert.False(d.KantenSchnitt(new Point3D(5, 5, 0), new Point3D(5, 12, 0), ref s, false));
            // The segment runs along the node column x = 5. It is found only with the last flag
            // set, at y 10.
            Assert.True(d.KantenSchnitt(new Point3D(5, 5, 0), new Point3D(5, 12, 0), ref s, true) && Math.Abs(s.Y - 10) < 1e-9);
        }

        [Fact]
        public void RasterHoehenUndErweiterung()
        {
            vdDocument clDoc;
            CL_dorvoVioRAW d = Eben(out clDoc);
            d.DynDGM_Init(false, false, false, eDynDGM_Algorithmus.Using_Grid2D, 1.0, new Point3D(20, 20, 0), 5);
            aldenorGridNetExtended g = d.m_clDynDGM_Grid;
            // Half-size 5 around x 20 gives a left edge of 15 and (25 − 15)/1 + 1 = 11 nodes.
            Assert.True(g.Count_RX == 11 && g.Point_BottomLeft.X == 15);
            g.Data[5][5].Value = 98;
            g.Data[2][2].Defined = false;
            // Node [5][5] is (20,20) at 98. Between x 20 and 21: 98 + 0.75·(100 − 98) = 99.5.
            Assert.Equal(99.5, g.Interpoliere_Data(new Point3D(20.75, 20, 0)), 9);
            // The cell holding (17.5,17.5) has the undefined corner (17,17), so the result is NaN.
            Assert.True(double.IsNaN(g.Interpoliere_Data(new Point3D(17.5, 17.5, 0))));
            // x 16 lies on a node column that does not touch (17,17), so the height stays 100.
            Assert.Equal(100, g.Interpoliere_Data(new Point3D(16, 17.5, 0)));
            // x 25.5 is past the grid's right edge at 25, so the default −1 is returned.
            Assert.Equal(-1, g.Interpoliere_Data(new Point3D(25.5, 20, 0), -1));
            Point3D s;
            // From 99 to 101 over x 22..24, the segment crosses 100 at x 23.
            Assert.True(g.Get_IntersectionPoint_Data(new Point3D(22, 22, 99), new Point3D(24, 22, 101), out s) && Math.Abs(s.X - 23) < 1e-9);
            double dZ;
            Assert.True(g.PunktUnterhalbVomOderAufRaster_Data(new Point3D(22, 22, 100), out dZ) && !g.PunktUnterhalbVomRaster_Data(new Point3D(22, 22, 100), out dZ));

            d.DynDGM_Add_Points(new Point3D(30, 23, 101), new Point3D(30, 22, 101), new Point3D(30, 21, 101), false, false);
            g = d.m_clDynDGM_Grid;
            // The section at x 30 lies outside the grid, so the grid grows. Its bottom edge moves
            // from 15 to 11, shifting old rows up by 4.
            Assert.True(g.Count_RX == 26 && g.Count_HY == 23 && g.Point_BottomLeft.Y == 11);
            // The old node [5][5] at (20,20) keeps 98 at its new index [5][9].
            Assert.Equal(98, g.Data[5][9].Value);
            Assert.False(g.Data[2][6].Defined);
            // New nodes take the terrain height 100.
            Assert.True(g.Data[25][22].Defined && g.ValueZ[25][22].Value == 100);
        }
        #endregion Regeln
    }
}
