/*
 * Builds small grid models from a height function and triangulates them. Contour lines drawn by
 * CreateContourLines, CreateFilledContourLines and the dialog actions are checked for height,
 * layer, labels and filling. Other tests call IsolinienBerechnen and inspect ContourLines
 * directly, using Zuege to split the list into runs and check closed rings, runs that end on the
 * boundary, and segments through vertices. Objekte finds drawn entities by their marker and the
 * model name Huegel, taken from the file name written in Modell.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using aldenor.DGM;
using aldenor.DGM_VD;
using aldenor.GEO;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using Xunit;

namespace aldenorDGMVD.Tests
{
    /// <summary>Issue 7: contour lines (styled, labelled, smoothed, filled) and deleting them.</summary>
    public class IsolinienTests
    {
        /// <summary>Model from the grid points 0..nMax step 10 with the height function, triangulated by the class.</summary>
        private static CL_dorvoVioRAW Modell(vdDocument clDoc, Func<double, double, double> fnZ, int nMax = 40, int nStep = 10)
        {
            // Empty scripted input and output, so no prompt waits on the console.
            clDoc.CommandLineInput = new StringReader("");
            clDoc.CommandLineOutput = new StringWriter();
            CL_dorvoVioRAW clDgm = new CL_dorvoVioRAW(new CL_aldenorDGM_App(), clDoc);
            string csDir = Path.Combine(Path.GetTempPath(), "i7_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(csDir);
            StringBuilder sb = new StringBuilder();
            // A grid of (nMax/nStep + 1)² points, 5 × 5 = 25 by default, written as x y z with dot
            // decimals and no point numbers.
            for (int x = 0; x <= nMax; x += nStep)
                for (int y = 0; y <= nMax; y += nStep)
                    sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", x, y, fnZ(x, y)));
            File.WriteAllText(Path.Combine(csDir, "Huegel.koo"), sb.ToString());
            clDgm.FileName_Pkt = Path.Combine(csDir, "Huegel.koo");
            Assert.True(clDgm.Triangulation("Test"));
            return clDgm;
        }

        /// <summary>
        /// A dome with its top of 110 at (20,20), falling by the squared distance over 80: corner
        /// (0,0) gives 110 − 800/80 = 100, edge midpoint (20,0) gives 105, (10,10) gives 107.5.
        /// </summary>
        private static double Huegel(double x, double y) => 110.0 - ((x - 20) * (x - 20) + (y - 20) * (y - 20)) / 80.0;

        /// <summary>
        /// Only entities that are not deleted, in the active layout, with marker nKennung and model
        /// name Huegel.
        /// </summary>
        private static List<vdFigure> Objekte(vdDocument clDoc, int nKennung)
            => clDoc.ActiveLayOut.Entities.Where(f => !f.Deleted && CL_dorvoVioRAW.IstDGM(f, nKennung, "Huegel")).ToList();

        /// <summary>Runs of ContourLines: consecutive segments chain.</summary>
        private static List<List<Line3D>> Zuege(CL_aldenorDGM clDgm)
        {
            List<List<Line3D>> vvZuege = new List<List<Line3D>>();
            for (int i = 0; i < clDgm.ContourLines.Count; i++)
            {
                // A segment that does not start where the one before ended opens a new run; this
                // relies on ContourLines holding each chain in order.
                if (i == 0 || !clDgm.ContourLines[i].Pkt0.IDENT_2D(clDgm.ContourLines[i - 1].Pkt1)) vvZuege.Add(new List<Line3D>());
                vvZuege[vvZuege.Count - 1].Add(clDgm.ContourLines[i]);
            }
            return vvZuege;
        }

        private static void StilSetzen(CL_aldenorDGM_Contours clC)
        {
            // Set on Application.Contours before drawing; the drawing calls in these tests take
            // their heights and styles from there.
            clC.MinContour = 101; clC.MaxContour = 112; clC.Step = 1;
            clC[0].TextHeight = 0.5; clC[0].DistanceText = 5.0;          // 5 m: beschriftet
            clC[1].DoSpline = true; clC[1].StepSpline = 1.0;              // 1 m: geglättet
        }

        [Fact]
        public void CreateContourLines_draws_each_metre_at_its_height_labelled_and_smoothed()
        {
            vdDocument clDoc = new vdDocument();
            CL_dorvoVioRAW clDgm = Modell(clDoc, Huegel);
            StilSetzen(clDgm.Application.Contours);

            clDgm.CreateContourLines();

            List<vdPolyline> vLinien = Objekte(clDoc, CL_dorvoVioRAW.DGM_XDKZ_ISO).Cast<vdPolyline>().ToList();
            // Each line's height is read from its first vertex, since it is drawn at its contour
            // height.
            double[] vdHoehen = vLinien.Select(l => l.VertexList[0].z).Distinct().OrderBy(z => z).ToArray();
            Assert.Equal(Enumerable.Range(101, 9).Select(z => (double)z), vdHoehen);   // 110 (Kuppe) und darüber: nichts
            // Only lines on the 5 m layer are checked point by point; the smoothed style is left
            // out.
            foreach (vdPolyline clL in vLinien.Where(l => l.Layer.Name == "ISO_Huegel_5m"))
                foreach (var v in clL.VertexList)
                {
                    // jeder Punkt der unbeschrifteten Teile liegt in der Ebene seines Dreiecks auf der Höhe
                    Point3D p = new Point3D(v.x, v.y, 0);
                    int n;
                    // InterpolPktHoehe writes the terrain height into p.Z, which must equal the
                    // vertex z to six decimals.
                    Assert.True(clDgm.InterpolPktHoehe(p, out n));
                    Assert.Equal(v.z, p.Z, 6);
                }
            List<vdText> vTexte = Objekte(clDoc, CL_dorvoVioRAW.DGM_XDKZ_ISOTXT).Cast<vdText>().ToList();
            Assert.NotEmpty(vTexte);
            // Within 101 to 109 only 105 falls on the 5 m style, so every label reads 105.
            Assert.All(vTexte, t => Assert.True(t.TextString == "105" && t.Layer.Name == "ISO_Huegel_5m"));
            // geglättet: die Linie 107 (ein Ring um die Kuppe) hat mehr Punkte als ihre Segmente
            clDgm.IsolinienBerechnen(107);
            vdPolyline clRing = vLinien.Single(l => l.VertexList[0].z == 107);
            // A closed chain of n segments has n + 1 points, so more points mean the spline added
            // some.
            Assert.True(clRing.VertexList.Count > clDgm.ContourLines.Count + 1);
        }

        [Fact]
        public void CreateFilledContourLines_gives_closed_areas_above_each_height_down_to_the_lowest()
        {
            vdDocument clDoc = new vdDocument();
            CL_dorvoVioRAW clDgm = Modell(clDoc, Huegel);
            CL_aldenorDGM_Contours clC = clDgm.Application.Contours;
            // Four heights, 100.4 to 101.0 in steps of 0.2, all just above the lowest terrain of
            // 100 at the corners.
            clC.MinContour = 100.4; clC.MaxContour = 101.0; clC.Step = 0.2;
            clC[1].Step = 0.2;

            clDgm.CreateFilledContourLines();

            List<vdPolyline> vFlaechen = Objekte(clDoc, CL_dorvoVioRAW.DGM_XDKZ_ISO).Cast<vdPolyline>().ToList();
            Assert.Equal(new[] { 100.4, 100.6, 100.8, 101.0 }, vFlaechen.Select(l => l.VertexList[0].z).Distinct().OrderBy(z => z));
            foreach (vdPolyline clF in vFlaechen)
            {
                // Each area must be a closed polyline with solid fill.
                Assert.Equal(VdConstPlineFlag.PlFlagCLOSE, clF.Flag);
                Assert.Equal(VdConstFill.VdFillModeSolid, clF.HatchProperties.FillMode);
                // Fläche über der Höhe: alle Eckpunkte liegen im Gelände mindestens auf der Höhe
                foreach (var v in clF.VertexList)
                {
                    Point3D p = new Point3D(v.x, v.y, 0);
                    int n;
                    Assert.True(clDgm.InterpolPktHoehe(p, out n));
                    // The 1e-6 allows for rounding at vertices lying exactly on the contour.
                    Assert.True(p.Z >= v.z - 1e-6);
                }
            }
        }

        [Fact]
        public void Dlg_DelIsoLayer_deletes_the_contour_lines_and_labels_through_the_dialog()
        {
            vdDocument clDoc = new vdDocument();
            CL_dorvoVioRAW clDgm = Modell(clDoc, Huegel);
            StilSetzen(clDgm.Application.Contours);
            clDgm.CreateContourLines();
            Assert.NotEmpty(Objekte(clDoc, CL_dorvoVioRAW.DGM_XDKZ_ISOTXT));

            DialogResult eResult;
            // The delete dialog is confirmed with OK as shown.
            using (DialogAnswer<Frm_aldenorDGM_DelLayerIso>.When(f => DialogAnswer<Frm_aldenorDGM_DelLayerIso>.Click(f, "BUT_Ok")))
                eResult = clDgm.Dlg_DelIsoLayer();

            Assert.Equal(DialogResult.OK, eResult);
            Assert.Empty(Objekte(clDoc, CL_dorvoVioRAW.DGM_XDKZ_ISO));
            Assert.Empty(Objekte(clDoc, CL_dorvoVioRAW.DGM_XDKZ_ISOTXT));
        }

        [Fact]
        public void Action_ContourLinesMassenBilanz_draws_the_heights_set_in_the_dialog()
        {
            vdDocument clDoc = new vdDocument();
            CL_dorvoVioRAW clDgm = Modell(clDoc, Huegel);
            using (DialogAnswer<Frm_aldenorDGM_Isolinien>.When(f =>
            {
                // Min 104 and max 106 are typed into the dialog; the asserts expect one line per
                // metre between them.
                DialogAnswer<Frm_aldenorDGM_Isolinien>.Get<TextBox>(f, "EDT_Min").Text = "104";
                DialogAnswer<Frm_aldenorDGM_Isolinien>.Get<TextBox>(f, "EDT_Max").Text = "106";
                DialogAnswer<Frm_aldenorDGM_Isolinien>.Click(f, "BUT_Ok");
            }))
            using (DialogAnswer<Form>.When(f =>
            {
                // Any other form, such as a question, is answered No, found by its DialogResult or
                // by its caption with the accelerator & removed.
                Button clNein = f.Controls.OfType<Button>().FirstOrDefault(b => b.DialogResult == DialogResult.No || b.Text.Replace("&", "") == "No");
                if (clNein != null) clNein.PerformClick();
            }))
                clDgm.Action_ContourLinesMassenBilanz();

            Assert.Equal(new[] { 104.0, 105.0, 106.0 },
                Objekte(clDoc, CL_dorvoVioRAW.DGM_XDKZ_ISO).Cast<vdPolyline>().Select(l => l.VertexList[0].z).Distinct().OrderBy(z => z));
        }

        [Fact]
        public void Label_gaps_leave_no_other_part_of_a_long_segment_undrawn()
        {
            // Ebene Z = x, Maschen 100 m: die Linie 50 besteht aus Segmenten von 50 m, länger als 50 Textabstände
            vdDocument clDoc = new vdDocument();
            // Plane Z = x on a 3 × 3 grid with 100 m cells, so contour 50 is a straight line at x
            // = 50 running 200 m in y.
            CL_dorvoVioRAW clDgm = Modell(clDoc, (x, y) => x, 200, 100);
            CL_aldenorDGM_Contours clC = clDgm.Application.Contours;
            clC.MinContour = 50; clC.MaxContour = 50;
            clC[0].Step = 50; clC[0].TextHeight = 0.1; clC[0].DistanceText = 0.1;   // Lücke 0.3, Abstand 0.6

            clDgm.CreateContourLines();

            // Along x = 50 only y changes, so the drawn length is the sum of |Δy| between
            // vertices.
            double dGezeichnet = Objekte(clDoc, CL_dorvoVioRAW.DGM_XDKZ_ISO).Cast<vdPolyline>()
                .Sum(l => Enumerable.Range(1, l.VertexList.Count - 1).Sum(i => Math.Abs(l.VertexList[i].y - l.VertexList[i - 1].y)));
            int nTexte = Objekte(clDoc, CL_dorvoVioRAW.DGM_XDKZ_ISOTXT).Count;
            Assert.True(nTexte > 0);
            // 200 equals the drawn length plus 0.3 per label: each label cuts out exactly its gap
            // and nothing else is left undrawn.
            Assert.Equal(200.0, dGezeichnet + nTexte * 0.3, 6);
        }

        [Fact]
        public void Vertices_exactly_at_the_height_give_each_segment_once()
        {
            // Ebene Z = x: die Punkte bei x = 10 liegen genau auf 10, die Linie läuft über Kanten
            CL_dorvoVioRAW clDgm = Modell(new vdDocument(), (x, y) => x, 20);

            // A 3 × 3 grid over 0..20 with Z = x, so the three points at x = 10 lie exactly on
            // height 10.
            clDgm.IsolinienBerechnen(10.0);

            // One run with total length 20; a segment counted twice along a shared edge would give
            // 40.
            Assert.Single(Zuege(clDgm));
            Assert.Equal(20.0, clDgm.ContourLines.Sum(l => l.Pkt0.Distance2D(l.Pkt1)), 9);
            Assert.All(clDgm.ContourLines, l => Assert.True(l.Pkt0.X == 10 && l.Pkt1.X == 10 && l.Pkt1.Y < l.Pkt0.Y)); // höher links
        }

        [Fact]
        public void Segments_chain_into_closed_rings_and_runs_ending_on_the_boundary()
        {
            CL_dorvoVioRAW clDgm = Modell(new vdDocument(), Huegel);

            // 107 means a squared distance of 240 from the top, about 15.5, less than the 20 to
            // the border, so the line is one closed ring.
            clDgm.IsolinienBerechnen(107.0);      // Ring um die Kuppe
            List<List<Line3D>> vRing = Zuege(clDgm);
            Assert.Single(vRing);
            Assert.True(vRing[0][0].Pkt0.IDENT_2D(vRing[0].Last().Pkt1));

            // 105 is reached exactly at the four edge midpoints, such as (20,0); the runs touching
            // them must still close.
            clDgm.IsolinienBerechnen(105.0);      // berührt den Rand in den Randmitten (genau 105)
            foreach (List<Line3D> vZug in Zuege(clDgm))
                Assert.True(vZug[0].Pkt0.IDENT_2D(vZug.Last().Pkt1));

            // 102 means a squared distance of 640; of the border grid points only the corners, at
            // 100, lie below it ((10,0) gives 103.75), so each corner is cut off by an open run.
            clDgm.IsolinienBerechnen(102.0);      // vier offene Züge, je eine Ecke abgeschnitten
            List<List<Line3D>> vOffen = Zuege(clDgm);
            Assert.Equal(4, vOffen.Count);
            Func<Point3D, bool> fnRand = p => p.X == 0 || p.Y == 0 || p.X == 40 || p.Y == 40;
            Assert.All(vOffen, z => Assert.True(fnRand(z[0].Pkt0) && fnRand(z.Last().Pkt1)));
            // Fläche über 102: die vier Züge, verbunden über die 12 Randpunkte dazwischen
            PolyLine3D clFlaeche = clDgm.GetContourLines(102.0, false, 10.0).Single();
            Assert.True(clFlaeche.Closed);
            Assert.Equal(10 + 12, clFlaeche.Count);
        }
    }
}
