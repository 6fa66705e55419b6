/*
 * Tests the import of point symbols from text and Excel coordinate files into a vdDocument, the
 * helpers that find symbol files, and the replacement of inserted symbol blocks. The constructor
 * makes a fresh folder, sets it as the application's UserIniPath and puts two empty .vdf files and
 * a symbol table there. Laden writes the rows as a text file or as a hand-built .xlsx and runs the
 * import. The tests then read the inserts, texts and polylines back from the document's entities.
 * Dialogs and message boxes are answered through DialogAnswer.When.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using aldenor.DGM;
using aldenor.DGM_VD;
using aldenor.DGM_VD.Properties;
using aldenor.GEO;
using aldenor.VDRAW;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using Xunit;

namespace aldenorDGMVD.Tests
{
    /// <summary>Issue 12: point symbols from coordinate files, the symbol-file helpers, replacing symbols.</summary>
    public class PunktsymbolTests
    {
        private readonly string m_csOrdner = Path.Combine(Path.GetTempPath(), "i12_" + Guid.NewGuid().ToString("N"));
        private readonly vdDocument m_clDoc = new vdDocument { CommandLineInput = new StringReader(""), CommandLineOutput = new StringWriter() };
        private readonly CL_dorvoVioRAW m_clDgm;

        /// <summary>Symbol files Baum and Schacht (empty: the stand-in reads none) and a table of three codes (one numeric), all in UserIniPath</summary>
        public PunktsymbolTests()
        {
            Directory.CreateDirectory(m_csOrdner);
            File.WriteAllText(Path.Combine(m_csOrdner, "Baum.vdf"), "");
            File.WriteAllText(Path.Combine(m_csOrdner, "Schacht.vdf"), "");
            // The third code is the digit 1, so a numeric code in the code column must also find
            // its symbol.
            File.WriteAllText(Path.Combine(m_csOrdner, "sym.syt"), "B;Baum;Baum;-1;-2\nS;Schacht;Schacht;2;3;1;1;1;1\n1;Schacht;Schacht;2;3;1;1;1;1\n");
            m_clDgm = new CL_dorvoVioRAW(new CL_aldenorDGM_App { UserIniPath = m_csOrdner }, m_clDoc);
        }

        private string Datei(string csName, string csText) { string cs = Path.Combine(m_csOrdner, csName); File.WriteAllText(cs, csText); return cs; }

        /// <summary>A minimal .xlsx: one sheet, numbers as numbers, texts inline, empty cells left out</summary>
        private string Xlsx(string csName, string csZeilen)
        {
            const string R = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            Func<string, string, string> Rel = (t, z) => "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"" + R + "/" + t + "\" Target=\"" + z + "\"/></Relationships>";
            string[] acsZeilen = csZeilen.Split('\n');
            // Cell references are 'A' + column plus row number, so only columns A..Z work. Values
            // that parse as invariant floats become numeric cells and all others inline strings.
            // Empty cells are left out, so the row ";;;;;E" yields only cell F1 of its row.
            string csDaten = string.Concat(acsZeilen.Select((z, r) => "<row r=\"" + (r + 1) + "\">" + string.Concat(z.Split(';').Select((w, c) =>
                w.Length == 0 ? "" : "<c r=\"" + (char)('A' + c) + (r + 1) + "\"" + (double.TryParse(w, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out _)
                    ? "><v>" + w + "</v></c>" : " t=\"inlineStr\"><is><t>" + w + "</t></is></c>"))) + "</row>"));
            // The root relationships lead to the workbook, and the workbook's relationships lead
            // to its one sheet, named P.
            var clTeile = new Dictionary<string, string>
            {
                ["_rels/.rels"] = Rel("officeDocument", "xl/workbook.xml"),
                ["xl/_rels/workbook.xml.rels"] = Rel("worksheet", "worksheets/sheet1.xml"),
                ["xl/workbook.xml"] = "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"" + R + "\"><sheets><sheet name=\"P\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>",
                ["xl/worksheets/sheet1.xml"] = "<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>" + csDaten + "</sheetData></worksheet>",
            };
            string csDatei = Path.Combine(m_csOrdner, csName);
            // Disposing the archive writes the zip directory and also closes the file stream it
            // was given.
            using (var clZip = new ZipArchive(File.Create(csDatei), ZipArchiveMode.Create))
                foreach (var clTeil in clTeile)
                    using (var clW = new StreamWriter(clZip.CreateEntry(clTeil.Key).Open()))
                        clW.Write(clTeil.Value);
            return csDatei;
        }

        /// <summary>Writes the rows as a text file or an .xlsx and imports it (columns PNr;X;Y;Z;KZ;Ende)</summary>
        private void Laden(eDGM_KooFileType eTyp, string csZeilen, Action<CL_aldenorDGM_FileFormat> clEinstellen = null)
        {
            // One header line is skipped, column 6 holds the end mark, and B is the standard code
            // used for unknown codes.
            var clFormat = new CL_aldenorDGM_FileFormat
            {
                FileType = eTyp, SymbolTableFileName = "sym.syt", StdKzSymbol = "B", CountHeaderLines = 1, ColumnKzPolyEnd = 6,
                InputFileName = eTyp == eDGM_KooFileType.EXCEL ? Xlsx("p.xlsx", csZeilen) : Datei("p.txt", csZeilen),
            };
            // The optional callback may override any setting after the defaults are set and before
            // the import runs.
            clEinstellen?.Invoke(clFormat);
            m_clDgm.aldenorDGM_LoadPktSymbole(clFormat);
        }

        private List<T> Alle<T>() where T : vdFigure => m_clDoc.Model.Entities.OfType<T>().Where(f => !f.Deleted).ToList();

        [Theory]
        [InlineData(eDGM_KooFileType.ASCII)]
        [InlineData(eDGM_KooFileType.EXCEL)]
        public void LoadPktSymbole_inserts_symbols_with_number_and_height_and_joins_polylines_up_to_the_end_mark(eDGM_KooFileType eTyp)
        {
            // Rows 1 and 2 use B and row 3 uses S, then a row holding only the end mark E. Row 4
            // uses the numeric code 1 and row 5 the unknown code X.
            Laden(eTyp, "PNr;X;Y;Z;KZ;Ende\n1;100;200;50.5;B\n2;110;200;51;B\n3;120;205;52;S\n;;;;;E\n4;130;210;53;1\n5;140;215;54;X",
                f => { f.UseDefaultFormat = false; f.UseKzPolyEnd = true; f.PatternPolyEnd = "E"; f.CreatePolyline = true; });

            List<vdInsert> vclIns = Alle<vdInsert>();
            // Baum inserts carry number and height (two decimals) as attributes, while Schacht
            // inserts carry none. X falls back to Baum, and each symbol sits on layer PS_ plus its
            // name.
            Assert.Equal("Baum PS_Baum 1 50.50|Baum PS_Baum 2 51.00|Schacht PS_Schacht |Schacht PS_Schacht |Baum PS_Baum 5 54.00",
                string.Join("|", vclIns.Select(i => i.Block.Name + " " + i.Layer.Name + " " + string.Join(" ", i.Attributes.Select(a => a.ValueString)))));
            Assert.Equal(140, vclIns[4].InsertionPoint.x);
            // Schacht: number at LO (+Xplus, -Yminus), height at LU (-Xminus, -Yminus)
            Assert.Equal("3 PN_Schacht 121 204|52.00 PH_Schacht 119 204|4 PN_Schacht 131 209|53.00 PH_Schacht 129 209",
                string.Join("|", Alle<vdMText>().Select(t => t.TextString + " " + t.Layer.Name + " " + t.InsertionPoint.x + " " + t.InsertionPoint.y)));
            // The first polyline joins points 1 to 3 and ends at the E row; the second begins with
            // point 4.
            Assert.Equal("PL_Schacht 100,110,120|PL_Baum 130,140",
                string.Join("|", Alle<vdPolyline>().Select(p => p.Layer.Name + " " + string.Join(",", p.VertexList.Cast<gPoint>().Select(v => v.x)))));
            // The import ends by printing this resource message with the values 6 and 5.
            Assert.Contains(string.Format(dorvoVioRes.IDS_DGM_32263, 6, 5), m_clDoc.CommandLineOutput.ToString());
        }

        [Fact]
        public void Polar_point_lands_at_its_Gauss_Krueger_coordinates_from_text_and_Excel()
        {
            // 50° N, 9.5° E on Bessel, central meridian 9°: worked out apart (Krüger n-series)
            foreach (eDGM_KooFileType eTyp in new[] { eDGM_KooFileType.ASCII, eDGM_KooFileType.EXCEL })
                Laden(eTyp, "PNr;Laenge;Breite;Z;KZ\n1;9.5;50;100;B", f => { f.TransformPolarKoordinaten = true; f.MittlMeridian = 9; });

            foreach (vdInsert clIns in Alle<vdInsert>())
            {
                // Both inserts must land within a millimetre of the expected easting and northing,
                // and Z is taken over unchanged.
                Assert.Equal(3535843.429, clIns.InsertionPoint.x, 3);
                Assert.Equal(5540399.350, clIns.InsertionPoint.y, 3);
                Assert.Equal(100, clIns.InsertionPoint.z);
            }
            // The second import adds to the first instead of replacing it, so one insert per file
            // type.
            Assert.Equal(2, Alle<vdInsert>().Count);
        }

        [Fact]
        public void With_form_feed_the_header_lines_are_skipped_on_every_page()
        {
            // With WithFormFeed the header count applies again after "\f", so "Seite 2" is skipped
            // like "Seite 1", and all three points are read.
            Laden(eDGM_KooFileType.ASCII, "Seite 1\n1;100;200;50;B\n2;110;200;51;B\n\fSeite 2\n3;120;205;52;B", f => f.WithFormFeed = true);

            Assert.Equal(new double[] { 100, 110, 120 }, Alle<vdInsert>().Select(i => i.InsertionPoint.x));
        }

        /// <summary>Message box texts (title and message) while the job runs; each box is closed</summary>
        private static List<string> Meldungen(Action clJob)
        {
            var vcsTexte = new List<string>();
            // For each form shown, the title and all its non-public string fields are recorded,
            // which takes in the message text. The form is then closed so the job can go on.
            using (DialogAnswer<Form>.When(f => { vcsTexte.Add(f.Text + ": " + string.Join(" ", f.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(x => x.FieldType == typeof(string)).Select(x => x.GetValue(f)))); f.Close(); }))
                clJob();
            return vcsTexte;
        }

        [Fact]
        public void Missing_symbol_table_and_unreadable_Excel_file_give_their_messages_and_draw_nothing()
        {
            List<string> vcsTexte = Meldungen(() =>
            {
                // A missing symbol table gives the first message box.
                Laden(eDGM_KooFileType.ASCII, "1;100;200;50;B", f => f.SymbolTableFileName = "fehlt.syt");
                Datei("kaputt.xlsx", "kein Excel");
                // A text file named .xlsx cannot be read as a workbook and gives the second box.
                m_clDgm.aldenorDGM_LoadPktSymbole(new CL_aldenorDGM_FileFormat { FileType = eDGM_KooFileType.EXCEL, InputFileName = Path.Combine(m_csOrdner, "kaputt.xlsx"), SymbolTableFileName = "sym.syt" });
            });

            // Exactly two boxes, in the order of the two jobs, each with the error title.
            Assert.Equal(2, vcsTexte.Count);
            Assert.Contains(dorvoVioRes.ERR_OpenSytFile, vcsTexte[0]);
            Assert.Contains(dorvoVioRes.ERR_OpenXlsFile, vcsTexte[1]);
            Assert.All(vcsTexte, t => Assert.StartsWith(dorvoVioRes.MSG_Titel_Error, t));
            // Neither failed import may leave any entity in the drawing.
            Assert.Empty(m_clDoc.Model.Entities.Cast<vdFigure>());
        }

        [Fact]
        public void Code_whose_symbol_file_is_missing_falls_back_to_the_standard_code()
        {
            // Without Schacht.vdf the code S has a table entry but no symbol file.
            File.Delete(Path.Combine(m_csOrdner, "Schacht.vdf"));
            var clFormat = new CL_aldenorDGM_FileFormat { StdKzSymbol = "B", SymbolTable = new CL_aldenorDGM_PointSymbolContainer() };
            clFormat.SymbolTable.LoadFromSytFile(Path.Combine(m_csOrdner, "sym.syt"));
            int nIdx = -1; CL_aldenorDGM_PointSymbol clSymbol = null; string csDatei = null;

            // S falls back to the standard code B, whose symbol and file Baum.vdf are handed back.
            Assert.True(m_clDgm.GetActualPointSymbol(clFormat, "S", ref nIdx, ref clSymbol, ref csDatei));
            Assert.Equal("B", clSymbol.Kennzeichen);
            Assert.Equal(Path.Combine(m_csOrdner, "Baum.vdf"), csDatei);

            clFormat.StdKzSymbol = "S";
            // nIdx is reset to -1 as in the first call; with S as the standard code there is no
            // fallback left, so the lookup fails.
            nIdx = -1;
            Assert.False(m_clDgm.GetActualPointSymbol(clFormat, "S", ref nIdx, ref clSymbol, ref csDatei));
        }

        [Fact]
        public void Symbol_file_helpers_find_the_file_in_the_user_folder_or_the_block_in_the_drawing()
        {
            CL_aldenorDGM_App clApp = m_clDgm.Application;
            string csBaum = Path.Combine(m_csOrdner, "Baum.vdf");
            string csGefunden;

            // A file inside the user folder is cut to its bare name, while a path elsewhere is
            // kept in full.
            Assert.Equal("Baum.vdf", CL_dorvoVioRAW.TrimPunktsymbol_Filename(clApp, csBaum));
            Assert.Equal("/anderswo/Baum.vdf", CL_dorvoVioRAW.TrimPunktsymbol_Filename(clApp, "/anderswo/Baum.vdf"));
            // The exact check still finds Baum.vdf in the user folder when the given path points
            // elsewhere.
            Assert.True(CL_dorvoVioRAW.CheckFilePunktsymbol_AppExact(clApp, "/anderswo/Baum.vdf", out csGefunden));
            Assert.Equal(csBaum, csGefunden);
            // The name without extension is enough to find the file in the user folder.
            Assert.True(CL_dorvoVioRAW.CheckFilePunktsymbol(clApp, "Baum", out csGefunden));
            Assert.Equal(csBaum, csGefunden);
            Assert.False(m_clDgm.PunktSymbolDateiExist("Kreuz", out csGefunden));
            m_clDoc.Blocks.Add("Kreuz");
            // A block of that name in the document counts as a symbol even when no file exists.
            Assert.True(m_clDgm.PunktSymbolDateiExist("Kreuz", out csGefunden));
        }

        [Fact]
        public void ReplacePunktsymbol_swaps_the_block_keeping_scale_and_layer_when_asked()
        {
            // Two inserts of scale 2 on L1; only the one named in the dialog may change.
            CL_aldenorVDRAW.BlockInsert(m_clDoc, "Alt", new Point3D(1, 2, 3), 2.0, 0, "L1");
            CL_aldenorVDRAW.BlockInsert(m_clDoc, "Anders", new Point3D(5, 5, 0), 2.0, 0, "L1");
            // Fills the replace dialog with the old block, the new symbol, scale 0.5 and layer L2.
            // The two checkboxes choose whether the old scale and layer are kept instead.
            Action<string, string, bool> Ersetzen = (csAlt, csNeu, bOriginal) =>
            {
                using (DialogAnswer<Frm_aldenorDGM_ReplacePunktSymbol>.When(f =>
                {
                    DialogAnswer<Form>.Get<ComboBox>(f, "CB_ExistingBlocks").Text = csAlt;
                    DialogAnswer<Form>.Get<TextBox>(f, "EDT_Symbol").Text = csNeu;
                    DialogAnswer<Form>.Get<TextBox>(f, "EDT_Scale").Text = "0.5";
                    DialogAnswer<Form>.Get<TextBox>(f, "EDT_Layer").Text = "L2";
                    DialogAnswer<Form>.Get<CheckBox>(f, "ChkB_UseOrgScale").Checked = bOriginal;
                    DialogAnswer<Form>.Get<CheckBox>(f, "ChkB_UseOrgLayer").Checked = bOriginal;
                    DialogAnswer<Form>.Click(f, "BUT_Ok");
                }))
                    m_clDgm.CmdLineDlg_ReplacePunktsymbol();
            };

            // The symbol is given as a path without extension, and the block is named Baum; with
            // the checkboxes set, scale 2 and layer L1 stay.
            Ersetzen("Alt", Path.Combine(m_csOrdner, "Baum"), true);
            Assert.Equal("Baum L1 2|Anders L1 2", string.Join("|", Alle<vdInsert>().Select(i => i.Block.Name + " " + i.Layer.Name + " " + i.Xscale)));
            // Without the checkboxes the dialog's scale 0.5 and layer L2 are applied, and the
            // untouched Anders insert keeps its values.
            Ersetzen("Baum", "Anders", false);
            Assert.Equal("Anders L2 0.5|Anders L1 2", string.Join("|", Alle<vdInsert>().Select(i => i.Block.Name + " " + i.Layer.Name + " " + i.Xscale)));
            // The replaced insert keeps its insertion point at x = 1.
            Assert.Equal(1, Alle<vdInsert>()[0].InsertionPoint.x);
        }
    }
}
