// Stand-in for the VectorDraw CAD component, written from its callers only.
//
// vdDocument holds layers, blocks, the model entities (the active layout is the model),
// named selections, the palette and the command line. The command line reads typed lines from
// CommandLineInput (Console.In when null; a test sets a StringReader) and writes prompts to
// CommandLineOutput (Console.Out when null). When the input is not the console, the typed answer
// is echoed to the output. End of input or a line "ESC" cancels, an empty line is Enter.
// Redraw, undo marks and progress bars are recorded in Protokoll; nothing renders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;

namespace VectorDraw.Professional.vdObjects
{
    /// <summary>A drawing.</summary>
    public partial class vdDocument
    {
        /// <summary>Pick distance in drawing units for entity picks, end point snap and a
        /// one-point selection window.</summary>
        internal const double PickAbstand = 1.0;

        /// <summary>Reads at the end of input in a row before a looping command is stopped.</summary>
        private const int MaxLeereLesungen = 200;

        private ulong m_nNaechstesHandle = 1;
        private bool m_bZeileOffen;
        private int m_nLeereLesungen;

        public vdDocument()
        {
            Protokoll = new List<string>();
            Layers = new vdLayers(this);
            ActiveLayer = Layers.Add("0");
            Blocks = new vdBlocks(this);
            Model = new vdLayout(this) { Handle = NeuesHandle() };
            ActiveLayOut = Model;
            Selections = new vdSelections(this);
            Palette = new vdPalette();
            MeterProgress = new vdMeterProgress(this);
            CommandAction = new vdCommandAction(this);
            ActionUtility = new vdActionUtility(this);
        }

        #region Command line
        /// <summary>Typed input; Console.In when null.</summary>
        public TextReader CommandLineInput { get; set; }

        /// <summary>Prompt output; Console.Out when null.</summary>
        public TextWriter CommandLineOutput { get; set; }

        /// <summary>Recorded actions (redraws, undo marks, progress bars).</summary>
        public List<string> Protokoll { get; private set; }

        private TextWriter Ausgabe
        {
            get { return CommandLineOutput ?? Console.Out; }
        }

        /// <summary>Writes a prompt; null ends the prompt line.</summary>
        public void Prompt(string csText)
        {
            if (csText == null)
            {
                if (m_bZeileOffen) Ausgabe.WriteLine();
                m_bZeileOffen = false;
                return;
            }
            if (csText.Length == 0) return;
            Ausgabe.Write(csText);
            Ausgabe.Flush();
            m_bZeileOffen = !csText.EndsWith("\n");
        }

        /// <summary>One typed line, trimmed; null for end of input or "ESC".</summary>
        internal string ZeileLesen()
        {
            string csZeile = (CommandLineInput ?? Console.In).ReadLine();
            if (csZeile == null)
            {
                if (++m_nLeereLesungen > MaxLeereLesungen)
                    throw new InvalidOperationException("command line: end of input, the command keeps asking");
                Prompt(null);
                return null;
            }
            m_nLeereLesungen = 0;
            csZeile = csZeile.Trim();
            if (CommandLineInput != null || Console.IsInputRedirected)
                Ausgabe.WriteLine(csZeile);
            m_bZeileOffen = false;
            return (csZeile == "ESC") ? null : csZeile;
        }

        /// <summary>Writes a message line.</summary>
        internal void Meldung(string csText)
        {
            Prompt(null);
            Ausgabe.WriteLine(csText);
        }

        /// <summary>Asks the command line for a file name; null on cancel or Enter.</summary>
        public object GetOpenFileNameDlg(int nType, string csInitialName, int nFlags, IWin32Window clOwner)
        {
            Prompt("\r\nDateiname <" + csInitialName + ">: ");
            string csName = ZeileLesen();
            Prompt(null);
            return string.IsNullOrEmpty(csName) ? null : csName;
        }
        #endregion

        #region Contents
        public vdLayers Layers { get; private set; }

        public vdLayer ActiveLayer { get; set; }

        public vdBlocks Blocks { get; private set; }

        /// <summary>The model space.</summary>
        public vdLayout Model { get; private set; }

        /// <summary>The active layout (the model space).</summary>
        public vdLayout ActiveLayOut { get; set; }

        public vdSelections Selections { get; private set; }

        public vdPalette Palette { get; private set; }

        public vdMeterProgress MeterProgress { get; private set; }

        public vdCommandAction CommandAction { get; private set; }

        public vdActionUtility ActionUtility { get; private set; }

        public OsnapMode osnapMode { get; set; }

        public vdRender.Mode RenderMode { get; set; }

        /// <summary>Records a redraw.</summary>
        public void Redraw(bool bForce)
        {
            Protokoll.Add("Redraw");
        }

        /// <summary>The object with that handle (model entities, block entities, layers, blocks)
        /// if it is of the given type, else null.</summary>
        public vdPrimary FindFromHandle(vdHandle clHandle, Type clType)
        {
            if (clHandle == null) return null;
            foreach (vdPrimary clObj in AlleObjekte())
                if (clObj.Handle == clHandle)
                    return (clType == null || clType.IsInstanceOfType(clObj)) ? clObj : null;
            return null;
        }

        /// <summary>Removes the entities marked Deleted.</summary>
        public void ClearEraseItems()
        {
            Model.Entities.EntferneGeloeschte();
            foreach (vdBlock clBlock in Blocks) clBlock.Entities.EntferneGeloeschte();
        }

        internal vdHandle NeuesHandle()
        {
            return new vdHandle(m_nNaechstesHandle++);
        }

        private IEnumerable<vdPrimary> AlleObjekte()
        {
            foreach (vdFigure clFigure in Model.Entities) yield return clFigure;
            foreach (vdBlock clBlock in Blocks)
            {
                yield return clBlock;
                foreach (vdFigure clFigure in clBlock.Entities) yield return clFigure;
            }
            foreach (vdLayer clLayer in Layers) yield return clLayer;
        }
        #endregion

        #region Picking
        /// <summary>The model entities not marked Deleted.</summary>
        internal IEnumerable<vdFigure> Zeichnungsobjekte()
        {
            foreach (vdFigure clFigure in Model.Entities)
                if (!clFigure.Deleted) yield return clFigure;
        }

        /// <summary>Entities inside (bInnerhalb) or crossing the window of two corners, widened
        /// by dRand on every side.</summary>
        internal List<vdFigure> Fenster(gPoint clP1, gPoint clP2, double dRand, bool bInnerhalb)
        {
            double x0 = Math.Min(clP1.x, clP2.x) - dRand, x1 = Math.Max(clP1.x, clP2.x) + dRand;
            double y0 = Math.Min(clP1.y, clP2.y) - dRand, y1 = Math.Max(clP1.y, clP2.y) + dRand;
            List<vdFigure> lErgebnis = new List<vdFigure>();
            foreach (vdFigure clFigure in Zeichnungsobjekte())
            {
                bool bAlleInnen = true, bGeschnitten = false, bPunkte = false;
                foreach (gPoint[] aPfad in clFigure.PickPfade())
                {
                    for (int i = 0; i < aPfad.Length; i++)
                    {
                        bPunkte = true;
                        gPoint a = aPfad[i], b = (i + 1 < aPfad.Length) ? aPfad[i + 1] : aPfad[i];
                        if (a.x < x0 || a.x > x1 || a.y < y0 || a.y > y1) bAlleInnen = false;
                        if (StreckeImRechteck(a, b, x0, y0, x1, y1)) bGeschnitten = true;
                    }
                }
                if (bPunkte && (bInnerhalb ? bAlleInnen : bGeschnitten)) lErgebnis.Add(clFigure);
            }
            return lErgebnis;
        }

        /// <summary>The entity nearest to the point within the pick distance, or null.</summary>
        internal vdFigure NaechstesObjekt(gPoint clPt)
        {
            vdFigure clBest = null;
            double dBest = PickAbstand;
            foreach (vdFigure clFigure in Zeichnungsobjekte())
            {
                foreach (gPoint[] aPfad in clFigure.PickPfade())
                {
                    for (int i = 0; i < aPfad.Length; i++)
                    {
                        gPoint b = (i + 1 < aPfad.Length) ? aPfad[i + 1] : aPfad[i];
                        double d = AbstandStrecke(clPt, aPfad[i], b);
                        if (d <= dBest) { dBest = d; clBest = clFigure; }
                    }
                }
            }
            return clBest;
        }

        /// <summary>The vertex nearest to the point within the pick distance, or null.</summary>
        internal gPoint NaechsterEndpunkt(gPoint clPt)
        {
            gPoint clBest = null;
            double dBest = PickAbstand;
            foreach (vdFigure clFigure in Zeichnungsobjekte())
                foreach (gPoint[] aPfad in clFigure.PickPfade())
                    foreach (gPoint clV in aPfad)
                    {
                        double d = Math.Sqrt((clV.x - clPt.x) * (clV.x - clPt.x) + (clV.y - clPt.y) * (clV.y - clPt.y));
                        if (d <= dBest) { dBest = d; clBest = clV; }
                    }
            return (clBest == null) ? null : new gPoint(clBest.x, clBest.y, clBest.z);
        }

        private static double AbstandStrecke(gPoint p, gPoint a, gPoint b)
        {
            double dx = b.x - a.x, dy = b.y - a.y;
            double l2 = dx * dx + dy * dy;
            double t = (l2 > 0) ? Math.Max(0, Math.Min(1, ((p.x - a.x) * dx + (p.y - a.y) * dy) / l2)) : 0;
            double qx = a.x + t * dx - p.x, qy = a.y + t * dy - p.y;
            return Math.Sqrt(qx * qx + qy * qy);
        }

        /// <summary>Whether the segment a-b touches the rectangle (clipping test).</summary>
        private static bool StreckeImRechteck(gPoint a, gPoint b, double x0, double y0, double x1, double y1)
        {
            double t0 = 0, t1 = 1, dx = b.x - a.x, dy = b.y - a.y;
            double[] p = { -dx, dx, -dy, dy };
            double[] q = { a.x - x0, x1 - a.x, a.y - y0, y1 - a.y };
            for (int i = 0; i < 4; i++)
            {
                if (p[i] == 0)
                {
                    if (q[i] < 0) return false;
                    continue;
                }
                double r = q[i] / p[i];
                if (p[i] < 0) { if (r > t1) return false; if (r > t0) t0 = r; }
                else { if (r < t0) return false; if (r < t1) t1 = r; }
            }
            return true;
        }
        #endregion
    }
}
