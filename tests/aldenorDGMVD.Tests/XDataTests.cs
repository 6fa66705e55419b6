/*
 * Checks how keywords are split off and how CL_dorvoVioRAW tags drawing entities with XData and
 * reads those tags back. Each tagging test builds a new vdDocument, binds a CL_dorvoVioRAW to it
 * and sets FileName_Pkt before tagging. It then adds plain polylines through Linie, tags one of
 * them, and queries the static recognisers either by entity or by document and handle.
 */
using aldenor.DGM;
using aldenor.DGM_VD;
using aldenor.VDRAW;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using Xunit;

namespace aldenorDGMVD.Tests
{
    /// <summary>Issue 2: the keyword convention and the XData tagging that the class reads back.</summary>
    public class XDataTests
    {
        [Fact]
        public void KeyWord_is_the_text_before_the_semicolon()
        {
            // The keyword is the text before the semicolon, text without a semicolon comes back
            // whole, and null gives an empty string.
            Assert.Equal("SOnstige", CL_dorvoVioRAW.KeyWord("SOnstige;Sonstige Objekte"));
            Assert.Equal("eXit", CL_dorvoVioRAW.KeyWord("eXit"));
            Assert.Equal("", CL_dorvoVioRAW.KeyWord(null));
        }

        /// <summary>
        /// Builds a two-vertex polyline from (0,0,0) to (10,0,0) and adds it to the active layout
        /// of clDoc, where the handle-based checks below look it up.
        /// </summary>
        private static vdPolyline Linie(vdDocument clDoc)
        {
            vdPolyline clLinie = new vdPolyline();
            clLinie.AppendVertex(new Vertex(0, 0, 0));
            clLinie.AppendVertex(new Vertex(10, 0, 0));
            CL_aldenorVDRAW.AddToActiveLayoutEntities(clDoc, clLinie);
            return clLinie;
        }

        [Fact]
        public void Net_tagged_by_the_model_is_recognised_with_its_name()
        {
            vdDocument clDoc = new vdDocument();
            CL_dorvoVioRAW clDgm = new CL_dorvoVioRAW(new CL_aldenorDGM_App(), clDoc);
            // The tag takes its name from this file name, so "Hang.koo" is read back as "Hang".
            clDgm.FileName_Pkt = "Hang.koo";
            vdPolyline clNetz = Linie(clDoc);
            // clFremd stays untagged and serves as the negative case.
            vdPolyline clFremd = Linie(clDoc);

            clDgm.Add_XData_Standard(clNetz, CL_dorvoVioRAW.DGM_XDKZ_PNETZ);

            Assert.True(CL_dorvoVioRAW.IstDGM(clNetz, CL_dorvoVioRAW.DGM_XDKZ_PNETZ, "Hang"));
            // The name has to match as well, so the same net is not recognised under "Tal".
            Assert.False(CL_dorvoVioRAW.IstDGM(clNetz, CL_dorvoVioRAW.DGM_XDKZ_PNETZ, "Tal"));
            Assert.True(CL_dorvoVioRAW.IstDGM(clDoc, clNetz.Handle));
            Assert.True(CL_dorvoVioRAW.IstDGM_Element(clNetz, "Hang"));
            Assert.Equal("Hang", CL_dorvoVioRAW.GetName(clDoc, clNetz.Handle));
            Assert.False(CL_dorvoVioRAW.IstDGM(clFremd));
            Assert.False(CL_dorvoVioRAW.IstDGM_Element(clFremd));
        }

        [Fact]
        public void Break_line_is_an_element_but_not_a_net()
        {
            vdDocument clDoc = new vdDocument();
            CL_dorvoVioRAW clDgm = new CL_dorvoVioRAW(new CL_aldenorDGM_App(), clDoc);
            clDgm.FileName_Pkt = "Hang.koo";
            vdPolyline clBrk = Linie(clDoc);

            clDgm.Add_XData_Standard(clBrk, CL_dorvoVioRAW.DGM_XDKZ_BRK);

            // Without a tag code the check does not find a break-line tag, yet the break line
            // still counts as an element carrying the name "Hang".
            Assert.False(CL_dorvoVioRAW.IstDGM(clBrk));
            Assert.True(CL_dorvoVioRAW.IstDGM(clBrk, CL_dorvoVioRAW.DGM_XDKZ_BRK));
            Assert.True(CL_dorvoVioRAW.IstDGM_Element(clDoc, clBrk.Handle, "Hang"));
            Assert.Equal("Hang", CL_dorvoVioRAW.GetName(clBrk));
        }
    }
}
