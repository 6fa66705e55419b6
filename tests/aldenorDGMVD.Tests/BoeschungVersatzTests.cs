/*
 * Builds a flat triangulated terrain at height 8 over the square 0..20 and checks the slope and
 * offset results against hand-computed coordinates. Slopes are built from a 3D crest or foot line,
 * either down or up to the terrain or to a fixed horizon height. Offsets are made from 3D
 * polylines. Each test first calls Dgm, which creates a fresh vdDocument whose command line reads
 * the scripted answers and writes into m_clAusgabe. Linien then reads the surviving model entities
 * back as polylines in Entities order, so assertion indices follow creation order. Modal dialogs
 * are filled through DialogAnswer while a command runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using aldenor.DGM;
using aldenor.DGM_VD;
using aldenor.GEO;
using aldenor.VDRAW;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using Xunit;

namespace aldenorDGMVD.Tests
{
    /// <summary>
    /// Issue 13: slopes from a 3D polyline over a flat model at height 8 (square 0..20), and
    /// 3D polyline offsets. By hand: 2 m height at 1:2 is 4 m horizontally.
    /// </summary>
    public class BoeschungVersatzTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test gets its own folder for
        /// the point file.
        /// </summary>
        private readonly string m_csDir = Path.Combine(Path.GetTempPath(), "i13_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Collects the command-line output of the whole test, so messages such as the refusal of
        /// an empty pick can be asserted afterwards.
        /// </summary>
        private readonly StringWriter m_clAusgabe = new StringWriter();
        /// <summary>
        /// Set only by Dgm; Linien and the CAD calls use it, so Dgm must run first.
        /// </summary>
        private vdDocument m_clDoc;

        public BoeschungVersatzTests() => Directory.CreateDirectory(m_csDir);

        public void Dispose()
        {
            // An IOException while deleting is swallowed, so a file that is still locked does not
            // turn a passed test into a failure.
            try { Directory.Delete(m_csDir, true); } catch (IOException) { }
        }

        private CL_dorvoVioRAW Dgm(string csEingabe = "")
        {
            // csEingabe holds the scripted command-line answers, one per line, for commands that
            // prompt.
            m_clDoc = new vdDocument { CommandLineInput = new StringReader(csEingabe), CommandLineOutput = m_clAusgabe };
            string csKoo = Path.Combine(m_csDir, "flach.koo");
            // All four corners lie at z 8, so any triangulation of them is the plane z = 8, and
            // toe heights come out exactly 8.
            File.WriteAllLines(csKoo, new[] { "0 0 8", "20 0 8", "20 20 8", "0 20 8" });
            CL_dorvoVioRAW clDgm = new CL_dorvoVioRAW(new CL_aldenorDGM_App(), m_clDoc) { FileName_Pkt = csKoo };
            // Fails here if loading or triangulation fails, rather than later in the slope
            // geometry.
            Assert.True(clDgm.LoadAndPrepareData() && clDgm.DoTriangulation(true));
            return clDgm;
        }

        /// <summary>
        /// Deleted figures are skipped; the order of the list is the order in which entities were
        /// added.
        /// </summary>
        private List<PolyLine3D> Linien() => m_clDoc.Model.Entities.Cast<vdFigure>().Where(f => !f.Deleted)
            .Select(f => CL_aldenorVDRAW.GetPolyVekFromEntity(f, false)).ToList();

        private static PolyLine3D Poly(params double[] vdXYZ)
        {
            PolyLine3D clPoly = new PolyLine3D();
            // Reads the values as x,y,z triples: 9 values give 3 points, and a remainder that is
            // not a multiple of 3 is dropped by the integer division.
            clPoly.AddRange(Enumerable.Range(0, vdXYZ.Length / 3).Select(i => new Point3D(vdXYZ[3 * i], vdXYZ[3 * i + 1], vdXYZ[3 * i + 2])));
            return clPoly;
        }

        /// <summary>
        /// Invariant culture and at most three decimals make the strings independent of locale and
        /// rounding noise; trailing zeros vanish, so 8.000 prints as 8.
        /// </summary>
        private static string Text(IEnumerable<Point3D> vclPkt) =>
            string.Join(" ", vclPkt.Select(p => string.Format(CultureInfo.InvariantCulture, "({0:0.###},{1:0.###},{2:0.###})", p.X, p.Y, p.Z)));

        /// <summary>
        /// m_dNeigung 2 is the 1:2 ratio, so 2 m of height needs 4 m horizontally; m_dStep 4 places
        /// stations every 4 m, e.g. y = 2, 6, 10, 14, 18 on a 16 m line.
        /// </summary>
        private static CL_aldenorDGM_BoeschParameter Param(double dHorizont = 0) =>
            new CL_aldenorDGM_BoeschParameter { m_dNeigung = 2, m_dStep = 4, m_dHorizont = dHorizont };

        [Fact]
        public void Create_BoeschungFromPoly_crest_at_10_meets_the_model_4m_to_the_chosen_side()
        {
            CL_dorvoVioRAW clDgm = Dgm();
            // The crest at z 10 is 2 m above the terrain, so at 1:2 each slope line runs 4 m to x
            // = 6 and ends at z 8.
            Assert.True(clDgm.Create_BoeschungFromPoly(Poly(10, 2, 10, 10, 18, 10), Param()));

            List<PolyLine3D> vclLinien = Linien();
            // There are five slope lines, one per station y = 2..18, at indices 0..4, and the toe
            // polyline at index 5.
            Assert.Equal(6, vclLinien.Count);
            Assert.Equal("(10,6,10) (6,6,8)", Text(vclLinien[1]));
            Assert.Equal("(6,2,8) (6,6,8) (6,10,8) (6,14,8) (6,18,8)", Text(vclLinien[5]));
        }

        [Fact]
        public void Create_BoeschungToHorizont_at_12_lies_4m_the_other_way()
        {
            CL_dorvoVioRAW clDgm = Dgm();
            // The horizon 12 lies 2 m above the crest, so the slope rises 4 m horizontally to x =
            // 14, opposite to the falling case.
            Assert.True(clDgm.Create_BoeschungToHorizont(Poly(10, 2, 10, 10, 18, 10), Param(12)));

            List<PolyLine3D> vclLinien = Linien();
            Assert.Equal(6, vclLinien.Count);
            Assert.Equal("(10,2,10) (14,2,12)", Text(vclLinien[0]));
            Assert.Equal("(14,2,12) (14,6,12) (14,10,12) (14,14,12) (14,18,12)", Text(vclLinien[5]));
        }

        [Fact]
        public void Slope_toes_at_a_corner_lie_on_the_mitre_4m_from_both_sides()
        {
            // The polyline runs east along y = 2 and then north along x = 18. A 2 m drop to
            // horizon 8 puts the toes 4 m inside, on y = 6 and x = 14.
            CL_dorvoVioRAW clDgm = Dgm();
            // left turn of 90 degrees, falling to the inner side
            PolyLine3D clPoly = Poly(2, 2, 10, 18, 2, 10, 18, 18, 10), clHorizont = null, clKante = null;
            List<Line3D> vclHilfslinien = null;
            // The static overloads fill the null clHorizont and clKante through ref.
            Assert.True(CL_aldenorDGM_Boeschung.Create_BoeschungToHorizont(clPoly, Param(8), ref clHorizont, ref clKante));
            // The repeated (14,6,8) entries are toes around the corner, all on the mitre point
            // (14,6), which is 4 m from both y = 2 and x = 18.
            Assert.Equal("(2,6,8) (6,6,8) (10,6,8) (14,6,8) (14,6,8) (14,6,8) (14,10,8) (14,14,8) (14,18,8)", Text(clHorizont));
            // On terrain at 8, the toe meets the model exactly where the horizon 8 is reached, so
            // the toe line must equal the horizon line.
            Assert.True(CL_aldenorDGM_Boeschung.Create_BoeschungFromPoly(clDgm, clPoly, Param(), ref clKante, ref vclHilfslinien));
            Assert.Equal(Text(clHorizont), Text(clKante));
        }

        [Fact]
        public void Slope_rises_to_the_other_side_under_higher_terrain_and_stations_off_the_model_stay_undefined()
        {
            CL_dorvoVioRAW clDgm = Dgm();
            PolyLine3D clKante = null;
            List<Line3D> vclHilfslinien = null;
            // foot line at 6 running east, 8 m of it beyond the model; falls to the left (north)
            Assert.True(CL_aldenorDGM_Boeschung.Create_BoeschungFromPoly(clDgm, Poly(10, 10, 6, 30, 10, 6), Param(), ref clKante, ref vclHilfslinien));
            // Only stations 10, 14 and 18 lie over the model, which ends at x = 20, so the toe has
            // three points.
            Assert.Equal("(10,6,8) (14,6,8) (18,6,8)", Text(clKante));
            // Stations 22, 26 and 30 are off the model and are marked bUndef instead of being
            // dropped.
            Assert.Equal(new[] { false, false, false, true, true, true }, vclHilfslinien.Select(l => l.bUndef));

            // a slope line that leaves the model before meeting it
            Assert.False(CL_aldenorDGM_Boeschung.Create_BoeschungFromPoly(clDgm, Poly(2, 2, 10, 2, 18, 10), Param(), ref clKante, ref vclHilfslinien));
            Assert.True(vclHilfslinien.All(l => l.bUndef));
        }

        [Fact]
        public void Poly3D_Versetzen_offsets_5m_left_with_helper_lines_thinned_with_the_users_tolerance()
        {
            // a pick on empty space is refused and asked again; ESC ends the command
            CL_dorvoVioRAW clDgm = Dgm("50,50\n5,3.5\n5,6\nESC\n");
            // The line from (0,0) to (10,7) is √149 ≈ 12.21 m long.
            CL_aldenorVDRAW.CreatePolyline3D(m_clDoc, Poly(0, 0, 5, 10, 7, 5), "", 256);
            // The answer handler runs on Application.Idle while the form is visible; disposing it
            // after the command unsubscribes it.
            using (var a = DialogAnswer<Frm_aldenorDGM_Poly3D_Versetzen>.When(f =>
            {
                DialogAnswer<Frm_aldenorDGM_Poly3D_Versetzen>.Get<TextBox>(f, "EDT_HorizDist").Text = "5";
                DialogAnswer<Frm_aldenorDGM_Poly3D_Versetzen>.Get<ComboBox>(f, "CB_Ausduennen").SelectedIndex = 2;
                DialogAnswer<Frm_aldenorDGM_Poly3D_Versetzen>.Get<TextBox>(f, "EDT_Toleranz").Text = "0.01";
                DialogAnswer<Frm_aldenorDGM_Poly3D_Versetzen>.Click(f, "BUT_Ok");
            }))
            {
                clDgm.aldenorDGM_Poly3D_Versetzen();
                // The dialog appeared exactly once, even though the first pick was refused and
                // asked again.
                Assert.Equal(1, a.Count);
            }
            // The refusal text goes to the command-line output collected in m_clAusgabe.
            Assert.Contains("Keine Polylinie, Linie oder Bogen gewählt.", m_clAusgabe.ToString());

            // stations every 1 m on 12.2 m: 14 helper lines, then the offset thinned to its two ends
            List<PolyLine3D> vclLinien = Linien();
            // Sixteen entities: the source line at index 0, 14 helper lines at 1..14, and the
            // thinned offset at 15.
            Assert.Equal(16, vclLinien.Count);
            PolyLine3D clVersatz = vclLinien[15];
            Assert.Equal(2, clVersatz.Count);
            bool bLinks = false;
            foreach (Point3D p in clVersatz.Concat(vclLinien.Skip(1).Take(14).Select(l => l[0])))
            {
                // The distance from p to the line through the origin with direction (10,7) is |7x
                // − 10y| / √149, which must be 5 for both offset ends and helper-line starts.
                Assert.Equal(5.0, Math.Abs(7 * p.X - 10 * p.Y) / Math.Sqrt(149), 4);
                // bLinks starts as false, so a true return together with bLinks proves the point
                // was classified as left.
                Assert.True(CL_aldenorVDRAW.GetSideOfPoly(p, vclLinien[0], ref bLinks) && bLinks);
            }
            // The whole command, including the refused pick, is recorded as exactly one undo
            // group.
            Assert.Equal(new[] { "Undo begin", "Undo end" }, m_clDoc.Protokoll.Where(s => s.StartsWith("Undo")));
        }

        [Fact]
        public void Offsets_meet_on_the_mitre_at_corners_and_the_side_follows_the_nearest_segment()
        {
            // An L shape: east along y = 0, then north along x = 10, all at z 5, so the left side
            // is the inner side of the corner.
            PolyLine3D clL = Poly(0, 0, 5, 10, 0, 5, 10, 10, 5), clErg = null;
            var vclHilfe = new List<Line3D>();
            // Offsets are 5 m horizontally with stations every 2 m and are raised 1 m, hence z 6.
            var clParam = new CL_aldenorPolyOffsetParameter { m_dHorizDist = 5, m_dStep = 2, m_dVertDist = 1 };
            Assert.True(CL_aldenorVDRAW.Poly3D_Versetzen(clL, ref clErg, ref vclHilfe, clParam));
            // On the inner side, stations x = 0, 2, 4 give y 5, the corner toe sits on the mitre
            // (5,5), and the second leg continues at x = 5. That makes seven points with one
            // helper line each.
            Assert.Equal("(0,5,6) (2,5,6) (4,5,6) (5,5,6) (5,6,6) (5,8,6) (5,10,6)", Text(clErg));
            Assert.Equal(7, vclHilfe.Count);
            clParam.m_bDoLinksVomPolygon = false;
            Assert.True(CL_aldenorVDRAW.Poly3D_Versetzen(clL, ref clErg, ref vclHilfe, clParam));
            // On the outer side, both legs are extended to meet at the mitre (15,−5), 5 m from y =
            // 0 and from x = 10.
            Assert.Equal("(0,-5,6) (2,-5,6) (4,-5,6) (6,-5,6) (8,-5,6) (15,-5,6) (15,2,6) (15,4,6) (15,6,6) (15,8,6) (15,10,6)", Text(clErg));

            bool bLinks = true;
            // (12,−2) is 2.83 m from the common vertex (10,0) and lies right of both legs.
            Assert.True(CL_aldenorVDRAW.GetSideOfPoly(new Point3D(12, -2, 0), clL, ref bLinks) && !bLinks);
            // (9,1) is 1 m from each leg and lies left of both.
            Assert.True(CL_aldenorVDRAW.GetSideOfPoly(new Point3D(9, 1, 0), clL, ref bLinks) && bLinks);
            // (10,4) lies on the second leg, so no side exists and the call returns false.
            Assert.False(CL_aldenorVDRAW.GetSideOfPoly(new Point3D(10, 4, 0), clL, ref bLinks));
        }

        [Fact]
        public void Poly3D_Offset_draws_the_sections_and_the_offset_polyline()
        {
            // The pick 5,0 selects the first leg, and 5,3 lies on its left, the inner side.
            CL_dorvoVioRAW clDgm = Dgm("5,0\n5,3\nESC\n");
            CL_aldenorVDRAW.CreatePolyline3D(m_clDoc, Poly(0, 0, 5, 10, 0, 5, 10, 10, 5), "", 256);
            using (DialogAnswer<Frm_aldenorDGM_Poly3D_Versetzen>.When(f =>
            {
                DialogAnswer<Frm_aldenorDGM_Poly3D_Versetzen>.Get<TextBox>(f, "EDT_HorizDist").Text = "5";
                DialogAnswer<Frm_aldenorDGM_Poly3D_Versetzen>.Get<TextBox>(f, "EDT_VertDist").Text = "1";
                DialogAnswer<Frm_aldenorDGM_Poly3D_Versetzen>.Click(f, "BUT_Ok");
            }))
                clDgm.aldenorDGM_Poly3D_Offset();

            // Each vertex gets a section that runs horizontally to its offset point at the
            // original z 5 and then up 1 m. The corner's section goes to the mitre (5,5). The last
            // entity is the offset polyline at z 6.
            Assert.Equal(new[] { "(0,0,5) (10,0,5) (10,10,5)", "(0,0,5) (0,5,5) (0,5,6)", "(10,0,5) (5,5,5) (5,5,6)",
                "(10,10,5) (5,10,5) (5,10,6)", "(0,5,6) (5,5,6) (5,10,6)" }, Linien().Select(Text));
        }
    }
}
