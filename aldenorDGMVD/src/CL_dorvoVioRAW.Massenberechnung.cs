/*
 * Compares this terrain model with a second one to get fill and cut volumes and base areas, then
 * prints the totals and draws the second model's surface and a labelled volume grid.
 * Action_Massenberechnung runs the whole job: it shows the parameter dialog without blocking,
 * waits for it to close, clears old result layers if the user agrees, then calls Massenberechnung.
 * Prepare_Massenberechnung can first clip both models to a polygon. The selection helpers keep
 * three lists of drawing handles (points, break lines, border), and SaveSelectedEntities turns
 * them into points, break polygons and a border before writing them to a file. The dialog result
 * field and the m_SS_ lists are state shared between these methods.
 */
using System;
using System.Windows.Forms;

using aldenor.GEO;
using aldenor.VDRAW;
using aldenor.DGM;
using aldenor.DGM_VD.Properties;

using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.Constants;

namespace aldenor.DGM_VD
{
    public partial class CL_dorvoVioRAW
    {
        #region public functions

        public void DrawGridBorder(aldenorGridNet3D clGridNet)
        {
            //layer anlegen       
            CL_aldenorVDRAW.AddNewLayer(LayerRas, m_clVdDocument);

            // Corners are read by node index, so Count_RX and Count_HY address the far edge of the
            // grid, one node past the last cell index used in the cell loops.
            Point3D clP1 = new Point3D(), clP2 = new Point3D(), clP3 = new Point3D(), clP4 = new Point3D();
            clGridNet.PunktKoordinaten(clP1, 0, 0, 0);
            clGridNet.PunktKoordinaten(clP2, clGridNet.Count_RX, 0, 0);
            clGridNet.PunktKoordinaten(clP3, clGridNet.Count_RX, clGridNet.Count_HY, 0);
            clGridNet.PunktKoordinaten(clP4, 0, clGridNet.Count_HY, 0);
            //Rand formuloeren:
            vdPolyline clRandPlyLinie = new vdPolyline();
            clRandPlyLinie.SetUnRegisterDocument(m_clVdDocument);
            // Document defaults are applied first, so the layer, colour and flag set below
            // override them.
            clRandPlyLinie.setDocumentDefaults();
            clRandPlyLinie.AppendVertex(new Vertex(clP1.X, clP1.Y, clP1.Z));
            // Every vertex takes clP1.Z, so the border lies flat at the height of the first corner
            // whatever heights the other corners have.
            clRandPlyLinie.AppendVertex(new Vertex(clP2.X, clP2.Y, clP1.Z));
            clRandPlyLinie.AppendVertex(new Vertex(clP3.X, clP3.Y, clP1.Z));
            clRandPlyLinie.AppendVertex(new Vertex(clP4.X, clP4.Y, clP1.Z));
            clRandPlyLinie.Layer = m_clVdDocument.Layers.FindName(LayerRas);
            clRandPlyLinie.PenColor.SystemColor = System.Drawing.Color.Blue;
            // The close flag joins the fourth vertex back to the first, so four vertices are
            // enough for the rectangle.
            clRandPlyLinie.Flag = VdConstPlineFlag.PlFlagCLOSE;
            CL_aldenorVDRAW.AddToActiveLayoutEntities(m_clVdDocument, clRandPlyLinie);
            m_clVdDocument.Redraw(true);
        }

        public bool Massenberechnung(CL_dorvoVioRAW clDgm2, CL_aldenorDGM_Parameter_Massen clParamMassen, string csLayer1, string csLayer2,
           out double dSummeAuftrag, out double dSummeAbtrag, out double dGrundflaecheAuftrag, out double dGrundflaecheAbtrag)
        {
            CL_aldenorDGM_AufAbtragRaster clAufAbtragRaster = null;
            double dAuftrag, dAbtrag;
            double dWinkel, dwx, dwy;
            Point3D clP1 = new Point3D(), clP2 = new Point3D();

            // The base balance fills the cell raster and all four totals; on failure nothing is
            // printed or drawn and the caller gets false.
            if (!base.Massenbilanz(clDgm2, clParamMassen, ref clAufAbtragRaster, out dSummeAuftrag, out dSummeAbtrag, out dGrundflaecheAuftrag, out dGrundflaecheAbtrag))
                return false;
            m_clVdDocument.Prompt(string.Format("\r\n" + dorvoVioRes.IDS_DGM_32282, dSummeAuftrag, dSummeAbtrag));
            m_clVdDocument.Prompt(null);
            // The third value is the total base area, e.g. 120 fill plus 80 cut gives 200.
            m_clVdDocument.Prompt(string.Format("\r\n" + dorvoVioRes.IDS_DGM_32284, dGrundflaecheAuftrag, dGrundflaecheAbtrag, (dGrundflaecheAuftrag + dGrundflaecheAbtrag)));
            m_clVdDocument.Prompt(null);
            if (clParamMassen.m_bMitRaster)
            {
                // With a grid, the returned fill and cut totals are replaced by the sum over all
                // cells, so the caller receives the grid totals while both sets of totals have
                // been printed.
                dSummeAuftrag = 0;
                dSummeAbtrag = 0;
                for (int j = 0; j < clParamMassen.m_clGridNet.Count_HY; j++)
                {
                    // Cells run from 0 to Count_RX-1 and 0 to Count_HY-1, one fewer than the node
                    // counts used for the border.
                    for (int i = 0; i < clParamMassen.m_clGridNet.Count_RX; i++)
                    {
                        dSummeAuftrag = dSummeAuftrag + clAufAbtragRaster.Auftrag(i, j);
                        dSummeAbtrag = dSummeAbtrag + clAufAbtragRaster.Abtrag(i, j);
                    }
                }
                m_clVdDocument.Prompt(string.Format("\r\n" + dorvoVioRes.IDS_DGM_32283, dSummeAuftrag, dSummeAbtrag));
                m_clVdDocument.Prompt(null);
            }

            if (clParamMassen.m_bDrawAufAbtrag)
            {
                // The second model's surface is drawn on the first layer; unless m_bCreateDG3 is
                // set, its file is deleted afterwards, so it only lasts for this drawing.
                clDgm2.DrawDg3(csLayer1);
                if (!clParamMassen.m_bCreateDG3)
                {
                    if (System.IO.File.Exists(clDgm2.FileName_Dg3))
                        System.IO.File.Delete(clDgm2.FileName_Dg3);
                }
            }
            // Cell labels need both the grid calculation and the draw-grid option.
            if (clParamMassen.m_bMitRaster && clParamMassen.m_bDrawRaster)
            {
                string csValue;
                DrawFlatGridNet(clParamMassen.m_clGridNet, DGM_XDKZ_MAS_GRID, DGM_XDKZ_MAS_TXT, clParamMassen.m_dTextHoehe, csLayer2);
                clP1 = clParamMassen.m_clGridNet.PunktKoordinaten(0, 0);
                clP2 = clParamMassen.m_clGridNet.PunktKoordinaten(1, 0);

                // All labels share the rotation of the first grid edge along RX, so a rotated grid
                // gets rotated text; e.g. nodes (0,0) and (10,10) give π/4.
                dWinkel = Math.Atan2((clP2.Y - clP1.Y), (clP2.X - clP1.X));
                double dAuftragRund, dAbtragRund;
                var clColorAuftrag = System.Drawing.Color.Green;
                var clColorAbtrag = System.Drawing.Color.Red;
                // In render mode, with the fill surface also drawn, darker colours are used for
                // the labels.
                if (m_clVdDocument.RenderMode == VectorDraw.Render.vdRender.Mode.Render && clParamMassen.m_bDrawAufAbtrag)
                {
                    clColorAuftrag = System.Drawing.Color.DarkGreen;
                    clColorAbtrag = System.Drawing.Color.DarkRed;
                }
                for (int j = 0; j < clParamMassen.m_clGridNet.Count_HY; j++)
                {
                    for (int i = 0; i < clParamMassen.m_clGridNet.Count_RX; i++)
                    {
                        // The two ends of the cell's edge along HY: P1 is the upper node, P2 the
                        // lower one.
                        clP1 = clParamMassen.m_clGridNet.PunktKoordinaten(i, j + 1);
                        clP2 = clParamMassen.m_clGridNet.PunktKoordinaten(i, j);

                        // The edge vector is scaled per grid step by half the text height, pulling
                        // both ends inward; e.g. edge (0,5), Step_HY 5, text height 0.5 gives dwy
                        // 0.25, so P1 moves down and P2 up by 0.25.
                        dwx = (clP1.X - clP2.X) / clParamMassen.m_clGridNet.Step_RX * clParamMassen.m_dTextHoehe / 2.0;
                        dwy = (clP1.Y - clP2.Y) / clParamMassen.m_clGridNet.Step_HY * clParamMassen.m_dTextHoehe / 2.0;
                        clP1.X -= dwx; clP1.Y -= dwy;
                        clP2.X += dwx; clP2.Y += dwy;
                        dAuftrag = clAufAbtragRaster.Auftrag(i, j);
                        dAbtrag = clAufAbtragRaster.Abtrag(i, j);
                        // Values are rounded to three decimals before the zero test, so anything
                        // under 0.0005 gets no label.
                        dAuftragRund = Math.Round(dAuftrag, 3);
                        dAbtragRund = Math.Round(dAbtrag, 3);
                        if (dAuftragRund != 0)
                        {
                            // The invariant culture keeps the decimal point a dot on every system;
                            // the leading space keeps the text off the grid line.
                            csValue = string.Format(System.Globalization.CultureInfo.InvariantCulture, " {0:F3}", dAuftragRund);
                            // Fill is written at the upper end, anchored bottom right, and cut at
                            // the lower end, anchored bottom left, so the two values sit apart in
                            // one cell.
                            CL_aldenorVDRAW.CreateMText(m_clVdDocument, clP1, csValue, aldenorVDraw_MTEXT_POS.BOTTOM_RIGHT,
                                clParamMassen.m_dTextHoehe, dWinkel, "", csLayer2, clColorAuftrag, new CL_aldenorXData(m_csApplicationName, BaseName, DGM_XDKZ_MAS_TXT));
                        }
                        if (dAbtragRund != 0)
                        {
                            csValue = string.Format(System.Globalization.CultureInfo.InvariantCulture, " {0:F3}", dAbtragRund);
                            CL_aldenorVDRAW.CreateMText(m_clVdDocument, clP2, csValue, aldenorVDraw_MTEXT_POS.BOTTOM_LEFT,
                                clParamMassen.m_dTextHoehe, dWinkel, "", csLayer2, clColorAbtrag, new CL_aldenorXData(m_csApplicationName, BaseName, DGM_XDKZ_MAS_TXT));
                        }
                    }
                }
            }
            return true;
        }

        public void CreateLayerNamen_Massenberechnung(CL_dorvoVioRAW clDgm2,
            out string csNewLayer1, out string csNewLayer2)
        {
            string newLayerName = string.Empty;
            // Both names start as "0" and are always replaced below.
            csNewLayer1 = "0";
            csNewLayer2 = "0";

            // Each name is built by chaining CreateLayerName over the prefix, an index part, this
            // model's base name, a separator and the second model's base name, so both names carry
            // both models and are told apart by the 1_ and 2_ parts.
            newLayerName = CL_aldenorVDRAW.CreateLayerName(Application.PraefixLayerMAS, "1_");
            csNewLayer1 = CL_aldenorVDRAW.CreateLayerName(newLayerName, BaseName);
            newLayerName = CL_aldenorVDRAW.CreateLayerName(csNewLayer1, "_");
            csNewLayer1 = CL_aldenorVDRAW.CreateLayerName(newLayerName, clDgm2.BaseName);

            newLayerName = CL_aldenorVDRAW.CreateLayerName(Application.PraefixLayerMAS, "2_");
            csNewLayer2 = CL_aldenorVDRAW.CreateLayerName(newLayerName, BaseName);
            newLayerName = CL_aldenorVDRAW.CreateLayerName(csNewLayer2, "_");
            csNewLayer2 = CL_aldenorVDRAW.CreateLayerName(newLayerName, clDgm2.BaseName);
        }

        public DGM_Result Prepare_Massenberechnung(CL_dorvoVioRAW clDgm2, PolyLine3D clPoly, CL_aldenorDGM_Parameter_Massen clParamMassen, bool bDefaultGrid)
        {
            if (clPoly != null)
            {
                // Both models are clipped to the polygon before DefineDefaultGrid, which is then
                // given the trimmed models.
                var bResult = DelTriangsOutOfPolygon(clPoly);// rausloeschen
                bResult &= clDgm2.DelTriangsOutOfPolygon(clPoly);// rausloeschen
                // A failed clip returns the invalid-polygon result before any grid is defined.
                if (!bResult)
                    return DGM_Result.DGM_RES_ERR_INVALID_POLYGON_ITEM;
            }

            if (bDefaultGrid)
                clParamMassen.DefineDefaultGrid(this, clDgm2);

            return DGM_Result.DGM_RES_OK;
        }

        public DGM_Result Prepare_Massenberechnung(CL_dorvoVioRAW clDgm2, PolyLine3D clPoly, CL_aldenorDGM_Parameter_Massen clParamMassen)
        {
            return Prepare_Massenberechnung(clDgm2, clPoly, clParamMassen, true);
        }

        internal void DlgDefineMassen_Closed(object sender, EventArgs e)
        {
            // Stores the result so the wait loop in Action_Massenberechnung can end.
            m_DlgDefineMassenDialogResult = m_DlgDefineMassen.DialogResult;
        }

        public DGM_Result Action_Massenberechnung(CL_dorvoVioRAW clDgm2, ref CL_aldenorDGM_Parameter_Massen clParamMassen, bool bDefaultGrid)
        {
            bool bResult;
            double dAuftrag;
            double dAbtrag;
            double dGrundflaecheAuftrag;
            double dGrundflaecheAbtrag;
            string csNewLayer1 = "0";
            string csNewLayer2 = "0";
            DialogResult eResult = DialogResult.Cancel;
            Frm_aldenorDGM_DelLayer clDlgDelLayer = null;

            // The default grid is set before the dialog opens, so the dialog starts from it.
            if (bDefaultGrid)
                clParamMassen.DefineDefaultGrid(this, clDgm2);

            // Reset to None first, because the loop below waits for the Closed handler to change
            // this value.
            m_DlgDefineMassenDialogResult = DialogResult.None;
            m_DlgDefineMassen = new Frm_aldenorDGM_Massenberechnung(this, clParamMassen);
            m_DlgDefineMassen.Closed += new EventHandler(DlgDefineMassen_Closed);
            // Show does not block, so the loop below pumps messages until the dialog closes.
            m_DlgDefineMassen.Show();

            while (m_DlgDefineMassenDialogResult == DialogResult.None)
                try { System.Windows.Forms.Application.DoEvents(); }
                catch { };

            try
            {
                // Any result other than OK aborts; the finally block drops the dialog reference on
                // both paths.
                if (m_DlgDefineMassenDialogResult != DialogResult.OK)
                {
                    return DGM_Result.DGM_RES_DIALOG_ABORTED;
                }
                // Replaces the caller's parameter object through the ref argument with the values
                // edited in the dialog.
                clParamMassen = m_DlgDefineMassen.DefinedParameter;
            }
            finally
            {
                m_DlgDefineMassen = null;
            }

            // Layers are only checked when something is drawn, either the fill surface or the
            // grid.
            if (clParamMassen.m_bDrawAufAbtrag || clParamMassen.m_bMitRaster)
            {
                CreateLayerNamen_Massenberechnung(clDgm2, out csNewLayer1, out csNewLayer2);

                bool bExistLayer1 = CL_aldenorVDRAW.LayerExist(csNewLayer1, m_clVdDocument);
                bool bExistLayer2 = CL_aldenorVDRAW.LayerExist(csNewLayer2, m_clVdDocument);
                if (bExistLayer1 || bExistLayer2)
                {
                    // The dialog is given the first name when the first exists, otherwise the
                    // second.
                    string csLayer = bExistLayer1 ? csNewLayer1 : csNewLayer2;
                    var eDelLayerItems = eDgmDelLayerItems.DGM_DLI_ALL;

                    using (clDlgDelLayer = new Frm_aldenorDGM_DelLayer(csLayer))
                    {
                        eResult = clDlgDelLayer.ShowDialog();
                        if (eResult != DialogResult.OK) return DGM_Result.DGM_RES_DIALOG_ABORTED;
                        eDelLayerItems = clDlgDelLayer.DelLayerItems;
                    }

                    // NONE keeps the old items; otherwise each existing layer is cleared in the
                    // chosen mode, fill items by the MAS_FL key, texts by the MAS_TXT key and grid
                    // lines by the MAS_GRID key.
                    if (eDelLayerItems != eDgmDelLayerItems.DGM_DLI_NONE)
                    {
                        if (bExistLayer1)
                            DropOnLayer(csNewLayer1, DGM_XDKZ_MAS_FL, eDelLayerItems);
                        if (bExistLayer2)
                        {
                            DropOnLayer(csNewLayer2, DGM_XDKZ_MAS_TXT, eDelLayerItems);
                            DropOnLayer(csNewLayer2, DGM_XDKZ_MAS_GRID, eDelLayerItems);
                        }
                    }
                }
            }

            // Every interactive run forces m_bCreateREB22 on, whatever the dialog returned.
            clParamMassen.m_bCreateREB22 = true;
            bResult = Massenberechnung(clDgm2, clParamMassen, csNewLayer1, csNewLayer2, out dAuftrag, out dAbtrag, out dGrundflaecheAuftrag, out dGrundflaecheAbtrag);

            if (bResult == false)
                return DGM_Result.DGM_RES_ERR_MASSENBERECHNUNG;

            return DGM_Result.DGM_RES_OK;
        }

        public DGM_Result Action_Massenberechnung(CL_dorvoVioRAW clDgm2, ref CL_aldenorDGM_Parameter_Massen clParamMassen)
        {
            return Action_Massenberechnung(clDgm2, ref clParamMassen, true);
        }

        public DGM_Result Action_Massenberechnung(CL_dorvoVioRAW clDgm2, PolyLine3D clPoly,
                                                       ref CL_aldenorDGM_Parameter_Massen clParamMassen, bool bDefaultGrid)
        {

            // Any clipping error is passed on unchanged and no dialog is shown.
            DGM_Result eResult = Prepare_Massenberechnung(clDgm2, clPoly, clParamMassen, bDefaultGrid);

            if (eResult != DGM_Result.DGM_RES_OK)
                return eResult; //bei zu wenig Punkte gehts einfach aus

            return Action_Massenberechnung(clDgm2, ref clParamMassen, bDefaultGrid);
        }

        public DGM_Result Action_Massenberechnung(CL_dorvoVioRAW clDgm2, PolyLine3D clPoly,
                                                        ref CL_aldenorDGM_Parameter_Massen clParamMassen)
        {
            return Action_Massenberechnung(clDgm2, clPoly, ref clParamMassen, true);
        }
        //STARTEN DER FAST-MASSENBERECHNUNG ohne Unterlagen
        public DGM_Result Action_MassenberechnungEX(CL_dorvoVioRAW clDgm2, CL_aldenorDGM_Parameter_Massen clParamMassen,
                                                         out double dAuftrag, out double dAbtrag, out double dGrundflaecheAuftrag, out double dGrundflaecheAbtrag)
        {
            // The out values are zeroed and then overwritten by Massenberechnung; no dialog runs
            // and existing layer content is kept.
            dAuftrag = 0;
            dAbtrag = 0;
            dGrundflaecheAuftrag = 0;
            dGrundflaecheAbtrag = 0;
            string csNewLayer1;
            string csNewLayer2;
            CreateLayerNamen_Massenberechnung(clDgm2, out csNewLayer1, out csNewLayer2);
            bool bResult = Massenberechnung(clDgm2, clParamMassen, csNewLayer1, csNewLayer2, out dAuftrag, out dAbtrag, out dGrundflaecheAuftrag, out dGrundflaecheAbtrag);
            if (bResult == false)
                return DGM_Result.DGM_RES_ERR_MASSENBERECHNUNG;
            else
                return DGM_Result.DGM_RES_OK;
        }

        public void Action_ContourLinesMassenBilanz()
        {
            Frm_aldenorDGM_Isolinien clDlg = new Frm_aldenorDGM_Isolinien(this, E_aldenorDGM_DlgColor.ShowBoth);

            var eResult = DialogResult.OK;
            // Each round shows the contour dialog, asks about old contour layers, draws, then asks
            // whether to repeat; Cancel at any step ends the loop.
            do
            {
                if (clDlg.ShowDialog() != DialogResult.OK) return;
                eResult = Dlg_DelIsoLayer();
                if (eResult == DialogResult.Cancel) return;
                CreateContourLines();
                eResult = MessageBox.Show(dorvoVioRes.IDS_DGM_32460, dorvoVioRes.FrmHeader_Query, MessageBoxButtons.YesNo);
            } while (eResult == DialogResult.Yes);
        }
        public void Action_Durchdringungslinien(CL_dorvoVioRAW clDgm2)
        {
            // The base method fills ContourLines, which is read here; with no lines nothing is
            // drawn and no dialog appears.
            base.Durchdringungslinien(clDgm2);
            if (ContourLines.Count > 0)
            {
                string csNewLayer = CL_aldenorVDRAW.CreateLayerName(Application.PraefixLayerDLINE, BaseName);
                string newLayerName = CL_aldenorVDRAW.CreateLayerName(csNewLayer, "_");
                csNewLayer = CL_aldenorVDRAW.CreateLayerName(newLayerName, clDgm2.BaseName);
                var eDelLayerItems = eDgmDelLayerItems.DGM_DLI_ALL;

                // Lines are only drawn when the layer dialog returns OK; old items are dropped by
                // the RAS key in the chosen mode.
                var eResult = Dlg_CheckLayerExist(csNewLayer, out eDelLayerItems);

                if (eResult == DialogResult.OK)
                {
                    if (eDelLayerItems != eDgmDelLayerItems.DGM_DLI_NONE)
                        DropOnLayer(csNewLayer, DGM_XDKZ_RAS, eDelLayerItems);

                    DrawContourLines(csNewLayer, System.Drawing.Color.Red);   // Isolinien zeichnen
                }
            }
        }

        private void WriteMessageOfSelectedItems()
        {
            // The message shows the total count of selected items, then break lines, then border
            // lines.
            m_clVdDocument.Prompt(string.Format("\r\n" + dorvoVioRes.IDS_DGM_32324, (m_SS_Rand.Count + m_SS_Bruch.Count + m_SS_Sonst.Count), m_SS_Bruch.Count, m_SS_Rand.Count));
            m_clVdDocument.Prompt(null);
        }

        private void AddEntityToSelection(
            vdHandle vdNewHandle,
            SelectionType eSelType,
            bool bDoMsg)
        {
            // Each handle sits in at most one of the three lists; moving it removes it from the
            // others, and it is highlighted only when newly added to the target list.
            switch (eSelType)
            {
                case SelectionType.SEL_SONST:
                    if (m_SS_Bruch.Contains(vdNewHandle))
                        m_SS_Bruch.Remove(vdNewHandle);
                    if (m_SS_Rand.Contains(vdNewHandle))
                        m_SS_Rand.Remove(vdNewHandle);
                    if (!m_SS_Sonst.Contains(vdNewHandle))
                    {
                        m_SS_Sonst.Add(vdNewHandle);
                        CL_aldenorVDRAW.HighLightEntity(m_clVdDocument, vdNewHandle, true);
                    }
                    break;
                case SelectionType.SEL_RAND:
                    if (m_SS_Bruch.Contains(vdNewHandle))
                        m_SS_Bruch.Remove(vdNewHandle);
                    if (m_SS_Sonst.Contains(vdNewHandle))
                        m_SS_Sonst.Remove(vdNewHandle);
                    if (!m_SS_Rand.Contains(vdNewHandle))
                    {
                        m_SS_Rand.Add(vdNewHandle);
                        CL_aldenorVDRAW.HighLightEntity(m_clVdDocument, vdNewHandle, true);
                    }
                    break;
                case SelectionType.SEL_BRUCH:
                    if (m_SS_Rand.Contains(vdNewHandle))
                        m_SS_Rand.Remove(vdNewHandle);
                    if (m_SS_Sonst.Contains(vdNewHandle))
                        m_SS_Sonst.Remove(vdNewHandle);
                    if (!m_SS_Bruch.Contains(vdNewHandle))
                    {
                        m_SS_Bruch.Add(vdNewHandle);
                        CL_aldenorVDRAW.HighLightEntity(m_clVdDocument, vdNewHandle, true);
                    }
                    break;
            }
            // Adding a handle already in the target list changes nothing but still prints the
            // counts when bDoMsg is set.
            if (bDoMsg)
                WriteMessageOfSelectedItems();
        }

        internal bool GetSymbolsKoordPktNr(vdHandle vdObjHandle, out aldenorPointAttr clPoint)
        {
            clPoint = new aldenorPointAttr();
            // Returns false for a null handle; any failure in lookup or reading the insert,
            // including a handle that is not an insert, also returns false.
            if (vdObjHandle == null) return false;
            try
            {
                vdInsert clIns = m_clVdDocument.FindFromHandle(vdObjHandle, typeof(vdInsert)) as vdInsert;
                clPoint.m_clPoint.Set(clIns.InsertionPoint.x, clIns.InsertionPoint.y, clIns.InsertionPoint.z);
                // The point number comes from the first attribute and is set only when the insert
                // has attributes.
                if (clIns.Attributes.Count > 0) clPoint.m_csPunktnr = clIns.Attributes[0].ValueString;

            }
            catch
            {
                return false;
            }
            return true;
        }

        private void AddSelectedPunkte()
        {
            aldenorPointAttr clPoint2 = null;
            Point3D clKoord2 = null;
            int index = -1;
            // First pass adds only symbols with a point number; since tolerance 0.0 needs an exact
            // coordinate match, a numbered symbol and a plain point at the same place leave the
            // numbered one.
            foreach (var vdObjHandle in m_SS_Sonst)
            {
                if (!CL_aldenorVDRAW.IsBlockRefObject(m_clVdDocument, vdObjHandle)) continue;
                if (!GetSymbolsKoordPktNr(vdObjHandle, out clPoint2)) continue; //1. Durchlauf nur Symbole mit KOOR und PKT !!
                if (clPoint2.m_csPunktnr == null) continue;
                if (!Punkte.PunktExistiert(clPoint2.m_clPoint, 0.0, ref index))
                    Punkte.AddNewPunkt(clPoint2.m_clPoint, clPoint2.m_csPunktnr, ref index);
            }
            // Second pass adds unnumbered symbols, drawing points and every vertex of 3D lines,
            // each only when no point exists at exactly that position.
            foreach (var vdObjHandle in m_SS_Sonst)
            {
                if (CL_aldenorVDRAW.IsBlockRefObject(m_clVdDocument, vdObjHandle))
                {
                    if (!GetSymbolsKoordPktNr(vdObjHandle, out clPoint2)) continue; //2.Durchlauf nur Symbole ohne Punktnummern !
                    if (clPoint2.m_csPunktnr != null) continue;
                    if (!Punkte.PunktExistiert(clPoint2.m_clPoint, 0.0, ref index))
                        Punkte.AddNewPunkt(clPoint2.m_clPoint, clPoint2.m_csPunktnr, ref index);
                }
                else if (CL_aldenorVDRAW.IsVDrawPoint(m_clVdDocument, vdObjHandle))
                {
                    //erstmal nur ein Punkt berücksichtigen
                    if (!CL_aldenorVDRAW.GetVDrawPointPosition(m_clVdDocument, vdObjHandle, ref clKoord2))
                        continue;
                    if (!Punkte.PunktExistiert(clKoord2, 0.0, ref index))
                        Punkte.AddNewPunkt(clKoord2, null, ref index);
                }
                else if (CL_aldenorVDRAW.Is3DLineObject(m_clVdDocument, vdObjHandle))
                {
                    var GeoPolyLine2 = CL_aldenorVDRAW.GetPolyVekFromEntity(m_clVdDocument, vdObjHandle, false);
                    for (int i = 0; i < GeoPolyLine2.Count; i++)
                    {
                        if (!Punkte.PunktExistiert(GeoPolyLine2[i], 0.0, ref index))
                            Punkte.AddNewPunkt(GeoPolyLine2[i], null, ref index);
                    }
                }
            }
        }

        private void AddSelectedPolygone()
        {
            foreach (var vdObjHandle in m_SS_Bruch)
            {
                if (CL_aldenorVDRAW.Is3DLineObject(m_clVdDocument, vdObjHandle))
                {
                    var GeoPolyLine1 = CL_aldenorVDRAW.GetPolyVekFromEntity(m_clVdDocument, vdObjHandle, false);
                    // Each break line is checked for closure and added as a break polygon built
                    // against the current points.
                    GeoPolyLine1.CheckClosed();
                    // Bruchkanten angeben
                    Bruchkanten.Add(new CL_aldenorDGM_POLYGON(GeoPolyLine1, E_aldenorDGM_Poly.eDgmPoly_Break, Punkte, 0.0));
                    // The flag is updated after each add, so it is true once any break line is
                    // added.
                    MitBruchkanten = Bruchkanten.Count > 0;
                }
            }
            // Only the first border handle is used; the border is always marked closed.
            if (m_SS_Rand.Count > 0)
            {
                var vdObjHandleBorder = m_SS_Rand[0];
                if (CL_aldenorVDRAW.Is3DLineObject(m_clVdDocument, vdObjHandleBorder))
                {
                    var GeoPolyLine = CL_aldenorVDRAW.GetPolyVekFromEntity(m_clVdDocument, vdObjHandleBorder, false);
                    GeoPolyLine.Closed = true;
                    // Randkante angeben
                    Rand = new CL_aldenorDGM_POLYGON(GeoPolyLine, E_aldenorDGM_Poly.eDgmPoly_Border, Punkte, 0.0);
                    MitAussenrand = Rand.Count > 0;
                }
            }
        }

        private void SaveSelectedEntities(string csFileName)
        {
            // Old output files are removed before anything is added or written.
            RemoveFiles(csFileName, 1044);
            if (m_SS_Sonst.Count > 0)
            {
                // Points are added before polygons, because polygon construction receives the
                // Punkte collection.
                AddSelectedPunkte();
            }
            //Bruch-/Randkanten behandeln
            if (m_SS_Bruch.Count > 0 ||
                 m_SS_Rand.Count > 0)
            {
                AddSelectedPolygone();
            }
            // FileName_Pkt must be set before SaveKooBrkRnd, which writes the data.
            FileName_Pkt = csFileName;
            SaveKooBrkRnd();
        }

        private void SaveSelectedEntities()
        {
            // Returns without saving when the file query fails; otherwise the chosen path becomes
            // the default.
            if (!QueryKooDateinameForOutput(dorvoVioRes.IDS_DGM_30954, Application.DefaultDataPath))
                return;
            Application.SetDefaultPath(FileName_Pkt);
            SaveSelectedEntities(FileName_Pkt);
        }

        #endregion

        #region Procedural Section
        #region Helper Functions
        /// <summary>
        /// erwartet keywords der Form :  BUTTON_DGM_DATA_TIN_ein;Punkte,Bruch-,Randkanten und Text einlesen
        /// Rückgabe : der erste Schlüssel mit dem Schlüsselwort BUTTON_DGM_DATA_TIN_ein;  
        /// Rückgabe : BUTTON_DGM_DATA_TIN_ein
        /// </summary>
        /// <param name="csKeywordString"></param>
        /// <returns></returns>
        public static string KeyWord(string csKeywordString)
        {
            // Null or empty input gives an empty string; without a semicolon the whole string
            // comes back, e.g. "ABC" gives "ABC", while ";x" gives an empty string.
            if (String.IsNullOrEmpty(csKeywordString))
                return string.Empty;
            string[] csResults = csKeywordString.Split(new Char[] { ';' });
            return csResults[0];
        }
        #endregion


        #endregion
    }
}
