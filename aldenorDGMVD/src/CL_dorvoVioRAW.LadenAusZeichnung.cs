/*
 * Loads a terrain model's points and triangles from drawing entities into this object. Sources are
 * 3D faces, polyface meshes, or a named model with its edge and break-line polylines. It also
 * drives triangulation of loaded data and finds point-symbol files for drawing point labels. The
 * loaders share one pattern: fill a temporary selection, call Clear(), turn the matching entities
 * into points and triangles, then release the selection. The load-only variants leave saving to
 * the caller; the others call SaveDgmToFile afterwards. Polyface conversion goes through
 * Convert_Polyface, which offsets face indices by the point count already present so several
 * meshes can be appended to one model.
 */
namespace aldenor.DGM_VD
{
    using aldenor.DGM;
    using aldenor.DGM_VD.Properties;
    using aldenor.GEO;
    using aldenor.VDRAW;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using VectorDraw.Professional.vdCollections;
    using VectorDraw.Professional.vdFigures;
    using VectorDraw.Professional.vdObjects;
    using VectorDraw.Professional.vdPrimaries;

    public partial class CL_dorvoVioRAW : CL_aldenorDGM
    {
        /// <summary>
        /// Runs the full command: open the error file, log the active options and snap radius, load
        /// and prepare the data, triangulate, and save. Saving runs only if both loading and
        /// triangulation report success. CloseErrorDatei is reached on both the success and the
        /// failure return path, and the returned flag is false as soon as either step fails.
        /// </summary>
        internal bool Triangulation(string csAktCmdName)
        {
            OpenErrorDatei(csAktCmdName);

            PrintMessage(dorvoVioRes.IDS_DGM_32368, csAktCmdName);

            if (ImBksTrianguliert)
                PrintMessage(dorvoVioRes.IDS_DGM_32375, csAktCmdName);

            PrintMessage(MitBruchkanten ? dorvoVioRes.IDS_DGM_32369 : dorvoVioRes.IDS_DGM_32370, csAktCmdName);

            PrintMessage(MitAussenrand ? dorvoVioRes.IDS_DGM_32371 : dorvoVioRes.IDS_DGM_32372, csAktCmdName);

            PrintMessage(MitDatencheck ? dorvoVioRes.IDS_DGM_32373 : dorvoVioRes.IDS_DGM_32374, csAktCmdName);

            PrintMessage(string.Format(dorvoVioRes.IDS_DGM_32367, csAktCmdName, this.Application.m_dPktFangRadius));


            // calculate
            bool bResult = LoadAndPrepareData();
            if
                (bResult)
            {
                // The point count is taken after LoadAndPrepareData, so it reports the points that
                // triangulation will actually work on.
                this.m_clVdDocument.Prompt("\r\n" + string.Format(dorvoVioRes.IDS_DGM_32366, csAktCmdName, this.Punkte.Count));
                this.m_clVdDocument.Prompt(null);

                // Reached only when loading succeeded; its result replaces bResult, so a failed
                // triangulation also blocks the save below.
                bResult = DoTriangulation(true);

                if
                    (bResult)
                    SaveDgmToFile();
            }

            CloseErrorDatei(csAktCmdName);

            return bResult;
        }


        /// <summary>
        /// Logs the same option messages as Triangulation, but stops after LoadAndPrepareData. It
        /// neither triangulates nor saves.
        /// </summary>
        internal bool PrepareOrgData(string csAktCmdName)
        {
            OpenErrorDatei(csAktCmdName);

            PrintMessage(dorvoVioRes.IDS_DGM_32384, csAktCmdName);

            if (ImBksTrianguliert)
                PrintMessage(dorvoVioRes.IDS_DGM_32375, csAktCmdName);

            PrintMessage(MitBruchkanten ? dorvoVioRes.IDS_DGM_32369 : dorvoVioRes.IDS_DGM_32370, csAktCmdName);

            PrintMessage(MitAussenrand ? dorvoVioRes.IDS_DGM_32371 : dorvoVioRes.IDS_DGM_32372, csAktCmdName);

            PrintMessage(MitDatencheck ? dorvoVioRes.IDS_DGM_32373 : dorvoVioRes.IDS_DGM_32374, csAktCmdName);

            PrintMessage(string.Format(dorvoVioRes.IDS_DGM_32367, csAktCmdName, this.Application.m_dPktFangRadius));


            // load data
            bool bResult = LoadAndPrepareData();

            CloseErrorDatei(csAktCmdName);

            return bResult;
        }




        /// <summary>
        /// Builds a new instance bound to the same application and drawing document, then lets
        /// iCreateSubNet fill it for the box between the two corner points. The caller gets null
        /// instead of a partly filled object whenever iCreateSubNet reports failure.
        /// </summary>
        public CL_dorvoVioRAW CreateSubNet(Point3D clPktMin, Point3D clPktMax)
        {
            CL_dorvoVioRAW clSubNet = new CL_dorvoVioRAW(this.Application, this.m_clVdDocument);

            if (!this.iCreateSubNet(clSubNet, clPktMin, clPktMax)) return null;

            return clSubNet;
        }



        #region Polyface und 3DFaces laden


        //---------------------------------------------------------------------------------------------
        // lade alle 3DFace-Objekte einer Zeichnung
        //---------------------------------------------------------------------------------------------
        public bool Load_3DFacesEX(string csAktEnvPath)
        {
            // The selection is added under a fixed name and removed in the finally block, so an
            // early return or an exception while reading faces still releases it.
            vdSelection SelSet = m_clVdDocument.Selections.Add("3D_Faces");
            var filter = new vdFilterObject();
            filter.Types.AddItem("vd3DFace");
            SelSet.FilterSelect(filter);
            try
            {
                // Clear runs before any face is read, so even a cancelled layer dialog leaves this
                // model empty rather than holding the previous data.
                Clear();

                //Füge Layer der Faces in Liste hinzu
                List<string> lLayerNames = new List<string>();
                // The first pass only collects distinct layer names, so the user can choose a
                // layer before any point is created.
                for (int i = 0; i < SelSet.Count; i++)
                {
                    var Face = (vd3DFace)SelSet[i];

                    if (lLayerNames.Contains(Face.Layer.Name) == false)
                        lLayerNames.Add(Face.Layer.Name);
                }

                // No 3D faces in the drawing means no layer to choose, and the method fails
                // without showing the dialog.
                if (lLayerNames.Count == 0)
                    return false;


                //-------------------------------
                //Layer auswählen
                string csAktLayerName = String.Empty;

                //mehr als ein layer im ausgewählten bereich gefunden
                if (lLayerNames.Count > 1)
                {
                    // The dialog appears only when there is a real choice; a single layer is taken
                    // directly in the else branch.
                    FRM_aldenorDGM_Import_3DFaces frm = new FRM_aldenorDGM_Import_3DFaces(this, csAktEnvPath, lLayerNames);
                    if (frm.ShowDialog() != DialogResult.OK)
                        return false;

                    csAktLayerName = frm.SelectedLayer;
                }
                // ansonsten nimm den layer aus der liste
                else
                    csAktLayerName = lLayerNames[0];


                //-------------------------------
                //Daten laden
                Point3D clPktActiv = null;
                int iOrgPktNr = -1;
                // Sized 4, but 3D faces use only slots 0 to 2 here.
                int[] PktCoodNetz = new int[4];

                for (int i = 0; i < SelSet.Count; i++)
                {
                    vd3DFace Face = (vd3DFace)SelSet[i];

                    if (Face.Layer.Name.Equals(csAktLayerName) == false)
                        continue;

                    // Only the first three vertices of each face are read, so each face gives
                    // exactly one triangle.
                    for (int j = 0; j < 3; j++)
                    {
                        clPktActiv = new Point3D(Face.VertexList[j].x, Face.VertexList[j].y, Face.VertexList[j].z);

                        // Vertices within 0.01 of an existing point reuse that point's index,
                        // which makes neighbouring faces share vertices. Example: two faces with a
                        // common edge give 4 points and 2 triangles instead of 6 points.
                        if (Punkte.PunktExistiert(clPktActiv, 0.01, ref iOrgPktNr))
                        {
                            PktCoodNetz[j] = iOrgPktNr;
                        }
                        else
                        {
                            Punkte.AddNewPunkt(clPktActiv, null, ref iOrgPktNr);
                            PktCoodNetz[j] = iOrgPktNr;
                        }
                    }

                    // Indices refer to this.Punkte, so triangles follow the order in which points
                    // were found or added.
                    AddDreieck(PktCoodNetz[0], PktCoodNetz[1], PktCoodNetz[2]);
                }
            }
            finally
            {
                m_clVdDocument.Selections.RemoveItem(SelSet);
            }

            return true;
        }


        //---------------------------------------------------------------------------------------------
        // lade alle 3DFace-Objekte einer Zeichnung
        //---------------------------------------------------------------------------------------------
        public bool Load_3DFaces(string csAktEnvPath)
        {
            // Same flow as Load_3DFacesEX with two differences. The layer dialog is always shown,
            // even for one or zero layers, and the loaded model is written to file afterwards.
            vdSelection SelSet = m_clVdDocument.Selections.Add("3D_Faces");
            var filter = new vdFilterObject();
            filter.Types.AddItem("vd3DFace");
            SelSet.FilterSelect(filter);
            try
            {
                Clear();

                //Füge Layer der Faces in Liste hinzu
                List<string> lLayerNames = new List<string>();
                for (int i = 0; i < SelSet.Count; i++)
                {
                    var Face = (vd3DFace)SelSet[i];

                    if (lLayerNames.Contains(Face.Layer.Name) == false)
                        lLayerNames.Add(Face.Layer.Name);
                }


                //-------------------------------
                //Layer auswählen
                FRM_aldenorDGM_Import_3DFaces frm = new FRM_aldenorDGM_Import_3DFaces(this, csAktEnvPath, lLayerNames);
                // With no faces the dialog still opens with an empty list; the outcome depends on
                // what the dialog returns.
                if (frm.ShowDialog() != DialogResult.OK)
                    return false;


                //-------------------------------
                //Daten laden
                Point3D clPktActiv = null;
                int iOrgPktNr = -1;
                int[] PktCoodNetz = new int[4];
                string csAktLayerName = frm.SelectedLayer;

                for (int i = 0; i < SelSet.Count; i++)
                {
                    vd3DFace Face = (vd3DFace)SelSet[i];

                    if (Face.Layer.Name.Equals(csAktLayerName) == false)
                        continue;

                    for (int j = 0; j < 3; j++)
                    {
                        clPktActiv = new Point3D(Face.VertexList[j].x, Face.VertexList[j].y, Face.VertexList[j].z);

                        if (Punkte.PunktExistiert(clPktActiv, 0.01, ref iOrgPktNr))
                        {
                            PktCoodNetz[j] = iOrgPktNr;
                        }
                        else
                        {
                            Punkte.AddNewPunkt(clPktActiv, null, ref iOrgPktNr);
                            PktCoodNetz[j] = iOrgPktNr;
                        }
                    }

                    AddDreieck(PktCoodNetz[0], PktCoodNetz[1], PktCoodNetz[2]);
                }
            }
            finally
            {
                m_clVdDocument.Selections.RemoveItem(SelSet);
            }

            // Saving happens after the finally block, so the temporary selection is already
            // released. The method returns true after that call regardless of the save's result.
            SaveDgmToFile();

            return true;
        }

        #endregion




















        #region Polyfaces laden
        /// <summary>
        /// Appends one polyface mesh to the model. Vertices are added without merging, and the
        /// whole point list is then checked for exact duplicates. If any duplicate is found,
        /// DGM_X1250 is returned before a single triangle is added, but the new points stay in
        /// Punkte. On success the mesh's color, layer and a layer-derived file name become the
        /// model's current properties.
        /// </summary>
        internal DGM_Result Convert_Polyface(vdPolyface VdPolyface)
        {
            Point3D clPktActiv = null;
            int iOrgPktNr = -1;
            int[] PktCoodNetz = new int[4];
            // Points already present (from earlier meshes) shift this mesh's indices. Example:
            // with 100 existing points, face index 1 in FaceList maps to point 100.
            int nOffset = this.Punkte.Count;

            //-------------------------------
            for (int j = 0; j < VdPolyface.VertexList.Count; j++)
            {
                clPktActiv = new Point3D(VdPolyface.VertexList[j].x, VdPolyface.VertexList[j].y, VdPolyface.VertexList[j].z);
                this.Punkte.AddNewPunkt(clPktActiv, null, ref iOrgPktNr);
            }


            // The check runs on a clone because CheckIdentPkt only needs to count duplicates
            // (m_lAnzPktIdent); Punkte itself is not modified by it. Tolerance 0.0 means only
            // identical coordinates count. The check covers points from earlier meshes too.
            CL_aldenorDGM_Punkte clCheck = this.Punkte.FlatClone();
            clCheck.CheckIdentPkt(0.0);
            if (clCheck.m_lAnzPktIdent > 0)
            {
                // {0}-doppelte Punkte gefunden. Das DGM ist nicht lauffähig."
                return DGM_Result.DGM_X1250;
            }


            //-------------------------------
            for (int i = 0; i < VdPolyface.FaceList.Count; i++)
            {
                //Datum holen
                PktCoodNetz[0] = VdPolyface.FaceList[i++] - 1;
                // Each face record takes five FaceList entries: the four post-increments here plus
                // the for loop's own increment skip the fifth. Example: the first face reads
                // entries 0 to 3 and the second starts at entry 5. The stored indices are 1-based,
                // hence the minus 1.
                PktCoodNetz[1] = VdPolyface.FaceList[i++] - 1;
                PktCoodNetz[2] = VdPolyface.FaceList[i++] - 1;
                PktCoodNetz[3] = VdPolyface.FaceList[i++] - 1;

                // Every record gives at least the triangle of its first three vertices.
                AddDreieck(nOffset + PktCoodNetz[0], nOffset + PktCoodNetz[1], nOffset + PktCoodNetz[2]);

                // A fourth vertex makes a quad, split along the 0 to 2 diagonal into a second
                // triangle. A stored 0 (giving -1) or a fourth index equal to the first yields no
                // second triangle. Example: record 1,2,3,4 gives triangles (0,1,2) and (0,2,3);
                // record 1,2,3,1 gives only (0,1,2).
                if (PktCoodNetz[3] >= 0 && PktCoodNetz[3] != PktCoodNetz[0])
                    AddDreieck(nOffset + PktCoodNetz[0], nOffset + PktCoodNetz[2], nOffset + PktCoodNetz[3]);
            }

            // These are set per mesh, so when several meshes are converted the last one's color
            // and layer win.
            this.CurrentColor = VdPolyface.PenColor.SystemColor;
            this.m_nCurrentColorIndex = VdPolyface.PenColor.ColorIndex;
            this.CurrentAlphaBlending = VdPolyface.PenColor.AlphaBlending;
            this.CurrentLayerDgm = VdPolyface.Layer.Name;
            // Callers that load by model name overwrite this afterwards with the requested name.
            this.FileName_Pkt = DgmNameFromLayerName(VdPolyface.Layer.Name);

            this.m_bLoadedFromDrawing = true;

            return DGM_Result.I;
        }




        /// <summary>
        /// lade 3DFace-Transformationsnetz mit FormMode 
        /// </summary>
        public DGM_Result eLoad_PolyfacesEX(string csAktEnvPath)
        {
            vdSelection SelSet = m_clVdDocument.Selections.Add("3D_Faces");
            var filter = new vdFilterObject();
            filter.Types.AddItem("vdPolyface");
            SelSet.FilterSelect(filter);
            try
            {
                Clear();

                //-------------------------------
                //Layer für Netze im Zeichnungsausschnitt ermitteln 
                List<string> lLayerNames = new List<string>();
                for (int i = 0; i < SelSet.Count; i++)
                {
                    vdPolyface VdPolyface = (vdPolyface)SelSet[i];

                    if (lLayerNames.Contains(VdPolyface.Layer.Name) == false)
                        lLayerNames.Add(VdPolyface.Layer.Name);
                }

                if (lLayerNames.Count == 0)
                    return DGM_Result.DGM_X1401;


                //-------------------------------
                //Layer auswählen
                string csAktLayerName = string.Empty;

                //mehr als ein layer im ausgewählten bereich gefunden
                if (lLayerNames.Count > 1)
                {
                    FRM_aldenorDGM_Import_3DFaces frm = new FRM_aldenorDGM_Import_3DFaces(this, csAktEnvPath, lLayerNames);
                    if (frm.ShowDialog() != DialogResult.OK)
                        return DGM_Result.W;

                    csAktLayerName = frm.SelectedLayer;
                }
                // ansonsten nimm den layer aus der liste
                else
                    csAktLayerName = lLayerNames[0];

                
                //-------------------------------
                //Daten laden
                for (int i = 0; i < SelSet.Count; i++)
                {
                    vdPolyface VdPolyface = (vdPolyface)SelSet[i];

                    if (VdPolyface.Layer.Name.Equals(csAktLayerName) == false)
                        continue;

                    // Every polyface on the chosen layer is appended. The first failure stops the
                    // loop, and meshes converted before it stay loaded.
                    DGM_Result eResult = this.Convert_Polyface(VdPolyface);
                    
                    if (eResult != DGM_Result.I) 
                        return eResult;
                }
            }
            finally
            {
                m_clVdDocument.Selections.RemoveItem(SelSet);
            }

            return DGM_Result.I;
        }


        /// <summary>
        /// lade 3DFace-Transformationsnetz mit FormMode 
        /// </summary>
        public bool Load_PolyfacesEX(string csAktEnvPath)
        {
            // Collapses the result code to bool, so cancellation (W) and errors both become false.
            return eLoad_PolyfacesEX(csAktEnvPath) == DGM_Result.I;
        }


        /// <summary>
        /// lade 3DFace-Transformationsnetz 
        /// </summary>
        public DGM_Result eLoad_Polyfaces(string csAktEnvPath)
        {
            DGM_Result eResult = DGM_Result.I;

            vdSelection SelSet = m_clVdDocument.Selections.Add("3D_Faces");
            var filter = new vdFilterObject();
            filter.Types.AddItem("vdPolyface");
            SelSet.FilterSelect(filter);
            try
            {

                Clear();

                //Füge Layer der Polyfaces in Liste hinzu
                List<string> vLayerNames = new List<string>();
                for (int i = 0; i < SelSet.Count; i++)
                {
                    vdPolyface VdPolyface = (vdPolyface)SelSet[i];

                    if (vLayerNames.Contains(VdPolyface.Layer.Name) == false)
                        vLayerNames.Add(VdPolyface.Layer.Name);
                }

                if (vLayerNames.Count == 0) 
                    return DGM_Result.DGM_X1401;


                //-------------------------------
                //Layer auswählen
                FRM_aldenorDGM_Import_3DFaces frm = new FRM_aldenorDGM_Import_3DFaces(this, csAktEnvPath, vLayerNames);
                // Unlike the EX variant, the dialog opens even for a single layer.
                if (frm.ShowDialog() != DialogResult.OK)
                    return DGM_Result.W;


                //-------------------------------
                //Daten laden
                string csAktLayerName = frm.SelectedLayer;
                for (int i = 0; i < SelSet.Count; i++)
                {
                    vdPolyface VdPolyface = (vdPolyface)SelSet[i];

                    if (VdPolyface.Layer.Name.Equals(csAktLayerName) == false)
                        continue;

                    eResult = this.Convert_Polyface(VdPolyface);

                    if (eResult != DGM_Result.I) 
                        return eResult;
                }
            }
            finally
            {
                m_clVdDocument.Selections.RemoveItem(SelSet);
            }

            // Reached only if every conversion succeeded, so the returned code is the save's
            // result.
            eResult = SaveDgmToFile();

            return eResult;
        }


        /// <summary>
        /// lade 3DFace-Transformationsnetz
        /// </summary>
        public bool Load_Polyfaces(string csAktEnvPath)
        {
            // Collapses the result code to bool, so cancellation and errors both become false.
            return eLoad_Polyfaces(csAktEnvPath) == DGM_Result.I;
        }
        #endregion






        #region neue Methode zum Selektieren einer Netzes
//---------------------------------------------------------------------------------------------
// lade DGM mit als ersten Parameter übergebenen Namen
//---------------------------------------------------------------------------------------------
public DGM_Result eLoad_aldenorDgmByNameFromDrawing(string csDgmName)
{
    // A null selection means nothing was found for the name, which is reported as DGM_X1400.
    vdSelection SelSet = SelectAllEntitiesInDrawing(m_clVdDocument, csDgmName);

    if (SelSet == null)
        return DGM_Result.DGM_X1400;

    Clear();

    DGM_Result eRslt = DGM_Result.I;

    // Walks backwards and stops at the first figure marked as a point net. That makes it the last
    // matching entity in the selection, and at most one net is loaded. Figures that are deleted or
    // carry no XProperties are ignored.
    for (int i = SelSet.Count - 1; i >= 0; i--)
    {
        vdFigure clFigure = SelSet[i];

        vdXProperties clXdata = clFigure.XProperties;
        if (clFigure.Deleted || clXdata == null)
            continue;

        if (IstDGM(clFigure, CL_dorvoVioRAW.DGM_XDKZ_PNETZ))
        {
            vdPolyface clPolyface = (vdPolyface)SelSet[i];

            eRslt = Convert_Polyface(clPolyface);
            if (eRslt != DGM_Result.I)
            {
                //Fehler aufgetreten beim Konvertieren
                break;
            }

            // The net is taken out of the selection before it is cleared below; the loop then
            // ends, so the index shift does not matter.
            SelSet.RemoveAt(i);
            break;
        }
    }

    // Set even when no net was found or conversion failed. It overrides the layer-derived name
    // that Convert_Polyface assigned.
    this.FileName_Pkt = csDgmName;

    // The selection is emptied and removed on every path after the null check, including a
    // conversion failure, since break leads here.
    SelSet.RemoveAll();
    this.m_clVdDocument.Selections.RemoveItem(SelSet);

    return eRslt;
}


//---------------------------------------------------------------------------------------------
// lade DGM mit als ersten Parameter übergebenen Namen
//---------------------------------------------------------------------------------------------
public bool Load_aldenorDgmByNameFromDrawing(string csDgmName)
{
    return this.eLoad_aldenorDgmByNameFromDrawing(csDgmName) == DGM_Result.I;
}
#endregion




        #region DGM mit Rand- und Bruchkanten laden
        //---------------------------------------------------------------------------------------------
        // lade DGM mit Rand- und Bruchkanten mit als ersten Parameter übergebenen Namen
        //---------------------------------------------------------------------------------------------
        public DGM_Result eLoad_TotalgtcDgmByNameFromDrawing(string csDgmName)
        {
            // Loads a named model in two passes over the same selection: first all point-net
            // polyfaces, then outer edges, inner edges and break lines. A null selection for the
            // name returns DGM_X1400.
            vdSelection SelSet = SelectAllEntitiesInDrawing(m_clVdDocument, csDgmName);

            if (SelSet == null)
                return DGM_Result.DGM_X1400;

            Clear();

            // These accumulate across all edge and break-line figures. They start null, and each
            // ConvertTo call receives the current one by reference, so several polylines feed the
            // same polygon objects.
            CL_aldenorDGM_POLYGON clRND = null;
            CL_aldenorDGM_POLYGON clBRK = null;
            CL_aldenorDGM_POLYGON cliRND = null;

            // Backwards iteration lets RemoveAt take out converted nets without shifting entries
            // not yet visited. Unlike the name-only loader, every net found is appended, not just
            // the first.
            for (int i = SelSet.Count - 1; i >= 0; i--)
            {
                vdFigure clFigure = SelSet[i];

                vdXProperties clXdata = clFigure.XProperties;
                if (clFigure.Deleted || clXdata == null)
                    continue;

                if (IstDGM(clFigure, CL_dorvoVioRAW.DGM_XDKZ_PNETZ))
                {
                    vdPolyface clPolyface = (vdPolyface)SelSet[i];
                    DGM_Result eRslt = Convert_Polyface(clPolyface);
                    if (eRslt != DGM_Result.I)
                    {
                        //Fehler aufgetreten beim Konvertieren
                        SelSet.RemoveAll();
                        // On a conversion error the selection is released before returning,
                        // because this path skips the cleanup at the end.
                        this.m_clVdDocument.Selections.RemoveItem(SelSet);
                        return eRslt;
                    }

                    // Removing the converted net keeps the second pass from examining it again.
                    SelSet.RemoveAt(i);
                }
            }

            // DGM-Namen holen
            if (!string.IsNullOrEmpty(csDgmName)) this.FileName_Pkt = csDgmName;
            else if (string.IsNullOrEmpty(this.FileName_Pkt)) this.FileName_Pkt = "TempDGM";

            //-------------------------------
            //Daten laden
            for (int i = 0; i < SelSet.Count; i++)
            {
                vdFigure clFigure = SelSet[i];

                vdXProperties clXdata = clFigure.XProperties;
                if (clFigure.Deleted || clXdata == null)
                    continue;

                // The three checks are independent ifs, so a figure matching several markers is
                // converted once for each. The model name is passed so only edges belonging to
                // this model are taken.
                if (IstDGM(clFigure, CL_dorvoVioRAW.DGM_XDKZ_RND, csDgmName))
                {
                    PolyLine3D clRandKanten = CL_aldenorVDRAW.GetPolyVekFromEntity(clFigure, true);
                    this.ConvertToRnd(clRandKanten, ref clRND);

                    this.CurrentLayerRnd = clFigure.Layer.Name;
                }
                if (IstDGM(clFigure, CL_dorvoVioRAW.DGM_XDKZ_IRND, csDgmName))
                {
                    PolyLine3D clRandKanten = CL_aldenorVDRAW.GetPolyVekFromEntity(clFigure, true);
                    // Inner edges go through the break-line converter with flag true and their own
                    // accumulator. They still set the edge layer, so the last outer or inner edge
                    // processed decides CurrentLayerRnd.
                    this.ConvertToBrk(clRandKanten, ref cliRND, true);

                    this.CurrentLayerRnd = clFigure.Layer.Name;
                }
                if (IstDGM(clFigure, CL_dorvoVioRAW.DGM_XDKZ_BRK, csDgmName))
                {
                    PolyLine3D clBruchKanten = CL_aldenorVDRAW.GetPolyVekFromEntity(clFigure, true);
                    this.ConvertToBrk(clBruchKanten, ref clBRK, false);

                    this.CurrentLayerBrk = clFigure.Layer.Name;
                }
            }

            SelSet.RemoveAll();
            this.m_clVdDocument.Selections.RemoveItem(SelSet);

            // After the nets load, success is reported even if no edges or break lines were found.
            return DGM_Result.I;
        }


        //---------------------------------------------------------------------------------------------
        // lade DGM mit Rand- und Bruchkanten mit als ersten Parameter übergebenen Namen
        //---------------------------------------------------------------------------------------------
        public bool Load_TotalgtcDgmByNameFromDrawing(string csDgmName)
        {
            return eLoad_TotalgtcDgmByNameFromDrawing(csDgmName) == DGM_Result.I;
        }
        #endregion 







        //----------------------------------------------
        // Auswahlfenster
        //----------------------------------------------
        public bool SelectAndLoadDGM_FromDrawing(string csAktEnvPath, bool bWithSaveAs)
        {
            // Prefers the model names among selected entities and falls back to every model in the
            // drawing. A name list is shown for choice only when more than one model is found.
            string csAktDgmName = string.Empty;

            List<string> lDgmNames = GetSelectedDgmsOfDrawing(m_clVdDocument);
            if (lDgmNames.Count == 0)
                lDgmNames = GetDgmsOfDrawing(m_clVdDocument);

            if (lDgmNames == null || lDgmNames.Count == 0)
                return false;

            if (lDgmNames.Count > 1)
            {
                FRM_VD_aldenorDGM_Select_DgmName frm = new FRM_VD_aldenorDGM_Select_DgmName(this, csAktEnvPath, lDgmNames, bWithSaveAs);
                if (frm.ShowDialog() != DialogResult.OK)
                    return false;

                csAktDgmName = frm.SelectedDGM;
            }
            else
                csAktDgmName = lDgmNames[0];

            // Loading goes through the bool wrapper, so error codes are not passed on to the
            // caller.
            if (Load_TotalgtcDgmByNameFromDrawing(csAktDgmName))
                return true;

            return false;
        }


        //----------------------------------------------
        // Auswahlfenster
        //----------------------------------------------
        public bool QueryAndLoad_FromDrawingOrFile(string csTitel, string csAktEnvPath, string csCmdName, bool bOpenErrDatei, eSelectDGM _eSelectDGM, out bool bLoadedFromFile)
        {
            // Starts true because the two file-only modes below return without touching it.
            bLoadedFromFile = true;

            switch (_eSelectDGM)
            {
                // The file-only modes delegate to the base class loaders and skip the drawing
                // search entirely.
                case eSelectDGM.OnlyDg1:
                    return base.QueryAndLoad(csTitel, csAktEnvPath, csCmdName, bOpenErrDatei, false);
                case eSelectDGM.OnlyDg3:
                    return base.QueryAndLoad_DG3(csTitel, csAktEnvPath, csCmdName, bOpenErrDatei, false);
            }


            List<string> lDgmNames = GetSelectedDgmsOfDrawing(m_clVdDocument);
            if (lDgmNames.Count == 0)
                lDgmNames = GetDgmsOfDrawing(m_clVdDocument);

            // Drawing-only modes give up when the drawing has no model. Other modes still open the
            // dialog with an empty list, so a file can be chosen instead.
            if ((_eSelectDGM == eSelectDGM.OnlyFromDrawing || _eSelectDGM == eSelectDGM.OnlyFromDrawingWithSaveAs) && (lDgmNames == null || lDgmNames.Count == 0))
                return false;

            // The dialog does the loading itself. This method only reads back whether a model was
            // loaded (DGMgeladen) and whether a file name was picked.
            FRM_VD_aldenorDGM_Select_DgmName frm = new FRM_VD_aldenorDGM_Select_DgmName(this, csAktEnvPath, lDgmNames, _eSelectDGM, csTitel, csCmdName, bOpenErrDatei);
            
            if (frm.ShowDialog() != DialogResult.OK)
                return false;

            // A chosen file name means the model came from disk; no file name means it was taken
            // from the drawing.
            bLoadedFromFile = !string.IsNullOrEmpty(frm.SelectedFilename);

            return frm.DGMgeladen;
        }

        //----------------------------------------------
        // Auswahlfenster
        //----------------------------------------------
        public bool QueryAndLoad_FromDrawingOrFile(string csTitel, string csAktEnvPath, string csCmdName, bool bOpenErrDatei, eSelectDGM _eSelectDGM)
        {
            // Convenience overload for callers that don't need to know the source; the out value
            // is dropped.
            bool bLoadedFromFile;
            return QueryAndLoad_FromDrawingOrFile(csTitel, csAktEnvPath, csCmdName, bOpenErrDatei, _eSelectDGM, out bLoadedFromFile);
        }

        // ------------------------------------------------
        /// <summary>
        /// Trimmt den Dateinamen auf Dateiname ohne Pfad wenn:
        /// csPktSymbol = ...\local(roaming)\aldenor-Software\...
        /// csPktSymbol = ...\local\aldenor-Software\...
        /// </summary>
        /// <param name="clDgmApplication"></param>
        /// <param name="csPktSymbol"></param>
        /// <returns></returns>
        public static string TrimPunktsymbol_Filename(CL_aldenorDGM_App clDgmApplication, string csPktSymbol)
        {
            // Only an exact directory match with the user settings path or the application path is
            // stripped, case-insensitively. Example: a file directly in UserIniPath becomes just
            // its file name, but one in a subfolder of it keeps the full path.
            string csPktPath = Path.GetDirectoryName(csPktSymbol);

            // nur Dateiname ohne Pfadangabe als PSY (aus AppData) zuweisen
            if (csPktPath.Equals(clDgmApplication.UserIniPath, StringComparison.InvariantCultureIgnoreCase))
                return Path.GetFileName(csPktSymbol);
            
            // nur Dateiname ohne Pfadangabe als PSY (aus App) zuweisen
            if (csPktPath.Equals(clDgmApplication.AppPath, StringComparison.InvariantCultureIgnoreCase))
                return Path.GetFileName(csPktSymbol);

            return csPktSymbol;
        }

        /// <summary>
        /// Unlike CheckFilePunktsymbol, any directory in the given path is discarded. Only the bare
        /// file name is looked up, first in the user settings path and then in the application
        /// path.
        /// </summary>
        public static bool CheckFilePunktsymbol_AppExact(CL_aldenorDGM_App clDgmApplication, string csPktSymbol, out string csPktSymbolFileName)
        {
            csPktSymbolFileName = string.Empty;

            string pktsym_filename = Path.GetFileName(csPktSymbol);

            List<string> lPfad = new List<string>();
            lPfad.Add(clDgmApplication.UserIniPath);
            lPfad.Add(clDgmApplication.AppPath);

            return CL_aldenorVDRAW.CheckFilePunktsymbol(lPfad, pktsym_filename, ref csPktSymbolFileName);
        }

        /// <summary>
        /// Ermittelt ob SymbolDefinitionsDatei (*.vdf) vorhanden ist
        /// <para>Eigenpfad, RoamingPfad-User-AppPath, LocalPfad-User-AppPath</para>
        /// </summary>
        /// <param name="clDgmApplication"></param>
        /// <param name="csPktSymbol"></param>
        /// <param name="csPktSymbolFileName">verwendbarer Symboldateiname</param>
        /// <returns></returns>
        public static bool CheckFilePunktsymbol(CL_aldenorDGM_App clDgmApplication, string csPktSymbol, out string csPktSymbolFileName)
        {
            // A path that already exists is returned unchanged without any search.
            csPktSymbolFileName = string.Empty;

            if (File.Exists(csPktSymbol))
            {
                csPktSymbolFileName = csPktSymbol;
                return true;
            }

            // Search order is the given file's own directory, then the user settings path, then
            // the application path. The full original string is passed as the name to find.
            List<string> lPfad = new List<string>();
            lPfad.Add(Path.GetDirectoryName(csPktSymbol));
            lPfad.Add(clDgmApplication.UserIniPath);
            lPfad.Add(clDgmApplication.AppPath);

            return CL_aldenorVDRAW.CheckFilePunktsymbol(lPfad, csPktSymbol, ref csPktSymbolFileName);
        }


        /// <summary>
        /// Ermittelt ob SymbolDefinitionsDatei (*.vdf) vorhanden ist
        /// <para>Eigenpfad, RoamingPfad-User-AppPath, LocalPfad-User-AppPath</para>
        /// </summary>
        /// <param name="csPktSymbol"></param>
        /// <param name="csPktSymbolFileName">verwendbarer Symboldateiname</param>
        /// <returns></returns>
        public bool CheckFilePunktsymbol(string csPktSymbol, out string csPktSymbolFileName)
        {
            // Instance shortcut that supplies this object's application for the path lookup.
            return CheckFilePunktsymbol(this.Application, csPktSymbol, out csPktSymbolFileName);
        }


        /// <summary>
        /// Ermittelt ob SymbolDefinitionsDatei (*.vdf) vorhanden ist
        /// </summary>
        /// <param name="szPktSymbol">Dateiname</param>
        /// <param name="csFullFilename"></param>
        /// <returns></returns>
        public bool PunktSymbolDateiExist(string szPktSymbol, out string csFullFilename)
        {
            // Preset to the input, so both early true returns hand back the name unchanged. A
            // block of that name already defined in the document counts as found before the file
            // system is consulted.
            csFullFilename = szPktSymbol;

            // prüfe ob Block vorhanden ist
            if (CL_aldenorVDRAW.BlockExist(szPktSymbol, m_clVdDocument))
                return true;

            // prüfe ob Datei vorhanden ist
            if (File.Exists(szPktSymbol))
                return true;

            // Only when neither a block nor a file matches is the directory search run, and that
            // search overwrites the output name.
            return CheckFilePunktsymbol(szPktSymbol, out csFullFilename);
        }


        //----------------------------------------------
        //  schreibe Punktnle Attribute ins Bild
        //----------------------------------------------
        private void DrawText_PktSymbol(string szText, Point3D BasePoint, CL_aldenorDGM_PointSymbol clAktPktSymbol, int ePos, string csLayer, CL_aldenorDGM_FileFormat clAktFileFormat)
        {
            // Places a point's label text beside its symbol. The offset comes from the symbol's
            // extents in the chosen direction, multiplied by the file format's scale factor, and
            // the text anchor is chosen to match. Example: position SM with Xplus 1.5, Yplus 0.5
            // and Massstab 2 puts the text at BasePoint + (3, 1). Unknown position values return
            // without drawing anything.
            aldenorVDraw_MTEXT_POS eMTextPos;

            Point3D OfPt = new Point3D();
            double dOfX, dOfY;

            switch ((eDGM_PntSymAttrPosition)ePos)
            {
                case eDGM_PntSymAttrPosition.SM:
                    dOfX = clAktPktSymbol.Xplus * clAktFileFormat.Massstab;
                    dOfY = clAktPktSymbol.Yplus * clAktFileFormat.Massstab;
                    eMTextPos = aldenorVDraw_MTEXT_POS.LoRechtsbündig;
                    break;
                case eDGM_PntSymAttrPosition.LO:
                    dOfX = clAktPktSymbol.Xplus * clAktFileFormat.Massstab;
                    dOfY = -clAktPktSymbol.Yminus * clAktFileFormat.Massstab;
                    eMTextPos = aldenorVDraw_MTEXT_POS.OuRechtsbündig;
                    break;
                case eDGM_PntSymAttrPosition.LU:
                    dOfX = -clAktPktSymbol.Xminus * clAktFileFormat.Massstab;
                    dOfY = -clAktPktSymbol.Yminus * clAktFileFormat.Massstab;
                    eMTextPos = aldenorVDraw_MTEXT_POS.OuLinksbündig;
                    break;
                case eDGM_PntSymAttrPosition.RO:
                    dOfX = -clAktPktSymbol.Xminus * clAktFileFormat.Massstab;
                    dOfY = clAktPktSymbol.Yplus * clAktFileFormat.Massstab;
                    eMTextPos = aldenorVDraw_MTEXT_POS.LoLinksbündig;
                    break;
                default:
                    return;
            }

            OfPt.X = BasePoint.X + dOfX;
            OfPt.Y = BasePoint.Y + dOfY;
            // The label keeps the point's height; only X and Y are shifted.
            OfPt.Z = BasePoint.Z;
            CL_aldenorVDRAW.CreateMText(this.m_clVdDocument, OfPt, szText, eMTextPos, clAktFileFormat.TextHeight, 0.0, "", csLayer, 256, null);
        }



        /// <summary>
        /// Resolves the symbol definition and its .vdf file for a symbol key. nLastIdxSymbol caches
        /// the last resolved index: if the key maps to that same index (not -1), nothing is looked
        /// up again and the references keep their previous values. Otherwise it falls back to the
        /// format's standard symbol, then to the application default, and returns false only when
        /// even the fallback file cannot be found.
        /// </summary>
        internal bool GetActualPointSymbol(CL_aldenorDGM_FileFormat clAktFileFormat, string csKzSymbol, ref int nLastIdxSymbol, ref CL_aldenorDGM_PointSymbol clAktPktSymbol, ref string csPktSymbolFileName)
        {
            int nAktIdxSymbol = clAktFileFormat.SymbolTable.IndexOfSymbol(csKzSymbol);
            // -1 always forces a new lookup, so unknown keys are resolved again on every call.
            if (nLastIdxSymbol != nAktIdxSymbol || nAktIdxSymbol == -1)
            {
                if (nAktIdxSymbol < 0)
                {
                    nAktIdxSymbol = clAktFileFormat.SymbolTable.IndexOfSymbol(clAktFileFormat.StdKzSymbol);
                    if (nAktIdxSymbol < 0)
                    {
                        clAktPktSymbol = new CL_aldenorDGM_PointSymbol();
                        clAktPktSymbol.InternalSymbolName = CL_aldenorDGM_App.Defaults.PointSymbol;
                    }
                    else
                        clAktPktSymbol = clAktFileFormat.SymbolTable[nAktIdxSymbol];
                }
                else
                    clAktPktSymbol = clAktFileFormat.SymbolTable[nAktIdxSymbol];

                // prüfe ob Eigenschaft PktSymbol vorhanden ist
                string psy_filename = clAktPktSymbol.InternalSymbolName;
                // The symbol name is placed in the user settings path and forced to a .vdf
                // extension before the existence check.
                psy_filename = this.Application.FileNameAtUserIniPath(psy_filename);
                psy_filename = Path.ChangeExtension(psy_filename, ".vdf");

                // A missing file for the requested symbol falls back to the standard symbol, or to
                // a new default symbol when the format has no standard entry.
                if (!PunktSymbolDateiExist(psy_filename, out csPktSymbolFileName))
                {
                    nAktIdxSymbol = clAktFileFormat.SymbolTable.IndexOfSymbol(clAktFileFormat.StdKzSymbol);
                    if (nAktIdxSymbol < 0)
                    {
                        clAktPktSymbol = new CL_aldenorDGM_PointSymbol();
                        clAktPktSymbol.InternalSymbolName = CL_aldenorDGM_App.Defaults.PointSymbol;
                    }
                    else
                        clAktPktSymbol = clAktFileFormat.SymbolTable[nAktIdxSymbol];

                    //  prüfe ob Standard-Eigenschaft PktSymbol vorhanden ist
                    psy_filename = clAktPktSymbol.InternalSymbolName;
                    psy_filename = this.Application.FileNameAtUserIniPath(psy_filename);
                    psy_filename = Path.ChangeExtension(psy_filename, ".vdf");

                    if (!PunktSymbolDateiExist(psy_filename, out csPktSymbolFileName))
                        return false;
                }
                // Stores the index actually used, which can be the standard symbol's index or -1.
                // Example: key A at index 3 falls back to standard index 0. The cache then holds
                // 0, so the next call with A sees 3 against 0 and resolves again.
                nLastIdxSymbol = nAktIdxSymbol;
            }
            return true;
        }
    }
}
