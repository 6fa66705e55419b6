/*
 * Tests for the command-line digitizing commands: each test builds a fresh vdDocument whose
 * command line reads a scripted input string, places seed entities, runs one command and reads
 * back the surviving figures. The commands covered are point symbols with heights, polygons with
 * undo and closing, joining two polylines, combined polygons with interpolated heights, and
 * symbols on CAD points. The point-symbol dialog is answered through DialogAnswer.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using aldenor.DGM;
using aldenor.DGM_VD;
using aldenor.GEO;
using aldenor.VDRAW;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using Xunit;

namespace aldenorDGMVD.Tests
{
    /// <summary>Issue 3: digitizing points and 3D polylines at the command line.</summary>
    public class DigitalisierenTests
    {
        private static CL_dorvoVioRAW Dgm(string csEingabe, out vdDocument clDoc)
        {
            // The output goes to a throwaway StringWriter because no test here checks messages.
            clDoc = new vdDocument { CommandLineInput = new StringReader(csEingabe), CommandLineOutput = new StringWriter() };
            return new CL_dorvoVioRAW(new CL_aldenorDGM_App(), clDoc);
        }

        /// <summary>
        /// Deleted figures are skipped, so only results that are still live are counted.
        /// </summary>
        private static T[] Alle<T>(vdDocument clDoc) where T : vdFigure
            => clDoc.Model.Entities.OfType<T>().Where(f => !f.Deleted).ToArray();

        /// <summary>
        /// "0.###" drops trailing zeros, so a vertex at 105.5 prints as 105.5 and one at 100 as
        /// 100.
        /// </summary>
        private static string Punkte(vdPolyline clLinie)
            => string.Join(" ", clLinie.VertexList.Select(v => $"{v.x:0.###},{v.y:0.###},{v.z:0.###}"));

        private static vdPolyline Linie(vdDocument clDoc, string csLayer, params double[] vdXYZ)
        {
            PolyLine3D clPoly = new PolyLine3D();
            for (int i = 0; i < vdXYZ.Length; i += 3)
                clPoly.Add(new Point3D(vdXYZ[i], vdXYZ[i + 1], vdXYZ[i + 2]));
            vdHandle clHdl = CL_aldenorVDRAW.CreatePolyline3D(clDoc, clPoly, csLayer, 1);
            // The handle returned on creation picks out exactly this polyline among any others on
            // the layer.
            return Alle<vdPolyline>(clDoc).Single(f => f.Handle == clHdl);
        }

        [Fact]
        public void Punkte_mit_Symbol_Hoehe_und_XYein_ESC_ueberspringt_Enter_behaelt_Hoehe()
        {
            // H sets height 100 for 10,20. XYEin types 30,25 with height 105.5. ESC after 40,40
            // skips that point. An empty answer after 50,50 keeps 105.5. X ends the command.
            CL_dorvoVioRAW clDgm = Dgm("PU\nH\n100\n10,20\nXYEin\n30,25\n105.5\n40,40\nESC\n50,50\n\nESC\nX\n", out vdDocument clDoc);
            // Block KP must exist before the dialog names it as the symbol.
            clDoc.Blocks.Add("KP");
            using (DialogAnswer<Frm_aldenorDGM_GetPunktSymbol>.When(f =>
            {
                DialogAnswer<Frm_aldenorDGM_GetPunktSymbol>.Get<TextBox>(f, "EDT_Layer").Text = "PKT";
                DialogAnswer<Frm_aldenorDGM_GetPunktSymbol>.Get<TextBox>(f, "EDT_Symbol").Text = "KP";
                DialogAnswer<Frm_aldenorDGM_GetPunktSymbol>.Click(f, "BUT_Ok");
            }))
                clDgm.CmdLineDlg_Digitize();

            vdInsert[] vclIns = Alle<vdInsert>(clDoc);
            Assert.Equal(new[] { "10,20,100", "30,25,105.5", "50,50,105.5" },
                vclIns.Select(i => $"{i.InsertionPoint.x},{i.InsertionPoint.y},{i.InsertionPoint.z}"));
            Assert.All(vclIns, i => { Assert.Equal("PKT", i.Layer.Name); Assert.Equal("KP", i.Block.Name); });
        }

        [Fact]
        public void Polygon_mit_Zurueck_und_Schliessen_gibt_eine_geschlossene_Polylinie()
        {
            // Z takes back the point 5,5 before 0,10 is added, and S closes the polygon. The
            // result has four vertices at height 50 and the closed flag.
            CL_dorvoVioRAW clDgm = Dgm("PO\nH\n50\n0,0\n10,0\n10,10\n5,5\nZ\n0,10\nS\nX\n", out vdDocument clDoc);
            clDgm.m_csAktDigiLayer = "POLY";
            clDgm.CmdLineDlg_Digitize();

            vdPolyline clLinie = Alle<vdPolyline>(clDoc).Single();
            Assert.Equal("0,0,50 10,0,50 10,10,50 0,10,50", Punkte(clLinie));
            Assert.True(CL_aldenorVDRAW.GetPolyVekFromEntity(clLinie, false).Closed);
            Assert.Equal("POLY", clLinie.Layer.Name);
        }

        [Theory]
        [InlineData(false, false)]
        [InlineData(false, true)]
        [InlineData(true, false)]
        [InlineData(true, true)]
        public void Verbinden_an_den_naechsten_Enden_auf_dem_Layer_der_ersten(bool bErsteUmgekehrt, bool bZweiteUmgekehrt)
        {
            // The picks 5,0 and 25,0 lie on the first and second line. All four direction
            // combinations must join into 0..30 in ascending order on layer A.
            CL_dorvoVioRAW clDgm = Dgm("V\n5,0\n25,0\nX\n", out vdDocument clDoc);
            if (bErsteUmgekehrt) Linie(clDoc, "A", 10, 0, 1, 0, 0, 0); else Linie(clDoc, "A", 0, 0, 0, 10, 0, 1);
            if (bZweiteUmgekehrt) Linie(clDoc, "B", 30, 0, 3, 20, 0, 2); else Linie(clDoc, "B", 20, 0, 2, 30, 0, 3);
            clDgm.CmdLineDlg_Digitize();

            vdPolyline clLinie = Alle<vdPolyline>(clDoc).Single();
            Assert.Equal("0,0,0 10,0,1 20,0,2 30,0,3", Punkte(clLinie));
            Assert.Equal("A", clLinie.Layer.Name);
        }

        [Fact]
        public void Kombipolygon_aus_zwei_Symbolen_und_Linie_interpoliert_und_wiederholt_bei_Ja()
        {
            // Linie rückwärts gezeichnet (wird gedreht), Hoehe setzt den letzten Punkt; Ja: das zweite
            // Polygon wird bei der Anfangshöhe mit ESC abgebrochen, das dritte mit Anfangs- und Endhöhe.
            CL_dorvoVioRAW clDgm = Dgm("K\n100\n500\n0,0\n20,0.5\n30,10\nH\n112\nS\nY\n50,50\n50,50\nESC\n"
                + "Y\n50,50\n50,50\n120\nS\n130\nN\nX\n", out vdDocument clDoc);
            clDgm.m_csAktDigiLayer = "KOMBI";
            CL_aldenorVDRAW.BlockInsert(clDoc, "KP", new Point3D(0, 0, 100), 1, 0, "PKT");
            CL_aldenorVDRAW.BlockInsert(clDoc, "KP", new Point3D(30, 10, 110), 1, 0, "PKT");
            Linie(clDoc, "L", 20, 0, 0, 10, 0, 0);
            Linie(clDoc, "L", 50, 50, 0, 60, 50, 0);
            clDgm.CmdLineDlg_Digitize();

            // Only the first and third polygons exist; the second, ended with ESC at its start
            // height, leaves nothing.
            Assert.Equal(new[] { "0,0,100 10,0,103.515 20,0,107.029 30,10,112", "50,50,120 60,50,130" },
                Alle<vdPolyline>(clDoc).Where(f => f.Layer.Name == "KOMBI").Select(Punkte));
            // Four polylines: the two seed lines plus the two combined polygons.
            Assert.Equal(4, Alle<vdPolyline>(clDoc).Length);
            // H changes only the polygon's end height; the second symbol stays at z 110.
            Assert.Equal(110, Alle<vdInsert>(clDoc)[1].InsertionPoint.z);
            // No entity is left highlighted after the command ends.
            Assert.DoesNotContain(clDoc.Model.Entities.Where(f => !f.Deleted), f => f.HighLight);
        }

        [Fact]
        public void Symbol_auf_jeden_gewaehlten_CAD_Punkt()
        {
            CL_dorvoVioRAW clDgm = Dgm("0,0\n100,100\nESC\n", out vdDocument clDoc);
            clDgm.m_csAktDigiPktSymbol = "KP";
            clDgm.m_csAktDigiLayer = "SYM";
            CL_aldenorVDRAW.AddToActiveLayoutEntities(clDoc, new vdPoint { InsertionPoint = new gPoint(1, 2, 3) });
            CL_aldenorVDRAW.AddToActiveLayoutEntities(clDoc, new vdPoint { InsertionPoint = new gPoint(4, 5, 6) });
            Linie(clDoc, "L", 10, 10, 0, 20, 20, 0);
            // The two picks span 0..100 and so enclose both points and the line, yet only the
            // vdPoints receive symbols.
            clDgm.aldenorDGM_PointToSymbol();

            Assert.Equal(new[] { "1,2,3", "4,5,6" },
                Alle<vdInsert>(clDoc).Select(i => $"{i.InsertionPoint.x},{i.InsertionPoint.y},{i.InsertionPoint.z}"));
            Assert.All(Alle<vdInsert>(clDoc), i => Assert.Equal("SYM", i.Layer.Name));
            // The original points remain next to their new symbols.
            Assert.Equal(2, Alle<vdPoint>(clDoc).Length);
        }
    }
}
