/*
 * Puts terrain models into a drawing, either as 3D faces and polyfaces or by triangulating the
 * model Hang and drawing it, then loads them back with the load methods. Dialogs are answered
 * through DialogAnswer, with the aliases Import and Wahl for the face import and model selection
 * dialogs. Picks come from the command-line script. Results are compared as triangle index lists
 * with Netz and as sorted polygon strings with Polygone. Each model gets a fresh temp folder as
 * its data path unless an existing document and application are passed in.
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
using VectorDraw.Geometry;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using Xunit;
using Import = aldenorDGMVD.Tests.DialogAnswer<aldenor.DGM_VD.FRM_aldenorDGM_Import_3DFaces>;
using Wahl = aldenorDGMVD.Tests.DialogAnswer<aldenor.DGM_VD.FRM_VD_aldenorDGM_Select_DgmName>;

namespace aldenorDGMVD.Tests
{
    /// <summary>Issue 6: load a model from 3D faces, polyfaces, or a model drawn earlier.</summary>
    public class LadenAusZeichnungTests
    {
        #region Zeichnung
        private static CL_dorvoVioRAW Dgm(string csEingabe, vdDocument clDoc = null, CL_aldenorDGM_App clApp = null)
        {
            // Without a document, a new one is made whose command line reads csEingabe.
            if (clDoc == null) clDoc = new vdDocument { CommandLineInput = new StringReader(csEingabe), CommandLineOutput = new StringWriter() };
            // A fresh GUID folder as DefaultDataPath, so the saved .dg1 files of different tests
            // never meet.
            if (clApp == null)
                clApp = new CL_aldenorDGM_App { DefaultDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "i6_" + Guid.NewGuid().ToString("N"))).FullName };
            // die Dialoge verlangen einen Dateinamen
            return new CL_dorvoVioRAW(clApp, clDoc) { FileName_Pkt = Path.Combine(clApp.DefaultDataPath, "x.koo") };
        }

        /// <summary>Modell "Hang" (Rand 0..20, Bruchkante, Innenrand 2..4), trianguliert, mit .dg1</summary>
        private static CL_dorvoVioRAW Hang(string csEingabe = "")
        {
            CL_dorvoVioRAW clDgm = Dgm(csEingabe);
            clDgm.FileName_Pkt = Path.Combine(clDgm.Application.DefaultDataPath, "Hang.koo");
            // Six points with heights 11 to 16 inside the 20 × 20 border.
            File.WriteAllText(clDgm.FileName_Pkt, "5 5 11\n15 5 12\n10 8 15\n10 12 16\n5 15 14\n15 15 13\n");
            // A two-point break line from (6,10) to (14,10) and a closed inner boundary, the
            // square 2..4 with its first point repeated.
            File.WriteAllText(Path.ChangeExtension(clDgm.FileName_Pkt, ".brk"), "BRK 2\n6 10 17\n14 10 18\nIRND 5\n2 2 9\n4 2 9\n4 4 9\n2 4 9\n2 2 9\n");
            File.WriteAllText(Path.ChangeExtension(clDgm.FileName_Pkt, ".rnd"), "RND 5\n0 0 10\n20 0 10\n20 20 10\n0 20 10\n0 0 10\n");
            // The 16 points later counted for the copy Zwei are 6 + 2 + 4 + 4: the points, the
            // break line, the inner boundary and the border, without the repeated closing points.
            Assert.True(clDgm.Triangulation("Test"));
            return clDgm;
        }

        /// <summary>Zeichnet das Modell mit DrawDialog (bBrk: Bruchkanten anzeigen)</summary>
        private static void Zeichnen(CL_dorvoVioRAW clDgm, bool bBrk = true)
        {
            using (DialogAnswer<Frm_aldenorDGM_Show>.When(f =>
            {
                // CHK_Brk decides whether break lines are drawn;
                // Unnamed_load_keeps_the_layer_name_and_inner_boundaries_leave_the_break_line_layer
                // draws without them.
                DialogAnswer<Frm_aldenorDGM_Show>.Get<CheckBox>(f, "CHK_Brk").Checked = bBrk;
                DialogAnswer<Frm_aldenorDGM_Show>.Click(f, "BUT_Ok");
            })) clDgm.DrawDialog();
        }

        /// <summary>Zeichnet "Hang" und dessen Netz, um 100 verschoben, als Modell "Zwei"</summary>
        private static CL_dorvoVioRAW ZweiModelle(string csEingabe)
        {
            CL_dorvoVioRAW clDgm = Hang(csEingabe);
            Zeichnen(clDgm);
            // The clone gets a new file name and cleared layer names, so it is drawn on layers of
            // its own as model Zwei.
            CL_dorvoVioRAW clZwei = clDgm.Clone();
            clZwei.FileName_Pkt = Path.Combine(clDgm.Application.DefaultDataPath, "Zwei.koo");
            clZwei.ClearCurrentLayerNames();
            // Shifted 100 in x, so the pick window −1..21 in the finder test catches only Hang.
            for (int i = 0; i < clZwei.CountPoints; i++) clZwei.Punkte[i].Koordinaten.X += 100;
            // Only the net is drawn for Zwei; the layer list in the finder test has no BRK or RND
            // layer for it.
            clZwei.DrawAsPNetz();
            // Returns the original Hang, not the copy.
            return clDgm;
        }

        /// <summary>
        /// A second, empty model on the same drawing and application, so only the drawing can fill
        /// it.
        /// </summary>
        private static CL_dorvoVioRAW Neu(CL_dorvoVioRAW clDgm) => Dgm("", clDgm.VDraw_Document, clDgm.Application);

        /// <summary>
        /// Triangles as index triples joined by ;, skipping entries whose first index is negative.
        /// </summary>
        private static string Netz(CL_aldenorDGM clDgm) => string.Join(";", clDgm.Dreiecke.Where(d => d.m_lIndPkt1 >= 0).Select(d => d.m_lIndPkt1 + " " + d.m_lIndPkt2 + " " + d.m_lIndPkt3));

        /// <summary>
        /// Break lines and border as type:indices, sorted so their order in the model does not
        /// matter.
        /// </summary>
        private static IEnumerable<string> Polygone(CL_aldenorDGM clDgm) =>
            clDgm.Bruchkanten.Concat(new[] { clDgm.Rand }).Select(p => p.PolyType + ":" + string.Join(" ", Enumerable.Range(0, p.Count).Select(i => p[i]))).OrderBy(s => s);

        private static void Auf(vdDocument clDoc, string csLayer, vdFigure clFigur)
        {
            clFigur.Layer = clDoc.Layers.Add(csLayer);
            CL_aldenorVDRAW.AddToActiveLayoutEntities(clDoc, clFigur);
        }

        /// <summary>
        /// The fourth corner repeats the third, giving a triangle.
        /// </summary>
        private static void Flaeche(vdDocument clDoc, string csLayer, params double[] v) => Auf(clDoc, csLayer,
            new vd3DFace(clDoc, new gPoint(v[0], v[1], v[2]), new gPoint(v[3], v[4], v[5]), new gPoint(v[6], v[7], v[8]), new gPoint(v[6], v[7], v[8])));

        /// <summary>Polyface aus Punkten (x, y, z je Punkt) und Flächen (je vier Nummern ab 1)</summary>
        private static void Polyface(vdDocument clDoc, string csLayer, double[] vdPunkte, params int[] vnFlaechen)
        {
            vdPolyface clPf = new vdPolyface(clDoc);
            for (int i = 0; i < vdPunkte.Length; i += 3) clPf.VertexList.Add(new gPoint(vdPunkte[i], vdPunkte[i + 1], vdPunkte[i + 2]));
            // Four 1-based vertex numbers per face; a triangle repeats its first vertex as the
            // fourth, as in 1 2 3 1.
            for (int i = 0; i < vnFlaechen.Length; i += 4) clPf.AddFaceItem(vnFlaechen[i], vnFlaechen[i + 1], vnFlaechen[i + 2], vnFlaechen[i + 3], 1);
            Auf(clDoc, csLayer, clPf);
        }

        private static Import Layer(string csLayer) => Import.When(f =>
        {
            // A null layer clicks Cancel instead of OK.
            Import.Get<ComboBox>(f, "CB_Surfaces").SelectedItem = csLayer;
            Import.Click(f, csLayer == null ? "BUT_Cancel" : "BUT_Ok");
        });

        /// <summary>
        /// Square 0..10 with heights 1 to 4 at its corners in order.
        /// </summary>
        private static readonly double[] m_vdQuadrat = { 0, 0, 1, 10, 0, 2, 10, 10, 3, 0, 10, 4 };
        #endregion Zeichnung

        [Fact]
        public void Load_3DFaces_loads_the_chosen_layer_merging_shared_corners_and_saves()
        {
            CL_dorvoVioRAW clDgm = Dgm("");
            vdDocument clDoc = clDgm.VDraw_Document;
            Flaeche(clDoc, "A", 50, 50, 0, 60, 50, 0, 60, 60, 0);
            Flaeche(clDoc, "B", 0, 0, 1, 10, 0, 2, 10, 10, 3);
            Flaeche(clDoc, "B", 0, 0, 1, 10, 10, 3, 0, 10, 4);

            // Two layers hold faces, so the dialog asks which; the two faces of B share (0,0,1)
            // and (10,10,3), giving 4 points instead of 6.
            using (Layer("B")) Assert.True(clDgm.Load_3DFaces(""));

            Assert.Equal(4, clDgm.CountPoints);
            Assert.Equal("0 1 2;0 2 3", Netz(clDgm));
            Assert.True(File.Exists(clDgm.FileName_Dg1));
        }

        [Fact]
        public void Load_3DFacesEX_loads_a_single_layer_without_asking()
        {
            CL_dorvoVioRAW clDgm = Dgm("");
            // No faces in the drawing, so there is nothing to load.
            Assert.False(clDgm.Load_3DFacesEX(""));
            Flaeche(clDgm.VDraw_Document, "B", 0, 0, 1, 10, 0, 2, 10, 10, 3);

            // Only one layer has faces, and no dialog hook is set.
            Assert.True(clDgm.Load_3DFacesEX(""));

            Assert.Equal("0 1 2", Netz(clDgm));
        }

        [Fact]
        public void Load_Polyfaces_joins_two_polyfaces_each_face_on_its_own_points()
        {
            CL_dorvoVioRAW clDgm = Dgm("");
            vdDocument clDoc = clDgm.VDraw_Document;
            Polyface(clDoc, "DGM_Netz", m_vdQuadrat, 1, 2, 3, 1, 1, 3, 4, 1);
            // The same square moved 20 in x: i % 3 == 0 selects each x value.
            Polyface(clDoc, "DGM_Netz", m_vdQuadrat.Select((d, i) => i % 3 == 0 ? d + 20 : d).ToArray(), 1, 2, 3, 4);
            Polyface(clDoc, "Anderes", m_vdQuadrat, 1, 2, 3, 1);
            // Convert_Polyface nennt das Modell nach dem Layer, ohne Ordner: gespeichert wird im Arbeitsordner
            string csAlt = Directory.GetCurrentDirectory();
            // The model is saved in the current folder, so that folder is switched to the data
            // path for the call and restored in finally.
            Directory.SetCurrentDirectory(clDgm.Application.DefaultDataPath);
            try { using (Layer("DGM_Netz")) Assert.True(clDgm.Load_Polyfaces("")); }
            finally { Directory.SetCurrentDirectory(csAlt); }

            // The points of each polyface stay apart: the second square's corners are 4 to 7, and
            // point 5 is (10 + 20, 0).
            Assert.Equal("0 1 2;0 2 3;4 5 6;4 6 7", Netz(clDgm));
            Assert.Equal(30.0, clDgm.Punkte[5].Koordinaten.X);
            // The file is named Netz, after the layer DGM_Netz without its prefix.
            Assert.True(File.Exists(Path.Combine(clDgm.Application.DefaultDataPath, "Netz.dg1")));
        }

        [Fact]
        public void eLoad_PolyfacesEX_answers_no_polyface_duplicates_and_cancel_with_its_codes()
        {
            CL_dorvoVioRAW clDgm = Dgm("");
            vdDocument clDoc = clDgm.VDraw_Document;
            // DGM_X1401 when there is no polyface at all.
            Assert.Equal(DGM_Result.DGM_X1401, clDgm.eLoad_PolyfacesEX(""));
            Polyface(clDoc, "A", new double[] { 0, 0, 0, 10, 0, 0, 0, 0, 5 }, 1, 2, 3, 1);
            // Vertices 1 and 3 share x and y, which the test name counts as duplicates.
            Assert.Equal(DGM_Result.DGM_X1250, clDgm.eLoad_PolyfacesEX(""));
            Polyface(clDoc, "B", m_vdQuadrat, 1, 2, 3, 1);

            // With two layers the dialog is shown, and cancelling it returns W.
            using (Layer(null)) Assert.Equal(DGM_Result.W, clDgm.eLoad_PolyfacesEX(""));
            using (Layer("B")) Assert.True(clDgm.Load_PolyfacesEX(""));

            Assert.Equal("0 1 2", Netz(clDgm));
            // The chosen layer becomes the current model layer.
            Assert.Equal("B", clDgm.CurrentLayerDgm);
        }

        [Fact]
        public void Load_aldenorDgmByNameFromDrawing_takes_back_the_named_net()
        {
            CL_dorvoVioRAW clDgm = ZweiModelle("");
            CL_dorvoVioRAW clGeladen = Neu(clDgm);

            // Takes back the net drawn as Hang; Zwei on its own layer is ignored.
            Assert.True(clGeladen.Load_aldenorDgmByNameFromDrawing("Hang"));

            // The file name becomes the bare model name, and no border is taken over.
            Assert.Equal("Hang", clGeladen.FileName_Pkt);
            Assert.Equal(clDgm.CountPoints, clGeladen.CountPoints);
            Assert.Equal(Netz(clDgm), Netz(clGeladen));
            Assert.Null(clGeladen.Rand);
        }

        [Fact]
        public void Load_TotalgtcDgmByNameFromDrawing_takes_back_net_boundaries_and_break_line()
        {
            CL_dorvoVioRAW clDgm = ZweiModelle("");
            CL_dorvoVioRAW clGeladen = Neu(clDgm);

            Assert.True(clGeladen.Load_TotalgtcDgmByNameFromDrawing("Hang"));

            Assert.Equal(Netz(clDgm), Netz(clGeladen));
            Assert.Equal(Polygone(clDgm), Polygone(clGeladen));
            // The polygons read back set the flags for break lines, inner and outer border.
            Assert.True(clGeladen.MitBruchkanten && clGeladen.MitInnenrand && clGeladen.MitAussenrand);
            Assert.Equal(new[] { "BRK_Hang", "RND_Hang" }, new[] { clGeladen.LayerBrk, clGeladen.LayerRnd });

            // Drawing the net a second time puts every point twice into the drawing, so a new load
            // is rejected with DGM_X1250.
            clDgm.DrawAsPNetz(); // das Netz ein zweites Mal: doppelte Punkte
            Assert.Equal(DGM_Result.DGM_X1250, Neu(clDgm).eLoad_TotalgtcDgmByNameFromDrawing("Hang"));
        }

        [Fact]
        public void Unnamed_load_keeps_the_layer_name_and_inner_boundaries_leave_the_break_line_layer()
        {
            CL_dorvoVioRAW clDgm = Hang();
            // Drawn without break lines, so only the inner boundary remains on BRK_Hang.
            Zeichnen(clDgm, false);
            CL_dorvoVioRAW clGeladen = Neu(clDgm);

            // An empty name loads the model found in the drawing and names it after the layer.
            Assert.True(clGeladen.Load_TotalgtcDgmByNameFromDrawing(""));

            Assert.Equal("Hang", clGeladen.FileName_Pkt);
            // The single polygon left is the inner boundary, though it was read from the
            // break-line layer.
            Assert.Equal(E_aldenorDGM_Poly.Innerrand, clGeladen.Bruchkanten.Single().PolyType);
            Assert.Equal(new[] { "BRK_Hang", "RND_Hang" }, new[] { clGeladen.LayerBrk, clGeladen.CurrentLayerRnd });
        }

        [Fact]
        public void SelectAndLoadDGM_FromDrawing_loads_the_model_chosen_in_the_dialog()
        {
            CL_dorvoVioRAW clGeladen = Neu(ZweiModelle(""));
            using (Wahl.When(f =>
            {
                // Zwei is chosen from the list; its 16 points are those of the cloned Hang.
                Wahl.Get<ListBox>(f, "LB_DgmNamen").SelectedItem = "Zwei";
                Wahl.Click(f, "BUT_Ok");
            }))
                Assert.True(clGeladen.SelectAndLoadDGM_FromDrawing("", false));

            Assert.Equal("Zwei", clGeladen.BaseName);
            Assert.Equal(16, clGeladen.CountPoints);
        }

        [Fact]
        public void QueryAndLoad_FromDrawingOrFile_loads_from_the_drawing()
        {
            // An empty drawing offers nothing to load.
            Assert.False(Dgm("").QueryAndLoad_FromDrawingOrFile("Titel", "", "Test", false, eSelectDGM.OnlyFromDrawing));
            CL_dorvoVioRAW clDgm = Hang();
            Zeichnen(clDgm);
            CL_dorvoVioRAW clGeladen = Neu(clDgm);
            bool bAusDatei;

            // OK keeps the preselected model, the only one drawn.
            using (Wahl.When(f => Wahl.Click(f, "BUT_Ok")))
                Assert.True(clGeladen.QueryAndLoad_FromDrawingOrFile("Titel", "", "Test", false, eSelectDGM.FromDrawingOrDg1, out bAusDatei));

            // Loaded from the drawing, not from a .dg1.
            Assert.False(bAusDatei);
            Assert.Equal(Polygone(clDgm), Polygone(clGeladen));
        }

        [Fact]
        public void SelectInDwg_repeats_until_a_model_is_picked_and_loads_its_file()
        {
            // The first pick, 50,50, hits the line on layer Linien, not a model, so the selection
            // repeats; 0,0 then hits the Hang net at its border corner.
            CL_dorvoVioRAW clDgm = Hang("50,50\n0,0\n");
            CL_aldenorVDRAW.CreatePolyline3D(clDgm.VDraw_Document, new Point3D(50, 50, 0), new Point3D(60, 50, 0), "Linien", 1);
            clDgm.DrawAsPNetz();
            CL_dorvoVioRAW clGeladen = Neu(clDgm);

            Assert.True(clGeladen.SelectInDwg());

            // A picked model is loaded from its file, so the .dg1 names match.
            Assert.Equal(clDgm.FileName_Dg1, clGeladen.FileName_Dg1);
            Assert.Equal(Polygone(clDgm), Polygone(clGeladen));
        }

        [Fact]
        public void Finders_list_models_and_layers_and_select_one_models_entities()
        {
            // The window −1,−1 to 21,21 used by getUserSelection covers Hang (0..20) but not Zwei,
            // which is shifted by 100.
            CL_dorvoVioRAW clDgm = ZweiModelle("-1,-1\n21,21\n");
            vdDocument clDoc = clDgm.VDraw_Document;

            Assert.Equal(new[] { "Hang", "Zwei" }, CL_dorvoVioRAW.GetDgmsOfDrawing(clDoc).OrderBy(s => s));
            // An empty name selects the entities of every model.
            vdSelection clAlle = CL_dorvoVioRAW.SelectAllEntitiesInDrawing(clDoc, "");
            Assert.Equal(new[] { "BRK_Hang", "DGM_Hang", "DGM_Zwei", "RND_Hang" }, CL_dorvoVioRAW.GetListOfLayerNames(clDoc, clAlle).OrderBy(s => s));
            // Four entities belong to Hang.
            Assert.Equal(4, CL_dorvoVioRAW.SelectAllEntitiesInDrawing(clDoc, "Hang").Count);

            // Reads the two corner picks from the command-line script.
            clDoc.ActionUtility.getUserSelection();
            Assert.Equal(new[] { "Hang" }, CL_dorvoVioRAW.GetSelectedDgmsOfDrawing(clDoc));
            Assert.Equal(new[] { "Zwei" }, CL_dorvoVioRAW.GetDgmsOfSelectionSet(clDoc, CL_dorvoVioRAW.SelectAllEntitiesInDrawing(clDoc, "Zwei")));
        }
    }
}
