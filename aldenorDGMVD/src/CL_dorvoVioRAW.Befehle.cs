/*
 * Adds interactive command-line commands for the terrain model class, working on the VectorDraw
 * document held in m_clVdDocument. A keyword menu loop sends the user to point, polygon,
 * combination-polygon and polyline-join digitizing. Two offset commands follow the same steps:
 * pick a line/arc entity, click a point to choose the side, edit the parameters in a dialog, then
 * draw the result inside one undo group. The symbol commands read and update the shared digitizing
 * fields for layer, symbol, scale and height. DynDGM_Init resets the dynamic point lists and the
 * grid, keeps the current heights or builds a grid from interpolated heights, then recomputes
 * plane parameters before an optional redraw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries; 
using VectorDraw.Professional.vdFigures;
using VectorDraw.Geometry;
using VectorDraw.Actions;
using System.Windows.Forms;
using aldenor.GEO;
using aldenor.VDRAW;
using aldenor.DGM_VD.Properties;

namespace aldenor.DGM_VD
{
    public partial class CL_dorvoVioRAW : DGM.CL_aldenorDGM
    {
        #region Befehl: aldenorDgmDigitizePoints
        /// <summary>
        /// Shows the keyword menu again and again while eStatus stays KeyWord. Each recognized
        /// subcommand sets KeyWord again, so the menu returns once that subcommand ends. Only the
        /// exit keyword (Cancel) or an aborted prompt (null) ends the loop.
        /// </summary>
        public void CmdLineDlg_Digitize()
        {
            string csAbwahl = string.Empty;
            StatusCode eStatus = StatusCode.Normal;

            string[] vcsValues = new string[] { dorvoVioRes.KeyWord_PUnkt,
                                                dorvoVioRes.KeyWord_POlygon,
                                                dorvoVioRes.KeyWord_Kpoly,
                                                dorvoVioRes.KeyWord_Verbinde,
                                                dorvoVioRes.KeyWord_eXit
                                              };
            do
            {
                m_clVdDocument.Prompt(dorvoVioRes.IDS_DGM_32148);
                // The accepted input is limited to the five keywords in vcsValues, and KeyWord of
                // the "other" resource is passed as the second argument.
                m_clVdDocument.ActionUtility.SetAcceptedStringValues(vcsValues, KeyWord(dorvoVioRes.KeyWord_SOnstige));
                csAbwahl = m_clVdDocument.ActionUtility.getUserString();
                m_clVdDocument.Prompt(null);

                // A null string means the prompt was aborted, so the command ends at once with no
                // message.
                if (csAbwahl == null) return;

                // Set before the branches, so input that matches none of the keywords reaches the
                // empty else branch and the menu is shown again rather than ending.
                eStatus = StatusCode.KeyWord;

                #region eXit
                // string.Equals is an exact, case-sensitive comparison against the KeyWord form of
                // each resource, so the order of the branches does not matter as long as no two
                // keywords are equal.
                if (csAbwahl.Equals(KeyWord(dorvoVioRes.KeyWord_eXit)))
                {
                    // The exit branch is the only one that sets Cancel, which ends the do-while.
                    m_clVdDocument.Prompt("\r\n" + dorvoVioRes.IDS_DGM_30203);
                    m_clVdDocument.Prompt(null);
                    eStatus = StatusCode.Cancel;
                }
                #endregion eXit

                #region PUnkt
                else if (csAbwahl.Equals(KeyWord(dorvoVioRes.KeyWord_PUnkt)))
                {
                    CmdLineDlg_DigitizePoints();
                    eStatus = StatusCode.KeyWord;
                }
                #endregion PUnkt

                #region POlygon
                else if (csAbwahl.Equals(KeyWord(dorvoVioRes.KeyWord_POlygon)))
                {
                    CmdLineDlg_DigitizePolygon();
                    eStatus = StatusCode.KeyWord;
                }
                #endregion POlygon

                #region Kombi-Polygon
                else if (csAbwahl.Equals(KeyWord(dorvoVioRes.KeyWord_Kpoly)))
                {
                    CmdLineDlg_DigitizeKombiPolygon();
                    eStatus = StatusCode.KeyWord;
                }
                #endregion Kombi-Polygon

                #region Poly3Ds verbinden
                else if (csAbwahl.Equals(KeyWord(dorvoVioRes.KeyWord_Verbinde)))
                {
                    CmdLineDlg_Poly3D_Combine();
                    eStatus = StatusCode.KeyWord;
                }
                #endregion Poly3Ds verbinden

                #region SOnstige
                else // Sonstiges
                {
                    // nichts weiter veranlassen
                }
                #endregion SOnstige

            } while (eStatus == StatusCode.KeyWord);
        }
        #endregion Befehl: aldenorDgmDigitizePoints

        #region STATIC Create offset polyline
        /// <summary>
        /// Asks for a picked point and classifies it as left or right of clPolyPkt. Returns Cancel
        /// when no point is given, otherwise OK with bLinks set by GetSideOfPoly.
        /// </summary>
        internal static DialogResult CmdLineDlg_GetSeiteVonPoly(vdDocument clVdDocument, PolyLine3D clPolyPkt, out bool bLinks)
        {
            // An out parameter must be assigned on every path, and this default is what callers
            // get on the Cancel return as well.
            bLinks = true; // Default
            clVdDocument.Prompt(dorvoVioRes.IDS_DGM_32127);
            object clObject = clVdDocument.ActionUtility.getUserPoint();
            clVdDocument.Prompt(null);
            if (clObject == null) return DialogResult.Cancel;
            // Assumes that a non-null result of getUserPoint is a gPoint; it is copied into a
            // Point3D because GetSideOfPoly takes that type.
            gPoint gPkt = (gPoint)clObject;
            Point3D clPkt = new Point3D(gPkt.x, gPkt.y, gPkt.z);

            CL_aldenorVDRAW.GetSideOfPoly(clPkt, clPolyPkt, ref bLinks);

            return DialogResult.OK;
        }
        #endregion STATIC Create offset polyline

        #region Befehl: aldenorDGM_Poly3D_Versetzen
        /// <summary>
        /// Copies the layer, colour, side, step and width from the slope parameter item; the width
        /// becomes the horizontal offset distance. Everything else is fixed: pen width 0, vertical
        /// distance 0, no thinning, maximum angle 0.5, tolerance 0.00001, and generalisation off
        /// with radius 0.01.
        /// </summary>
        private CL_aldenorPolyOffsetParameter CreateOffsetParameterFrom(DGM.CL_aldenorDGM_BoeschParameter clFromItem)
        {
            CL_aldenorPolyOffsetParameter clResult = new CL_aldenorPolyOffsetParameter();

            clResult.m_csLayer = clFromItem.m_csLayer;
            clResult.m_nColorIndex = clFromItem.m_nFarbe;
            clResult.m_dPenWidth = 0;
            clResult.m_bDoLinksVomPolygon = clFromItem.m_bDoLinksVomPolygon;
            clResult.m_dStep = clFromItem.m_dStep;
            clResult.m_dHorizDist = clFromItem.m_dBreite;
            clResult.m_dVertDist = 0;

            clResult.m_eAusduennen = CL_aldenorPolyOffsetParameter.eAusduennen.Keine;
            clResult.m_dMaxWkl = 0.5;
            clResult.m_dToleranz = 0.00001;

            clResult.m_clPoly = null;
            clResult.m_bGeneralisieren = false;
            clResult.m_dGeneralisierungsRadius = 0.01;

            return clResult;
        }
        /// <summary>
        /// Repeats until the entity pick returns null. A point list with fewer than two points, or
        /// a cancelled side pick, ends the whole command instead of skipping to the next pick.
        /// clOffsetParameter is kept between passes, so each dialog opens with the values last
        /// confirmed.
        /// </summary>
        public void aldenorDGM_Poly3D_Versetzen()
        {
            vdHandle vdPolyAndArcHand = null;
            CL_aldenorPolyOffsetParameter clOffsetParameter = new CL_aldenorPolyOffsetParameter();
            // Target layer for the results. It starts as the active layer, and a non-empty dialog
            // layer replaces it. It is never reset inside the loop, so a layer chosen once stays
            // in use for later picks.
            string csOldLayer = m_clVdDocument.ActiveLayer.Name;

            while ((vdPolyAndArcHand = CL_aldenorVDRAW.GetPolygon_LineArc(m_clVdDocument, dorvoVioRes.IDS_DGM_32117)) != null)
            {
                // Polylinie einlesen
                PolyLine3D clPolyPkt = CL_aldenorVDRAW.GetPolyVekFromEntity(m_clVdDocument, vdPolyAndArcHand, false); // false = Arc nicht segmentieren
                // Arcs are not segmented on read, so a single arc may yield few points; under two
                // points nothing can be offset.
                if (clPolyPkt == null || clPolyPkt.Count < 2)
                {
                    CL_aldenorVDRAW.HighLightEntity(m_clVdDocument, vdPolyAndArcHand, false);
                    m_clVdDocument.Prompt("\r\n" + dorvoVioRes.IDS_DGM_32363);
                    m_clVdDocument.Prompt(null);
                    return;
                }

                // Seite ermitteln
                bool bLinks = true;
                if ((CmdLineDlg_GetSeiteVonPoly(m_clVdDocument, clPolyPkt, out bLinks)) != DialogResult.OK)
                {
                    CL_aldenorVDRAW.HighLightEntity(m_clVdDocument, vdPolyAndArcHand, false);
                    m_clVdDocument.Prompt("\r\n" + dorvoVioRes.IDS_DGM_30203);
                    m_clVdDocument.Prompt(null);
                    return;
                }
                // The clicked side overrides whatever side the previous pass's dialog returned,
                // and the dialog then opens with it.
                clOffsetParameter.m_bDoLinksVomPolygon = bLinks;

                // Offset Parameter abfragen
                Frm_aldenorDGM_Poly3D_Versetzen frmAbfrage = new Frm_aldenorDGM_Poly3D_Versetzen(this, clOffsetParameter);
                if (frmAbfrage.ShowDialog() == DialogResult.OK)
                {
                    // The dialog's parameter object replaces the local one and becomes the start
                    // values for the next pass.
                    clOffsetParameter = frmAbfrage.OffsetParameter;

                    // Offset Polyline erzeugen
                    List<Line3D> vclPolylineHilfslinien = new List<Line3D>();
                    // The generalisation radius is forced to 0.01 whatever the dialog returned.
                    clOffsetParameter.m_dGeneralisierungsRadius = 0.01;
                    PolyLine3D clPolyLineOffset = null;
                    // When the offset fails, no undo group is opened and nothing is drawn. The
                    // loop moves on to the next pick after the entity is unhighlighted.
                    if (CL_aldenorVDRAW.Poly3D_Versetzen(clPolyPkt, ref clPolyLineOffset, ref vclPolylineHilfslinien, clOffsetParameter))
                    {
                        // Ergebnis plotten
                        m_clVdDocument.CommandAction.Undo("begin");

                        if (!string.IsNullOrEmpty(clOffsetParameter.m_csLayer))
                            csOldLayer = clOffsetParameter.m_csLayer;

                        #region Hilfslinien plotten
                        // Helper lines are drawn only when the dialog asks for them. A line whose
                        // two ends are identical by IDENT_3D is skipped, so no zero-length
                        // polyline is created. Each drawn line runs from Pkt1 to Pkt0.
                        if (frmAbfrage.PlotHilfslinien && vclPolylineHilfslinien.Count > 0)
                        {
                            for (int i = 0; i < vclPolylineHilfslinien.Count; i++)
                            {
                                if (vclPolylineHilfslinien[i].Pkt0.IDENT_3D(vclPolylineHilfslinien[i].Pkt1))
                                { /* wird nicht gezeichnet */ }
                                else
                                    CL_aldenorVDRAW.CreatePolyline3D(m_clVdDocument, vclPolylineHilfslinien[i].Pkt1, vclPolylineHilfslinien[i].Pkt0, csOldLayer, clOffsetParameter.m_nColorIndex, null);
                            }
                        }
                        #endregion Hilfslinien plotten

                        #region Polygon im Offset neu plotten
                        // Layer and colour are read from the picked entity before it is deleted,
                        // so the new polyline built from clPolyPkt keeps the original's
                        // appearance.
                        if (frmAbfrage.PlotPolygon && clPolyPkt.Count > 1)
                        {
                            // Originalpolygin au6erhalb löschen und im Offset plotten
                            string csLayer = string.Empty;
                            int nColor = 0;
                            CL_aldenorVDRAW.GetLayerAndColor(m_clVdDocument, vdPolyAndArcHand, ref csLayer, ref nColor);
                            CL_aldenorVDRAW.DeleteEntity(m_clVdDocument, vdPolyAndArcHand);
                            // Clearing the handle keeps the unhighlight at the end of the pass
                            // from touching the deleted entity.
                            vdPolyAndArcHand = null;
                            // plotte die Polylinie
                            CL_aldenorVDRAW.CreatePolyline3D(m_clVdDocument, clPolyPkt, csLayer, nColor, null);
                        }
                        #endregion Polygon im Offset neu plotten

                        // The offset is drawn only with at least two points. RoundPoints runs
                        // before any thinning, so the thinning works on the rounded coordinates.
                        if (clPolyLineOffset.Count > 1)
                        {
                            // plotte die Polylinie
                            clPolyLineOffset.RoundPoints(5);
                            // Raumkurve thins with the 3D tolerance m_dToleranz. Every other value
                            // except Keine thins in 2D using the angle m_dMaxWkl.
                            if (clOffsetParameter.m_eAusduennen != CL_aldenorPolyOffsetParameter.eAusduennen.Keine)
                            {
                                // ausdünnen
                                if (clOffsetParameter.m_eAusduennen == CL_aldenorPolyOffsetParameter.eAusduennen.Raumkurve)
                                    clPolyLineOffset.PunkteAusduennen_3D(clOffsetParameter.m_dToleranz);
                                else
                                {
                                    clPolyLineOffset.PunkteAusduennen_2D(clOffsetParameter.m_dMaxWkl);
                                }
                            }
                            CL_aldenorVDRAW.CreatePolyline3D(m_clVdDocument, clPolyLineOffset, csOldLayer, clOffsetParameter.m_nColorIndex, null);
                        }

                        // Closes the group opened after the offset succeeded, so deleting the
                        // original and drawing all new entities undo as one step.
                        m_clVdDocument.CommandAction.Undo("end");
                        m_clVdDocument.Redraw(true);
                    }
                }
                // The dialog is disposed on every pass, OK or not. The picked entity is then
                // unhighlighted unless it was deleted above.
                frmAbfrage.Dispose();
                if (vdPolyAndArcHand != null)
                    CL_aldenorVDRAW.HighLightEntity(m_clVdDocument, vdPolyAndArcHand, false);
            }
        }
        /// <summary>
        /// Runs the same pick, side and dialog steps as aldenorDGM_Poly3D_Versetzen but calls
        /// Poly3D_Offset with only the horizontal and vertical distances and the side. Besides the
        /// offset line it draws the section polylines returned in vclSchnitte. It draws no helper
        /// lines and does no thinning of the result, and the generalisation radius is not touched.
        /// </summary>
        public void aldenorDGM_Poly3D_Offset()
        {
            vdHandle vdPolyAndArcHand = null;
            CL_aldenorPolyOffsetParameter clOffsetParameter = new CL_aldenorPolyOffsetParameter();
            string csOldLayer = m_clVdDocument.ActiveLayer.Name;

            while ((vdPolyAndArcHand = CL_aldenorVDRAW.GetPolygon_LineArc(m_clVdDocument, dorvoVioRes.IDS_DGM_32117)) != null)
            {
                // Polylinie einlesen
                PolyLine3D clPolyPkt = CL_aldenorVDRAW.GetPolyVekFromEntity(m_clVdDocument, vdPolyAndArcHand, false); // false = Arc nicht segmentieren
                if (clPolyPkt == null || clPolyPkt.Count < 2)
                {
                    CL_aldenorVDRAW.HighLightEntity(m_clVdDocument, vdPolyAndArcHand, false);
                    m_clVdDocument.Prompt("\r\n" + dorvoVioRes.IDS_DGM_32363);
                    m_clVdDocument.Prompt(null);
                    return;
                }

                // Seite ermitteln
                bool bLinks = true;
                if ((CmdLineDlg_GetSeiteVonPoly(m_clVdDocument, clPolyPkt, out bLinks)) != DialogResult.OK)
                {
                    CL_aldenorVDRAW.HighLightEntity(m_clVdDocument, vdPolyAndArcHand, false);
                    m_clVdDocument.Prompt("\r\n" + dorvoVioRes.IDS_DGM_30203);
                    m_clVdDocument.Prompt(null);
                    return;
                }
                clOffsetParameter.m_bDoLinksVomPolygon = bLinks;

                // Offset Parameter abfragen
                Frm_aldenorDGM_Poly3D_Versetzen frmAbfrage = new Frm_aldenorDGM_Poly3D_Versetzen(this, clOffsetParameter);
                if (frmAbfrage.ShowDialog() == DialogResult.OK)
                {
                    clOffsetParameter = frmAbfrage.OffsetParameter;

                    // Offset Polyline erzeugen
                    PolyLine3D clPolyLineOffset = null;
                    // Passed by ref as null; the loop below reads vclSchnitte.Count, so it depends
                    // on Poly3D_Offset having filled it whenever it returns true.
                    List<PolyLine3D> vclSchnitte = null;

                    if (CL_aldenorVDRAW.Poly3D_Offset(m_clVdDocument, clPolyPkt, ref vclSchnitte, ref clPolyLineOffset, clOffsetParameter.m_dHorizDist, clOffsetParameter.m_dVertDist, clOffsetParameter.m_bDoLinksVomPolygon))
                    {
                        // Ergebnis plotten
                        clPolyPkt.PunkteAusduennen_3D(0.00001);
                        // The original point list was thinned with tolerance 0.00001 just before
                        // this, so a re-plotted original contains the thinned points. The undo
                        // group opens only after that in-memory change.
                        m_clVdDocument.CommandAction.Undo("begin");

                        if (!string.IsNullOrEmpty(clOffsetParameter.m_csLayer))
                            csOldLayer = clOffsetParameter.m_csLayer;

                        #region Polygon im Offset neu plotten
                        if (frmAbfrage.PlotPolygon && clPolyPkt.Count > 1)
                        {
                            // Originalpolygin au6erhalb löschen und im Offset plotten
                            string csLayer = string.Empty;
                            int nColor = 0;
                            CL_aldenorVDRAW.GetLayerAndColor(m_clVdDocument, vdPolyAndArcHand, ref csLayer, ref nColor);
                            CL_aldenorVDRAW.DeleteEntity(m_clVdDocument, vdPolyAndArcHand);
                            vdPolyAndArcHand = null;
                            // plotte die Polylinie
                            CL_aldenorVDRAW.CreatePolyline3D(m_clVdDocument, clPolyPkt, csLayer, nColor, null);
                        }
                        #endregion Polygon im Offset neu plotten

                        // Each section line goes to the same target layer and colour as the offset
                        // line.
                        for (int i = 0; i < vclSchnitte.Count; i++)
                            CL_aldenorVDRAW.CreatePolyline3D(m_clVdDocument, vclSchnitte[i], csOldLayer, clOffsetParameter.m_nColorIndex, null);
                        if (clPolyLineOffset.Count > 1)
                            CL_aldenorVDRAW.CreatePolyline3D(m_clVdDocument, clPolyLineOffset, csOldLayer, clOffsetParameter.m_nColorIndex, null);

                        m_clVdDocument.CommandAction.Undo("end");
                        m_clVdDocument.Redraw(true);
                    }
                }
                frmAbfrage.Dispose();
                if (vdPolyAndArcHand != null)
                    CL_aldenorVDRAW.HighLightEntity(m_clVdDocument, vdPolyAndArcHand, false);
            }
        }
        #endregion Befehl: aldenorDGM_Poly3D_Versetzen

        #region aldenorDGM_PointToSymbol
        /// <summary>
        /// Converts picked point entities into block inserts of the current digitizing symbol. An
        /// empty layer field becomes "0". When no symbol is set, a default symbol name is assigned
        /// and the symbol query dialog is shown before any selection. Each vdPoint in a selection
        /// gets a block at its insertion point with the current scale, rotation 0 and the current
        /// layer. Other figure types are ignored, and the points themselves are left in place.
        /// </summary>
        public void aldenorDGM_PointToSymbol()
        {
            if (string.IsNullOrEmpty(m_csAktDigiLayer))
                m_csAktDigiLayer = "0";
            if (string.IsNullOrEmpty(m_csAktDigiPktSymbol))
            {
                m_csAktDigiPktSymbol = dorvoVioRes.IDS_FIL_31102;
                Dlg_QueryPunktsymbol();
            }
            StatusCode eStatus = StatusCode.Normal;
            // One Point3D is reused for every insert; Set overwrites all three coordinates before
            // each BlockInsert call.
            Point3D clInsPkt = new Point3D();
            do
            {
                m_clVdDocument.Prompt(dorvoVioRes.IDS_DGM_32301);
                vdSelection clSelection = m_clVdDocument.ActionUtility.getUserSelection();
                m_clVdDocument.Prompt(null);
                // Cancel is preset, so a null selection ends the loop. Any non-null selection,
                // even one holding no points, asks for another selection.
                eStatus = StatusCode.Cancel;
                if (clSelection != null)
                {
                    foreach (vdFigure item in clSelection)
                    {
                        if (CL_aldenorVDRAW.IsTypeOf(item, typeof(vdPoint)))
                        {
                            vdPoint clPkt = (vdPoint)item;
                            clInsPkt.Set(clPkt.InsertionPoint.x, clPkt.InsertionPoint.y, clPkt.InsertionPoint.z);
                            CL_aldenorVDRAW.BlockInsert(m_clVdDocument, m_csAktDigiPktSymbol, clInsPkt, m_dAktDigiMassstab, 0, m_csAktDigiLayer);
                        }
                    }
                    m_clVdDocument.Redraw(true);
                    eStatus = StatusCode.KeyWord;
                }
            }
            while (eStatus == StatusCode.KeyWord);
        }
        #endregion aldenorDGM_PointToSymbol

        #region Befehl: aldenorDGM_ReplacePunktsymbol
        /// <summary>
        /// Opens the replace dialog pre-filled with the current digitizing layer, symbol, scale and
        /// text height. On OK those four fields take the dialog values, so later digitizing and
        /// point-to-symbol commands use them too. Blocks named OldSymbolName are then replaced by
        /// the new symbol, keeping the original scale or layer when the dialog says so.
        /// </summary>
        public void CmdLineDlg_ReplacePunktsymbol()
        {
            Frm_aldenorDGM_ReplacePunktSymbol dlg = new Frm_aldenorDGM_ReplacePunktSymbol(m_clVdDocument, Application.UserIniPath, String.Empty, m_csAktDigiLayer, m_csAktDigiPktSymbol, m_dAktDigiMassstab, m_dAktDigiHoehe);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                m_csAktDigiLayer = dlg.Layer;
                m_csAktDigiPktSymbol = dlg.SymbolName;
                m_dAktDigiMassstab = dlg.Masstab;
                m_dAktDigiHoehe = dlg.TextHoehe;
                bool bOriginalMasstab = dlg.UseOriginalMasstab;
                bool bLayerOriginal = dlg.UseOriginalLayer;

                CL_aldenorVDRAW.ReplaceBlocksymbol(m_clVdDocument, dlg.OldSymbolName, m_csAktDigiPktSymbol, bOriginalMasstab, m_dAktDigiMassstab, bLayerOriginal, m_csAktDigiLayer);

                m_clVdDocument.Redraw(true);
            }
        }
        #endregion Befehl: aldenorDGM_ReplacePunktsymbol

        #region DynDGM erzeugen
        /// <summary>
        /// Returns false without changing anything when the Dg4x file is missing. Otherwise it
        /// replaces the grid with the deserialized one, runs Update_NaN on it and switches the
        /// algorithm to Using_Grid2D.
        /// </summary>
        public bool Load_Dg4xFile()
        {
            if (!File.Exists(FileName_Dg4x))
                return false;

            m_clDynDGM_Grid = aldenorGridNetExtended.Deserialize(FileName_Dg4x);
            m_clDynDGM_Grid.Update_NaN(); // wegen Bug in Line #1368, #1382, #1618
            m_eDynDGM_Algorithmus = eDynDGM_Algorithmus.Using_Grid2D;
            return true;
        }
        /// <summary>
        /// Empties or creates the three point lists and the grid, then prepares heights for the
        /// chosen algorithm. Every successful path sets IsDynDGM, resets the status, start and end
        /// markers to -1 and recomputes plane parameters. When that computation fails it returns
        /// DGM_11_UNRECORGNIZED before any drawing, with the lists already cleared and IsDynDGM
        /// already true.
        /// </summary>
        public DGM.DGM_Result DynDGM_Init(bool bRedrawDGM, bool bColored,
                                          bool bSaveAktHoehen,
                                          eDynDGM_Algorithmus eVersion = eDynDGM_Algorithmus.Using_DGM,
                                          double dStep = 0.25,
                                          Point3D clMidPoint = null,
                                          double dStartWidth = 30)
        {
            if (m_vclDynDGM_Pkt_Li != null)
                m_vclDynDGM_Pkt_Li.Clear();
            else
                m_vclDynDGM_Pkt_Li = new List<Point3D>();
            if (m_vclDynDGM_Pkt_Mi != null)
                m_vclDynDGM_Pkt_Mi.Clear();
            else
                m_vclDynDGM_Pkt_Mi = new List<Point3D>();
            if (m_vclDynDGM_Pkt_Re != null)
                m_vclDynDGM_Pkt_Re.Clear();
            else
                m_vclDynDGM_Pkt_Re = new List<Point3D>();
            if (m_clDynDGM_Grid != null)
                m_clDynDGM_Grid.InitData();
            else
                m_clDynDGM_Grid = new aldenorGridNetExtended();

            m_eDynDGM_Algorithmus = eVersion;
            switch (m_eDynDGM_Algorithmus)
            {
                case eDynDGM_Algorithmus.Using_DGM:
                    {
                        // IsDynDGM is set true further down, so the Z-to-attribute copy happens
                        // only on the first initialisation. Later calls keep the heights saved
                        // then instead of copying already modified ones.
                        if (!this.IsDynDGM && bSaveAktHoehen)
                        {
                            this.MitAttributen = true; // Höhen-Attribut muss gepflegt werden
                            for (int i = 0; i < this.Punkte.Count; i++)
                            {
                                this.Punkte[i].Attribut = this.Punkte[i].Koordinaten.Z;
                            }
                        }
                    }
                    break;
                case eDynDGM_Algorithmus.Using_Grid2D:
                    {
                        if (bSaveAktHoehen)
                            this.MitAttributen = true; // Höhen-Attribut muss gepflegt werden

                        // When the file exists, Load_Dg4xFile replaces the grid prepared above,
                        // and dStep, clMidPoint and dStartWidth are not used.
                        if (System.IO.File.Exists(this.FileName_Dg4x))
                        {
                            Load_Dg4xFile();
                        }
                        else
                        {
                            // Grid an der linken oberen Ecke des DGM
                            m_clDynDGM_Grid.NullValue = this.Punkte.m_dZ_min;
                            m_clDynDGM_Grid.Step_RX = dStep;
                            m_clDynDGM_Grid.Step_HY = dStep;
                            if (clMidPoint != null)
                            {
                                // Snaps the grid origin to a multiple of dStep; the cast to long
                                // truncates toward zero. Example: X 1003.6, width 30, step 0.25
                                // gives 973.6 / 0.25 = 3894.4, truncated to 3894, times 0.25 =
                                // 973.5. The opposite corner is then 973.5 + 60 = 1033.5, so the
                                // grid is a square of side 2 * dStartWidth.
                                double dRefOriginKoordX = (long)((clMidPoint.X - dStartWidth) / dStep) * dStep;
                                double dRefOriginKoordY = (long)((clMidPoint.Y - dStartWidth) / dStep) * dStep;
                                m_clDynDGM_Grid.Set_PointUL(dRefOriginKoordX, dRefOriginKoordY, 0);
                                m_clDynDGM_Grid.Set_PointOR(dRefOriginKoordX + dStartWidth * 2, dRefOriginKoordY + dStartWidth * 2, 0);
                            }
                            else
                            {
                                // Without a midpoint the grid covers the R and H extents of the
                                // model's points.
                                m_clDynDGM_Grid.Set_PointUL(this.Punkte.m_dR_min, this.Punkte.m_dH_min, 0);
                                m_clDynDGM_Grid.Set_PointOR(this.Punkte.m_dR_max, this.Punkte.m_dH_max, 0);
                            }
                            // These run after both corners and both steps are set and before the
                            // loop, which indexes ValueZ and Data up to Count_RX by Count_HY.
                            m_clDynDGM_Grid.ElementeErmitteln();
                            m_clDynDGM_Grid.Init_ValueZ();
                            m_clDynDGM_Grid.InitData(); // bei Skizze-2013-08-23
                            int nIndex = -1;
                            Point3D clTmpPkt = new Point3D();
                            // For each node the coordinates are written into clTmpPkt and a height
                            // is interpolated there. On success, ValueZ and Data both get that Z
                            // and are marked defined. Otherwise both get NullValue, which is the
                            // model's minimum Z, and are marked undefined. The nIndex result is
                            // not used.
                            for (int i = 0; i < m_clDynDGM_Grid.Count_RX; i++)
                            {
                                for (int j = 0; j < m_clDynDGM_Grid.Count_HY; j++)
                                {
                                    m_clDynDGM_Grid.PunktKoordinaten(clTmpPkt, i, j);
                                    if (this.InterpolPktHoehe(clTmpPkt, out nIndex))
                                    {
                                        m_clDynDGM_Grid.ValueZ[i][j].Value = clTmpPkt.Z;
                                        m_clDynDGM_Grid.ValueZ[i][j].Defined = true;
                                        m_clDynDGM_Grid.Data[i][j].Value = clTmpPkt.Z;
                                        m_clDynDGM_Grid.Data[i][j].Defined = true;
                                    }
                                    else
                                    {
                                        m_clDynDGM_Grid.ValueZ[i][j].Value = m_clDynDGM_Grid.NullValue;
                                        m_clDynDGM_Grid.ValueZ[i][j].Defined = false;
                                        m_clDynDGM_Grid.Data[i][j].Value = m_clDynDGM_Grid.NullValue;
                                        m_clDynDGM_Grid.Data[i][j].Defined = false;
                                    }
                                }
                            }
                        }
                    }
                    break;
            }

            // Set only after the algorithm branch, so the Using_DGM check above still sees the
            // previous state.
            this.IsDynDGM = true;

            // -1 for status, start and end marks that no dynamic step has run since this reset.
            m_nDynDGM_Status = -1;
            m_nDynDGM_Start = -1;
            m_nDynDGM_End = -1;

            // Plane parameters are recomputed only after the heights and the grid are ready.
            if (!EbenenParameterBerechnen())
                return DGM.DGM_Result.DGM_11_UNRECORGNIZED;

            if (bRedrawDGM)
                DynDGM_Draw(bColored);

            return DGM.DGM_Result.S_OK;
        }
        /// <summary>
        /// Shortcut for the default path: heights are not saved, the Using_DGM algorithm is used,
        /// and the grid step and extent defaults are left as they are.
        /// </summary>
        public DGM.DGM_Result DynDGM_Init(bool bRedrawDGM, bool bColored)
        {
            return DynDGM_Init(bRedrawDGM, bColored, false, eDynDGM_Algorithmus.Using_DGM);
        }
        #endregion DynDGM erzeugen
    }
}
