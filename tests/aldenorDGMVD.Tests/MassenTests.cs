/*
 * Tests the cut-and-fill balance, per-cell grid volumes, intersection lines and REB export between
 * two triangulated terrain models built from planes. The constructor writes each model's points to
 * a temporary coordinate file and triangulates it. It saves the model and reloads it, and attaches
 * both models to one vdDocument whose command-line output goes into a StringWriter, so tests can
 * search the printed totals. Tests that open the modeless volume dialog run through MitDialog.
 * Dispose restores the thread culture and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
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
    /// <summary>
    /// Issue 8: plane z = 10 (A) against z = x + 5 (B) over the square 0..10. By hand: cut for
    /// x &lt; 5, fill for x &gt; 5, each 10 · 5²/2 = 125 m³ on 50 m²; the planes meet on x = 5.
    /// </summary>
    public class MassenTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own uniquely named
        /// folder and its own models.
        /// </summary>
        private readonly string m_csDir = Path.Combine(Path.GetTempPath(), "i8_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured before the constructor switches to the invariant culture, so Dispose can put
        /// the original back.
        /// </summary>
        private readonly CultureInfo m_clKultur = Thread.CurrentThread.CurrentCulture;
        /// <summary>
        /// Collects everything the document prints to its command line; the tests look for the
        /// volume and area lines here.
        /// </summary>
        private readonly StringWriter m_clAusgabe = new StringWriter();
        private readonly vdDocument m_clDoc;
        private readonly CL_dorvoVioRAW m_clA, m_clB;

        public MassenTests()
        {
            Directory.CreateDirectory(m_csDir);
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            // An empty reader means the command line has no input; all answers must come through
            // the dialogs.
            m_clDoc = new vdDocument { CommandLineInput = new StringReader(""), CommandLineOutput = m_clAusgabe };
            // A: only the four corners of the 10 × 10 square, all at height 10.
            m_clA = Dgm("A", x => 10.0, 0, 0, 10, 0, 10, 10, 0, 10);
            // B: the same corners plus the interior points (3, 7) and (6.5, 2.5), with z = x + 5,
            // so heights run from 5 at x = 0 to 15 at x = 10.
            m_clB = Dgm("B", x => x + 5.0, 0, 0, 10, 0, 10, 10, 0, 10, 3, 7, 6.5, 2.5);
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = m_clKultur;
            Directory.Delete(m_csDir, true);
        }

        /// <summary>Model from a .koo of the points (x, y pairs, z = fnZ(x)), triangulated, saved, loaded.</summary>
        private CL_dorvoVioRAW Dgm(string csName, Func<double, double> fnZ, params double[] vdXY)
        {
            // The .koo file lands in the per-test folder under the model's name; later code finds
            // the .dg3 and .reb files through this path and name.
            string csKoo = Path.Combine(m_csDir, csName + ".koo");
            // One line per x, y pair as "x y z"; for example, B's pair (10, 0) becomes "10 0 15".
            // A trailing odd value would be dropped by the integer division.
            File.WriteAllLines(csKoo, Enumerable.Range(0, vdXY.Length / 2).Select(i => vdXY[2 * i] + " " + vdXY[2 * i + 1] + " " + fnZ(vdXY[2 * i])));
            var clDgm = new CL_dorvoVioRAW(new CL_aldenorDGM_App(), m_clDoc) { FileName_Pkt = csKoo };
            // Triangulation only runs if loading succeeded, because && stops at the first false.
            Assert.True(clDgm.LoadAndPrepareData() && clDgm.DoTriangulation(true));
            // The model is saved and read back, so the tests work on the model as it comes from
            // its file.
            clDgm.SaveDgmToFile();
            Assert.True(clDgm.LoadKomplett(false));
            return clDgm;
        }

        /// <summary>
        /// Deleted figures stay in the entity list and are filtered out here; figures without a
        /// layer give null through ?. and never match.
        /// </summary>
        private List<vdFigure> Auf(string csLayer) => m_clDoc.Model.Entities.Cast<vdFigure>().Where(f => !f.Deleted && f.Layer?.Name == csLayer).ToList();

        /// <summary>
        /// Runs the job, answering the modeless volume dialog through its controls. The job waits in
        /// a DoEvents loop, where Mono raises no Application.Idle (DialogAnswer's trigger) but fires
        /// timer ticks, so a timer looks for the form.
        /// </summary>
        private static DGM_Result MitDialog(Func<DGM_Result> fnJob, string csButton = "BUT_Ok", Action<Form> fnFelder = null)
        {
            int nAntworten = 0;
            // The timer only ticks while the job pumps messages; disposing it at the end of the
            // using block stops further ticks.
            using (var clTimer = new System.Windows.Forms.Timer { Interval = 20 })
            {
                clTimer.Tick += (s, e) =>
                {
                    // Only a visible instance counts, so ticks before the dialog appears do
                    // nothing.
                    var clForm = Application.OpenForms.OfType<Frm_aldenorDGM_Massenberechnung>().FirstOrDefault(f => f.Visible);
                    if (clForm == null) return;
                    nAntworten++;
                    // Field changes run before the click, so they are in place when the dialog's
                    // values are taken.
                    fnFelder?.Invoke(clForm);
                    DialogAnswer<Frm_aldenorDGM_Massenberechnung>.Click(clForm, csButton);
                };
                clTimer.Start();
                DGM_Result eResult = fnJob();
                Assert.Equal(1, nAntworten);
                return eResult;
            }
        }

        /// <summary>
        /// Rounds to six decimals so floating-point noise doesn't break exact array comparisons.
        /// </summary>
        private static double[] Runde(params double[] vd) => vd.Select(d => Math.Round(d, 6)).ToArray();

        [Fact]
        public void Action_Massenberechnung_prints_hand_volumes_and_draws_faces_and_grid()
        {
            // Default parameters: the grid comes from the dialog's defaults, and faces are drawn.
            var clParam = new CL_aldenorDGM_Parameter_Massen();
            Assert.Equal(DGM_Result.DGM_RES_OK, MitDialog(() => m_clA.Action_Massenberechnung(m_clB, ref clParam)));
            string csText = m_clAusgabe.ToString();
            Assert.Contains("Auftrag: 125.000 m³, Abtrag: 125.000 m³", csText);
            Assert.Contains("Grundfläche Auftrag: 50.000 m², Abtrag: 50.000 m², gesamt: 100.000 m²", csText);
            Assert.Contains("Raster: Auftrag 125.000 m³, Abtrag 125.000 m³", csText);
            // With default parameters no .dg3 difference model is written next to B.
            Assert.False(File.Exists(m_clB.FileName_Dg3));

            // faces at z = B - A, colour 2 on the fill side, 0 on the cut side
            List<vd3DFace> vclFl = Auf("MAS_1_A_B").OfType<vd3DFace>().ToList();
            // At least one cut-side face (colour 0) exists, so the loop below cannot pass on fill
            // faces alone.
            Assert.Contains(vclFl, f => f.PenColor.ColorIndex == 0);
            // B − A = (x + 5) − 10 = x − 5, so every face vertex must sit at z = x − 5. Colour 2
            // faces may only reach down to x = 5, and all others only up to x = 5 (with 1e-9
            // tolerance).
            foreach (vd3DFace f in vclFl)
                foreach (gPoint p in f.VertexList)
                    Assert.True(Math.Abs(p.z - (p.x - 5)) < 1e-9 && (f.PenColor.ColorIndex == 2 ? p.x >= 5 - 1e-9 : p.x <= 5 + 1e-9));

            // default grid 5 × 5 cells of 2 m: 12 lines, 25 labels, per cell by column cut 16, 8, 1 | fill 1, 8, 16
            Assert.Equal(12, Auf("MAS_2_A_B").OfType<vdPolyline>().Count());
            var vcsTexte = Auf("MAS_2_A_B").OfType<vdMText>().Select(t => t.TextString.Trim()).ToList();
            Assert.Equal(25, vcsTexte.Count(t => t.Contains("/")));
            // Cell x 0..2 holds 2 · ∫(5 − x)dx over 0..2 = 16 of cut, x 2..4 gives 8, and x 4..6
            // gives 1 each way. Each value appears in 5 cells on each side, so 10 times.
            Assert.Equal(new[] { 10, 10, 10 }, new[] { "16.000", "8.000", "1.000" }.Select(v => vcsTexte.Count(t => t == v)));
            // The 25 labels with "/" plus the 30 single values give 55 texts.
            Assert.Equal(55, vcsTexte.Count);
        }

        [Fact]
        public void Action_Massenberechnung_with_an_L_shaped_polygon_counts_only_inside()
        {
            // fill x 5..10 · y 0..4: 50 on 20 m²; cut x 0..4 · y 0..10 (120) and x 4..5 · y 0..4 (2) on 44 m²
            var clPoly = new PolyLine3D { new Point3D(0, 0, 0), new Point3D(10, 0, 0), new Point3D(10, 4, 0), new Point3D(4, 4, 0), new Point3D(4, 10, 0), new Point3D(0, 10, 0) };
            var clParam = new CL_aldenorDGM_Parameter_Massen();
            // The polygon overload limits the faces, the totals and the grid to the L shape.
            Assert.Equal(DGM_Result.DGM_RES_OK, MitDialog(() => m_clA.Action_Massenberechnung(m_clB, clPoly, ref clParam)));
            string csText = m_clAusgabe.ToString();
            Assert.Contains("Auftrag: 50.000 m³, Abtrag: 122.000 m³", csText);
            Assert.Contains("Grundfläche Auftrag: 20.000 m², Abtrag: 44.000 m², gesamt: 64.000 m²", csText);
            // The grid totals match the exact ones, so the grid is clipped to the polygon as well.
            Assert.Contains("Raster: Auftrag 50.000 m³, Abtrag 122.000 m³", csText);
        }

        [Fact]
        public void Dialog_cancel_aborts_and_a_polygon_off_the_first_model_is_refused()
        {
            var clParam = new CL_aldenorDGM_Parameter_Massen();
            // Cancel returns DIALOG_ABORTED, and nothing may have been drawn before or after the
            // dialog.
            Assert.Equal(DGM_Result.DGM_RES_DIALOG_ABORTED, MitDialog(() => m_clA.Action_Massenberechnung(m_clB, ref clParam, false), "BUT_Cancel"));
            Assert.Empty(m_clDoc.Model.Entities.Cast<vdFigure>());

            // C is 20 m wide with z = x + 5, so it covers the polygon below, but A's square ends
            // at x = 10.
            CL_dorvoVioRAW clBreit = Dgm("C", x => x + 5.0, 0, 0, 20, 0, 20, 10, 0, 10);
            var clPoly = new PolyLine3D { new Point3D(12, 2, 0), new Point3D(18, 2, 0), new Point3D(18, 8, 0) };
            // Prepare is called directly, so no dialog is involved; the polygon lies wholly
            // outside A and is refused.
            Assert.Equal(DGM_Result.DGM_RES_ERR_INVALID_POLYGON_ITEM, m_clA.Prepare_Massenberechnung(clBreit, clPoly, clParam));
        }

        [Fact]
        public void A_second_run_names_the_existing_layer_and_clears_its_own_grid_and_lines()
        {
            // first run without faces: only layer 2 exists
            var clParam = new CL_aldenorDGM_Parameter_Massen();
            // Unchecking CHK_DrawAufAbtrag before OK skips the faces layer, so only the grid layer
            // MAS_2_A_B exists afterwards.
            Assert.Equal(DGM_Result.DGM_RES_OK, MitDialog(() => m_clA.Action_Massenberechnung(m_clB, ref clParam), "BUT_Ok",
                f => DialogAnswer<Frm_aldenorDGM_Massenberechnung>.Get<CheckBox>(f, "CHK_DrawAufAbtrag").Checked = false));
            Assert.Empty(Auf("MAS_1_A_B"));

            // ?? keeps only the first delete-layer prompt's text, which comes from the second
            // volume run.
            string csInfo = null;
            clParam = new CL_aldenorDGM_Parameter_Massen();
            // Inside this block every delete-layer prompt is confirmed with OK, both for the
            // volume run and for the two intersection runs.
            using (DialogAnswer<Frm_aldenorDGM_DelLayer>.When(f => { csInfo = csInfo ?? DialogAnswer<Frm_aldenorDGM_DelLayer>.Get<Label>(f, "LBL_Info").Text; DialogAnswer<Frm_aldenorDGM_DelLayer>.Click(f, "BUT_Ok"); }))
            {
                Assert.Equal(DGM_Result.DGM_RES_OK, MitDialog(() => m_clA.Action_Massenberechnung(m_clB, ref clParam)));
                m_clA.Action_Durchdringungslinien(m_clB);
                m_clA.Action_Durchdringungslinien(m_clB);
            }
            Assert.Contains("MAS_2_A_B", csInfo);
            // Still 12 grid lines after two runs: the old grid was removed, not added to.
            Assert.Equal(12, Auf("MAS_2_A_B").OfType<vdPolyline>().Count());
            // Two intersection runs leave a single line, so each run replaces its own layer.
            Assert.Single(Auf("DLINE_A_B"));
        }

        [Fact]
        public void Action_MassenberechnungEX_gives_the_grid_totals_and_fails_without_overlap()
        {
            var clParam = new CL_aldenorDGM_Parameter_Massen();
            // The EX call shows no dialog, so the grid must be defined beforehand.
            clParam.DefineDefaultGrid(m_clA, m_clB);
            double a, b, c, d;
            Assert.Equal(DGM_Result.DGM_RES_OK, m_clA.Action_MassenberechnungEX(m_clB, clParam, out a, out b, out c, out d));
            Assert.Equal(new[] { 125.0, 125.0, 50.0, 50.0 }, Runde(a, b, c, d));

            int nVorher = m_clDoc.Model.Entities.Count();
            // W is one triangle at x 20..30, with no overlap with A's square 0..10.
            CL_dorvoVioRAW clWeg = Dgm("W", x => 3.0, 20, 0, 30, 0, 30, 10);
            clParam.DefineDefaultGrid(m_clA, clWeg);
            // Without overlap the default grid gets no columns.
            Assert.Equal(0, clParam.m_clGridNet.Count_RX);
            Assert.Equal(DGM_Result.DGM_RES_ERR_MASSENBERECHNUNG, m_clA.Action_MassenberechnungEX(clWeg, clParam, out a, out b, out c, out d));
            // The failed run must leave the drawing as it was.
            Assert.Equal(nVorher, m_clDoc.Model.Entities.Count());
        }

        [Fact]
        public void Action_Durchdringungslinien_draws_one_chained_line_where_the_planes_meet()
        {
            m_clA.Action_Durchdringungslinien(m_clB);
            // Exactly one polyline on DLINE_A_B; its vertices are checked below.
            List<gPoint> vclPkt = Assert.Single(Auf("DLINE_A_B").OfType<vdPolyline>()).VertexList.Cast<gPoint>().ToList();
            Assert.All(vclPkt, p => Assert.Equal(5.0, p.x, 6));
            var vdDy = vclPkt.Zip(vclPkt.Skip(1), (p, q) => q.y - p.y).ToList();
            // Strictly rising or strictly falling y means the pieces were chained into one line
            // without doubling back.
            Assert.True(vdDy.All(dy => dy > 0) || vdDy.All(dy => dy < 0));
            // The endpoints are the square's edges y = 0 and y = 10, in either direction.
            Assert.Equal(new[] { 0.0, 10.0 }, Runde(vclPkt.First().y, vclPkt.Last().y).OrderBy(y => y));
        }

        [Fact]
        public void Massenbilanz_writes_both_models_as_REB_data_sets_only_with_the_flag()
        {
            var clParam = new CL_aldenorDGM_Parameter_Massen();
            CL_aldenorDGM_AufAbtragRaster clR = null;
            double a, b, c, d;
            string csReb = Path.Combine(m_csDir, "A_B.reb");
            // Without m_bCreateREB22 no A_B.reb appears in the models' folder, though the balance
            // still succeeds.
            Assert.True(m_clA.Massenbilanz(m_clB, clParam, ref clR, out a, out b, out c, out d) && !File.Exists(csReb));
            clParam.m_bCreateREB22 = true;
            Assert.True(m_clA.Massenbilanz(m_clB, clParam, ref clR, out a, out b, out c, out d));
            // The REB file holds one data set per model, named after each model.
            Assert.Equal(new[] { "A", "B" }, CL_aldenorDGM_Import.REB_Datensaetze(csReb));
            foreach (CL_dorvoVioRAW clModell in new[] { m_clA, m_clB })
            {
                var clNeu = new CL_dorvoVioRAW(new CL_aldenorDGM_App(), m_clDoc);
                // Each data set is imported by the model's BaseName into a fresh model, so its
                // points can be compared with the source.
                Assert.True(CL_aldenorDGM_Import.Importieren(clNeu, m_csDir, csReb, clModell.BaseName, false, CL_aldenorDGM_Import.LeseREB));
                Func<CL_dorvoVioRAW, IEnumerable<double[]>> fnPunkte = m => Enumerable.Range(0, m.Punkte.Count).Select(i => new[] { m.Punkte[i].Koordinaten.X, m.Punkte[i].Koordinaten.Y, m.Punkte[i].Koordinaten.Z });
                // Points must match in order and in all three coordinates; triangles are compared
                // by count only.
                Assert.Equal(fnPunkte(clModell), fnPunkte(clNeu));
                Assert.Equal(clModell.Dreiecke.Count, clNeu.Dreiecke.Count);
            }
        }

        [Fact]
        public void Volume_rules_cells_sum_to_totals_sign_follows_the_order_and_the_dg3_keeps_them()
        {
            var clParam = new CL_aldenorDGM_Parameter_Massen { m_bCreateDG3 = true };
            clParam.DefineDefaultGrid(m_clA, m_clB);
            CL_aldenorDGM_AufAbtragRaster clR = null;
            double a, b, c, d;
            Assert.True(m_clA.Massenbilanz(m_clB, clParam, ref clR, out a, out b, out c, out d));
            // cells x 0..2: cut 16; x 8..10: fill 16; x 4..6: fill 1 and cut 1
            Assert.Equal(new[] { 16.0, 0.0, 16.0, 1.0, 1.0 }, Runde(clR.Abtrag(0, 3), clR.Auftrag(0, 3), clR.Auftrag(4, 1), clR.Auftrag(2, 4), clR.Abtrag(2, 4)));
            var vnZellen = Enumerable.Range(0, 25).ToList();
            // n / 5 and n % 5 walk all 25 cells; their sums must equal the returned totals a and
            // b.
            Assert.Equal(Runde(a, b), Runde(vnZellen.Sum(n => clR.Auftrag(n / 5, n % 5)), vnZellen.Sum(n => clR.Abtrag(n / 5, n % 5))));

            // the .dg3: Z = A, Attribut = B, DeltaVolumen_DG3 positive for fill
            var clDiff = new CL_dorvoVioRAW(new CL_aldenorDGM_App(), m_clDoc) { FileName_Pkt = m_clB.FileName_Pkt };
            Assert.True(clDiff.LoadKomplett_DG3(false));
            double x = 0, y = 0, z = 0;
            var vdV = clDiff.Dreiecke.Select(t => t.DeltaVolumen_DG3(clDiff.Punkte, 30.0, ref x, ref y, ref z)).ToList();
            // Positive triangle volumes sum to the fill of 125, negative ones to the cut of −125.
            Assert.Equal(new[] { 125.0, -125.0 }, Runde(vdV.Where(v => v > 0).Sum(), vdV.Where(v => v < 0).Sum()));

            // z = x + 7 against A: fill 245 on 70 m², cut 45 on 30 m²; the other order swaps them
            CL_dorvoVioRAW clHoch = Dgm("H", xx => xx + 7.0, 0, 0, 10, 0, 10, 10, 0, 10);
            Assert.True(m_clA.Massenbilanz(clHoch, clParam, ref clR, out a, out b, out c, out d));
            Assert.Equal(new[] { 245.0, 45.0, 70.0, 30.0 }, Runde(a, b, c, d));
            // With H first, fill and cut swap along with their areas, so the sign depends on the
            // order of the models.
            Assert.True(clHoch.Massenbilanz(m_clA, clParam, ref clR, out a, out b, out c, out d));
            Assert.Equal(new[] { 45.0, 245.0, 30.0, 70.0 }, Runde(a, b, c, d));
        }
    }
}
