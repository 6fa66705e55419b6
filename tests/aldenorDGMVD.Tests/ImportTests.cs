/*
 * Writes LandXML and REB files for one square with a centre point into a temp folder, runs the
 * import dialogs with scripted answers, and checks the loaded points, the triangle orientation,
 * the drawn polyface and the saved files. Importieren answers the import dialog, the display
 * dialog that follows and any message boxes. PruefeModell compares the model with the source
 * arrays shifted by dZ. xUnit makes a new instance for each test, so each test gets its own
 * folder, document and model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using aldenor.DGM;
using aldenor.DGM_VD;
using aldenor.GEO;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using Xunit;

namespace aldenorDGMVD.Tests
{
    /// <summary>Issue 14: import a terrain model from LandXML or REB files.</summary>
    public class ImportTests
    {
        // Quadrat 100..110 / 200..210 mit Mittelpunkt; Dreiecke im Uhrzeigersinn angegeben
        private static readonly double[][] m_vvdPunkte = {
            new[] { 100.0, 200, 10 }, new[] { 110.0, 200, 11 }, new[] { 110.0, 210, 12 }, new[] { 100.0, 210, 13 }, new[] { 105.0, 205, 15 } };
        /// <summary>
        /// Point numbers are 1-based indices into m_vvdPunkte; 1 5 2 is (100,200), (105,205),
        /// (110,200), which turns clockwise.
        /// </summary>
        private static readonly int[][] m_vvnDreiecke = { new[] { 1, 5, 2 }, new[] { 2, 5, 3 }, new[] { 3, 5, 4 }, new[] { 4, 5, 1 } };

        /// <summary>
        /// Set per instance, so every test has a folder of its own.
        /// </summary>
        private readonly string m_csOrdner = Path.Combine(Path.GetTempPath(), "imp_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Empty command input: nothing here is answered on the command line.
        /// </summary>
        private readonly vdDocument m_clDoc = new vdDocument { CommandLineInput = new StringReader(""), CommandLineOutput = new StringWriter() };
        private readonly CL_dorvoVioRAW m_clDgm;

        public ImportTests()
        {
            Directory.CreateDirectory(m_csOrdner);
            CL_aldenorDGM_App clApp = new CL_aldenorDGM_App();
            // Import output goes under this path; the LandXML test loads gelaende.koo from it.
            clApp.Enviroment.ActEnviroment.Path = m_csOrdner;
            m_clDgm = new CL_dorvoVioRAW(clApp, m_clDoc);
        }

        #region Dateien
        /// <summary>LandXML-Fläche (Punkte Hochwert zuerst), Höhen um dZ versetzt</summary>
        private static string Flaeche(string csName, double dZ)
        {
            // Northing p[1] is written before easting p[0], and the ids i + 1 match the 1-based
            // face numbers; all values are whole numbers, so no decimal separator is printed.
            return "<Surface name=\"" + csName + "\"><Definition surfType=\"TIN\"><Pnts>"
                + string.Concat(m_vvdPunkte.Select((p, i) => $"<P id=\"{i + 1}\">{p[1]} {p[0]} {p[2] + dZ}</P>"))
                + "</Pnts><Faces>" + string.Concat(m_vvnDreiecke.Select(d => $"<F>{d[0]} {d[1]} {d[2]}</F>")) + "</Faces></Definition></Surface>";
        }

        private string LandXML(string csName, params string[] vcsFlaechen)
        {
            string cs = Path.Combine(m_csOrdner, csName);
            File.WriteAllText(cs, "<?xml version=\"1.0\"?><LandXML xmlns=\"http://www.landxml.org/schema/LandXML-1.2\"><Surfaces>"
                + string.Concat(vcsFlaechen) + "</Surfaces></LandXML>");
            return cs;
        }

        /// <summary>REB-Datensatz: 00-Satz, 45-Punkte, 58-Dreiecke in festen Spalten</summary>
        private static string Datensatz(string csName, double dZ)
        {
            // Fixed columns in invariant culture: record 45 has the number in width 7, x and y in
            // width 11 and z in width 9, each with three decimals, so point 1 reads 45, six
            // blanks, 1, then 100.000, 200.000 and 10.000 right-aligned; record 58 holds three
            // numbers of width 7.
            return "00" + csName + "\n"
                + string.Concat(m_vvdPunkte.Select((p, i) => string.Format(System.Globalization.CultureInfo.InvariantCulture, "45{0,7}{1,11:F3}{2,11:F3}{3,9:F3}\n", i + 1, p[0], p[1], p[2] + dZ)))
                + string.Concat(m_vvnDreiecke.Select(d => $"58{d[0],7}{d[1],7}{d[2],7}\n"));
        }

        private string REB(string csName, params string[] vcsDatensaetze)
        {
            string cs = Path.Combine(m_csOrdner, csName);
            // Data sets are simply concatenated, so one file can offer several for selection.
            File.WriteAllText(cs, string.Concat(vcsDatensaetze));
            return cs;
        }
        #endregion Dateien

        /// <summary>
        /// Beantwortet den Importdialog T: wählt csAuswahl, klickt OK; Meldungen werden gesammelt und
        /// geschlossen, bleibt der Dialog offen, wird er abgebrochen. Die Darstellung wird mit OK bestätigt.
        /// </summary>
        private static List<string> Importieren<T>(Action clJob, string csAuswahl = null) where T : Form
        {
            List<string> vcsMeldungen = new List<string>();
            bool bOk = false;
            // Runs for each dialog T and shares bOk across calls; an open message box is handled
            // first, and a dialog already closing with OK is left alone. If OK was clicked but the
            // dialog still shows, it is cancelled rather than left open. The display dialog after
            // the import is confirmed unchanged.
            using (DialogAnswer<T>.When(f =>
            {
                // Any other visible form is taken as a message box.
                Form clBox = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x != f && x.Visible);
                if (clBox != null)
                {
                    // Its text is read from every non-public string field by reflection and joined
                    // with spaces, so the asserts can search it for words.
                    vcsMeldungen.Add(string.Join(" ", clBox.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                        .Where(x => x.FieldType == typeof(string)).Select(x => x.GetValue(clBox))));
                    clBox.Close();
                }
                else if (f.DialogResult == DialogResult.OK) { }
                else if (bOk) DialogAnswer<T>.Click(f, "BUT_Cancel");
                else
                {
                    // Set before the click, so a dialog that is still shown on the next call gets
                    // Cancel instead of a second OK.
                    bOk = true;
                    // Without csAuswahl the combo box keeps its preselected entry.
                    if (csAuswahl != null) DialogAnswer<T>.Get<ComboBox>(f, "CB_Auswahl").Text = csAuswahl;
                    DialogAnswer<T>.Click(f, "BUT_Ok");
                }
            }))
            using (DialogAnswer<Frm_aldenorDGM_Show>.When(f => DialogAnswer<Frm_aldenorDGM_Show>.Click(f, "BUT_Ok")))
                clJob();
            return vcsMeldungen;
        }

        /// <summary>
        /// Only polyfaces in the model that are not deleted.
        /// </summary>
        private List<vdPolyface> Netze() => m_clDoc.Model.Entities.OfType<vdPolyface>().Where(p => !p.Deleted).ToList();

        /// <summary>Die Punkte in der Lage, die Dreiecke gegen den Uhrzeigersinn und als Punktnummern</summary>
        private void PruefeModell(double dZ)
        {
            // X must equal p[0]: the import has to undo the northing-first order of the LandXML
            // file.
            Assert.Equal(m_vvdPunkte.Select(p => new[] { p[0], p[1], p[2] + dZ }),
                Enumerable.Range(0, m_clDgm.Punkte.Count).Select(i => new[] { m_clDgm.Punkte[i].Koordinaten.X, m_clDgm.Punkte[i].Koordinaten.Y, m_clDgm.Punkte[i].Koordinaten.Z }));
            Assert.Equal(4, m_clDgm.Dreiecke.Count);
            foreach (CL_aldenorDGM_TRIANG d in m_clDgm.Dreiecke)
            {
                Point3D a = m_clDgm.Punkte[d.m_lIndPkt1].Koordinaten, b = m_clDgm.Punkte[d.m_lIndPkt2].Koordinaten, c = m_clDgm.Punkte[d.m_lIndPkt3].Koordinaten;
                // A positive cross product means counter-clockwise; for 1 5 2 the file order gives
                // 5·0 − 5·10 = −50, so the import must reverse each triangle.
                Assert.True((b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X) > 0);
            }
            // Compares triangles as sets: the point numbers of each are sorted and joined (1 5 2
            // becomes 125) and the list is sorted, so order and start point do not matter, but the
            // numbers must survive the import.
            Assert.Equal(m_vvnDreiecke.Select(d => string.Concat(d.OrderBy(n => n))).OrderBy(cs => cs),
                m_clDgm.Dreiecke.Select(d => string.Concat(new[] { d.m_lIndPkt1, d.m_lIndPkt2, d.m_lIndPkt3 }.Select(i => m_clDgm.Punkte[i].PunktNr).OrderBy(cs => cs))).OrderBy(cs => cs));
        }

        [Fact]
        public void Import_LandXML_Dialog_reads_the_surface_northing_first_draws_and_saves_it()
        {
            string csDatei = LandXML("gelaende.xml", Flaeche("Gelände", 0));

            Importieren<FRM_aldenorDGM_Import_LandXML>(() => m_clDgm.Import_LandXML_Dialog(csDatei, true));

            PruefeModell(0);
            // The layer name comes from the file name gelaende, not from the surface name.
            Assert.Equal("DGM_gelaende", Netze().Single().Layer.Name);
            Assert.Equal(5, Netze().Single().VertexList.Count);
            // With true as second argument the import is expected to save; a new model loads the
            // result from the folder.
            CL_dorvoVioRAW clGeladen = new CL_dorvoVioRAW(m_clDgm.Application, new vdDocument()) { FileName_Pkt = Path.Combine(m_csOrdner, "gelaende.koo") };
            Assert.True(clGeladen.LoadKomplett(false));
            Assert.Equal(4, clGeladen.Dreiecke.Count);
        }

        [Fact]
        public void Import_REB_Dialog_reads_point_and_triangle_records_and_draws_without_saving()
        {
            string csDatei = REB("hang.reb", Datensatz("Hang", 0));

            Importieren<FRM_aldenorDGM_Import_REB>(() => m_clDgm.Import_REB_Dialog(csDatei, false));

            PruefeModell(0);
            Assert.Equal("DGM_hang", Netze().Single().Layer.Name);
            // With false no .dg1 may be written.
            Assert.False(File.Exists(Path.Combine(m_csOrdner, "hang.dg1")));
        }

        [Fact]
        public void The_surface_or_data_set_chosen_in_the_list_is_read()
        {
            string csXml = LandXML("zwei.xml", Flaeche("Urgelände", 0), Flaeche("Planum", 100));
            string csReb = REB("zwei.reb", Datensatz("Urgelände", 0), Datensatz("Planum", 100));

            Importieren<FRM_aldenorDGM_Import_LandXML>(() => m_clDgm.Import_LandXML_Dialog(csXml, false), "Planum");
            // Choosing Planum gives heights plus 100; PruefeModell also needs exactly five points
            // and four triangles, so each import replaces the model before it.
            PruefeModell(100);
            Importieren<FRM_aldenorDGM_Import_REB>(() => m_clDgm.Import_REB_Dialog(csReb, false), "Planum");
            PruefeModell(100);
            // Opened directly, the REB dialog lists the data sets in file order.
            using (FRM_aldenorDGM_Import_REB f = new FRM_aldenorDGM_Import_REB(m_clDgm, m_csOrdner, false) { REB_FileName = csReb })
                Assert.Equal(new object[] { "Urgelände", "Planum" }, DialogAnswer<Form>.Get<ComboBox>(f, "CB_Auswahl").Items.Cast<object>());
            Importieren<FRM_aldenorDGM_Import_REB>(() => m_clDgm.Import_REB_Dialog(csReb, false));
            // Without a choice the first data set, Urgelände, is read.
            PruefeModell(0);
        }

        [Fact]
        public void A_file_without_a_surface_and_a_missing_file_give_messages_and_leave_the_model_empty()
        {
            string csLeer = LandXML("leer.xml");

            List<string> vcsMeldungen = Importieren<FRM_aldenorDGM_Import_LandXML>(() => m_clDgm.Import_LandXML_Dialog(csLeer, true));
            vcsMeldungen.AddRange(Importieren<FRM_aldenorDGM_Import_REB>(() => m_clDgm.Import_REB_Dialog(Path.Combine(m_csOrdner, "fehlt.reb"), true)));

            // One message per failed import: no surface in the LandXML file, and a missing REB
            // file.
            Assert.Equal(2, vcsMeldungen.Count);
            Assert.Contains("keine Fläche", vcsMeldungen[0]);
            Assert.Contains("existiert nicht", vcsMeldungen[1]);
            Assert.Equal(0, m_clDgm.Punkte.Count);
            Assert.Empty(Netze());
            // Neither import may leave points, a drawn net or a saved model behind.
            Assert.Empty(Directory.GetFiles(m_csOrdner, "*.dg1"));
        }
    }
}
