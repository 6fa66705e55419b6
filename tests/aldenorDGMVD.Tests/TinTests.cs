/*
 * Checks how the terrain model is built, saved, reloaded, drawn and removed, both from drawing
 * entities and from point, break-line and boundary files. Dgm creates a model with scripted
 * command-line input and its own temporary data folder. Gelaende draws the terrain into the
 * document, and Modell writes the same terrain as .koo, .brk and .rnd files and triangulates it.
 * Speichern and Zeigen answer the save and show dialogs automatically while their using block is
 * open. Index, HatKante and Auf then query the points, triangles and layers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using aldenor.DGM;
using aldenor.DGM_VD;
using aldenor.GEO;
using aldenor.VDRAW;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using Xunit;

namespace aldenorDGMVD.Tests
{
    /// <summary>Issues 4 and 5: triangulate drawing entities, save and load the model, draw it and remove it.</summary>
    public class TinTests
    {
        #region Gelände
        // Außenrand 0..20, Bruchkante (6,10)-(14,10) zwischen (10,8) und (10,12), ein Punkt außerhalb, eine Streulinie.
        private static readonly double[][] m_vvdPunkte = {
            new[] { 5.0, 5, 11 }, new[] { 15.0, 5, 12 }, new[] { 10.0, 8, 15 },
            new[] { 10.0, 12, 16 }, new[] { 5.0, 15, 14 }, new[] { 15.0, 15, 13 } };

        private static string Ordner()
        {
            // A unique name for each call keeps tests from sharing files.
            string cs = Path.Combine(Path.GetTempPath(), "tin_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(cs);
            return cs;
        }

        private static CL_dorvoVioRAW Dgm(string csEingabe)
        {
            // Interactive commands read their answers from this string, one line per prompt.
            vdDocument clDoc = new vdDocument { CommandLineInput = new StringReader(csEingabe), CommandLineOutput = new StringWriter() };
            CL_aldenorDGM_App clApp = new CL_aldenorDGM_App();
            // Files written during the test land in this fresh folder.
            clApp.DefaultDataPath = Ordner();
            return new CL_dorvoVioRAW(clApp, clDoc);
        }

        private static PolyLine3D Linie(bool bClosed, params double[] vd)
        {
            PolyLine3D cl = new PolyLine3D();
            // Reads the values as x, y, z triples.
            for (int i = 0; i < vd.Length; i += 3) cl.Add(new Point3D(vd[i], vd[i + 1], vd[i + 2]));
            cl.Closed = bClosed;
            return cl;
        }

        /// <summary>Zeichnet das Gelände; liefert das Handle des Randes</summary>
        private static vdHandle Gelaende(vdDocument clDoc)
        {
            foreach (double[] p in m_vvdPunkte)
                CL_aldenorVDRAW.BlockInsert_HDL(clDoc, "PS_Hoehe", new Point3D(p[0], p[1], p[2]), 1, 0, "Punkte");
            // The point (25,10) lies outside the 0..20 boundary and must not end up in any
            // triangle.
            CL_aldenorVDRAW.BlockInsert_HDL(clDoc, "PS_Hoehe", new Point3D(25, 10, 19), 1, 0, "Punkte");
            // This line is the break line (6,10,17)-(14,10,18).
            CL_aldenorVDRAW.CreatePolyline3D(clDoc, Linie(false, 6, 10, 17, 14, 10, 18), "Linien", 1);
            CL_aldenorVDRAW.CreatePolyline3D(clDoc, Linie(false, 2, 17, 0, 3, 18, 0), "Linien", 1);
            // The handle of the closed outer boundary is returned so that it can be passed as the
            // clipping boundary.
            return CL_aldenorVDRAW.CreatePolyline3D(clDoc, Linie(true, 0, 0, 10, 20, 0, 10, 20, 20, 10, 0, 20, 10), "Linien", 1);
        }

        private static IEnumerable<Control> Alle(Control c)
        {
            // Walks all nested controls depth-first, because the fields of a file dialog can sit
            // inside containers.
            foreach (Control k in c.Controls) { yield return k; foreach (Control x in Alle(k)) yield return x; }
        }

        /// <summary>Beantwortet die Speichern-Dialoge der Reihe nach mit den Dateinamen</summary>
        private static DialogAnswer<Form> Speichern(params string[] vcsDateien)
        {
            // The closure keeps n from call to call, so the first dialog gets the first name and
            // the second dialog the second. Any further dialog is left unanswered.
            int n = 0;
            return DialogAnswer<Form>.When(f =>
            {
                if (n >= vcsDateien.Length) return;
                // The file name box is the editable combo box, not a drop-down list.
                Alle(f).OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = vcsDateien[n++];
                Alle(f).OfType<Button>().First(b => b.Text == "Save").PerformClick();
            });
        }

        private static DialogAnswer<Frm_aldenorDGM_Show> Zeigen(Action<Frm_aldenorDGM_Show> fnFelder = null)
        {
            return DialogAnswer<Frm_aldenorDGM_Show>.When(f =>
            {
                fnFelder?.Invoke(f);
                DialogAnswer<Frm_aldenorDGM_Show>.Click(f, "BUT_Ok");
            });
        }

        private static int Index(CL_aldenorDGM clDgm, double x, double y)
        {
            // Matches exact coordinates only, and returns -1 when no point matches.
            for (int i = 0; i < clDgm.CountPoints; i++)
                if (clDgm.Punkte[i].Koordinaten.X == x && clDgm.Punkte[i].Koordinaten.Y == y) return i;
            return -1;
        }

        private static bool HatKante(CL_aldenorDGM clDgm, int a, int b)
        {
            // Two points are taken to share an edge when some triangle contains both indices.
            return clDgm.Dreiecke.Any(d => new[] { d.m_lIndPkt1, d.m_lIndPkt2, d.m_lIndPkt3 }.Contains(a) && new[] { d.m_lIndPkt1, d.m_lIndPkt2, d.m_lIndPkt3 }.Contains(b));
        }

        private static vdSelection Auswahl(vdDocument clDoc)
        {
            vdSelection clSel = clDoc.Selections.Add("Test");
            foreach (vdFigure f in clDoc.Model.Entities) clSel.AddItem(f);
            return clSel;
        }

        /// <summary>Eingabedateien des Geländes geschrieben und trianguliert (mit .dg1)</summary>
        private static CL_dorvoVioRAW Modell()
        {
            CL_dorvoVioRAW clDgm = Dgm("");
            // The .koo file holds 7 points. The break line adds 2 and the closed boundary adds 4
            // distinct corners, which gives the 13 points expected later.
            string csKoo = Path.Combine(clDgm.Application.DefaultDataPath, "Hang.koo");
            File.WriteAllLines(csKoo, m_vvdPunkte.Select(p => string.Join(" ", p)).Concat(new[] { "25 10 19" }));
            File.WriteAllText(Path.ChangeExtension(csKoo, ".brk"), "BRK 2\n6 10 17\n14 10 18\n");
            File.WriteAllText(Path.ChangeExtension(csKoo, ".rnd"), "RND 5\n0 0 10\n20 0 10\n20 20 10\n0 20 10\n0 0 10\n");
            clDgm.FileName_Pkt = csKoo;
            Assert.True(clDgm.Triangulation("Test"));
            return clDgm;
        }

        /// <summary>Nicht gelöschte Objekte des Typs T auf dem Layer</summary>
        private static List<T> Auf<T>(CL_dorvoVioRAW clDgm, string csLayer) where T : vdFigure
        {
            // Deleted entities and entities without a layer are left out, so a redraw that deletes
            // old entities counts only the new ones.
            return clDgm.VDraw_Document.Model.Entities.OfType<T>().Where(f => !f.Deleted && f.Layer != null && f.Layer.Name == csLayer).ToList();
        }
        #endregion Gelände

        [Fact]
        public void Selection_collects_by_window_and_picks_and_a_second_save_holds_only_the_current_lists()
        {
            string csOrdner = Ordner();
            string csA = Path.Combine(csOrdner, "a.koo"), csB = Path.Combine(csOrdner, "b.koo");
            // Fenster, Rand, der Punkt draußen zweimal, Sichern, Streulinie entfernen, Sichern, Ende
            CL_dorvoVioRAW clDgm = Dgm("F\n-1,-1\n21,21\nR\n0,10\nSO\n25,10\n25,10\n\nSI\nD\n2.5,17.5\n\nSI\nX\n");
            Gelaende(clDgm.VDraw_Document);

            // The first save dialog is answered with a.koo and the second with b.koo.
            using (Speichern(csA, csB)) clDgm.CmdLineDlg_Selection();

            // The second file is expected to be 2 lines shorter, and to have one BRK section
            // instead of two, once the stray line is removed.
            Assert.Equal(15, File.ReadAllLines(csA).Length);
            Assert.Equal(2, File.ReadAllLines(Path.ChangeExtension(csA, ".brk")).Count(z => z.StartsWith("BRK")));
            Assert.Equal(13, File.ReadAllLines(csB).Length);
            Assert.Equal(1, File.ReadAllLines(Path.ChangeExtension(csB, ".brk")).Count(z => z.StartsWith("BRK")));
            Assert.Equal("RND 5", File.ReadAllLines(Path.ChangeExtension(csB, ".rnd"))[0]);
        }

        [Fact]
        public void Triangulating_a_selection_with_a_boundary_saves_a_model_that_reloads_the_same()
        {
            CL_dorvoVioRAW clDgm = Dgm("");
            vdDocument clDoc = clDgm.VDraw_Document;
            vdHandle clRand = Gelaende(clDoc);
            // An empty selection is expected to give a model with no points.
            clDgm.TriangulationOfSelectionSet(clDoc.Selections.Add("leer"), "*", "Leer");
            Assert.Equal(0, clDgm.CountPoints);

            using (Zeigen()) clDgm.TriangulationOfSelectionSet(Auswahl(clDoc), clRand, "PS_*", "Hang");

            // A second model on the same application and document reloads from the path of the
            // saved model.
            CL_dorvoVioRAW clGeladen = new CL_dorvoVioRAW(clDgm.Application, clDoc);
            clGeladen.FileName_Pkt = Path.Combine(clDgm.Application.DefaultDataPath, "Hang.koo");
            Assert.True(clGeladen.LoadKomplett(false));
            // Loading succeeds from the saved model even though Hang.koo itself was never written.
            Assert.False(File.Exists(clGeladen.FileName_Pkt));
            Assert.Equal(15, clGeladen.CountPoints);
            // The reloaded model must list the same index triples in the same order.
            Assert.Equal(clDgm.Dreiecke.Select(d => d.m_lIndPkt1 + " " + d.m_lIndPkt2 + " " + d.m_lIndPkt3),
                clGeladen.Dreiecke.Select(d => d.m_lIndPkt1 + " " + d.m_lIndPkt2 + " " + d.m_lIndPkt3));
            // The break line from (6,10) to (14,10) must survive as a triangle edge.
            Assert.True(HatKante(clGeladen, Index(clGeladen, 6, 10), Index(clGeladen, 14, 10)));
            int nDraussen = Index(clGeladen, 25, 10);
            Assert.DoesNotContain(clGeladen.Dreiecke, d => d.m_lIndPkt1 == nDraussen || d.m_lIndPkt2 == nDraussen || d.m_lIndPkt3 == nDraussen);
            vdPolyface clNetz = clDoc.Model.Entities.OfType<vdPolyface>().Single();
            Assert.Equal(15, clNetz.VertexList.Count);
            // Each triangle takes five ints in FaceList.
            Assert.Equal(clDgm.Dreiecke.Count * 5, clNetz.FaceList.Count);
        }

        [Fact]
        public void PrepareOrgData_loads_and_merges_duplicate_points_within_the_snap_radius()
        {
            CL_dorvoVioRAW clDgm = Dgm("");
            clDgm.FileName_Pkt = Path.Combine(clDgm.Application.DefaultDataPath, "Doppelt.koo");
            // Point 4 at (10.3, 0.2) lies about 0.36 from point 2 at (10, 0). The test expects
            // them to merge into 4 points, with the second point keeping z = 2, and expects the
            // .err file to name point 4.
            File.WriteAllText(clDgm.FileName_Pkt, "1 0 0 1\n2 10 0 2\n3 0 10 3\n4 10.3 0.2 9\n5 5 5 5\n");

            Assert.True(clDgm.PrepareOrgData("Test"));

            Assert.Equal(4, clDgm.CountPoints);
            Assert.Equal(2.0, clDgm.Punkte[1].Koordinaten.Z);
            // Preparing the data alone creates no triangles.
            Assert.Empty(clDgm.Dreiecke);
            Assert.Contains("Punkt 4", File.ReadAllText(Path.ChangeExtension(clDgm.FileName_Pkt, ".err")));
        }

        [Fact]
        public void Net_is_Delaunay_without_break_lines()
        {
            CL_dorvoVioRAW clDgm = Dgm("");
            // The fixed seed makes the 60 points the same on every run.
            Random r = new Random(7);
            int n = -1;
            for (int i = 0; i < 60; i++) clDgm.Punkte.AddNewPunkt(new Point3D(r.Next(1000) / 10.0, r.Next(1000) / 10.0, r.Next(50)), null, ref n);

            Assert.True(clDgm.DoTriangulation(false));

            Assert.All(clDgm.Dreiecke, d =>
            {
                Point3D a = clDgm.Punkte[d.m_lIndPkt1].Koordinaten, b = clDgm.Punkte[d.m_lIndPkt2].Koordinaten, c = clDgm.Punkte[d.m_lIndPkt3].Koordinaten;
                for (int i = 0; i < clDgm.CountPoints; i++)
                {
                    Point3D p = clDgm.Punkte[i].Koordinaten;
                    double adx = a.X - p.X, ady = a.Y - p.Y, bdx = b.X - p.X, bdy = b.Y - p.Y, cdx = c.X - p.X, cdy = c.Y - p.Y;
                    // The in-circle determinant is positive when p lies inside the circumcircle of
                    // a counter-clockwise triangle. Multiplying by the sign of the orientation
                    // also covers clockwise triangles. The tolerance lets points on the circle
                    // pass, such as the triangle's own corners, where the determinant is 0.
                    double dDet = (adx * adx + ady * ady) * (bdx * cdy - cdx * bdy) - (bdx * bdx + bdy * bdy) * (adx * cdy - cdx * ady) + (cdx * cdx + cdy * cdy) * (adx * bdy - bdx * ady);
                    double dOrient = (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
                    Assert.True(dDet * Math.Sign(dOrient) < 1e-6, "Punkt im Umkreis");
                }
            });
            // Every one of the 60 points must be used by some triangle.
            Assert.Equal(Enumerable.Range(0, 60), clDgm.Dreiecke.SelectMany(d => new[] { d.m_lIndPkt1, d.m_lIndPkt2, d.m_lIndPkt3 }).Distinct().OrderBy(i => i));
        }

        [Fact]
        public void Break_line_is_kept_and_split_at_a_point_lying_on_it()
        {
            CL_dorvoVioRAW clDgm = Dgm("");
            clDgm.FileName_Pkt = Path.Combine(clDgm.Application.DefaultDataPath, "Brk.koo");
            // The point (15,10) lies on the break line, and the points (10,9) and (10,11) lie on
            // either side of it.
            File.WriteAllText(clDgm.FileName_Pkt, "0 0 1\n20 0 1\n20 20 1\n0 20 1\n10 9 2\n10 11 2\n15 10 3\n");
            File.WriteAllText(Path.ChangeExtension(clDgm.FileName_Pkt, ".brk"), "BRK 2\n2 10 5\n18 10 5\n");

            Assert.True(clDgm.PrepareOrgData("Test"));
            Assert.True(clDgm.DoTriangulation(true));

            int a = Index(clDgm, 2, 10), m = Index(clDgm, 15, 10), b = Index(clDgm, 18, 10);
            // The break line is expected to be split at the point lying on it, so its vertex list
            // becomes start, middle point, end.
            Assert.Equal(new[] { a, m, b }, new[] { clDgm.Bruchkanten[0][0], clDgm.Bruchkanten[0][1], clDgm.Bruchkanten[0][2] });
            Assert.True(HatKante(clDgm, a, m) && HatKante(clDgm, m, b));
            // An edge from (10,9) to (10,11) would cross the break line, so it must not exist.
            Assert.False(HatKante(clDgm, Index(clDgm, 10, 9), Index(clDgm, 10, 11)));
        }

        [Fact]
        public void Outer_boundary_clips_the_net_and_an_inner_boundary_cuts_a_hole()
        {
            CL_dorvoVioRAW clDgm = Dgm("");
            clDgm.FileName_Pkt = Path.Combine(clDgm.Application.DefaultDataPath, "L.koo");
            // The point (15,15) lies in the cut-away corner of the L, and (3,3) lies inside the
            // hole.
            File.WriteAllText(clDgm.FileName_Pkt, "15 15 1\n5 15 1\n15 5 1\n3 3 1\n");
            // L-förmiger Rand (Ecke 10..20 x 10..20 fehlt), Loch 2..4 x 2..4 um (3,3)
            File.WriteAllText(Path.ChangeExtension(clDgm.FileName_Pkt, ".rnd"), "RND 6\n0 0 0\n20 0 0\n20 10 0\n10 10 0\n10 20 0\n0 20 0\n");
            // The inner boundary goes into the .brk file as an IRND section.
            File.WriteAllText(Path.ChangeExtension(clDgm.FileName_Pkt, ".brk"), "IRND 5\n2 2 0\n4 2 0\n4 4 0\n2 4 0\n2 2 0\n");

            Assert.True(clDgm.PrepareOrgData("Test"));
            Assert.True(clDgm.MitAussenrand && clDgm.MitInnenrand);
            Assert.True(clDgm.DoTriangulation(true));

            double dFlaeche = 0;
            foreach (CL_aldenorDGM_TRIANG d in clDgm.Dreiecke)
            {
                Point3D a = clDgm.Punkte[d.m_lIndPkt1].Koordinaten, b = clDgm.Punkte[d.m_lIndPkt2].Koordinaten, c = clDgm.Punkte[d.m_lIndPkt3].Koordinaten;
                // Testing the centroid is enough to place a triangle inside or outside the clipped
                // areas.
                double x = (a.X + b.X + c.X) / 3, y = (a.Y + b.Y + c.Y) / 3;
                Assert.False(x > 10 && y > 10, "Dreieck außerhalb des Randes");
                Assert.False(x > 2 && x < 4 && y > 2 && y < 4, "Dreieck im Loch");
                dFlaeche += Math.Abs((b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X)) / 2;
            }
            // The L shape covers 400 - 100 = 300. Taking away the 2 x 2 hole leaves 296.
            Assert.Equal(300 - 4, dFlaeche, 6);
            int nDraussen = Index(clDgm, 15, 15);
            Assert.DoesNotContain(clDgm.Dreiecke, d => d.m_lIndPkt1 == nDraussen || d.m_lIndPkt2 == nDraussen || d.m_lIndPkt3 == nDraussen);
        }

        [Fact]
        public void CreateSubNet_copies_the_triangles_inside_the_rectangle()
        {
            CL_dorvoVioRAW clDgm = Modell();

            // The rectangle runs from (0,0) to (15,10).
            CL_dorvoVioRAW clSub = clDgm.CreateSubNet(new Point3D(0, 0, 0), new Point3D(15, 10, 0));

            Assert.Equal("Hang_Sub", clSub.BaseName);
            // The subnet must keep at least one triangle but fewer than the whole model has.
            Assert.InRange(clSub.Dreiecke.Count, 1, clDgm.Dreiecke.Count - 1);
            Assert.All(Enumerable.Range(0, clSub.CountPoints), i => Assert.True(clSub.Punkte[i].Koordinaten.X <= 15 && clSub.Punkte[i].Koordinaten.Y <= 10));
            // A rectangle away from the model gives null instead of an empty subnet.
            Assert.Null(clDgm.CreateSubNet(new Point3D(30, 30, 0), new Point3D(40, 40, 0)));
        }

        [Fact]
        public void Clone_is_an_independent_copy()
        {
            CL_dorvoVioRAW clDgm = Modell();

            CL_dorvoVioRAW clKopie = clDgm.Clone();
            clKopie.Clear();

            // Clearing the copy must leave the original's 13 points, triangles and break lines
            // intact.
            Assert.Equal(13, clDgm.CountPoints);
            Assert.Equal(clDgm.Dreiecke.Count, clDgm.Clone().Dreiecke.Count);
            Assert.Equal(clDgm.Bruchkanten[0].Count, clDgm.Clone().Bruchkanten[0].Count);
        }

        [Fact]
        public void Clear_empties_the_model_but_keeps_the_file_name_and_flags()
        {
            CL_dorvoVioRAW clDgm = Modell();
            clDgm.CurrentLayerBrk = "alt";

            clDgm.Clear();

            Assert.Equal(0, clDgm.CountPoints);
            Assert.Empty(clDgm.Dreiecke);
            Assert.Null(clDgm.Rand);
            Assert.Equal("Hang", clDgm.BaseName);
            Assert.True(clDgm.MitBruchkanten && clDgm.MitAussenrand);
            // The break layer keeps its name derived from the model, even though CurrentLayerBrk
            // was set to "alt".
            Assert.Equal("BRK_Hang", clDgm.LayerBrk);
        }
        [Fact]
        public void DrawDialog_draws_net_lines_and_points_and_a_second_one_first_deletes_what_it_says()
        {
            CL_dorvoVioRAW clDgm = Modell();

            // Ticking CHK_Pkt also draws the points as block inserts.
            using (Zeigen(f => DialogAnswer<Frm_aldenorDGM_Show>.Get<CheckBox>(f, "CHK_Pkt").Checked = true)) clDgm.DrawDialog();

            vdPolyface clNetz = Auf<vdPolyface>(clDgm, "DGM_Hang").Single();
            Assert.Equal(13, clNetz.VertexList.Count);
            Assert.Equal(clDgm.Dreiecke.Count * 5, clNetz.FaceList.Count);
            Assert.Single(Auf<vdPolyline>(clDgm, "BRK_Hang"));
            // The closed boundary is drawn with its 4 corners.
            Assert.Equal(4, Auf<vdPolyline>(clDgm, "RND_Hang").Single().VertexList.Count);
            List<vdInsert> vclPunkte = Auf<vdInsert>(clDgm, "PKT_Hang");
            Assert.Equal(13, vclPunkte.Count);
            Assert.All(vclPunkte, i => Assert.True(CL_dorvoVioRAW.IstDGM_Element(i, "Hang")));

            // On the second run, the points are cleared but break lines are kept. The test expects
            // one net, one boundary, no points and a second break line.
            using (Zeigen(f =>
            {
                DialogAnswer<Frm_aldenorDGM_Show>.Get<CheckBox>(f, "CHK_Pkt").Checked = false;
                DialogAnswer<Frm_aldenorDGM_Show>.Get<CheckBox>(f, "CHK_DelBrk").Checked = false;
            })) clDgm.DrawDialog();

            Assert.Single(Auf<vdPolyface>(clDgm, "DGM_Hang"));
            Assert.Equal(2, Auf<vdPolyline>(clDgm, "BRK_Hang").Count);
            Assert.Single(Auf<vdPolyline>(clDgm, "RND_Hang"));
            Assert.Empty(Auf<vdInsert>(clDgm, "PKT_Hang"));
        }

        [Fact]
        public void Net_is_drawn_coloured_by_height_or_by_difference_and_as_3D_faces()
        {
            CL_dorvoVioRAW clDgm = Modell();
            clDgm.Application.m_bShowMitFarbe = true;

            clDgm.DrawAsPNetz(3, 128, "Netz");
            // Drawing twice onto "Netz" is expected to leave a single net.
            clDgm.DrawAsPNetz(3, 128, "Netz");
            vdPolyface clNetz = Auf<vdPolyface>(clDgm, "Netz").Single();
            Assert.Equal(6, clNetz.GradientColors.Elevations.Count);
            Assert.Equal(128, clNetz.PenColor.AlphaBlending);

            clDgm.Application.m_bShowDeltaAttribut = true;
            // Only point 0 gets a changed attribute.
            clDgm.Punkte[0].Attribut = 11 + 150;
            clDgm.DrawAsPNetz(System.Drawing.Color.Red, 255, "Delta", false);
            List<int> vnFlaechen = Auf<vdPolyface>(clDgm, "Delta").Single().FaceList;
            int nCyan = CL_aldenorVDRAW.SysColorToColorIndex(clDgm.VDraw_Document, System.Drawing.Color.Cyan);
            int nBlau = CL_aldenorVDRAW.SysColorToColorIndex(clDgm.VDraw_Document, System.Drawing.Color.Blue);
            for (int i = 0; i < vnFlaechen.Count; i += 5)
                Assert.Equal(vnFlaechen[i] == 1 || vnFlaechen[i + 1] == 1 || vnFlaechen[i + 2] == 1 ? nBlau : nCyan, vnFlaechen[i + 4]);

            clDgm.Application.m_sDgmAlphaBlending = 100;
            // The 3D faces go onto "Delta", the layer used last, one face per triangle.
            clDgm.DrawAs3DFlaeche();
            List<vd3DFace> vclFlaechen = Auf<vd3DFace>(clDgm, "Delta");
            Assert.Equal(clDgm.Dreiecke.Count, vclFlaechen.Count);
            Assert.All(vclFlaechen, f => Assert.Equal(100, f.PenColor.AlphaBlending));
            // The alpha value is set on the faces while the palette entry keeps 255.
            Assert.Equal(255, clDgm.VDraw_Document.Palette[clDgm.Application.m_nDgmColorIndex].AlphaBlending);
        }

        [Fact]
        public void Dropping_removes_the_models_entities_or_whole_layers_as_the_dialog_says()
        {
            CL_dorvoVioRAW clDgm = Modell();
            vdDocument clDoc = clDgm.VDraw_Document;
            clDgm.Application.m_bShowMitPunkten = true;
            clDgm.Draw();
            // This extra polyline on the net layer does not belong to the model.
            CL_aldenorVDRAW.CreatePolyline3D(clDoc, Linie(false, 0, 0, 0, 1, 1, 0), "DGM_Hang", 1);
            eDgmDelLayerItems eWas;
            // A missing layer gives OK and None without showing any dialog.
            Assert.Equal(DialogResult.OK, clDgm.Dlg_CheckLayerExist("gibtsnicht", out eWas));
            Assert.Equal(eDgmDelLayerItems.None, eWas);

            clDgm.DropTotalDgmInDwg();

            // Only the extra polyline survives DropTotalDgmInDwg.
            Assert.Single(clDoc.Model.Entities.OfType<vdFigure>().Where(f => !f.Deleted));
            using (DialogAnswer<Frm_aldenorDGM_DelLayer>.When(f =>
            {
                DialogAnswer<Frm_aldenorDGM_DelLayer>.Get<RadioButton>(f, "RB_Layers").Checked = true;
                DialogAnswer<Frm_aldenorDGM_DelLayer>.Click(f, "BUT_Ok");
            }))
                Assert.Equal(DialogResult.OK, CL_dorvoVioRAW.Dlg_CheckLayerExist("DGM_Hang", out eWas, clDoc));
            Assert.Equal(eDgmDelLayerItems.Layers, eWas);
            // With the Layers choice, even the extra polyline on the layer is removed.
            clDgm.DropOnLayer("DGM_Hang", CL_dorvoVioRAW.DGM_XDKZ_PNETZ, eWas);
            Assert.Empty(clDoc.Model.Entities.OfType<vdFigure>().Where(f => !f.Deleted));
        }

        [Fact]
        public void LoadIntoDrawing_draws_a_saved_model()
        {
            // The model file comes from another model and another data folder.
            string csDg1 = Modell().FileName_Dg1;
            CL_dorvoVioRAW clDgm = Dgm("");

            using (Zeigen()) clDgm.LoadIntoDrawing(csDg1);

            Assert.Equal(13, Auf<vdPolyface>(clDgm, "DGM_Hang").Single().VertexList.Count);
            Assert.Single(Auf<vdPolyline>(clDgm, "BRK_Hang"));
        }

        [Fact]
        public void Current_colour_zoom_and_temporary_outlines_follow_the_model()
        {
            CL_dorvoVioRAW clDgm = Modell();
            vdDocument clDoc = clDgm.VDraw_Document;

            // Colour index 1 with alpha 200 is expected to give a pure red net.
            clDgm.SetCurrentColor(1, 200);
            clDgm.DrawAsPNetz();
            clDgm.Zoom();
            clDgm.GrDraw_Triang(0, System.Drawing.Color.Red, false);
            clDgm.GrDraw(2, false);

            vdPolyface clNetz = Auf<vdPolyface>(clDgm, clDgm.LayerDgm).Single();
            System.Drawing.Color c = clNetz.PenColor.SystemColor;
            Assert.Equal((255, 0, 0), (c.R, c.G, c.B));
            Assert.Equal(200, clNetz.PenColor.AlphaBlending);
            // The model extent is 0..25 x 0..20, including the outside point. A 10% margin on each
            // side gives -2.5..27.5 and -2..22.
            Assert.Contains("ZoomWindow -2.5,-2 27.5,22", clDoc.Protokoll);
            int nKanten = Enumerable.Range(0, clDgm.CountPoints).Sum(i => clDgm.Punkte[i].AnzKanten);
            // One triangle outline adds 3 lines, and GrDraw adds one line per edge, counted over
            // all points.
            Assert.Equal(3 + nKanten, clDoc.Protokoll.Count(z => z.StartsWith("GrDraw")));
        }

        [Fact]
        public void Legend_of_a_three_entry_scale_has_a_frame_three_swatches_and_their_texts()
        {
            // The insertion point 100,50 is read from the command line.
            vdDocument clDoc = new vdDocument { CommandLineInput = new StringReader("100,50\n"), CommandLineOutput = new StringWriter() };
            CL_aldenorDGM_ColorScale clSkala = new CL_aldenorDGM_ColorScale();
            clSkala.Add(new CL_aldenorDGM_ColorScaleItem(0.0, System.Drawing.Color.Blue, false));
            clSkala.Add(new CL_aldenorDGM_ColorScaleItem(100.0, System.Drawing.Color.Cyan, false));
            clSkala.Add(new CL_aldenorDGM_ColorScaleItem(100.0, System.Drawing.Color.Red, true));

            CL_dorvoVioRAW.DrawLegend_ColorScaleDialog(clDoc, clSkala, "Höhen", 1.0, "Legende", 0.0, "Einfügepunkt: ");

            List<vdPolyline> vclLinien = clDoc.Model.Entities.OfType<vdPolyline>().ToList();
            // The legend has one frame and three swatches.
            Assert.Equal(4, vclLinien.Count);
            Assert.Equal((100.0, 50.0), (vclLinien[0].VertexList[0].x, vclLinien[0].VertexList[0].y));
            // The swatches run from the last entry to the first.
            Assert.Equal(new[] { System.Drawing.Color.Red, System.Drawing.Color.Cyan, System.Drawing.Color.Blue }.Select(c => c.ToArgb()),
                vclLinien.Skip(1).Select(l => l.PenColor.SystemColor.ToArgb()));
            // The flagged entry is written with ">=" and the others with "<", each value with two
            // decimals, followed by the title.
            Assert.Equal(new[] { ">=", "100.00", "<", "100.00", "<", "0.00", "Höhen" }, clDoc.Model.Entities.OfType<vdText>().Select(t => t.TextString));
            Assert.All(clDoc.Model.Entities.OfType<vdFigure>(), f => Assert.Equal("Legende", f.Layer.Name));
        }
    }
}
