/*
 * Checks how the triangulated terrain model is sampled onto a regular grid and then drawn as nets,
 * cell fills and outlines. Modell writes points from the plane z = 150 + 2x + y to a file, then
 * loads and triangulates them in a fresh document. Raster gives any grid type 4 x 3 cells of 10 m
 * and the null value -999. Alle returns the drawn entities in model order, and the tests index
 * into that order. Because the plane is linear, every interpolated height can be checked exactly
 * against Ebene, and every node past 40 x 30 must carry the null value.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using aldenor.DGM;
using aldenor.DGM_VD;
using aldenor.GEO;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using Xunit;

namespace aldenorDGMVD.Tests
{
    /// <summary>Issue 9: the terrain model resampled on a grid, drawn, filled and bordered.</summary>
    public class RasterTests
    {
        #region Ebene und Raster
        /// <summary>Geneigte Ebene z = 150 + 2x + y über 0..40 x 0..30 (Punkte im 5-m-Raster)</summary>
        private static double Ebene(double x, double y) => 150 + 2 * x + y;

        private static CL_dorvoVioRAW Modell(out vdDocument clDoc)
        {
            // A fresh folder for each call means that tests running in parallel never share a
            // point file.
            string csOrdner = Path.Combine(Path.GetTempPath(), "raster_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(csOrdner);
            string csKoo = Path.Combine(csOrdner, "ebene.koo");
            // Writes 63 points in rows of 9: x = i % 9 * 5 runs from 0 to 40 and y = i / 9 * 5
            // runs from 0 to 30. For example, i = 10 gives "5 5 165". InvariantCulture keeps the
            // decimal point fixed whatever the machine culture is.
            File.WriteAllLines(csKoo, Enumerable.Range(0, 9 * 7).Select(i => string.Format(CultureInfo.InvariantCulture,
                "{0} {1} {2}", i % 9 * 5, i / 9 * 5, Ebene(i % 9 * 5, i / 9 * 5))));
            // Any command-line prompt reads from an empty reader, and its output goes to a string
            // instead of a console.
            clDoc = new vdDocument { CommandLineInput = new StringReader(""), CommandLineOutput = new StringWriter() };
            CL_dorvoVioRAW clDgm = new CL_dorvoVioRAW(new CL_aldenorDGM_App(), clDoc);
            clDgm.FileName_Pkt = csKoo;
            // The && means triangulation only runs if loading succeeded, and the test needs both
            // to return true.
            Assert.True(clDgm.LoadAndPrepareData() && clDgm.DoTriangulation(true));
            return clDgm;
        }

        /// <summary>4 x 3 Zellen zu 10 m ab (x0, y0)</summary>
        private static T Raster<T>(T clGrid, double x0 = 0, double y0 = 0) where T : aldenorGridNet
        {
            clGrid.Point_BottomLeft = new Point3D(x0, y0, 0);
            // From the default origin the grid covers 0..40 x 0..30, which is exactly the data
            // extent. From (20, 10) it reaches 60 x 40, so part of it lies outside the data.
            clGrid.Step_RX = clGrid.Step_HY = 10;
            clGrid.Count_RX = 4;
            clGrid.Count_HY = 3;
            clGrid.NullValue = -999;
            return clGrid;
        }

        /// <summary>
        /// The result keeps model order, so index 0 is the first entity drawn of that type.
        /// </summary>
        private static T[] Alle<T>(vdDocument clDoc) => clDoc.Model.Entities.OfType<T>().ToArray();
        #endregion Ebene und Raster

        #region Jobs
        [Fact]
        public void DrawGridNetZeichnetDieEbeneAnDenKnoten()
        {
            vdDocument clDoc;
            CL_dorvoVioRAW clDgm = Modell(out clDoc);
            clDgm.Application.m_bShowMitFarbe = true;
            clDgm.DrawGridNet(Raster(new aldenorGridNet()));
            vdPolyface clNetz = Alle<vdPolyface>(clDoc).Single();
            Assert.Equal(clDgm.LayerRas, clNetz.Layer.Name);
            // A grid of 4 x 3 cells has 5 x 4 = 20 nodes.
            Assert.Equal(20, clNetz.VertexList.Count);
            Assert.All(clNetz.VertexList, p => Assert.Equal(Ebene(p.x, p.y), p.z, 9));
            // FaceList holds five ints per face: four 1-based vertex indices and then a colour.
            Assert.Equal(12, clNetz.FaceList.Count / 5);
            // Vertices run row by row with 5 per row, so cell (0,0) links nodes 1, 2, 7 and 6. Its
            // corner heights are 150, 170, 180 and 160, which average to 165.
            Assert.Equal(new[] { 1, 2, 7, 6, 3 }, clNetz.FaceList.Take(5));         // Mittel 165: grün
            // The last face links nodes 14, 15, 20 and 19, with heights 230, 250, 260 and 240.
            Assert.Equal(new[] { 14, 15, 20, 19, 2 }, clNetz.FaceList.Skip(55));    // Mittel 245: gelb

            // 3D: teils außerhalb (NullValue), überhöht um Point_BottomLeft.Z, dann verschoben
            aldenorGridNet3D clGrid = Raster(new aldenorGridNet3D(), 20, 10);
            // The expected z is (height or -999) * ScaleZ - Point_BottomLeft.Z + OffsetZ. Node
            // (20,10) gives 200 * 2 - 100 + 5 = 305. Node (60,40) gives -999 * 2 - 100 + 5 =
            // -2093.
            clGrid.Point_BottomLeft.Z = 100;
            clGrid.ScaleZ = 2;
            clGrid.OffsetZ = 5;
            clDgm.Application.m_bShowMitFarbe = false;
            clDgm.DrawGridNet(clGrid);
            // Index 1 is used because the first net is still in the model.
            clNetz = Alle<vdPolyface>(clDoc)[1];
            Assert.Equal(clDgm.LayerRas, clNetz.Layer.Name);
            Assert.All(clNetz.VertexList, p => Assert.Equal((p.x <= 40 && p.y <= 30 ? Ebene(p.x, p.y) : -999) * 2 - 100 + 5, p.z, 9));
            Assert.True(Enumerable.Range(0, 12).All(i => clNetz.FaceList[5 * i + 4] == 7));
        }

        [Fact]
        public void PunktUndZellArraysFolgenDerEbene()
        {
            vdDocument clDoc;
            CL_dorvoVioRAW clDgm = Modell(out clDoc);
            double[,] vdKnoten = clDgm.GetPointDataArray(Raster(new aldenorGridNet()));
            double[,] vdZellen = clDgm.GetMidPointDataArray(Raster(new aldenorGridNet()));
            // The node array is (Count_RX + 1) x (Count_HY + 1) and is indexed [column, row]. The
            // cell array is Count_RX x Count_HY.
            Assert.Equal(new[] { 5, 4 }, new[] { vdKnoten.GetLength(0), vdKnoten.GetLength(1) });
            Assert.Equal(new[] { 4, 3 }, new[] { vdZellen.GetLength(0), vdZellen.GetLength(1) });
            for (int i = 0; i <= 4; i++)
                for (int j = 0; j <= 3; j++)
                {
                    Assert.Equal(Ebene(10 * i, 10 * j), vdKnoten[i, j], 9);
                    // On a linear plane, a cell value equals the height at the cell centre.
                    if (i < 4 && j < 3) Assert.Equal(Ebene(10 * i + 5, 10 * j + 5), vdZellen[i, j], 9);
                }

            // teils außerhalb: Knoten mit NullValue, Zellmittel aus den vier Ecken
            vdKnoten = clDgm.GetPointDataArray(Raster(new aldenorGridNet(), 20, 10));
            vdZellen = clDgm.GetMidPointDataArray(Raster(new aldenorGridNet(), 20, 10));
            // With the origin at (20,10), node [2,2] lies at (40,30), the last corner of the data.
            Assert.Equal(Ebene(40, 30), vdKnoten[2, 2], 9);
            // These nodes lie at (50,10), (20,40) and (60,40), all outside the data.
            Assert.Equal(new[] { -999.0, -999, -999 }, new[] { vdKnoten[3, 0], vdKnoten[0, 3], vdKnoten[4, 3] });
            // Cell [1,1] spans (30,20)..(40,30), so all four of its corners lie inside the data.
            Assert.Equal((Ebene(30, 20) + Ebene(40, 20) + Ebene(30, 30) + Ebene(40, 30)) / 4, vdZellen[1, 1], 9);
            // Cell [2,1] spans (40,20)..(50,30). The two outer corners count as -999 in the
            // average: (250 + 260 - 1998) / 4 = -372.
            Assert.Equal((Ebene(40, 20) + Ebene(40, 30) - 2 * 999) / 4, vdZellen[2, 1], 9);
            // All four corners are null, so the average stays at -999.
            Assert.Equal(-999, vdZellen[3, 2], 9);
        }

        [Fact]
        public void WerteNetzeLiegenInDenZellmitten()
        {
            vdDocument clDoc;
            CL_dorvoVioRAW clDgm = Modell(out clDoc);
            aldenorGridNet3D clGrid = Raster(new aldenorGridNet3D());
            double[,] vdWerte = clDgm.GetMidPointDataArray(clGrid);
            aldenorGridNet_DataItem[,,] vdItems = new aldenorGridNet_DataItem[4, 3, 2];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 3; j++)
                    vdItems[i, j, 1].Value = vdWerte[i, j];
            CL_aldenorDGM_ColorScale clSkala = clDgm.Application.ColorScales.ColorScaleToUse;

            clDgm.DrawGridNet((aldenorGridNet)clGrid, vdWerte, true, clSkala, "W1");
            clDgm.DrawColoredGridNet(clGrid, vdWerte, clSkala, "W2");
            clDgm.DrawGridNet(clGrid, vdWerte, Color.Red, true, clSkala, "W3");
            clDgm.DrawGridNet(clGrid, vdItems, 1, false, clSkala, "W4");
            vdPolyface[] vclNetze = Alle<vdPolyface>(clDoc);
            Assert.Equal(new[] { "W1", "W2", "W3", "W4" }, vclNetze.Select(n => n.Layer.Name));
            foreach (vdPolyface clNetz in vclNetze)
            {
                // A net over cell values has one vertex per cell centre: 4 x 3 = 12, starting at
                // (5,5).
                Assert.Equal(12, clNetz.VertexList.Count);
                Assert.All(clNetz.VertexList, p => Assert.Equal(Ebene(p.x, p.y), p.z, 9));
                Assert.Equal(new double[] { 5, 5 }, new[] { clNetz.VertexList[0].x, clNetz.VertexList[0].y });
                Assert.Equal(new[] { 1, 2, 6, 5 }, clNetz.FaceList.Take(4));
                // 4 x 3 centres form 3 x 2 = 6 faces.
                Assert.Equal(6, clNetz.FaceList.Count / 5);
            }
            // Flächenfarbe aus der Skala (Mittel 180 grün, 230 gelb) oder Verlauf über die Grenzwerte
            Assert.Equal(new[] { 3, 2 }, new[] { vclNetze[0].FaceList[4], vclNetze[0].FaceList[29] });
            // Only the colour slots (k % 5 == 4) are tested: all three other nets use -1 there.
            Assert.True(vclNetze.Skip(1).All(n => n.FaceList.Where((v, k) => k % 5 == 4).All(c => c == -1)));
            Assert.Equal(clSkala.Select(s => s.Value), vclNetze[1].GradientColors.Elevations);
            // The expected pen colours are index 7 for W2 and red for W3, and W4 is expected to
            // have no gradient.
            Assert.Equal(new object[] { 7, Color.Red.ToArgb(), null },
                new object[] { (int)vclNetze[1].PenColor.ColorIndex, vclNetze[2].PenColor.SystemColor.ToArgb(), vclNetze[3].GradientColors });
        }

        [Fact]
        public void FillGridNetFuelltJedeZelleInIhrerFarbe()
        {
            vdDocument clDoc;
            CL_dorvoVioRAW clDgm = Modell(out clDoc);
            aldenorGridNet clGrid = Raster(new aldenorGridNet());
            double[,] vdWerte = clDgm.GetMidPointDataArray(clGrid);
            CL_aldenorDGM_ColorScale clSkala = clDgm.Application.ColorScales.ColorScaleToUse;
            clDgm.DrawGridBorder(clGrid);

            clDgm.FillGridNet(clGrid, vdWerte, double.NaN, clSkala, 50, true, "F");
            vdPolyline[] vclZellen = Alle<vdPolyline>(clDoc).Skip(1).ToArray();
            Assert.Equal(12, vclZellen.Length);
            for (int k = 0; k < 12; k++)
            {
                // Cell k lies in column k % 4 and row k / 4. This gives its bottom-left corner,
                // for example (10,20) for k = 9.
                Point3D p = clGrid.PunktKoordinaten(k % 4, k / 4);
                // Vertices 0 and 2 are opposite corners of the 10 m square.
                Assert.Equal(new[] { p.X, p.Y, 0, p.X + 10, p.Y + 10, 0 }, new[] { vclZellen[k].VertexList[0], vclZellen[k].VertexList[2] }.SelectMany(v => new[] { v.x, v.y, v.z }));
                // Each fill takes the scale colour of the plane height at the cell centre.
                Assert.Equal(clSkala.GetColor(Ebene(p.X + 5, p.Y + 5)).ToArgb(), vclZellen[k].PenColor.SystemColor.ToArgb());
                Assert.Equal(new object[] { "F", 50, true }, new object[] { vclZellen[k].Layer.Name, (int)vclZellen[k].HatchProperties.Solid2dTransparency, vclZellen[k].HatchProperties.DrawBoundary });
            }

            // NaN-Zellen bleiben leer, dNiveau setzt die Höhe, nach hinten vor alles Gezeichnete
            vdWerte[0, 0] = double.NaN;
            clDgm.FillGridNet(Raster(new aldenorGridNet3D()), vdWerte, 7.5, clSkala, 50, false, "G", true);
            vclZellen = Alle<vdPolyline>(clDoc).Where(z => z.Layer.Name == "G").ToArray();
            Assert.Equal(11, vclZellen.Length);
            Assert.Equal(vclZellen, clDoc.Model.Entities.Cast<vdFigure>().Take(11));
            // The first G fill starts at (30,20), the last cell, so the fills end up in reverse
            // cell order.
            Assert.Equal(new double[] { 30, 20 }, new[] { vclZellen[0].VertexList[0].x, vclZellen[0].VertexList[0].y });
            // Every vertex takes the level 7.5, and the fill colour matches the pen colour.
            Assert.True(vclZellen.All(z => z.VertexList.All(v => v.z == 7.5) && z.HatchProperties.FillColor.SystemColor == z.PenColor.SystemColor));
        }

        [Fact]
        public void DrawGridBorderIstDerUmrissDesRasters()
        {
            vdDocument clDoc;
            CL_dorvoVioRAW clDgm = Modell(out clDoc);
            clDgm.DrawGridBorder(Raster(new aldenorGridNet()));
            aldenorGridNet3D clGrid = Raster(new aldenorGridNet3D(), 20, 10);
            clGrid.Point_BottomLeft.Z = 12;
            clDgm.DrawGridBorder(clGrid);
            vdPolyline[] vclRand = Alle<vdPolyline>(clDoc);
            // The corners run counter-clockwise from the origin: 4 cells x 10 m = 40 wide and 3
            // cells x 10 m = 30 high.
            Assert.Equal(new double[] { 0, 0, 40, 0, 40, 30, 0, 30 }, vclRand[0].VertexList.SelectMany(v => new[] { v.x, v.y }));
            Assert.Equal(new double[] { 20, 10, 60, 10, 60, 40, 20, 40 }, vclRand[1].VertexList.SelectMany(v => new[] { v.x, v.y }));
            // For the 3D grid, the outline takes its z from Point_BottomLeft.Z.
            Assert.True(vclRand[1].VertexList.All(v => v.z == 12));
            Assert.All(vclRand, r => Assert.Equal(new object[] { clDgm.LayerRas, Color.Blue.ToArgb(), true },
                new object[] { r.Layer.Name, r.PenColor.SystemColor.ToArgb(), r.Flag == VectorDraw.Professional.Constants.VdConstPlineFlag.PlFlagCLOSE }));
        }

        [Fact]
        public void Dlg_DelGridLayerLoeschtNachWahl()
        {
            vdDocument clDoc;
            CL_dorvoVioRAW clDgm = Modell(out clDoc);
            aldenorGridNet clGrid = Raster(new aldenorGridNet());
            // While no raster entities exist, no dialog opens and the result is OK.
            Assert.Equal(DialogResult.OK, clDgm.Dlg_DelGridLayer());      // kein Layer: keine Frage
            clDgm.DrawGridNet(clGrid);
            clDgm.DrawGridBorder(clGrid);
            // The four answers run in order, and each one acts on what the previous answer left
            // behind.
            foreach (string[] vcsWahl in new[] { new[] { "RB_None", "BUT_Ok" }, new[] { "RB_Layers", "BUT_Cancel" }, new[] { "RB_Entities", "BUT_Ok" }, new[] { "RB_Layers", "BUT_Ok" } })
            {
                int nVorher = clDoc.Model.Entities.Cast<vdFigure>().Count(f => !f.Deleted);
                DialogResult eRes;
                // The handler sets the radio button and presses the button, but only for dialogs
                // opened while this using block is open.
                using (DialogAnswer<Frm_aldenorDGM_DelLayer>.When(f =>
                {
                    DialogAnswer<Frm_aldenorDGM_DelLayer>.Get<RadioButton>(f, vcsWahl[0]).Checked = true;
                    DialogAnswer<Frm_aldenorDGM_DelLayer>.Click(f, vcsWahl[1]);
                }))
                    eRes = clDgm.Dlg_DelGridLayer();
                Assert.Equal(vcsWahl[1] == "BUT_Ok" ? DialogResult.OK : DialogResult.Cancel, eRes);
                int nNachher = clDoc.Model.Entities.Cast<vdFigure>().Count(f => !f.Deleted);
                // Removing entities is expected to leave 1 live entity. Removing layers with OK
                // leaves none. Every other answer leaves the count unchanged. The run goes 2, 2,
                // 1, 0.
                Assert.Equal(vcsWahl[0] == "RB_Entities" ? 1 : vcsWahl[0] == "RB_Layers" && eRes == DialogResult.OK ? 0 : nVorher, nNachher);
            }
        }
        #endregion Jobs
    }
}
