/*
 * Feeds points into a dynamically growing DGM, gathers DGM names and layers from VectorDraw
 * selections through the application's XProperties, lets the user pick a DGM in the drawing to
 * load, and runs the interactive edits that swap the common edge of two triangles or delete
 * triangles. The dynamic part keeps three parallel point lists with a status, a start index and an
 * end index; DynDGM_Add_Points grows these lists and, after each inserted sequence, trims them and
 * resets the state. Each public Edit_ method saves the plot parameters, sets display flags, runs
 * its i-prefixed prompt loop until the user exits, then restores the parameters.
 */
using System;
using System.Collections.Generic;
using System.IO;

using VectorDraw.Professional.vdCollections;
using VectorDraw.Actions;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Geometry;
using System.Windows.Forms;

using aldenor.GEO;
using aldenor.VDRAW;
using aldenor.DGM;
using aldenor.Tools;
using aldenor.DGM_VD.Properties;

namespace aldenor.DGM_VD
{
    public partial class CL_dorvoVioRAW : CL_aldenorDGM
    {
        #region "dyn_DGM_METHODS"
        /// <summary>
        /// Appends one left, middle and right point and advances the sequence state. Status 0 or
        /// below searches for a start, status 1 searches for an end, and status 2 inserts and
        /// saves. The status is read again after each search, so a single call can go from
        /// searching to inserting. A call that finds the status already at 2 or above only stores
        /// and counts the points.
        /// </summary>
        public DGM_Result DynDGM_Add_Points(aldenor.GEO.Point3D clPointLi, aldenor.GEO.Point3D clPointMi, aldenor.GEO.Point3D clPointRe, bool bRedrawDGM, bool bColored,
            bool bDrawTempDGM, bool bDrawTempPkt)
        {
            DGM_Result nResult = DGM_Result.Ok;
            // Initializes with the Using_DGM algorithm when no dynamic DGM exists or any of the
            // three lists is missing, passing bRedrawDGM and bColored through.
            if (!this.IsDynDGM || this.m_vclDynDGM_Pkt_Li == null || this.m_vclDynDGM_Pkt_Mi == null || this.m_vclDynDGM_Pkt_Re == null)
                DynDGM_Init(bRedrawDGM, bColored, false, eDynDGM_Algorithmus.Using_DGM, 0.25, null, 30);
            
            // The three lists grow in step, so one index addresses the triple passed in one call.
            this.m_vclDynDGM_Pkt_Li.Add(new aldenor.GEO.Point3D(clPointLi));
            this.m_vclDynDGM_Pkt_Mi.Add(new aldenor.GEO.Point3D(clPointMi));
            this.m_vclDynDGM_Pkt_Re.Add(new aldenor.GEO.Point3D(clPointRe));
            if (this.m_eDynDGM_Algorithmus == eDynDGM_Algorithmus.Using_Grid2D)
            {
                // Grid2D only: widens the grid to cover the left-right box plus a margin of 10
                // grid steps. For example, Li.X 100, Re.X 110 and Step_RX 0.5 give X from 95 to
                // 115. The same Step_RX margin is used for Y.
                double dX1 = Math.Min(clPointLi.X, clPointRe.X) - 10 * this.m_clDynDGM_Grid.Step_RX;
                double dX2 = Math.Max(clPointLi.X, clPointRe.X) + 10 * this.m_clDynDGM_Grid.Step_RX;
                double dY1 = Math.Min(clPointLi.Y, clPointRe.Y) - 10 * this.m_clDynDGM_Grid.Step_RX;
                double dY2 = Math.Max(clPointLi.Y, clPointRe.Y) + 10 * this.m_clDynDGM_Grid.Step_RX;
                this.DynDGM_CheckRangeOfGrid(dX1, dX2, dY1, dY2, 0);
            }
            // Counting happens before any early return, so every stored triple is counted.
            this.m_nDynDGM_CountPoints++;
            if (this.m_nDynDGM_Status >= 2)
                return DGM_Result.Ok;

            if (this.m_nDynDGM_Status <= 0)
            {
                // Without a start, the triple stays stored for later calls and the caller gets
                // Insert_NotStartOfSequence.
                if (this.DynDGM_FindStartOfSequence() == false)
                    return DGM_Result.Insert_NotStartOfSequence;
            }
            if (this.m_nDynDGM_Status == 1)
            {
                if (this.DynDGM_FindEndOfSequence(bDrawTempPkt) == false)
                    return DGM_Result.Insert_NotEndOfSequence;
            }
            if (this.m_nDynDGM_Status == 2)
            {
                try
                {
                    // Saving runs only when the insertion reports success. Any exception from
                    // inserting or saving becomes ERR_DGM_WriteFile instead of propagating.
                    if (this.DynDGM_InsertSequence(bDrawTempDGM) == true)
                    {
                        switch (this.m_eDynDGM_Algorithmus)
                        {
                        case eDynDGM_Algorithmus.Using_DGM:
                            // The saved file depends on the algorithm: the DGM file for Using_DGM
                            // and the extended grid file for Using_Grid2D.
                            nResult = SaveDgmToFile();
                            break;
                        case eDynDGM_Algorithmus.Using_Grid2D:
                            nResult = SaveGridExtendedToFile();
                            break;
                        }
                    }
                }
                catch
                {
                    nResult = DGM_Result.ERR_DGM_WriteFile;
                }
                
                // Drops the points up to and including m_nDynDGM_End from all three lists; End 4
                // removes five triples. This removal and the reset below run even when insertion
                // failed or threw, so the next call searches for a new start in the remaining
                // points.
                this.m_vclDynDGM_Pkt_Li.RemoveRange(0, this.m_nDynDGM_End + 1);
                this.m_vclDynDGM_Pkt_Mi.RemoveRange(0, this.m_nDynDGM_End + 1);
                this.m_vclDynDGM_Pkt_Re.RemoveRange(0, this.m_nDynDGM_End + 1);
                this.m_nDynDGM_Status = 0;
                this.m_nDynDGM_Start = -1;
                this.m_nDynDGM_End = -1;

                // The global direction is cleared together with the indices, so the next sequence
                // starts without it.
                this.m_dDynDGM_GlobalDirection = 0;
                // Grid2D skips the plane computation. For the other algorithm, a failure returns
                // ComputeEbene_NotSucceed, which replaces any save result and skips the redraw.
                if (this.m_eDynDGM_Algorithmus != eDynDGM_Algorithmus.Using_Grid2D)
                {
                    if (EbenenParameterBerechnen() == false)
                        return DGM_Result.ComputeEbene_NotSucceed;
                }
                // The redraw is optional and happens only after an insertion attempt.
                if (bRedrawDGM == true)
                    this.DynDGM_Draw(bColored);
            }

            // Ok unless saving failed or threw; the waiting states have already returned earlier.
            return nResult;
        }

        public DGM_Result DynDGM_Add_Points(aldenor.GEO.Point3D clPointLi, aldenor.GEO.Point3D clPointMi, aldenor.GEO.Point3D clPointRe, bool bRedrawDGM, bool bColored)
        {
            // Overload without temporary drawing of the DGM or of the points.
            return DynDGM_Add_Points(clPointLi, clPointMi, clPointRe, bRedrawDGM, bColored, false, false);
        }
        #endregion

        #region STATIC METHODS VdApplication

        /// <summary>
        /// ermitteln der Layernamen aller DGM-Elemente eines Auswahlsatzes
        /// </summary>
        public static List<string> GetListOfLayerNames(vdDocument clVdDocument, vdSelection VdSelection)
        {
            // -------------------------------
            // Variable: Private
            // -------------------------------
            List<string> clListLayerNames = new List<string>();

            // Collects each layer name once, in order of first appearance, from non-deleted
            // figures that IstDGM_Element accepts. An exception ends the scan but still returns
            // the names found so far.
            try
            {
                for (int nI = 0; nI < VdSelection.Count; nI++)
                {
                    vdFigure clVdFigure = VdSelection[nI];
                    if (clVdFigure.Deleted == true)
                        continue;

                    if (IstDGM_Element(clVdFigure) == true)
                    {
                        string csLayerName = clVdFigure.Layer.Name;
                        if (clListLayerNames.Contains(csLayerName) == false)
                            clListLayerNames.Add(csLayerName);
                    }
                }
            }
            catch
            {
            }

            return clListLayerNames;
        }


        /// <summary>
        /// ermitteln der Namen aller DGMs eines Auswahlsatzes
        /// </summary>
        /// <param name="clVdDocument"></param>
        /// <returns></returns>
        public static List<string> GetDgmsOfSelectionSet(vdDocument clVdDocument, vdSelection VdSelection)
        {
            List<string> clDgmNameCollection = new List<string>();

            try
            {
                // The DGM name is the first XProperty's value of each figure that IstDGM accepts;
                // deleted figures and figures without XProperties are skipped. Unlike
                // GetListOfLayerNames, an exception discards partial results and yields an empty
                // list.
                for (int nI = 0; nI < VdSelection.Count; nI++)
                {
                    vdFigure clVdFigure = VdSelection[nI];

                    vdXProperties clXProperties = clVdFigure.XProperties;
                    if ((clVdFigure.Deleted == true) || (clXProperties == null))
                        continue;

                    if (IstDGM(clXProperties) == true)
                    {
                        string csDgmName;
                        csDgmName = (string)clXProperties[0].PropValue;

                        if (clDgmNameCollection.Contains(csDgmName) == false)
                            clDgmNameCollection.Add(csDgmName);
                    }
                }
            }
            catch
            {
                clDgmNameCollection.Clear();
            }

            return clDgmNameCollection;
        }


        /// <summary>
        /// ermitteln der DGMs des aktuellen Auswahlsatzes
        /// </summary>
        /// <param name="clVdDocument"></param>
        /// <returns></returns>
        public static List<string> GetSelectedDgmsOfDrawing(vdDocument clVdDocument)
        {
            List<string> clDgmNameCollection = new List<string>();
            try
            {
                // A null current selection, or any exception, yields an empty list.
                vdSelection clVdSelection_ActualSelection = CL_aldenorVDRAW.GetActualSelectionSet(clVdDocument);
                if (clVdSelection_ActualSelection != null)
                    clDgmNameCollection = GetDgmsOfSelectionSet(clVdDocument, clVdSelection_ActualSelection);
            }
            catch
            {
                clDgmNameCollection.Clear();
            }

            return clDgmNameCollection;
        }


        /// <summary>
        /// auswählen aller bestehenden DGMs
        /// </summary>
        /// <param name="clVdDocument"></param>
        /// <returns></returns>
        public static List<string> GetDgmsOfDrawing(vdDocument clVdDocument)
        {
            List<string> clDgmNameCollection = new List<string>();
            // A temporary named selection, filtered by the application's XProperty, gathers all
            // candidate figures of the document. After the try it is emptied and removed from the
            // document's selections whether or not the scan failed, so nothing stays registered.
            vdSelection clVdSelection = clVdDocument.Selections.Add("SelectDGMs");
            vdFilterObject clFilterObject = new vdFilterObject();
            clFilterObject.XProperties.AddItem(m_csApplicationName);
            try
            {
                clVdSelection.FilterSelect(clFilterObject);
                clDgmNameCollection = GetDgmsOfSelectionSet(clVdDocument, clVdSelection);
            }
            catch
            {
                clDgmNameCollection.Clear();
            }

            clFilterObject = null;
            clVdSelection.RemoveAll();
            clVdDocument.Selections.RemoveItem(clVdSelection);

            return clDgmNameCollection;
        }


        /// <summary>
        /// auswählen aller Entities eines DGMs
        /// </summary>
        /// <param name="clVdDocument"></param>
        /// <returns></returns>
        public static vdSelection SelectAllEntitiesInDrawing(vdDocument clVdDocument, string csDgmName)
        {

            // Starts from all figures carrying the application's XProperty, then removes those
            // that IstDGM_Element does not assign to csDgmName.
            vdSelection clVdSelection = clVdDocument.Selections.Add("SelectDGM");
            vdFilterObject clFilterObject = new vdFilterObject();
            clFilterObject.XProperties.AddItem(m_csApplicationName);
            try
            {
                clVdSelection.FilterSelect(clFilterObject);

                // Walks backward so RemoveAt does not shift the indices still to be visited.
                // Deleted figures and figures without XProperties are not removed and stay in the
                // result.
                for (int nI = (clVdSelection.Count - 1); nI >= 0; --nI)
                {
                    vdFigure clVdFigure = clVdSelection[nI];

                    vdXProperties clXProperties = clVdFigure.XProperties;
                    if ((clVdFigure.Deleted == true) || (clXProperties == null))
                        continue;

                    if (IstDGM_Element(clXProperties, csDgmName) == false)
                    {
                        clVdSelection.RemoveAt(nI);
                        continue;
                    }
                }
            }
            catch
            {
                // On any exception the selection is removed from the document and null is
                // returned. On success the returned selection stays registered as "SelectDGM" in
                // clVdDocument.Selections, and the caller has to remove it.
                clFilterObject = null;
                clVdSelection.RemoveAll();
                clVdDocument.Selections.RemoveItem(clVdSelection);
                clVdSelection = null;
            }

            return clVdSelection;
        }


        /// <summary>
        /// mit Picker eLang DGM-Dateinamen auswählen
        /// </summary>
        /// <returns></returns>
        public bool SelectInDwg()
        {
            // Repeats the pick until a DGM figure with a non-empty name is chosen; only Cancel
            // leaves with false. Inside the do-while, continue jumps to the condition, which is
            // false for every status except Success, so each continue restarts the pick.
            string csFileName = string.Empty;
            gPoint clGPoint = new gPoint();
            vdFigure clVdFigure = null;
            StatusCode nStatus = StatusCode.Error;
            do
            {
                try
                {
                    // -------------------------------
                    // Anzeige Auswahlmenü
                    // -------------------------------
                    m_clVdDocument.Prompt(dorvoVioRes.IDS_DGM_32392);

                    nStatus = m_clVdDocument.ActionUtility.getUserEntity(out clVdFigure, out clGPoint);
                    m_clVdDocument.Prompt(null);

                    // -------------------------------
                    // Abbruch ---------
                    // -------------------------------
                    if (nStatus == StatusCode.Cancel)
                    {
                        return false;
                    }
                    // -------------------------------
                    // Wiederholung ----
                    // -------------------------------
                    if (nStatus != StatusCode.Success)
                    {
                        continue;
                    }
                    // Reset so that every following continue repeats the pick; only the end of the
                    // try sets Success.
                    nStatus = StatusCode.Error;
                    vdXProperties clVdPropertie = clVdFigure.XProperties;
                    if (clVdPropertie == null)
                    {
                        continue;
                    }

                    csFileName = string.Empty;
                    if (IstDGM(clVdPropertie) == true)
                        csFileName = (string)clVdPropertie[0].PropValue;

                    // Non-DGM figures give an empty name, which leads to a message in the prompt
                    // line and another pick.
                    if (string.IsNullOrEmpty(csFileName) == true)
                    {
                        m_clVdDocument.Prompt(string.Format ("\r\n{0}", dorvoVioRes.IDS_DGM_32390));
                        m_clVdDocument.Prompt(null);
                        continue;
                    }
                    nStatus = StatusCode.Success;
                }
                catch (Exception e)
                {
                    // Exceptions are shown in a message box and the pick repeats, since the status
                    // is not Success.
                    MessageBox.Show(dorvoVioRes.ERR_PickingDGM + e.Message);
                }
            } while (nStatus != StatusCode.Success);
            // The point file name is the picked name plus the FileExt_koo resource extension,
            // placed in the application's default data folder.
            csFileName = Path.Combine(Application.DefaultDataPath, 
                string.Format("{0}{1}", csFileName, dorvoVioRes.FileExt_koo));
        
            FileName_Pkt = csFileName;

            bool bNeuinitialisieren = false;
            try
            {

                // If the FileName_Dg1 file is missing, the user decides: No returns false, and Yes
                // asks for another file through QueryDateinameForInput. An exception while
                // checking also leads to that query.
                if (File.Exists(this.FileName_Dg1) == false)
                {
                    string csMsg = string.Format (
                        CL_aldenorString.DefLines(dorvoVioRes.ERR_OpenDG1File1),
                        this.FileName_Dg1);                 
                    DialogResult nResultAns = MessageBox.Show(
                        csMsg,
                        "aldenorDGM_CAD", MessageBoxButtons.YesNo);
                    if (nResultAns == DialogResult.No)
                        return false;
                    bNeuinitialisieren = true;
                }
            }
            catch
            {
                bNeuinitialisieren = true;
            }

            if (bNeuinitialisieren == true)
            {
                m_clVdDocument.Prompt(string.Format(
                    "\r\n" + dorvoVioRes.IDS_DGM_32391, this.FileName_Dg1));
                m_clVdDocument.Prompt(null);

                if (QueryDateinameForInput(dorvoVioRes.IDS_DGM_30900, this.Application.DefaultDataPath) == false)
                    return false;
            }

            // Once a file name is settled, LoadKomplett decides the final result.
            return LoadKomplett(false);
        }

        #endregion	 // end region ----- STATIC METHODS VdApplication




        #region PUBLIC INSTANCE METHODS VdApplication



        #region Edit Data    
        /// <summary>
        /// Compares the active layout's view center (in 2D) and size with clAktView. When they
        /// differ, it stores the new view in clAktView, so the next call compares against the
        /// latest view. With bInitialisieren it just stores the view and returns true. The edit
        /// loops use a true result to redraw after a pan or zoom.
        /// </summary>
        public bool EditAktViewModified(ref CL_VdView clAktView, bool bInitialisieren)
        {
            CL_VdView clNewView = new CL_VdView();
            clNewView.GetActiveLayOut(m_clVdDocument);

            if (bInitialisieren == true)
            {
                clAktView = clNewView;
                return true;
            }
            if (clAktView.ViewCenter.IDENT_2D(clNewView.ViewCenter) == false ||
                clAktView.ViewSize != clNewView.ViewSize)
            {
                clAktView = clNewView;
                return true;
            }
            return false;
        }


        /// <summary>
        /// Returns the index of the first point whose 2D distance is strictly below the capture
        /// radius, or -1. As a side effect it copies that point's height into clOldPoint.Z. With
        /// radius 0.1, a point 0.05 away in plan matches regardless of its height.
        /// </summary>
        internal int EditGetPunkt(Point3D clOldPoint)
        {
            for (int nI = 0; nI < this.Punkte.Count; nI++)
            {
                if (this.Punkte[nI].Koordinaten.Distance2D(clOldPoint) < this.Application.m_dPktFangRadius)
                {
                    clOldPoint.Z = this.Punkte[nI].Koordinaten.Z;
                    return nI;
                }
            }

            return -1;
        }


        /// <summary>
        /// Unlike EditGetPunkt, this uses the 3D distance and changes every point within the
        /// capture radius, not only the first. It redraws only when at least one height changed and
        /// bAutoNeuzeich is set.
        /// </summary>
        internal bool EditHoehe(Point3D clOldPoint, Point3D clNewPoint, bool bAutoNeuzeich)
        {
            bool bResult = false;
            for (int nI = 0; nI < this.Punkte.Count; nI++)
            {
                if (this.Punkte[nI].Koordinaten.Distance3D(clOldPoint) < this.Application.m_dPktFangRadius)
                {
                    this.Punkte[nI].Koordinaten.Z = clNewPoint.Z;
                    bResult = true;
                }
            }
            if (bResult & bAutoNeuzeich)
                GrDraw(CL_aldenorDGM_App.Defaults.EditColor, false);
            return bResult;
        }


        /// <summary>
        /// Prompt loop for swapping the common edge of two adjacent triangles. The user picks a
        /// point in the first triangle, then one in the second; the loop checks adjacency,
        /// convexity and breaklines, confirms and swaps. After each attempt it starts over with a
        /// new first triangle, until eXit or a null input. getUserPoint yields null, a keyword
        /// string or a gPoint; any other result repeats the prompt.
        /// </summary>
        internal bool iEdit_DreieckeTauschen(ref CL_VdView clAktView, bool bAutoNeuzeich, bool bNoConfimation, bool bRegenDGM)
        {
            bool bDreieckGetauscht = false;
            bool bAbbruch = false;
            Point3D clPoint3D_Select1 = new Point3D();
            Point3D clPoint3D_Select2 = new Point3D();
            CL_aldenorDGM_TRIANG clSelect_1 = null;
            CL_aldenorDGM_TRIANG clSelect_2 = null;
            int nIndexOfSelect_1 = -1;
            int nIndexOfSelect_2 = -1;
            int nISelect1_Pkt1, nISelect1_Pkt2, nISelect1_Pkt3;
            int nISelect2_Pkt1, nISelect2_Pkt2, nISelect2_Pkt3;
            int nIKantePkt1, nIKantePkt2, nIGegenPkt1, nIGegenPkt2;
            string[] asKeyWords_Startdreieck = new string[] { dorvoVioRes.KeyWord_eXit };
            string[] asKeyWords_Zweitdreieck = new string[] { dorvoVioRes.KeyWord_First, dorvoVioRes.KeyWord_eXit };


            StatusCode nStatus = StatusCode.Error;

            gPoint clGPoint_Select1 = null;
            gPoint clGPoint_Select2 = null;

            while (true)
            {
                do
                {
                    // -------------------------------
                    // Layout wurde geändert
                    // -------------------------------
                    if (EditAktViewModified(ref clAktView, false) && bAutoNeuzeich)
                        GrDraw(CL_aldenorDGM_App.Defaults.EditColor, false, bRegenDGM);

                    // -------------------------------
                    // Erster Punkt ----------
                    // -------------------------------
                    // -------------------------------
                    // Anzeige Auswahlmenü
                    // -------------------------------
                    m_clVdDocument.Prompt(dorvoVioRes.IDS_DGM_32395);
                    // Only eXit is accepted as a keyword for the first triangle.
                    m_clVdDocument.ActionUtility.SetAcceptedStringValues(asKeyWords_Startdreieck, string.Empty);
                    object comm = m_clVdDocument.ActionUtility.getUserPoint();
                    m_clVdDocument.Prompt(null);

                    // -------------------------------
                    // Abbruch der Funktion
                    // -------------------------------
                    if (comm == null)
                    {
                        bAbbruch = true;
                        break;
                    }

                    nStatus = StatusCode.Error;

                    // Tastatureingabe

                    if (comm is string)
                    {
                        string csAbwahl = comm as string;
                        if (csAbwahl.Equals(KeyWord(dorvoVioRes.KeyWord_eXit)))
                        {
                            bAbbruch = true;
                            break;
                        }
                    }
                    else if (comm is gPoint)
                    {
                        clGPoint_Select1 = comm as gPoint;
                        nStatus = StatusCode.Success;
                    }


                } while (nStatus == StatusCode.Error);

                if (bAbbruch)
                    break;

                // Only x, y and z of the picked point are used for the triangle search.
                clPoint3D_Select1.Set(clGPoint_Select1.x, clGPoint_Select1.y, clGPoint_Select1.z);
                // A point outside every triangle gives a negative index and restarts the first
                // pick.
                nIndexOfSelect_1 = SucheDreieckFuerPkt(clPoint3D_Select1, 0);

                if (nIndexOfSelect_1 < 0)
                    continue;

                clSelect_1 = this.Dreiecke[nIndexOfSelect_1];
                nISelect1_Pkt1 = clSelect_1.m_lIndPkt1;
                nISelect1_Pkt2 = clSelect_1.m_lIndPkt2;
                nISelect1_Pkt3 = clSelect_1.m_lIndPkt3;

                // -------------------------------
                // ausgewähltes Dreieck markieren
                // -------------------------------
                nIndexOfSelect_2 = -1;
                // Highlights the first triangle in red; -1 means there is no second triangle yet.
                GrDraw_SelectedTriangles(nIndexOfSelect_1, nIndexOfSelect_2, System.Drawing.Color.Red, false);
                do
                {
                    do
                    {
                        // -------------------------------
                        // Layout wurde geändert
                        // -------------------------------
                        if (EditAktViewModified(ref clAktView, false) && bAutoNeuzeich)
                        {
                            GrDraw(CL_aldenorDGM_App.Defaults.EditColor, false, bRegenDGM);
                            GrDraw_SelectedTriangles(nIndexOfSelect_1, nIndexOfSelect_2, System.Drawing.Color.Red, false);
                        }
                        // -------------------------------
                        // Zweiter Punkt ---------
                        // -------------------------------
                        // -------------------------------
                        // Anzeige Auswahlmenü
                        // -------------------------------
                        m_clVdDocument.Prompt(dorvoVioRes.IDS_DGM_32398);

                        // For the second triangle, First is accepted as well; it returns to
                        // picking a new first triangle.
                        m_clVdDocument.ActionUtility.SetAcceptedStringValues(asKeyWords_Zweitdreieck, string.Empty);
                        object comm_2 = m_clVdDocument.ActionUtility.getUserPoint();
                        m_clVdDocument.Prompt(null);

                        // -------------------------------
                        // Abbruch der Funktion
                        // -------------------------------
                        if (comm_2 == null)
                        {
                            bAbbruch = true;
                            break;
                        }

                        nStatus = StatusCode.Error;

                        // Tastatureingabe

                        if (comm_2 is string)
                        {
                            // -------------------------------
                            // Ab Schritt 2
                            // -------------------------------
                            if (EditAktViewModified(ref clAktView, false) && bAutoNeuzeich)
                            {
                                GrDraw(CL_aldenorDGM_App.Defaults.EditColor, false, bRegenDGM);
                                GrDraw_SelectedTriangles(nIndexOfSelect_1, nIndexOfSelect_2, System.Drawing.Color.Red, false);
                            }
                            string csAbwahl = comm_2 as string;
                            // -------------------------------
                            // exit
                            // -------------------------------
                            if (csAbwahl.Equals(KeyWord(dorvoVioRes.KeyWord_eXit)))
                            {
                                bAbbruch = true;
                                break;
                            }
                            
                            if ((csAbwahl.Equals(KeyWord(dorvoVioRes.KeyWord_First))))
                            {
                                // -------------------------------
                                // neuer Startpunkt
                                // -------------------------------
                                nStatus = StatusCode.Cancel;
                                break;
                            }
                        }
                        else if (comm_2 is gPoint)
                        {
                            clGPoint_Select2 = comm_2 as gPoint;
                            nStatus = StatusCode.Success;
                        }

                    } while (nStatus == StatusCode.Error);

                    if (bAbbruch)
                        break;

                    if (nStatus == StatusCode.Cancel)
                    {
                        // First ends up here: the status is reset to Error and the middle loop is
                        // left, so the outer loop asks for a new first triangle instead of ending.
                        nStatus = StatusCode.Error;
                        break;
                    }

                    clPoint3D_Select2.Set(clGPoint_Select2.x, clGPoint_Select2.y, clGPoint_Select2.z);
                    nStatus = StatusCode.Error;
                    // The first triangle's index is passed to the search. A miss asks again for
                    // the second point while the first triangle stays selected.
                    nIndexOfSelect_2 = SucheDreieckFuerPkt(clPoint3D_Select2, nIndexOfSelect_1);

                    if (nIndexOfSelect_2 < 0)
                        continue;

                    clSelect_2 = this.Dreiecke[nIndexOfSelect_2];
                    nISelect2_Pkt1 = clSelect_2.m_lIndPkt1;
                    nISelect2_Pkt2 = clSelect_2.m_lIndPkt2;
                    nISelect2_Pkt3 = clSelect_2.m_lIndPkt3;

                    nIKantePkt1 = -1;
                    nIKantePkt2 = -1;
                    nIGegenPkt1 = -1;
                    nIGegenPkt2 = -1;

                    // Finds the vertex of the first triangle that is not in the second; the other
                    // two vertices form the candidate common edge. For triangles (5,7,9) and
                    // (7,9,12), vertex 5 is the opposite point and the edge is 9-7.
                    if ((nISelect1_Pkt1 != nISelect2_Pkt1)
                        && (nISelect1_Pkt1 != nISelect2_Pkt2)
                        && (nISelect1_Pkt1 != nISelect2_Pkt3))
                    {
                        nIGegenPkt1 = nISelect1_Pkt1;
                        nIKantePkt2 = nISelect1_Pkt2;
                        nIKantePkt1 = nISelect1_Pkt3;
                    }
                    else if ((nISelect1_Pkt2 != nISelect2_Pkt1)
                        && (nISelect1_Pkt2 != nISelect2_Pkt2)
                        && (nISelect1_Pkt2 != nISelect2_Pkt3))
                    {
                        nIGegenPkt1 = nISelect1_Pkt2;
                        nIKantePkt2 = nISelect1_Pkt1;
                        nIKantePkt1 = nISelect1_Pkt3;
                    }
                    else if ((nISelect1_Pkt3 != nISelect2_Pkt1)
                        && (nISelect1_Pkt3 != nISelect2_Pkt2)
                        && (nISelect1_Pkt3 != nISelect2_Pkt3))
                    {
                        nIGegenPkt1 = nISelect1_Pkt3;
                        nIKantePkt2 = nISelect1_Pkt2;
                        nIKantePkt1 = nISelect1_Pkt1;
                    }

                    // No such vertex means all three vertices are shared, which happens when both
                    // picks hit the same triangle. Message IDS_DGM_32399 is shown and the second
                    // point is asked for again.
                    if (nIGegenPkt1 < 0)
                    {
                        m_clVdDocument.Prompt("\r\n" + dorvoVioRes.IDS_DGM_32399);
                        m_clVdDocument.Prompt(null);
                        continue;
                    }

                    // Finds the second triangle's vertex off the edge and accepts it only if its
                    // other two vertices are exactly the edge points, in either order; for
                    // (7,9,12) that is 12. A triangle sharing only one vertex, or none, leaves
                    // nIGegenPkt2 at -1.
                    if ((nISelect2_Pkt1 != nIKantePkt1) && (nISelect2_Pkt1 != nIKantePkt2))
                    {
                        if ((nISelect2_Pkt2 == nIKantePkt1 && nISelect2_Pkt3 == nIKantePkt2)
                            || (nISelect2_Pkt2 == nIKantePkt2 && nISelect2_Pkt3 == nIKantePkt1))
                            nIGegenPkt2 = nISelect2_Pkt1;
                    }
                    else if ((nISelect2_Pkt2 != nIKantePkt1) && (nISelect2_Pkt2 != nIKantePkt2))
                    {
                        if ((nISelect2_Pkt1 == nIKantePkt1 && nISelect2_Pkt3 == nIKantePkt2)
                            || (nISelect2_Pkt1 == nIKantePkt2 && nISelect2_Pkt3 == nIKantePkt1))
                            nIGegenPkt2 = nISelect2_Pkt2;
                    }
                    else if ((nISelect2_Pkt3 != nIKantePkt1) && (nISelect2_Pkt3 != nIKantePkt2))
                    {
                        if ((nISelect2_Pkt1 == nIKantePkt1 && nISelect2_Pkt2 == nIKantePkt2)
                            || (nISelect2_Pkt1 == nIKantePkt2 && nISelect2_Pkt2 == nIKantePkt1))
                            nIGegenPkt2 = nISelect2_Pkt3;
                    }

                    if (nIGegenPkt2 < 0)
                    {
                        m_clVdDocument.Prompt("\r\n" + dorvoVioRes.IDS_DGM_32400);
                        m_clVdDocument.Prompt(null);
                        continue;
                    }

                    // The swap is refused when Dreieckspaar_konvex rejects the four points, or
                    // when the common edge is a breakline. Each case prints its own message and
                    // asks again for the second point.
                    if (!this.Dreieckspaar_konvex(nIKantePkt1, nIKantePkt2, nIGegenPkt1, nIGegenPkt2))
                    {
                        m_clVdDocument.Prompt("\r\n" + dorvoVioRes.IDS_DGM_32401);
                        m_clVdDocument.Prompt(null);
                        continue;
                    }
                    if (this.Punkte.IsBruchkante(nIKantePkt1, nIKantePkt2) != aldenorDGM_BrkCode.not_Break)
                    {
                        m_clVdDocument.Prompt("\r\n" + dorvoVioRes.IDS_DGM_32402);
                        m_clVdDocument.Prompt(null);
                        continue;
                    }
                    // Success is set before the confirmation, so a declined confirmation also ends
                    // the middle loop, and the next round starts with a new first triangle.
                    nStatus = StatusCode.Success;
                    // -------------------------------
                    // Dreieckstrauschen ist möglich
                    // -------------------------------
                    if (EditAktViewModified(ref clAktView, false) && bAutoNeuzeich)
                        GrDraw(CL_aldenorDGM_App.Defaults.EditColor, false, bRegenDGM);
                    GrDraw_SelectedTriangles(nIndexOfSelect_1, nIndexOfSelect_2, System.Drawing.Color.Red, false);
                    // bNoConfimation skips the Yes/No query. bDreieckGetauscht records whether any
                    // swap in the session succeeded.
                    if (bNoConfimation || (CL_aldenorVDRAW.QueryYesNo(
                        m_clVdDocument, dorvoVioRes.IDS_DGM_32416, true) == DialogResult.Yes))
                    {
                        GrDraw(CL_aldenorDGM_App.Defaults.EditColor, false, bRegenDGM);
                        GrDraw_SelectedTriangles(nIndexOfSelect_1, nIndexOfSelect_2, System.Drawing.Color.Red, false);
                        if (this.TauscheDreiecke(clSelect_1, clSelect_2, nIKantePkt1, nIKantePkt2, nIGegenPkt1, nIGegenPkt2))
                            bDreieckGetauscht = true;
                    }

                } while (nStatus != StatusCode.Success);

                if (bAbbruch)
                    break;

                // With bAutoNeuzeich the DGM is redrawn before the next first pick.
                if (bAutoNeuzeich)
                    GrDraw(CL_aldenorDGM_App.Defaults.EditColor, false, bRegenDGM);
                if (nStatus == StatusCode.Cancel)
                    break;
            }

            // -------------------------------
            // DGM neu zeichnen
            // -------------------------------
            if (bDreieckGetauscht == true)
            {
                // After at least one swap, the DGM is redrawn with regeneration forced, regardless
                // of bRegenDGM.
                GrDraw(CL_aldenorDGM_App.Defaults.EditColor, false, true);
            }
            return bDreieckGetauscht;
        }

        /// <summary>
        /// Menüfunktion : tauscht die gemeinsame Kante zweier Dreiecke
        /// </summary>
        /// <param name="clAktView"></param>
        /// <param name="bAutoNeuzeich"></param>
        /// <param name="bNoConfimation"></param>
        /// <param name="bRegenDGM"></param>
        /// <returns></returns>
        public bool Edit_DreieckeTauschen(ref CL_VdView clAktView, bool bAutoNeuzeich, bool bNoConfimation, bool bRegenDGM)
        {
            // Saves the plot parameters, then sets the display flags: the net is always shown,
            // while breaklines, border and points are shown only where their layers exist. The
            // m_bDelLayer flags are set to the same values. RestoreSavedPlotParameter undoes all
            // of this after the loop.
            this.Application.SaveCurrentPlotParameter();
            this.Application.m_bDelLayerNetz = true;
            this.Application.m_bDelLayerBrk = this.LayerBrk_Exists;
            this.Application.m_bDelLayerRnd = this.LayerRnd_Exists;
            this.Application.m_bDelLayerPkt = this.LayerPkt_Exists;
            this.Application.m_bShowNetz = true;
            this.Application.m_bShowMitBrk = this.Application.m_bDelLayerBrk;
            this.Application.m_bShowMitRnd = this.Application.m_bDelLayerRnd;
            this.Application.m_bShowMitPunkten = this.Application.m_bDelLayerPkt;

            // With bRegenDGM, the DGM is drawn once in the edit colour before the first prompt.
            if (bRegenDGM)
                GrDraw(CL_aldenorDGM_App.Defaults.EditColor, false, bRegenDGM);

            // The result tells whether at least one swap succeeded.
            bool bDreieckGetauscht = iEdit_DreieckeTauschen(ref clAktView, bAutoNeuzeich, bNoConfimation, bRegenDGM);

            this.Application.RestoreSavedPlotParameter();

            return bDreieckGetauscht;
        }

        /// <summary>
        /// Prompt loop for deleting triangles, chosen by eMode: one at a time by a picked point, or
        /// through DeleteTrianglesByLine between two picked points. It repeats until eXit, an empty
        /// keyword or a null input. Compaction and the final redraw happen once, after the loop,
        /// and only if anything was deleted.
        /// </summary>
        public bool iEdit_DreieckeLoeschen(ref CL_VdView clAktView, bool bAutoNeuzeich, bool bNoConfimation, bool bRegenDGM, eDeleteTriangles eMode)
        {
            bool bDreieckEntfernt = false;
            bool bAbbruch = false;
            Point3D clPoint3D_Dreieck = new Point3D();
            int nI_Dreieck = -1;
            // -------------------------------
            // Schlüsselwörter für Linie und Abbruch
            // -------------------------------
            string[] asKeyWords_Startpunkt = {
                dorvoVioRes.KeyWord_Line, dorvoVioRes.KeyWord_eXit
            };
            string[] asKeyWords_LinePoint = { dorvoVioRes.KeyWord_eXit };

            StatusCode nStatus = StatusCode.Error;

            gPoint clGPoint_Select1 = null;

            // comm_1 is declared outside the loop because the line branch reassigns it several
            // times within one round.
            object comm_1 = null;


            while (true)
            {
                do
                {
                    // -------------------------------
                    // Layout wurde geändert
                    // -------------------------------
                    if (EditAktViewModified(ref clAktView, false) && bAutoNeuzeich)
                        GrDraw(CL_aldenorDGM_App.Defaults.EditColor, false, bRegenDGM);

                    // -------------------------------
                    // Anzeige Auswahlmenü
                    // -------------------------------
                    switch (eMode)
                    {
                        // ByPointOrLine accepts the Line and eXit keywords; ByPoint and ByLine
                        // accept only eXit, each with its own prompt.
                        case eDeleteTriangles.ByPointOrLine:
                            m_clVdDocument.Prompt(dorvoVioRes.IDS_DGM_32417);
                            m_clVdDocument.ActionUtility.SetAcceptedStringValues(asKeyWords_Startpunkt, string.Empty);
                            comm_1 = m_clVdDocument.ActionUtility.getUserPoint();
                            m_clVdDocument.Prompt(null);
                            break;
                        case eDeleteTriangles.ByPoint:
                            m_clVdDocument.Prompt(dorvoVioRes.IDS_DGM_32417a);
                            m_clVdDocument.ActionUtility.SetAcceptedStringValues(asKeyWords_LinePoint, string.Empty);
                            comm_1 = m_clVdDocument.ActionUtility.getUserPoint();
                            m_clVdDocument.Prompt(null);
                            break;
                        case eDeleteTriangles.ByLine:
                            m_clVdDocument.Prompt(dorvoVioRes.IDS_DGM_32424a);
                            m_clVdDocument.ActionUtility.SetAcceptedStringValues(asKeyWords_LinePoint, string.Empty);
                            comm_1 = m_clVdDocument.ActionUtility.getUserPoint();
                            m_clVdDocument.Prompt(null);
                            break;
                    }

                    // -------------------------------
                    // Abbruch der Funktion
                    // -------------------------------
                    if (comm_1 == null)
                    {
                        bAbbruch = true;
                        break;
                    }

                    nStatus = StatusCode.Error;

                    // Tastatureingabe

                    if (comm_1 is string || eMode == eDeleteTriangles.ByLine)
                    {
                        if (comm_1 is string)
                        {
                            string csAbwahl = comm_1 as string;
                            if (csAbwahl.Equals(KeyWord(dorvoVioRes.KeyWord_eXit)) || string.IsNullOrEmpty(csAbwahl))
                            {
                                bAbbruch = true;
                                break;
                            }
                        }

                        if (eMode != eDeleteTriangles.ByLine)
                        {
                            m_clVdDocument.Prompt(dorvoVioRes.IDS_DGM_32424);
                            comm_1 = m_clVdDocument.ActionUtility.getUserPoint();
                            m_clVdDocument.Prompt(null);
                        }

                        if (comm_1 is gPoint)
                        {
                            clGPoint_Select1 = comm_1 as gPoint;
                            Point3D clPointL1 = CL_aldenorVDRAW.New_Point3D(clGPoint_Select1);
                            m_clVdDocument.Prompt(dorvoVioRes.IDS_DGM_32425);
                            // The second point is taken relative to the first via getUserRefPoint.
                            // The deletion result is OR-ed in, so one successful line is enough to
                            // trigger compaction. The status stays Error, so the prompt repeats
                            // after each line.
                            comm_1 = m_clVdDocument.ActionUtility.getUserRefPoint(clGPoint_Select1);
                            m_clVdDocument.Prompt(null);
                            if (comm_1 is gPoint)
                            {
                                clGPoint_Select1 = comm_1 as gPoint;
                                Point3D clPointL2 = CL_aldenorVDRAW.New_Point3D(clGPoint_Select1);
                                bDreieckEntfernt |= this.DeleteTrianglesByLine(clPointL1, clPointL2);
                                if (bAutoNeuzeich)
                                    GrDraw(CL_aldenorDGM_App.Defaults.EditColor, false, bRegenDGM);
                            }
                        }
                    }
                    else if (comm_1 is gPoint)
                    {
                        // A picked point in ByPoint or ByPointOrLine mode ends the prompt loop and
                        // selects the triangle under it.
                        clGPoint_Select1 = comm_1 as gPoint;
                        nStatus = StatusCode.Success;
                    }

                } while (nStatus != StatusCode.Success);

                if (bAbbruch)
                    break;

                clPoint3D_Dreieck.Set(clGPoint_Select1.x, clGPoint_Select1.y, clGPoint_Select1.z);
                // A point outside the DGM returns to the prompt, after a redraw if the view
                // changed.
                nI_Dreieck = this.SucheDreieckFuerPkt(clPoint3D_Dreieck, 0);

                if (nI_Dreieck < 0)
                {
                    if (EditAktViewModified(ref clAktView, false) && bAutoNeuzeich)
                        GrDraw(CL_aldenorDGM_App.Defaults.EditColor, false, bRegenDGM);
                    continue;
                }

                if (EditAktViewModified(ref clAktView, false) && bAutoNeuzeich)
                    GrDraw(CL_aldenorDGM_App.Defaults.EditColor, false, bRegenDGM);

                // Highlights the found triangle before the confirmation query.
                GrDraw_Triang(nI_Dreieck, 1, false);

                if (bNoConfimation || (CL_aldenorVDRAW.QueryYesNo(
                    m_clVdDocument, dorvoVioRes.IDS_DGM_32418, true) == DialogResult.Yes))
                {
                    // UpdateBrksAndDelTriang handles the breaklines and the triangle; a declined
                    // query keeps the triangle.
                    this.UpdateBrksAndDelTriang(nI_Dreieck);
                    bDreieckEntfernt = true;
                }
                if (bAutoNeuzeich)
                    GrDraw(CL_aldenorDGM_App.Defaults.EditColor, false, bRegenDGM);
            }

            if (bDreieckEntfernt == true)
            {
                // KomprimiereDGM runs once for all deletions of the session, after which the DGM
                // is redrawn.
                this.KomprimiereDGM(true);
                GrDraw(CL_aldenorDGM_App.Defaults.EditColor, false, bRegenDGM);
            }

            return bDreieckEntfernt;
        }


        /// <summary>
        /// Menüfunktion : löscht Dreiecke
        /// </summary>
        /// <param name="clAktView"></param>
        /// <param name="bAutoNeuzeich"></param>
        /// <param name="bNoConfimation"></param>
        /// <param name="bRegenDGM"></param>
        /// <param name="eMode"></param>
        /// <returns></returns>
        public bool Edit_DreieckeLoeschen(ref CL_VdView clAktView, bool bAutoNeuzeich, bool bNoConfimation, bool bRegenDGM, eDeleteTriangles eMode)
        {
            // Same setup as Edit_DreieckeTauschen: saves the plot parameters, shows the net plus
            // only the breakline, border and point layers that exist, and restores the parameters
            // after the loop.
            this.Application.SaveCurrentPlotParameter();
            this.Application.m_bDelLayerNetz = true;
            this.Application.m_bDelLayerBrk = this.LayerBrk_Exists;
            this.Application.m_bDelLayerRnd = this.LayerRnd_Exists;
            this.Application.m_bDelLayerPkt = this.LayerPkt_Exists;
            this.Application.m_bShowNetz = true;
            this.Application.m_bShowMitBrk = this.Application.m_bDelLayerBrk;
            this.Application.m_bShowMitRnd = this.Application.m_bDelLayerRnd;
            this.Application.m_bShowMitPunkten = this.Application.m_bDelLayerPkt;

            if (bRegenDGM)
                GrDraw(CL_aldenorDGM_App.Defaults.EditColor, false, bRegenDGM);

            bool bDreieckEntfernt = iEdit_DreieckeLoeschen(ref clAktView, bAutoNeuzeich, bNoConfimation, bRegenDGM, eMode);

            this.Application.RestoreSavedPlotParameter();

            return bDreieckEntfernt;
        }

        #endregion // end region ----- Edit Data
        #endregion // end region ----- PUBLIC INSTANCE METHODS VdApplication
    }

}
