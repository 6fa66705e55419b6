/*
 * Runs command-line input loops that read clicks and keywords through the document's action
 * utility and turn them into block inserts and 3D polylines. The four commands share the class
 * fields for current height, layer, point symbol and scale, so a height set in one command becomes
 * the default for the next. The polyline commands keep the handle of a preview entity, and after
 * every change they delete it and recreate the whole polyline from the vertex list instead of
 * editing it. Keyword answers are compared against KeyWord() of the resource keyword, and a null
 * answer from a point prompt means ESC.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Geometry;
using VectorDraw.Actions;
using aldenor.VDRAW;
using aldenor.GEO;
using aldenor.DGM;
using aldenor.DGM_VD.Properties;
using System.Globalization;
using VectorDraw.Render;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.Constants;

namespace aldenor.DGM_VD
{
    public partial class CL_dorvoVioRAW : CL_aldenorDGM
    {
#region digitizing
        /// <summary>
        /// Repeats a prompt until ESC, and each click inserts the current point symbol at the
        /// click's XY with the current height as Z. The keywords switch the symbol, set the height,
        /// or toggle a mode in which every click is followed by a height query.
        /// </summary>
        internal void CmdLineDlg_DigitizePoints()
        {
            StatusCode rc = StatusCode.Error;
            bool bInPutXY = false;
            Point3D clPt = new Point3D();
            vdDocument clVdDocument = m_clVdDocument;
            gPoint gPt = null;
            bool bInsertPoint = false;
            // Falls back to the active layer only when no digitizing layer has been chosen yet, so
            // a layer chosen earlier is kept.
            if (string.IsNullOrEmpty(m_csAktDigiLayer))
                m_csAktDigiLayer = clVdDocument.ActiveLayer.Name;
            string[] keywords = { dorvoVioRes.KeyWord_Symbol, 
                dorvoVioRes.KeyWord_Hoehe, dorvoVioRes.KeyWord_XYein, dorvoVioRes.KeyWord_XYaus };
            // The symbol dialog opens automatically only on the first call; later calls reuse the
            // stored symbol until the Symbol keyword is given.
            if (string.IsNullOrEmpty(m_csAktDigiPktSymbol))
            {
                m_csAktDigiPktSymbol = dorvoVioRes.IDS_FIL_31102;
                Dlg_QueryPunktsymbol();
            }
            do
            {
                // The prompt text differs so the user can see whether a height query will follow
                // each click.
                if (!bInPutXY)
                    clVdDocument.Prompt(dorvoVioRes.IDS_DGM_32151);
                else
                    clVdDocument.Prompt(dorvoVioRes.IDS_DGM_32152);
                clVdDocument.ActionUtility.SetAcceptedStringValues(keywords, string.Empty);
                object objgPt = clVdDocument.ActionUtility.getUserPoint();
                clVdDocument.Prompt(null);
                // Reset on every pass so a keyword round never inserts the point of an earlier
                // click.
                bInsertPoint = false;
                if (objgPt == null) // ESC
                {
                    rc = StatusCode.Cancel;
                }
                else
                {
                    if (objgPt is gPoint) // click
                    {
                        if (bInPutXY)
                        { // Eingabe der Hoehe
                            // The height is passed by ref as the stored default, and the value
                            // found there afterwards is used as this point's Z and as the default
                            // for later clicks.
                            rc = CmdLineDlg_DigiGetHoehe(dorvoVioRes.TXT_Digi_Punkt, ref m_dAktDigiHoehe);
                            // Cancelling the height skips this click but keeps the command
                            // running: continue in a do-while jumps to the condition, which sees
                            // Success.
                            if (rc == StatusCode.Cancel)
                            {
                                rc = StatusCode.Success;
                                continue;
                            }
                        }
                        gPt = (gPoint)objgPt;
                        // clPt is one Point3D reused for every insert; only its coordinates are
                        // set here.
                        clPt.Set(gPt.x, gPt.y, m_dAktDigiHoehe);
                        bInsertPoint = true;
                        rc = StatusCode.Success;
                    }
                    else // Keyword
                    {
                        string csKeyword = (string)objgPt;
                        if (csKeyword.Equals(KeyWord(dorvoVioRes.KeyWord_Symbol)))
                        {
                            Dlg_QueryPunktsymbol();
                        }
                        else if (csKeyword.Equals(KeyWord(dorvoVioRes.KeyWord_XYein)))
                        {
                            bInPutXY = true;
                        }
                        else if (csKeyword.Equals(KeyWord(dorvoVioRes.KeyWord_XYaus)))
                        {
                            bInPutXY = false;
                        }
                        else if (csKeyword.Equals(KeyWord(dorvoVioRes.KeyWord_Hoehe)))
                        {
                            string csQuery = string.Format(CultureInfo.InvariantCulture, dorvoVioRes.IDS_DGM_32153, m_dAktDigiHoehe);
                            double dHoehe = 0;
                            clVdDocument.Prompt(csQuery);
                            rc = clVdDocument.ActionUtility.getUserDouble(out dHoehe);
                            clVdDocument.Prompt(null);
                            // A failed or cancelled height entry leaves the previous height in
                            // place.
                            if (rc == StatusCode.Success)
                                m_dAktDigiHoehe = dHoehe;
                        }
                        // Every keyword answer, including an unrecognised one or a cancelled
                        // height entry, keeps the loop alive; only ESC at the point prompt ends
                        // the command.
                        rc = StatusCode.Success;
                    }

                    if (bInsertPoint)
                    {
                        CL_aldenorVDRAW.BlockInsert(clVdDocument, m_csAktDigiPktSymbol, clPt, m_dAktDigiMassstab, 0, m_csAktDigiLayer, null);
                        clVdDocument.Redraw(true);
                    }
                }
            }
            while (rc == StatusCode.Success);
        }

        /// <summary>
        /// Draws a 3D polyline vertex by vertex, each vertex taking the height current at its
        /// click. The first loop waits for the start point and allows height changes only. The
        /// second loop adds points relative to the last vertex, removes the last vertex on Zurueck
        /// and closes the polyline on Schliessen.
        /// </summary>
        internal void CmdLineDlg_DigitizePolygon()
        {
            StatusCode rc = StatusCode.Error;
            bool bInPutXYH = true;
            Point3D clPt = null;
            PolyLine3D clPoly = new PolyLine3D();
            string[] keywords = { dorvoVioRes.KeyWord_Hoehe };
            vdHandle vdPolyHandle = null;
            int iPenColor = 0;
            // XYH - Eingabe
            gPoint desPt;
            while (bInPutXYH)
            {
                m_clVdDocument.Prompt(dorvoVioRes.IDS_DGM_32154);
                m_clVdDocument.ActionUtility.SetAcceptedStringValues(keywords, string.Empty);
                object objgPt = m_clVdDocument.ActionUtility.getUserPoint();
                m_clVdDocument.Prompt(null);
                // ESC before the start point returns with nothing drawn.
                if (objgPt == null) return;
                if (objgPt is gPoint) // click
                {
                    gPoint gPt = (gPoint)objgPt;
                    clPt = new Point3D(gPt.x, gPt.y, m_dAktDigiHoehe);
                    clPoly.Add(clPt);
                    // A single click ends the start phase; the Hoehe keyword only updates the
                    // height and asks again.
                    bInPutXYH = false;
                }
                else
                {
                    string csKeyword = (string)objgPt;
                    if (csKeyword.Equals(KeyWord(dorvoVioRes.KeyWord_Hoehe)))
                    {
                        string csQuery = string.Format(CultureInfo.InvariantCulture, dorvoVioRes.IDS_DGM_32155, m_dAktDigiHoehe);
                        double dHoehe = 0;
                        m_clVdDocument.Prompt(csQuery);
                        rc = m_clVdDocument.ActionUtility.getUserDouble(out dHoehe);
                        m_clVdDocument.Prompt(null);
                        if (rc == StatusCode.Success)
                            m_dAktDigiHoehe = dHoehe;
                    }
                }
            }
            // XY - Eingabe
            keywords = new string[] { dorvoVioRes.KeyWord_Hoehe,
                dorvoVioRes.KeyWord_Schliessen, dorvoVioRes.KeyWord_Zurueck };
            desPt = new gPoint();
            do
            {
                m_clVdDocument.Prompt(dorvoVioRes.IDS_DGM_32156);
                m_clVdDocument.ActionUtility.SetAcceptedStringValues(keywords, string.Empty);
                // desPt is refreshed from clPt on every pass, so the reference point follows the
                // last vertex, also after Zurueck.
                desPt.SetValue(clPt.X, clPt.Y, clPt.Z);
                object objgPt = m_clVdDocument.ActionUtility.getUserRefPoint(desPt);
                m_clVdDocument.Prompt(null);
                // ESC returns at once, and the preview polyline drawn so far stays in the drawing
                // as the result.
                if (objgPt == null) return;
                rc = StatusCode.Success;
                if (objgPt is gPoint) // click
                {
                    // The preview is deleted and rebuilt from the full vertex list; the second
                    // vertex is the first one that produces a visible entity.
                    if (vdPolyHandle != null)
                        CL_aldenorVDRAW.DeleteEntity(m_clVdDocument, vdPolyHandle);
                    gPoint gPt = (gPoint)objgPt;
                    clPt = new Point3D(gPt.x, gPt.y, m_dAktDigiHoehe);
                    clPoly.Add(clPt);
                    vdPolyHandle = CL_aldenorVDRAW.CreatePolyline3D(m_clVdDocument, clPoly, m_csAktDigiLayer, iPenColor, null);
                    m_clVdDocument.Redraw(true);
                }
                else
                {
                    string csKeyword = (string)objgPt;
                    if (csKeyword.Equals(KeyWord(dorvoVioRes.KeyWord_Hoehe)))
                    {
                        string csQuery = string.Format(CultureInfo.InvariantCulture, dorvoVioRes.IDS_DGM_32155, m_dAktDigiHoehe);
                        double dHoehe = 0;
                        m_clVdDocument.Prompt(csQuery);
                        // rc keeps the result of this height entry, so a non-Success result here
                        // also ends the outer loop.
                        rc = m_clVdDocument.ActionUtility.getUserDouble(out dHoehe);
                        m_clVdDocument.Prompt(null);
                        if (rc == StatusCode.Success)
                            m_dAktDigiHoehe = dHoehe;
                    }
                    else if (csKeyword.Equals(KeyWord(dorvoVioRes.KeyWord_Schliessen)))
                    { // Polygon schliesen
                        if (vdPolyHandle != null)
                            CL_aldenorVDRAW.DeleteEntity(m_clVdDocument, vdPolyHandle);
                        // Closed is set on the list before recreating the entity, and rc Cancel
                        // then ends the loop with this closed polyline left in the drawing.
                        clPoly.Closed = true;
                        vdPolyHandle = CL_aldenorVDRAW.CreatePolyline3D(m_clVdDocument, clPoly, m_csAktDigiLayer, iPenColor, null);
                        m_clVdDocument.Redraw(true);
                        rc = StatusCode.Cancel;
                    }
                    else if (csKeyword.Equals(KeyWord(dorvoVioRes.KeyWord_Zurueck)))
                    {
                        // The start vertex is never removed, so at least one vertex remains and
                        // clPt stays valid.
                        if (clPoly.Count > 1)
                        {
                            if (vdPolyHandle != null)
                                CL_aldenorVDRAW.DeleteEntity(m_clVdDocument, vdPolyHandle);
                            clPoly.RemoveAt(clPoly.Count - 1);
                            // clPt moves back to the new last vertex so the next reference point
                            // starts there.
                            clPt = clPoly[clPoly.Count - 1];
                            vdPolyHandle = CL_aldenorVDRAW.CreatePolyline3D(m_clVdDocument, clPoly, m_csAktDigiLayer, iPenColor, null);
                            m_clVdDocument.Redraw(true);
                        }
                    }
                }
            }
            while (rc == StatusCode.Success);
        }

        /// <summary>
        /// Joins two picked open 3D polylines into one new polyline and deletes both originals.
        /// Each input must have at least two vertices and must not be closed, otherwise a message
        /// is shown and the drawing is unchanged. The nearest pair of endpoints decides which
        /// vertex lists are reversed so that the end of the first list meets the start of the
        /// second.
        /// </summary>
        internal void CmdLineDlg_Poly3D_Combine()
        {
            vdHandle vdHandleAkt = null;
            vdHandle vdHandleNeu = null;
            // Akt. Polygon
            if ((vdHandleAkt = CL_aldenorVDRAW.GetPolygon(m_clVdDocument, dorvoVioRes.IDS_DGM_32159)) == null)
                return;
            // The vertex list is read from the picked entity; a null result counts as invalid
            // input, like a closed or too short polyline.
            PolyLine3D clVekAkt = CL_aldenorVDRAW.GetPolyVekFromEntity(m_clVdDocument, vdHandleAkt, false);
            if (clVekAkt == null || clVekAkt.Count < 2 || clVekAkt.Closed)
            {
                m_clVdDocument.Prompt("\r\n" + dorvoVioRes.IDS_DGM_32363);
                m_clVdDocument.Prompt(null);
                return;
            }
            // The first polyline stays highlighted while the second is picked.
            CL_aldenorVDRAW.HighLightEntity(m_clVdDocument, vdHandleAkt, true);
            // Neues Polygon
            if ((vdHandleNeu = CL_aldenorVDRAW.GetPolygon(m_clVdDocument, dorvoVioRes.IDS_DGM_32160)) == null)
            {
                CL_aldenorVDRAW.HighLightEntity(m_clVdDocument, vdHandleAkt, false);
                return;
            }
            PolyLine3D clVekNeu = CL_aldenorVDRAW.GetPolyVekFromEntity(m_clVdDocument, vdHandleNeu, false);
            if (clVekNeu == null || clVekNeu.Count < 2 || clVekNeu.Closed)
            {
                // The highlight of the first pick is removed before leaving on invalid second
                // input.
                CL_aldenorVDRAW.HighLightEntity(m_clVdDocument, vdHandleAkt, false);
                m_clVdDocument.Prompt("\r\n" + dorvoVioRes.IDS_DGM_32363);
                m_clVdDocument.Prompt(null);
                return;
            }
            // Turns off the highlight on the second pick; the first pick stays highlighted until
            // it is deleted below.
            CL_aldenorVDRAW.HighLightEntity(m_clVdDocument, vdHandleNeu, false);
            // Umsortieren
            double dDistAnfAnf = clVekAkt[0].Distance3D(clVekNeu[0]);
            double dDistMin = dDistAnfAnf;
            double dDistAnfEnd = clVekAkt[0].Distance3D(clVekNeu[clVekNeu.Count-1]);
            dDistMin = Math.Min(dDistAnfEnd, dDistMin);
            double dDistEndAnf = clVekAkt[clVekAkt.Count-1].Distance3D(clVekNeu[0]);
            dDistMin = Math.Min(dDistEndAnf, dDistMin);
            double dDistEndEnd = clVekAkt[clVekAkt.Count-1].Distance3D(clVekNeu[clVekNeu.Count-1]);
            dDistMin = Math.Min(dDistEndEnd, dDistMin);
            // Comparing with == works because dDistMin is always one of the four values itself.
            // Ties go to end-end first, then start-start, then start-end; end-start is the case
            // that needs no reversal.
            if (dDistMin == dDistEndEnd)
                clVekNeu.Invers();
            else if (dDistMin == dDistAnfAnf)
                clVekAkt.Invers();
            else if (dDistMin == dDistAnfEnd)
            {
                // For start-end, reversing both lists puts the first list's start at its end and
                // the second list's end at its start, so these two points meet.
                clVekAkt.Invers();
                clVekNeu.Invers();
            }

            // The combined list runs through the first polyline, then the second.
            clVekAkt.Append(clVekNeu);
            // These defaults are passed by ref to GetLayerAndColor, so the new polyline takes the
            // first pick's layer and colour when that call provides them.
            string csLayer = "0";
            int iColor = 7;
            CL_aldenorVDRAW.GetLayerAndColor(m_clVdDocument, vdHandleAkt, ref csLayer, ref iColor);
            // The combined polyline is created before the originals are deleted.
            CL_aldenorVDRAW.CreatePolyline3D(m_clVdDocument, clVekAkt, csLayer, iColor, null);
            CL_aldenorVDRAW.DeleteEntity(m_clVdDocument, vdHandleAkt);
            CL_aldenorVDRAW.DeleteEntity(m_clVdDocument, vdHandleNeu);
        }

        /// <summary>
        /// Builds polygons from existing objects: each pick adds a block reference's insert
        /// position or all vertices of a 3D line, with keywords as in the polygon command. Heights
        /// outside the range entered first count as undefined, so start and end heights are asked
        /// from the user and the segment is passed with the range to InterpoliereUndefHoehen before
        /// the final polyline is created. Used objects stay highlighted until their polygon is
        /// done, and the command repeats while the closing question returns Yes.
        /// </summary>
        internal void CmdLineDlg_DigitizeKombiPolygon()
        {
            Point3D clPtRef = null;
            Point3D clPtIns = null;
            StatusCode rc = StatusCode.Error;
            double dMinTol = 0, dMaxTol = 0;

            // The range is read once and used for every polygon of this command; cancelling either
            // value ends the command.
            m_clVdDocument.Prompt(dorvoVioRes.IDS_DGM_32169);
            rc = m_clVdDocument.ActionUtility.getUserDouble(out dMinTol);
            m_clVdDocument.Prompt(null);
            if (rc != StatusCode.Success)
                return;
            m_clVdDocument.Prompt(dorvoVioRes.IDS_DGM_32170);
            rc = m_clVdDocument.ActionUtility.getUserDouble(out dMaxTol);
            m_clVdDocument.Prompt(null);
            if (rc != StatusCode.Success)
                return;

            bool bInPutXYH = true;
            bool bAbbruch = false;
            List<vdHandle> vHighLightEntity = new List<vdHandle>();
            PolyLine3D clSegment = new PolyLine3D();
            string csQuery = dorvoVioRes.IDS_DGM_32171;
            DialogResult dlgResult = System.Windows.Forms.DialogResult.Cancel;
            vdHandle vdPolyHandle = null;
            gPoint gPt = null;
            vdFigure vdFigure = null;
            string[] keywords = { dorvoVioRes.KeyWord_Hoehe,
                dorvoVioRes.KeyWord_Schliessen, dorvoVioRes.KeyWord_Zurueck };
            int iPenColor = 0;
            // XYH - Eingabe
            do
            {
                // Per-polygon state is reset here, while vHighLightEntity is emptied at the end of
                // each pass.
                bInPutXYH = true;
                bAbbruch = false;
                clSegment = new PolyLine3D();
                csQuery = dorvoVioRes.IDS_DGM_32171;
                vdPolyHandle = null;
                while (bInPutXYH)
                {
                    m_clVdDocument.Prompt(csQuery);
                    // Picks the first object of the polygon; a failed pick ends the inner loop
                    // with rc not Success.
                    rc = m_clVdDocument.ActionUtility.getUserEntity(out vdFigure, out gPt);
                    m_clVdDocument.Prompt(null);
                    if (rc == StatusCode.Success)
                    {
                        // Objects that are neither block references nor 3D lines, and lines
                        // without a vertex list, leave bInPutXYH true, so the pick is asked again.
                        if (CL_aldenorVDRAW.IsBlockRefObject(vdFigure))
                        {
                            if (CL_aldenorVDRAW.GetBlockRefInsertPosition(vdFigure, ref clPtRef))
                            {
                                CL_aldenorVDRAW.HighLightEntity(m_clVdDocument, vdFigure.Handle, true);
                                clSegment.Add(clPtRef);
                                vHighLightEntity.Add(vdFigure.Handle);
                                bInPutXYH = false;
                            }
                        }
                        else if (CL_aldenorVDRAW.Is3DLineObject(vdFigure))
                        {
                            PolyLine3D clVekEnts = CL_aldenorVDRAW.GetPolyVekFromEntity(vdFigure, false);
                            if (clVekEnts != null)
                            {
                                // Endpoint snap is forced only for this pick, and the user's snap
                                // mode is restored right after, also when the pick fails.
                                OsnapMode iOSnapMode = m_clVdDocument.osnapMode;
                                m_clVdDocument.osnapMode = OsnapMode.END;
                                m_clVdDocument.Prompt(dorvoVioRes.IDS_DGM_32173);
                                rc = m_clVdDocument.ActionUtility.getUserPoint(out gPt);
                                m_clVdDocument.Prompt(null);
                                m_clVdDocument.osnapMode = iOSnapMode;
                                // A failed endpoint pick drops this line and repeats the object
                                // pick.
                                if (rc != StatusCode.Success)
                                    continue;
                                Point3D clPt = new Point3D(gPt.x, gPt.y, gPt.z);
                                // If the clicked end is the line's last vertex, the list is
                                // reversed so the clicked end becomes the polygon start; otherwise
                                // the stored order is kept.
                                if (clPt.IDENT_3D(clVekEnts[clVekEnts.Count - 1]))
                                    clVekEnts.Invers();
                                clSegment.Append(clVekEnts);
                                CL_aldenorVDRAW.HighLightEntity(m_clVdDocument, vdFigure.Handle, true);
                                vHighLightEntity.Add(vdFigure.Handle);
                                // A preview entity exists only when a line starts the polygon; a
                                // block start gives a single point and no entity.
                                vdPolyHandle = CL_aldenorVDRAW.CreatePolyline3D(m_clVdDocument, clSegment, m_csAktDigiLayer, iPenColor, null);
                                bInPutXYH = false;
                            }
                        }
                    }
                    else bInPutXYH = false; // Abort
                }
                // rc is not Success here only after a failed object pick; setting Cancel makes
                // continue reach the while condition and end the command.
                if (rc != StatusCode.Success)
                {
                    dlgResult = DialogResult.Cancel;
                    continue;
                }
                csQuery = string.Format(CultureInfo.InvariantCulture, dorvoVioRes.IDS_DGM_32175, 
                                        clSegment[0].Z);
                m_clVdDocument.Prompt("\r\n" + csQuery);
                m_clVdDocument.Prompt(null);
                // A start height outside [dMinTol, dMaxTol] counts as undefined; values equal to a
                // bound are accepted. Example: range 100 to 500 and start Z 0, so the user is
                // asked.
                if (clSegment[0].Z < dMinTol || clSegment[0].Z > dMaxTol)
                {
                    // Anfangspunkt der Strecke undefiniert, Eingabe der Höhe
                    bInPutXYH = true;
                    // Runs once: a valid entry clears bInPutXYH, and a cancel breaks out and marks
                    // the polygon as aborted.
                    do
                    {
                        rc = CmdLineDlg_DigiGetHoehe(dorvoVioRes.IDS_DGM_32179, ref m_dAktDigiHoehe);
                        if (rc == StatusCode.Cancel)
                        {
                            bAbbruch = true;
                            break;
                        }
                        clSegment[0].Z = m_dAktDigiHoehe;
                        bInPutXYH = false;
                        csQuery = string.Format(CultureInfo.InvariantCulture,
                                            dorvoVioRes.IDS_DGM_32175,
                                            clSegment[0].Z);
                        m_clVdDocument.Prompt("\r\n" + csQuery);
                        m_clVdDocument.Prompt(null);
                    } while (bInPutXYH);
                }
                if (!bAbbruch)
                {
                    // XY - Eingabe
                    bInPutXYH = true;
                    do
                    {
                        // The prompt shows the height of the current last vertex, which the Hoehe
                        // keyword overwrites.
                        csQuery = string.Format(CultureInfo.InvariantCulture,
                            dorvoVioRes.IDS_DGM_32174, clSegment[clSegment.Count-1].Z);
                        m_clVdDocument.Prompt(csQuery);
                        m_clVdDocument.ActionUtility.SetAcceptedStringValues(keywords, null);
                        // A null answer matches neither branch below, so the prompt just repeats;
                        // Schliessen is the only way out of this loop.
                        object objgPt = m_clVdDocument.ActionUtility.getUserPoint();
                        m_clVdDocument.Prompt(null);
                        if (objgPt is string)
                        {
                            string csKeyword = (string)objgPt;
                            if (csKeyword.Equals(KeyWord(dorvoVioRes.KeyWord_Hoehe)))
                            {
                                rc = CmdLineDlg_DigiGetHoehe(dorvoVioRes.IDS_DGM_32180, ref m_dAktDigiHoehe);
                                if (rc == StatusCode.Success)
                                    clSegment[clSegment.Count - 1].Z = m_dAktDigiHoehe;
                            }
                            else if (csKeyword.Equals(KeyWord(dorvoVioRes.KeyWord_Schliessen)))
                            { // Polygon schliesen
                                if (vdPolyHandle != null)
                                    CL_aldenorVDRAW.DeleteEntity(m_clVdDocument, vdPolyHandle);
                                clSegment.Closed = true;
                                bInPutXYH = false;
                                vdPolyHandle = CL_aldenorVDRAW.CreatePolyline3D(m_clVdDocument, clSegment, m_csAktDigiLayer, iPenColor, null);
                                rc = StatusCode.Cancel; // Als Ende markieren
                                m_clVdDocument.Redraw(true);
                                break;
                            }
                            else if (csKeyword.Equals(KeyWord(dorvoVioRes.KeyWord_Zurueck)))
                            { // letzen Punkt löschen
                                // Only one vertex is removed, even if the last pick appended a
                                // whole line; that object stays highlighted and listed in
                                // vHighLightEntity.
                                if (clSegment.Count > 1)
                                {
                                    if (vdPolyHandle != null)
                                        CL_aldenorVDRAW.DeleteEntity(m_clVdDocument, vdPolyHandle);
                                    clSegment.RemoveAt(clSegment.Count - 1);
                                    vdPolyHandle = CL_aldenorVDRAW.CreatePolyline3D(m_clVdDocument, clSegment, m_csAktDigiLayer, iPenColor, null);
                                    m_clVdDocument.Redraw(true);
                                }
                            }
                        }
                        else if (objgPt is gPoint)
                        {
                            gPt = (gPoint)objgPt;
                            gPoints waypoints = new gPoints();
                            waypoints.Add(gPt);
                            // A crossing selection with this single point collects the objects at
                            // the click; zero or several hits ignore the click and prompt again.
                            vdSelection selPt = m_clVdDocument.Selections.Add("KombiPolygon");
                            selPt.RemoveAll();
                            selPt.Select(RenderSelect.SelectingMode.CrossingWindowRectangle, waypoints);
                            if (selPt.Count != 1)
                                continue;
                            vdFigure = selPt[0];
                            if (CL_aldenorVDRAW.IsBlockRefObject(vdFigure))
                            {
                                if (CL_aldenorVDRAW.GetBlockRefInsertPosition(vdFigure, ref clPtIns))
                                {
                                    if (vdPolyHandle != null)
                                        CL_aldenorVDRAW.DeleteEntity(m_clVdDocument, vdPolyHandle);
                                    CL_aldenorVDRAW.HighLightEntity(m_clVdDocument, vdFigure.Handle, true);
                                    clSegment.Add(clPtIns);
                                    vHighLightEntity.Add(vdFigure.Handle);
                                    vdPolyHandle = CL_aldenorVDRAW.CreatePolyline3D(m_clVdDocument, clSegment, m_csAktDigiLayer, iPenColor, null);
                                }
                            }
                            else if (CL_aldenorVDRAW.Is3DLineObject(vdFigure))
                            {
                                PolyLine3D clVekEnts = CL_aldenorVDRAW.GetPolyVekFromEntity(vdFigure, false);
                                if (clVekEnts != null)
                                {
                                    if (vdPolyHandle != null)
                                        CL_aldenorVDRAW.DeleteEntity(m_clVdDocument, vdPolyHandle);
                                    // The line is oriented by 2D distance to the current last
                                    // vertex: if its last vertex is nearer, it is reversed so the
                                    // near end is appended first. Example: last vertex (0,0) and
                                    // line (5,0)-(1,0) give distances 1 and 5, so it becomes
                                    // (1,0)-(5,0).
                                    if (clSegment[clSegment.Count - 1].Distance2D(clVekEnts[clVekEnts.Count - 1])
                                    < clSegment[clSegment.Count - 1].Distance2D(clVekEnts[0]))
                                        clVekEnts.Invers();
                                    clSegment.Append(clVekEnts);
                                    CL_aldenorVDRAW.HighLightEntity(m_clVdDocument, vdFigure.Handle, true);
                                    vHighLightEntity.Add(vdFigure.Handle);
                                    vdPolyHandle = CL_aldenorVDRAW.CreatePolyline3D(m_clVdDocument, clSegment, m_csAktDigiLayer, iPenColor, null);
                                }
                            }

                        }
                    }
                    while (bInPutXYH);
                    csQuery = string.Format(CultureInfo.InvariantCulture,
                        dorvoVioRes.IDS_DGM_32176, clSegment[clSegment.Count - 1].Z);
                    m_clVdDocument.Prompt("\r\n" + csQuery);
                    m_clVdDocument.Prompt(null);
                    // The same range check for the end vertex, which after Schliessen is the last
                    // vertex of the closed list.
                    if (clSegment[clSegment.Count - 1].Z < dMinTol ||
                        clSegment[clSegment.Count - 1].Z > dMaxTol)
                    {
                        bInPutXYH = true;
                        do
                        {
                            rc = CmdLineDlg_DigiGetHoehe(dorvoVioRes.IDS_DGM_32181, ref m_dAktDigiHoehe);
                            if (rc == StatusCode.Cancel)
                            {
                                bAbbruch = true;
                                break;
                            }
                            clSegment[clSegment.Count - 1].Z = m_dAktDigiHoehe;
                            bInPutXYH = false;
                            csQuery = string.Format(CultureInfo.InvariantCulture,
                                dorvoVioRes.IDS_DGM_32176, clSegment[clSegment.Count - 1].Z);
                            m_clVdDocument.Prompt("\r\n" + csQuery);
                            m_clVdDocument.Prompt(null);
                        } while (bInPutXYH);
                    }
                }

                if (!bAbbruch)
                {
                    // Reached only when the start and end heights lie inside the range; the final
                    // polyline replaces the preview.
                    InterpoliereUndefHoehen(clSegment, dMinTol, dMaxTol);
                    if (vdPolyHandle != null)
                        CL_aldenorVDRAW.DeleteEntity(m_clVdDocument, vdPolyHandle);
                    vdPolyHandle = CL_aldenorVDRAW.CreatePolyline3D(m_clVdDocument, clSegment, m_csAktDigiLayer, iPenColor, null);
                    // Clearing the handle keeps the finished polyline from being deleted by the
                    // cleanup below.
                    vdPolyHandle = null;
                }

                // A handle is still set here only after a cancelled height query, so the preview
                // of the aborted polygon is removed.
                if (vdPolyHandle != null)
                    CL_aldenorVDRAW.DeleteEntity(m_clVdDocument, vdPolyHandle);
                // All highlights of this polygon are removed, whether it was finished or aborted.
                CL_aldenorVDRAW.HighLightEntities(m_clVdDocument, vHighLightEntity, false);
                vHighLightEntity.Clear();
                // Yes starts a new polygon with the same range; any other answer ends the command.
                dlgResult = CL_aldenorVDRAW.QueryYesNo(m_clVdDocument, dorvoVioRes.IDS_DGM_32182, true);
            }
            while (dlgResult == DialogResult.Yes);
        }

#endregion digitizing

    }


}
