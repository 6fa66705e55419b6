/*
 * Builds a 16-point terrain model from KOO and BRK in a fresh temp folder, triangulates and saves
 * it, then drives the edit commands through a scripted command line. The asserts check points,
 * edges and triangles, often after the saved model is read back with Gespeichert. Pkt and Kante
 * turn point numbers into indices and edge lookups. The last three tests build a five-point square
 * by hand with Quadrat and call the swap, split and delete routines directly.
 */
using System;
using System.IO;
using aldenor.DGM;
using aldenor.DGM_VD;
using aldenor.GEO;
using aldenor.VDRAW;
using VectorDraw.Professional.vdObjects;
using Xunit;

namespace aldenorDGMVD.Tests
{
    /// <summary>Issue 11: the edit session on a model of 16 points with a break line P5–P8 at y = 10.</summary>
    public class EditTests
    {
        /// <summary>
        /// Sixteen records of number, x, y and height on four rows at y = 0, 10, about 20 and 30,
        /// with heights 100 to 109; the 9 cells give the 18 triangles the later counts start from.
        /// </summary>
        private const string KOO = "P1 0 0 100\nP2 9.21 0 101\nP3 20.13 0 102\nP4 30 0 103\nP5 0 10 102\nP6 10.31 10 103\n" +
            "P7 18.7 10 104\nP8 30 10 105\nP9 0 19.28 104\nP10 9.2 21.49 105\nP11 19.91 21.01 106\nP12 30 19.93 107\n" +
            "P13 0 30 106\nP14 10.42 30 107\nP15 18.95 30 108\nP16 30 30 109\n";
        /// <summary>
        /// A header with a count of four, then four rows whose coordinates equal P5 to P8, so the
        /// break line runs along y = 10 through existing points.
        /// </summary>
        private const string BRK = "BRK 4\n0 10 102\n10.31 10 103\n18.7 10 104\n30 10 105\n";

        /// <summary>
        /// Command-line output of the model made last by Modell; each call replaces it, so a test
        /// reads only its own prompts and messages.
        /// </summary>
        private StringWriter m_clAusgabe;

        /// <summary>Triangulated model (saved as .dg1) whose command line reads csEingabe</summary>
        private CL_dorvoVioRAW Modell(string csEingabe)
        {
            // A new GUID folder per call keeps the files of repeated or parallel tests apart.
            string csOrdner = Path.Combine(Path.GetTempPath(), "i11_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(csOrdner);
            File.WriteAllText(Path.Combine(csOrdner, "hang.koo"), KOO);
            // hang.brk shares the base name of hang.koo; the refusal checked in
            // Swap_flips_the_diagonal_and_refuses_the_break_line depends on this break line being
            // part of the model.
            File.WriteAllText(Path.Combine(csOrdner, "hang.brk"), BRK);
            m_clAusgabe = new StringWriter();
            // Each newline-terminated line of csEingabe answers one prompt, in order.
            vdDocument clDoc = new vdDocument { CommandLineInput = new StringReader(csEingabe), CommandLineOutput = m_clAusgabe };
            CL_dorvoVioRAW clDgm = new CL_dorvoVioRAW(new CL_aldenorDGM_App(), clDoc);
            clDgm.FileName_Pkt = Path.Combine(csOrdner, "hang.koo");
            // && skips triangulation when loading fails, and the assert stops the test before any
            // edit runs on a broken model.
            Assert.True(clDgm.LoadAndPrepareData() && clDgm.DoTriangulation(true));
            clDgm.SaveDgmToFile();
            return clDgm;
        }

        /// <summary>The saved model read back</summary>
        private static CL_aldenorDGM Gespeichert(CL_aldenorDGM clDgm)
        {
            // A separate instance on the same file name, so the asserts see only what was written
            // to disk, not the edited model in memory.
            CL_aldenorDGM clNeu = new CL_aldenorDGM(new CL_aldenorDGM_App()) { FileName_Pkt = clDgm.FileName_Pkt };
            Assert.True(clNeu.LoadKomplett(false));
            return clNeu;
        }

        private static int Pkt(CL_aldenorDGM clDgm, string csNr)
        {
            // Linear search by point number; -1 lets the deletion test show that P4 is gone.
            for (int i = 0; i < clDgm.Punkte.Count; i++) if (clDgm.Punkte[i].PunktNr == csNr) return i;
            return -1;
        }

        private static bool Kante(CL_aldenorDGM clDgm, string a, string b)
        {
            int n = -1;
            // n is only the ref slot GetKante needs; a non-negative return means the two points
            // share an edge.
            return clDgm.Punkte.GetKante(Pkt(clDgm, a), Pkt(clDgm, b), ref n) >= 0;
        }

        [Fact]
        public void Edit_height_move_and_scale_are_saved_on_eXit()
        {
            // the net is not redrawn: a later pick snaps at the old height 103
            CL_dorvoVioRAW clDgm = Modell("Hoehe\n10.31,10,103\n120\n10.31,10,103\n130\nESC\nMoveZ\n2\nScaleZ\n2\nHoehe\n10.31,10,103\n150\nESC\neXit\n");
            Assert.True(clDgm.Edit());
            Assert.Contains("Neue Höhe <103>", m_clAusgabe.ToString());
            Assert.Contains("Neue Höhe <264>", m_clAusgabe.ToString());
            CL_aldenorDGM clNeu = Gespeichert(clDgm);
            Assert.Equal(150.0, clNeu.Punkte[Pkt(clNeu, "P6")].Koordinaten.Z, 9);
            Assert.Equal(204.0, clNeu.Punkte[Pkt(clNeu, "P1")].Koordinaten.Z, 9);
        }

        [Fact]
        public void Edit_keeps_a_swap_when_a_later_command_changes_nothing()
        {
            // The picks 6.51,6.67 and 3.07,3.33 lie on either side of the diagonal P2–P5 (x/9.21 +
            // y/10 gives 1.37 and 0.67), so the swap turns it into P1–P6; the Delete that follows
            // is left at once with eXit and must not lose the swap from the saved model.
            CL_dorvoVioRAW clDgm = Modell("Tauschen\n6.51,6.67\n3.07,3.33\n\neXit\nDelete\neXit\neXit\n");
            Assert.True(clDgm.Edit());
            Assert.True(Kante(Gespeichert(clDgm), "P1", "P6"));
        }

        [Fact]
        public void Swap_flips_the_diagonal_and_refuses_the_break_line()
        {
            // The first pair straddles y = 10, so the shared edge P5–P6 lies on the break line and
            // is refused; the asserts then expect the P2–P5 diagonal flipped by the pick
            // 3.07,3.33, while P5–P6 stays.
            CL_dorvoVioRAW clDgm = Modell("6.51,6.67\n3.44,13.09\n3.07,3.33\n\neXit\n");
            CL_VdView clView = new CL_VdView();
            Assert.True(clDgm.Edit_DreieckeTauschen(ref clView, false, false, false));
            Assert.Contains("Die gemeinsame Kante ist eine Bruchkante.", m_clAusgabe.ToString());
            Assert.True(Kante(clDgm, "P1", "P6"));
            Assert.False(Kante(clDgm, "P2", "P5"));
            Assert.True(Kante(clDgm, "P5", "P6"));
        }

        [Fact]
        public void Delete_by_point_and_by_line_compresses_the_model()
        {
            // 26.71,3.33 picks the corner triangle at P4; Line then cuts from 14,35, outside the
            // net, down to 14,18.
            CL_dorvoVioRAW clDgm = Modell("26.71,3.33\n\nLine\n14,35\n14,18\neXit\n");
            CL_VdView clView = new CL_VdView();
            Assert.True(clDgm.Edit_DreieckeLoeschen(ref clView, false, false, false, CL_dorvoVioRAW.eDeleteTriangles.ByPointOrLine));
            // 18 triangles before, four removed; P4 is left without a triangle and is dropped, so
            // its number is no longer found.
            Assert.Equal(14, clDgm.Dreiecke.Count);
            Assert.Equal(-1, Pkt(clDgm, "P4"));
            Assert.Equal(-1, clDgm.SucheDreieckFuerPkt(new Point3D(14, 28, 0)));
            Assert.Equal(-1, clDgm.SucheDreieckFuerPkt(new Point3D(14, 19, 0)));
            // A point away from both deletions must still find its triangle.
            Assert.True(clDgm.SucheDreieckFuerPkt(new Point3D(5, 15, 0)) >= 0);
        }

        [Fact]
        public void Points_inside_and_outside_become_part_of_the_saved_net()
        {
            // Adds 15,5 at height 205 inside the net and 35,15 at 210 beyond the border at x = 30,
            // each confirmed with Y.
            CL_dorvoVioRAW clDgm = Modell("Point\n15,5,205\nY\n35,15,210\nY\neXit\neXit\n");
            Assert.True(clDgm.Edit());
            CL_aldenorDGM clNeu = Gespeichert(clDgm);
            Assert.Equal(18, clNeu.Punkte.Count);
            // The inside point splits its triangle into three (+2); the outside point is joined to
            // the border by three new triangles (+3).
            Assert.Equal(18 + 2 + 3, clNeu.Dreiecke.Count);
            // Indices 16 and 17 are the two new points after the original 0 to 15; three edges
            // mean the first lies inside one triangle, four mean the second fans out to four
            // border points.
            Assert.Equal(3, clNeu.Punkte[16].AnzKanten);
            Assert.Equal(4, clNeu.Punkte[17].AnzKanten);
            Point3D clPkt = new Point3D(34, 15, 0);
            // 34,15 lies outside the old border but inside the added triangles, so it interpolates
            // only if they were saved.
            Assert.True(clNeu.InterpolPktHoehe(clPkt, out int nDreieck));
        }

        /// <summary>Square A B C D with E inside, four triangles around E; border A B C D A, break line B E D</summary>
        private static CL_aldenorDGM Quadrat(double dXE)
        {
            // Corners A(0,0), B(10,0), C(10,10), D(0,10) and E(dXE,5); each point's height is its
            // index.
            CL_aldenorDGM clDgm = new CL_aldenorDGM(new CL_aldenorDGM_App());
            double[] vd = { 0, 0, 10, 0, 10, 10, 0, 10, dXE, 5 };
            for (int i = 0, n = 0; i < 5; i++) clDgm.Punkte.AddNewPunkt(new Point3D(vd[2 * i], vd[2 * i + 1], i), "ABCDE".Substring(i, 1), ref n);
            // Triangles A B E, B C E, C D E and D A E around E, as (i, i+1 mod 4, 4).
            for (int i = 0; i < 4; i++) clDgm.AddDreieck(i, (i + 1) % 4, 4);
            clDgm.Rand = new CL_aldenorDGM_POLYGON(E_aldenorDGM_Poly.eDgmPoly_Border);
            // The border is closed by repeating index 0 at the end.
            foreach (int n in new[] { 0, 1, 2, 3, 0 }) clDgm.Rand.Add(n);
            CL_aldenorDGM_POLYGON clBrk = new CL_aldenorDGM_POLYGON(E_aldenorDGM_Poly.BruchkanteIn);
            foreach (int n in new[] { 1, 4, 3 }) clBrk.Add(n);
            clDgm.Bruchkanten.Add(clBrk);
            clDgm.KomprimiereDGM(false);
            return clDgm;
        }

        [Fact]
        public void Convexity_decides_the_swap()
        {
            // E at (5,5) lies on the diagonal A–C, so A B C E is not convex and swapping the edge
            // B–E must be refused.
            CL_aldenorDGM clMitte = Quadrat(5);
            Assert.False(clMitte.Dreieckspaar_konvex(1, 4, 0, 2));
            Assert.False(clMitte.TauscheDreiecke(clMitte.Dreiecke[0], clMitte.Dreiecke[1], 1, 4, 0, 2));
            CL_aldenorDGM clLinks = Quadrat(4);
            // E at (4,5) lies above A–C (y = x gives 4 there), so A B C E is convex and the swap
            // yields edge A–C; for edge A–E with D and B, 4 + 5 = 9 < 10 puts E on A's side of
            // B–D, so that quadrilateral is not convex.
            Assert.True(clLinks.Dreieckspaar_konvex(1, 4, 0, 2));
            Assert.False(clLinks.Dreieckspaar_konvex(0, 4, 3, 1));
            Assert.True(clLinks.TauscheDreiecke(clLinks.Dreiecke[0], clLinks.Dreiecke[1], 1, 4, 0, 2));
            int n = -1;
            Assert.True(clLinks.Punkte.GetKante(0, 2, ref n) >= 0);
        }

        [Fact]
        public void Break_line_is_marked_and_split_by_a_point_on_it()
        {
            CL_aldenorDGM clDgm = Quadrat(5);
            Assert.Equal(aldenorDGM_BrkCode.Bruchkante, clDgm.Punkte.IsBruchkante(1, 4));
            Assert.Equal(aldenorDGM_BrkCode.Aussenrand, clDgm.Punkte.IsBruchkante(0, 1));
            Assert.Equal(aldenorDGM_BrkCode.not_Break, clDgm.Punkte.IsBruchkante(0, 4));
            // 7.5,2.5 is the midpoint of B–E, so the new point lies on the break line; both
            // triangles sharing B–E are split (4 + 2 = 6) and both halves keep the break code.
            Assert.True(clDgm.PunktInclTriangHinzufuegen(new Point3D(7.5, 2.5, 0), 0, out int nNeu));
            Assert.Equal(6, clDgm.Dreiecke.Count);
            Assert.Equal(aldenorDGM_BrkCode.Bruchkante, clDgm.Punkte.IsBruchkante(1, nNeu));
            Assert.Equal(aldenorDGM_BrkCode.Bruchkante, clDgm.Punkte.IsBruchkante(nNeu, 4));
        }

        [Fact]
        public void Deleting_border_triangles_moves_the_border_and_cuts_the_break_line()
        {
            CL_aldenorDGM clDgm = Quadrat(5);
            // Removes A B E and B C E; B is left without triangles and KomprimiereDGM(true) drops
            // it, so the border must run through E and the break line B E D shrinks to E D.
            clDgm.UpdateBrksAndDelTriang(0);
            clDgm.UpdateBrksAndDelTriang(1);
            clDgm.KomprimiereDGM(true);
            Assert.Equal(2, clDgm.Dreiecke.Count);
            Assert.Equal(4, clDgm.Punkte.Count);
            Assert.Equal("A E C D A", string.Join(" ", Namen(clDgm, clDgm.Rand)));
            Assert.Single(clDgm.Bruchkanten);
            Assert.Equal("E D", string.Join(" ", Namen(clDgm, clDgm.Bruchkanten[0])));
            Assert.Equal(aldenorDGM_BrkCode.Aussenrand, clDgm.Punkte.IsBruchkante(0, 3));
            // 9,5 lay in the removed triangle B C E and is now outside; adding it puts the new
            // point in E's place on the border, and since it has no number it prints as ?.
            Assert.False(clDgm.IsPunktInOnDgmRand(new Point3D(9, 5, 0)));
            Assert.True(clDgm.AddPunktAusserhalbVomRand(new Point3D(9, 5, 0), 0.0));
            Assert.Equal("A ? C D A", string.Join(" ", Namen(clDgm, clDgm.Rand)));
        }

        private static string[] Namen(CL_aldenorDGM clDgm, CL_aldenorDGM_POLYGON clPoly)
        {
            string[] vcs = new string[clPoly.Count];
            // Maps polygon indices to point numbers; a null number becomes ?, as for points added
            // without one.
            for (int i = 0; i < clPoly.Count; i++) vcs[i] = clDgm.Punkte[clPoly[i]].PunktNr ?? "?";
            return vcs;
        }
    }
}
