/*
 * Turns terrain-model grid data into VectorDraw entities in the document held by m_clVdDocument.
 * It can draw one closed, solid-filled polyline per cell, one polyface mesh for the whole grid, or
 * a single border polyline. Heights come either from interpolating each raster point with
 * InterpolPktHoehe, with NullValue written where that fails, or from arrays the caller passes in
 * that use the same [column, row] layout GetPointDataArray produces. The mesh builders work in two
 * passes: they first append vertices row by row, then add quad faces that refer to those vertices
 * by 1-based numbers. Each pass fills half of the document's progress meter, and every drawing
 * method ends with a single redraw.
 */
using System;
using System.Drawing;


using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdObjects;

using VectorDraw.Render;
using aldenor.DGM;
using aldenor.VDRAW;
using aldenor.GEO;

namespace aldenor.DGM_VD
{
    public partial class CL_dorvoVioRAW : CL_aldenorDGM
    {
        #region Methods
        /// <summary>
        /// Merkmale für alle Punkte des Rasters aus DGM-Modell bestimmen
        /// </summary>
        public double[,] GetPointDataArray(aldenorGridNet clGridNet)
        {
            // A single Point3D is refilled for every raster point; because Z is a double, vdData
            // receives a copy of each height rather than a reference to the point.
            Point3D p3D = new Point3D();
            // The array is indexed [column, row]. With Count_RX = 4 and Count_HY = 3 it holds 20
            // values, and vdData[4, 3] is the last one written.
            double[,] vdData = new double[clGridNet.Count_RX + 1, clGridNet.Count_HY + 1];

            int nNr = -1;
            for (int nj = 0; nj <= clGridNet.Count_HY; nj++)
            {
                for (int ni = 0; ni <= clGridNet.Count_RX; ni++)
                {
                    clGridNet.PunktKoordinaten(p3D, ni, nj);
                    // interpolate z-Coordinate
                    if (!InterpolPktHoehe(p3D, out nNr))
                        p3D.Z = clGridNet.NullValue;
                    // The stored value is the raw interpolated height or NullValue. No ScaleZ or
                    // OffsetZ is applied here, unlike the mesh-drawing methods.
                    vdData[ni, nj] = p3D.Z;
                }
            }
            return vdData;
        }
        /// <summary>
        /// Farblich generiertes DGM ausgeben
        /// </summary>
        public void FillGridNet(aldenorGridNet clGridNet, double[,] vdDataMidPoint, double dNiveau,
            CL_aldenorDGM_ColorScale clColorScales, int nSolidFillTransparency, bool bShowBoundary, string strLayerRas)
        {
            // Keeps the new fills in insertion order by passing false for bDrawOrderToBack.
            FillGridNet(clGridNet, vdDataMidPoint, dNiveau, clColorScales, nSolidFillTransparency, bShowBoundary, strLayerRas, false);
        }

        /// <summary>
        /// Draws one closed, solid-hatched polyline per grid cell whose midpoint value is not NaN.
        /// Each fill is coloured by clColorScales from that midpoint value and is added to the
        /// active layout one by one, with the progress meter advanced per drawn cell.
        /// </summary>
        public void FillGridNet(aldenorGridNet clGridNet, double[,] vdDataMidPoint, double dNiveau,
            CL_aldenorDGM_ColorScale clColorScales, int nSolidFillTransparency, bool bShowBoundary, string strLayerRas,
            bool bDrawOrderToBack)
        {
            Point3D p1 = new Point3D();
            Point3D p2 = new Point3D();
            Point3D p3 = new Point3D();
            Point3D p4 = new Point3D();

            int nProgressCount = 0;
            int nProgressTotalCount = 0;
            double dPercent = 0;
            Color clColor = Color.White;

            // Layer creation is skipped for a null or empty name, but Layers.FindName below is
            // still called with the same string.
            if (!string.IsNullOrEmpty(strLayerRas))
                CL_aldenorVDRAW.AddNewLayer(strLayerRas, m_clVdDocument);

            m_clVdDocument.MeterProgress.start("", 100);
            m_clVdDocument.MeterProgress.SetProgressBarPercent(dPercent);

            // Starting at -1 means the increment before the first percentage gives 0, so the first
            // drawn cell reports 0 %.
            nProgressCount = -1;
            nProgressTotalCount = (clGridNet.Count_HY + 1) * (clGridNet.Count_RX + 1);
            // One fill per cell: with Count_RX = 4 and Count_HY = 3 that is 4 × 3 = 12 cells, and
            // vdDataMidPoint must be at least [Count_RX, Count_HY].
            for (int nj = 0; nj < clGridNet.Count_HY; nj++)
            {
                for (int ni = 0; ni < clGridNet.Count_RX; ni++)
                {
                    // A NaN midpoint value marks a cell without data: nothing is drawn and the
                    // progress count does not advance. NullValue coming from GetPointDataArray
                    // leads to a skip only if NullValue is NaN.
                    if (Double.IsNaN(vdDataMidPoint[ni, nj]))
                        continue;
                    // The corners are taken in order (ni, nj), (ni, nj + 1), (ni + 1, nj + 1), (ni
                    // + 1, nj). This walks around the cell, so the closed polyline does not cross
                    // itself.
                    clGridNet.PunktKoordinaten(p1, ni, nj);
                    clGridNet.PunktKoordinaten(p2, ni, nj + 1);
                    clGridNet.PunktKoordinaten(p3, ni + 1, nj + 1);
                    clGridNet.PunktKoordinaten(p4, ni + 1, nj);
                    // A NaN dNiveau keeps the heights from the grid coordinates; any other value
                    // places every cell in that one horizontal plane.
                    if (!Double.IsNaN(dNiveau))
                    {
                        p1.Z = dNiveau;
                        p2.Z = dNiveau;
                        p3.Z = dNiveau;
                        p4.Z = dNiveau;
                    }
                    // color
                    clColor = clColorScales.GetColor(vdDataMidPoint[ni, nj]);
                    // draw
                    VectorDraw.Professional.vdFigures.vdPolyline poly = new VectorDraw.Professional.vdFigures.vdPolyline();
                    // The document and its defaults are applied first so the layer, colour and
                    // hatch settings below override them rather than being overwritten.
                    poly.SetUnRegisterDocument(m_clVdDocument);
                    poly.setDocumentDefaults();
                    // All four vertices take p1.Z, so each fill is flat at its first corner's
                    // height, or at dNiveau when that was set above.
                    poly.AppendVertex(new VectorDraw.Geometry.Vertex(p1.X, p1.Y, p1.Z));
                    poly.AppendVertex(new VectorDraw.Geometry.Vertex(p2.X, p2.Y, p1.Z));
                    poly.AppendVertex(new VectorDraw.Geometry.Vertex(p3.X, p3.Y, p1.Z));
                    poly.AppendVertex(new VectorDraw.Geometry.Vertex(p4.X, p4.Y, p1.Z));
                    // The closed flag joins the fourth vertex back to the first, so the solid
                    // hatch covers the whole quad.
                    poly.Flag = VectorDraw.Professional.Constants.VdConstPlineFlag.PlFlagCLOSE;
                    poly.Layer = m_clVdDocument.Layers.FindName(strLayerRas);
                    poly.PenColor.FromSystemColor(clColor);
                    poly.HatchProperties = new vdHatchProperties();
                    poly.HatchProperties.DrawBoundary = bShowBoundary;
                    poly.HatchProperties.FillMode = VectorDraw.Professional.Constants.VdConstFill.VdFillModeSolid;
                    // The cast keeps only the low 8 bits, so 300 becomes 44 and -1 becomes 255;
                    // only values from 0 to 255 pass through unchanged.
                    poly.HatchProperties.Solid2dTransparency = (byte)nSolidFillTransparency;
                    CL_aldenorVDRAW.AddToActiveLayoutEntities(m_clVdDocument, poly);
                    // The reorder runs after the entity has been added. When the active layout is
                    // a vdLayoutSplit, the change is made in Model.Entities instead of the
                    // layout's own entity list.
                    if (bDrawOrderToBack)
                    {
                        if (m_clVdDocument.ActiveLayOut is VectorDraw.Professional.vdPrimaries.vdLayoutSplit)
                            m_clVdDocument.Model.Entities.ChangeOrder(poly, true);
                        else
                            m_clVdDocument.ActiveLayOut.Entities.ChangeOrder(poly, true);
                    }
                    // progress
                    nProgressCount++;
                    // The 100d literal forces double division, so fractional percentages are kept.
                    dPercent = (nProgressCount * 100d) / nProgressTotalCount;
                    m_clVdDocument.MeterProgress.SetProgressBarPercent(dPercent);
                }
            }
            // The meter is stopped and the view redrawn once after all cells, not once per cell.
            m_clVdDocument.MeterProgress.stop();
            m_clVdDocument.Redraw(true);
        }
        /// <summary>
        /// Randpolylinie des DGM-Gitters ausgeben
        /// </summary>
        public void DrawGridBorder(aldenorGridNet clGridNet)
        {
            // The layer comes from the LayerRas member, not from a parameter as in the other
            // drawing methods.
            CL_aldenorVDRAW.AddNewLayer(LayerRas, m_clVdDocument);
            Point3D p0 = new Point3D();
            Point3D p1 = new Point3D();
            Point3D p2 = new Point3D();
            Point3D p3 = new Point3D();
            // The corners use point indices 0 and Count_RX / Count_HY, the same inclusive range
            // that DrawGridNet(aldenorGridNet3D) meshes.
            clGridNet.PunktKoordinaten(p0, 0, 0);
            clGridNet.PunktKoordinaten(p1, clGridNet.Count_RX, 0);
            clGridNet.PunktKoordinaten(p2, clGridNet.Count_RX, clGridNet.Count_HY);
            clGridNet.PunktKoordinaten(p3, 0, clGridNet.Count_HY);
            VectorDraw.Professional.vdFigures.vdPolyline poly = new VectorDraw.Professional.vdFigures.vdPolyline();
            poly.SetUnRegisterDocument(m_clVdDocument);
            poly.setDocumentDefaults();
            // Every vertex takes p0.Z, so the outline is flat at the bottom-left corner's height.
            poly.AppendVertex(new VectorDraw.Geometry.Vertex(p0.X, p0.Y, p0.Z));
            poly.AppendVertex(new VectorDraw.Geometry.Vertex(p1.X, p1.Y, p0.Z));
            poly.AppendVertex(new VectorDraw.Geometry.Vertex(p2.X, p2.Y, p0.Z));
            poly.AppendVertex(new VectorDraw.Geometry.Vertex(p3.X, p3.Y, p0.Z));
            poly.Layer = m_clVdDocument.Layers.FindName(LayerRas);
            // The border is always blue, and the closed flag draws the fourth side back to p0.
            poly.PenColor.SystemColor = System.Drawing.Color.Blue;
            poly.Flag = VectorDraw.Professional.Constants.VdConstPlineFlag.PlFlagCLOSE;
            CL_aldenorVDRAW.AddToActiveLayoutEntities(m_clVdDocument, poly);
            m_clVdDocument.Redraw(true);
        }
        /// <summary>
        /// DGM-Gitter aller Punkte des internen DGM-Modell ausgeben
        /// </summary>
        public void DrawGridNet(aldenorGridNet3D clGridNet)
        {
            Point3D p = new Point3D();
            int nNr = -1;

            int nr1, nr2, nr3, nr4;

            int nProgressCount = 0;
            int nProgressTotalCount = 0;
            // Every face gets colour index 7 when Application.m_bShowMitFarbe is off; otherwise
            // each face overwrites it with its own index.
            int nColorIndex = 7;
            double dPercent = 0;

            CL_aldenorVDRAW.AddNewLayer(LayerRas, m_clVdDocument);
            m_clVdDocument.MeterProgress.start("", 100);
            m_clVdDocument.MeterProgress.SetProgressBarPercent(dPercent);

            // get up the vertices 

            // setup the 3Dmesh
            VectorDraw.Professional.vdFigures.vdPolyface oMesh = new VectorDraw.Professional.vdFigures.vdPolyface();
            oMesh.SetUnRegisterDocument(m_clVdDocument);
            oMesh.setDocumentDefaults();
            oMesh.Layer = m_clVdDocument.Layers.FindName(LayerRas);

            // The bounds are inclusive, so the mesh gets (Count_RX + 1) × (Count_HY + 1) vertices
            // in row order. With Count_RX = 2 and Count_HY = 1 that gives 6 vertices: 3 in row 0,
            // then 3 in row 1.
            nProgressCount = -1;
            nProgressTotalCount = (clGridNet.Count_HY + 1) * (clGridNet.Count_RX + 1);
            for (int nj = 0; nj <= clGridNet.Count_HY; nj++)
            {
                for (int ni = 0; ni <= clGridNet.Count_RX; ni++)
                {
                    clGridNet.PunktKoordinaten(p, ni, nj, 0);
                    // interpolate z-Coordinate
                    if (!InterpolPktHoehe(p, out nNr))
                        p.Z = clGridNet.NullValue;
                    // special function
                    if ((clGridNet.ScaleZ != 1d))
                    {
                        p.Z -= clGridNet.Point_BottomLeft.Z;
                        p.Z *= clGridNet.ScaleZ;
                        p.Z += clGridNet.Point_BottomLeft.Z;
                    }
                    // OffsetZ is added after scaling, so the offset itself is never multiplied by
                    // ScaleZ.
                    p.Z += clGridNet.OffsetZ;

                    nProgressCount++;
                    oMesh.VertexList.Add(new VectorDraw.Geometry.gPoint(p.X, p.Y, p.Z));
                }
                dPercent = (nProgressCount * 100) /(double) nProgressTotalCount /2;
                m_clVdDocument.MeterProgress.SetProgressBarPercent(dPercent);
            }
            //setup the quads
            nProgressCount = -1;
            // The second pass runs over one face per grid cell, Count_HY × Count_RX in all.
            nProgressTotalCount = clGridNet.Count_HY * clGridNet.Count_RX;
            for (int nj = 0; nj < clGridNet.Count_HY; nj++)
            {
                for (int ni = 0; ni < clGridNet.Count_RX; ni++)
                {
                    // Face vertex numbers are 1-based, with a row stride of Count_RX + 1. With
                    // Count_RX = 2, cell (0, 0) uses vertices 1, 2, 5, 4 and cell (1, 0) uses 2,
                    // 3, 6, 5.
                    nr1 = nj * (clGridNet.Count_RX + 1) + ni + 1;
                    nr2 = nj * (clGridNet.Count_RX + 1) + ni + 1 + 1;
                    nr3 = (nj + 1) * (clGridNet.Count_RX + 1) + ni + 1 + 1;
                    nr4 = (nj + 1) * (clGridNet.Count_RX + 1) + ni + 1;

                    // The face colour comes from the mean of the four corner heights, interpolated
                    // again without ScaleZ or OffsetZ, so it follows real heights even when the
                    // mesh is exaggerated. For example, corners 100, 102, 104 and 106 average to
                    // 103. Corners that fail interpolation enter the mean as NullValue.
                    if (Application.m_bShowMitFarbe)
                    {
                        double dColorValue = 0;
                        clGridNet.PunktKoordinaten(p, ni, nj, 0);
                        if (!InterpolPktHoehe(p, out nNr))
                            p.Z = clGridNet.NullValue;
                        dColorValue += p.Z;
                        clGridNet.PunktKoordinaten(p, ni + 1, nj, 0);
                        if (!InterpolPktHoehe(p, out nNr))
                            p.Z = clGridNet.NullValue;
                        dColorValue += p.Z;
                        clGridNet.PunktKoordinaten(p, ni, nj + 1, 0);
                        if (!InterpolPktHoehe(p, out nNr))
                            p.Z = clGridNet.NullValue;
                        dColorValue += p.Z;
                        clGridNet.PunktKoordinaten(p, ni + 1, nj + 1, 0);
                        if (!InterpolPktHoehe(p, out nNr))
                            p.Z = clGridNet.NullValue;
                        dColorValue += p.Z;

                        dColorValue *= 0.25;
                        // GetColorIndex returns a palette index directly, which AddFaceItem takes
                        // as the face colour.
                        nColorIndex = Application.ColorScales.GetColorIndex(dColorValue);
                    }

                    nProgressCount++;
                    oMesh.AddFaceItem(nr1, nr2, nr3, nr4, nColorIndex);
                }
                // The base of nProgressTotalCount puts the second pass in the upper half of the
                // bar. With 100 cells and nProgressCount = 49, (149 × 100) / 100 / 2 gives 74.5 %.
                dPercent = (nProgressTotalCount + nProgressCount) * 100 / (double)nProgressTotalCount / 2;
                m_clVdDocument.MeterProgress.SetProgressBarPercent(dPercent);
            }
            // The mesh is tagged through Add_XData_Standard with DGM_XDKZ_RAS before it is added
            // to the layout.
            Add_XData_Standard(oMesh, DGM_XDKZ_RAS);
            CL_aldenorVDRAW.AddToActiveLayoutEntities(m_clVdDocument, oMesh);
            m_clVdDocument.MeterProgress.stop();
            m_clVdDocument.Redraw(true);
        }
        /// <summary>
        /// DGM-Gitter aller Punkte aus Rasterfeld ausgeben
        /// </summary>
        public VectorDraw.Professional.vdObjects.vdHandle DrawGridNet(aldenorGridNetExtended clGridNet,
            System.Drawing.Color clStandardColor, bool bShowMitFarbe, byte sAlphaBlending, CL_aldenorDGM_ColorScale clColorScales, 
            string strLayerRas, bool bMeterProgress, vdHandle vdHdleGrid = null)
        {
            Point3D p = new Point3D();

            int nr1, nr2, nr3, nr4;

            int nProgressCount = 0;
            int nProgressTotalCount = 0;
            double dPercent = 0;
            vdPolyface vdGrid = null;

            // Grid loeschen
            if (vdHdleGrid != null)
            {
                // The earlier mesh is found by its handle and flagged as deleted. ClearEraseItems
                // then purges flagged items from the document.
                vdGrid = (vdPolyface)m_clVdDocument.FindFromHandle(vdHdleGrid, typeof(vdPolyface));
                vdGrid.Deleted = true;
                vdGrid = null;
                m_clVdDocument.ClearEraseItems();
            }
            // Grid nicht mehr anzeigen
            if (sAlphaBlending == 0) return null;

            CL_aldenorVDRAW.AddNewLayer(strLayerRas, m_clVdDocument);
            // When bMeterProgress is false, the document's meter is neither started, updated nor
            // stopped anywhere in this call.
            if (bMeterProgress)
            {
                m_clVdDocument.MeterProgress.start("", 100);
                m_clVdDocument.MeterProgress.SetProgressBarPercent(dPercent);
            }

            // setup the mesh
            vdGrid = new vdPolyface(m_clVdDocument);
            vdGrid.Layer = m_clVdDocument.Layers.FindName(strLayerRas);

            // Vertices come straight from Data, with no interpolation: Count_RX × Count_HY of them
            // in row order. The jagged array is indexed [i][j].
            nProgressTotalCount = clGridNet.Count_HY * clGridNet.Count_RX;
            for (int j=0; j<clGridNet.Count_HY; j++)
            {
                for (int i=0; i<clGridNet.Count_RX; i++)
                {
                    clGridNet.PunktKoordinaten(p, i, j);
                    p.Z = clGridNet.Data[i][j].Value;

                    // special function
                    if ((clGridNet.ScaleZ != 1d))
                    {
                        p.Z -= clGridNet.Point_BottomLeft.Z;
                        p.Z *= clGridNet.ScaleZ;
                        p.Z += clGridNet.Point_BottomLeft.Z;
                    }
                    p.Z += clGridNet.OffsetZ;

                    nProgressCount++;
                    vdGrid.VertexList.Add(new VectorDraw.Geometry.gPoint(p.X, p.Y, p.Z));
                }

                if (bMeterProgress)
                {
                    dPercent = (nProgressCount * 100) / (double)nProgressTotalCount / 2;
                    m_clVdDocument.MeterProgress.SetProgressBarPercent(dPercent);
                }
            }
            //setup the quads
            nProgressCount = -1;
            nProgressTotalCount = clGridNet.Count_HY * clGridNet.Count_RX;
            // Faces get colour index -1 unless delta colouring below sets a palette index. The
            // flags do not change inside the loop, so either all faces use -1 or all are computed.
            int nColorIndex = -1;
            bool bDrawFaceItem = true;
            // The vertices are the grid points themselves, so there are (Count_RX - 1) × (Count_HY
            // - 1) faces.
            for (int j = 0; j < clGridNet.Count_HY -1; j++)
            {
                for (int i = 0; i < clGridNet.Count_RX -1; i++)
                {
                    // The row stride here is Count_RX, not Count_RX + 1. With Count_RX = 3, cell
                    // (0, 0) uses vertices 1, 2, 5, 4 and cell (1, 1) uses 5, 6, 9, 8.
                    nr1 = j * clGridNet.Count_RX + i + 1;
                    nr2 = j * clGridNet.Count_RX + i + 1 + 1;
                    nr3 = (j + 1) * clGridNet.Count_RX + i + 1 + 1;
                    nr4 = (j + 1) * clGridNet.Count_RX + i + 1;

                    bDrawFaceItem = true;
                    // Delta colouring averages Data minus ValueZ over the four corners. For
                    // example, differences of 0.2, 0.4, -0.2 and 0.0 average to 0.1, whose scale
                    // colour is then converted to a document palette index.
                    if ((bShowMitFarbe) && (Application.m_bShowDeltaAttribut))
                    {
                        double dColorValue = 0;
                        dColorValue += (clGridNet.Data[i][j].Value - clGridNet.ValueZ[i][j].Value);
                        dColorValue += (clGridNet.Data[i][j + 1].Value - clGridNet.ValueZ[i][j + 1].Value);
                        dColorValue += (clGridNet.Data[i + 1][j].Value - clGridNet.ValueZ[i + 1][j].Value);
                        dColorValue += (clGridNet.Data[i + 1][j + 1].Value - clGridNet.ValueZ[i + 1][j + 1].Value);

                        dColorValue /= 4;
                        nColorIndex = CL_aldenorVDRAW.SysColorToColorIndex(m_clVdDocument,
                            clColorScales.GetColor(dColorValue));
                    }

                    nProgressCount++;
                    if (bDrawFaceItem)
                        vdGrid.AddFaceItem(nr1, nr2, nr3, nr4, nColorIndex);
                }
                if (bMeterProgress)
                {
                    dPercent = (nProgressTotalCount + nProgressCount) * 100 / (double)nProgressTotalCount / 2;
                    m_clVdDocument.MeterProgress.SetProgressBarPercent(dPercent);
                }
            }
            // Pen colour and alpha apply to the whole mesh, and Blended transparency makes the
            // alpha value take effect.
            vdGrid.PenColor.SystemColor = clStandardColor;
            vdGrid.PenColor.AlphaBlending = sAlphaBlending;
            vdGrid.TransparencyMethod = vdFigure.TransparencyMethodEnum.Blended;
            // gradient color ab 3.2
            if ((bShowMitFarbe) && (!Application.m_bShowDeltaAttribut))
            {
                ElevatedGradientColors pGradientColor = new ElevatedGradientColors();
                for (int i = 0; i < clColorScales.Count; i++)
                {
                    pGradientColor.Elevations.Add(clColorScales[i].Value);
                    pGradientColor.SetAt(clColorScales[i].Value, clColorScales[i].Color.SysColor);
                }
                vdGrid.GradientColors = pGradientColor;
            }

            CL_aldenorVDRAW.AddToActiveLayoutEntities(m_clVdDocument, vdGrid);
            if (bMeterProgress) m_clVdDocument.MeterProgress.stop();
            m_clVdDocument.Redraw(true);
            // The handle identifies this mesh for the next call's vdHdleGrid.
            return vdGrid.Handle;
        }
        /// <summary>
        /// DGM-Gitter aller Punkte aus 3D-Rasterfeld ausgeben
        /// </summary>
        public void DrawGridNet(aldenorGridNet3D clGridNet, double[,] vdData, 
            System.Drawing.Color clStandardColor, bool bShowMitFarbe, CL_aldenorDGM_ColorScale clColorScales, string strLayerRas)
        {
            // Builds a polyface whose vertices sit at the cell midpoints, with heights taken from
            // vdData. vdData must be at least [Count_RX, Count_HY].
            Point3D p = new Point3D();

            int nr1, nr2, nr3, nr4;

            int nProgressCount = 0;
            int nProgressTotalCount = 0;
            double dPercent = 0;

            CL_aldenorVDRAW.AddNewLayer(strLayerRas, m_clVdDocument);
            m_clVdDocument.MeterProgress.start("", 100);
            m_clVdDocument.MeterProgress.SetProgressBarPercent(dPercent);
            // Get up the vertices 
            // Setup the 3Dmesh
            VectorDraw.Professional.vdFigures.vdPolyface oMesh = new VectorDraw.Professional.vdFigures.vdPolyface();
            oMesh.SetUnRegisterDocument(m_clVdDocument);
            oMesh.setDocumentDefaults();
            oMesh.Layer = m_clVdDocument.Layers.FindName(strLayerRas);
            // Vertices
            nProgressCount = -1;
            nProgressTotalCount = clGridNet.Count_HY * clGridNet.Count_RX;
            for (int nj = 0; nj < clGridNet.Count_HY; nj++)
            {
                for (int ni = 0; ni < clGridNet.Count_RX; ni++)
                {
                    // MidPoint supplies X and Y, and vdData replaces Z before scaling and the
                    // offset are applied.
                    clGridNet.MidPoint(p, ni, nj, 0);
                    p.Z = vdData[ni, nj];
                    // special function
                    if ((clGridNet.ScaleZ != 1d))
                    {
                        p.Z -= clGridNet.Point_BottomLeft.Z;
                        p.Z *= clGridNet.ScaleZ;
                        p.Z += clGridNet.Point_BottomLeft.Z;
                    }
                    p.Z += clGridNet.OffsetZ;

                    nProgressCount++;
                    oMesh.VertexList.Add(new VectorDraw.Geometry.gPoint(p.X, p.Y, p.Z));
                }
                dPercent = (nProgressCount * 100) /(double) nProgressTotalCount /2;
                m_clVdDocument.MeterProgress.SetProgressBarPercent(dPercent);
            }
            // setup the quads
            nProgressCount = -1;
            nProgressTotalCount = clGridNet.Count_HY * clGridNet.Count_RX;
            for (int j = 0; j < (clGridNet.Count_HY - 1); j++)
            {
                for (int i = 0; i < (clGridNet.Count_RX - 1); i++)
                {
                    // The numbering uses stride Count_RX, matching the Count_RX × Count_HY
                    // midpoint vertices added above.
                    nr1 = j * clGridNet.Count_RX + i + 1;
                    nr2 = j * clGridNet.Count_RX + i + 1 + 1;
                    nr3 = (j + 1) * clGridNet.Count_RX + i + 1 + 1;
                    nr4 = (j + 1) * clGridNet.Count_RX + i + 1;

                    nProgressCount++;
                    // A face colour of -1 leaves the appearance to the mesh pen colour, or to the
                    // gradient when one is set below.
                    oMesh.AddFaceItem(nr1, nr2, nr3, nr4, -1);
                }
                dPercent = (nProgressTotalCount + nProgressCount) * 100 / (double)nProgressTotalCount / 2;
                m_clVdDocument.MeterProgress.SetProgressBarPercent(dPercent);
            }
            oMesh.PenColor.SystemColor = clStandardColor;
            if (bShowMitFarbe)
            {
                ElevatedGradientColors pGradientColor = new ElevatedGradientColors();
                for (int i = 0; i < clColorScales.Count; i++)
                {
                    pGradientColor.Elevations.Add(clColorScales[i].Value);
                    pGradientColor.SetAt(clColorScales[i].Value, clColorScales[i].Color.SysColor);
                }
                oMesh.GradientColors = pGradientColor;
            }
            Add_XData_Standard(oMesh, DGM_XDKZ_RAS);
            CL_aldenorVDRAW.AddToActiveLayoutEntities(m_clVdDocument, oMesh);
            m_clVdDocument.MeterProgress.stop();
            m_clVdDocument.Redraw(true);
        }

        public void DrawGridNet(aldenorGridNet3D clGridNet, double[,] vdData, bool bShowMitFarbe, 
            CL_aldenorDGM_ColorScale clColorScales, string strLayerRas)
        {
            // Uses black as the mesh pen colour.
            DrawGridNet(clGridNet, vdData, System.Drawing.Color.Black, bShowMitFarbe, clColorScales, strLayerRas);
        }
        /// <summary>
        /// DGM-Gitter aller Punkte aus 3D-Rasterfeld ausgeben
        /// </summary>
        public void DrawGridNet(aldenorGridNet3D clGridNet, aldenorGridNet_DataItem[,,] vdData, int nHorizont,
            System.Drawing.Color clStandardColor, bool bShowMitFarbe, CL_aldenorDGM_ColorScale clColorScales, string strLayerRas)
        {
            Point3D p = new Point3D();

            int nr1, nr2, nr3, nr4;

            int nProgressCount = 0;
            int nProgressTotalCount = 0;
            double dPercent = 0;

            CL_aldenorVDRAW.AddNewLayer(strLayerRas, m_clVdDocument);
            m_clVdDocument.MeterProgress.start("", 100);
            m_clVdDocument.MeterProgress.SetProgressBarPercent(dPercent);
            // Get up the vertices 
            // Setup the 3Dmesh
            VectorDraw.Professional.vdFigures.vdPolyface oMesh = new VectorDraw.Professional.vdFigures.vdPolyface();
            oMesh.SetUnRegisterDocument(m_clVdDocument);
            oMesh.setDocumentDefaults();
            oMesh.Layer = m_clVdDocument.Layers.FindName(strLayerRas);
            // Vertices
            nProgressCount = -1;
            nProgressTotalCount = clGridNet.Count_HY * clGridNet.Count_RX;
            for (int nj = 0; nj < clGridNet.Count_HY; nj++)
            {
                for (int ni = 0; ni < clGridNet.Count_RX; ni++)
                {
                    // Z is read from the nHorizont slice of the third dimension, so nHorizont must
                    // be a valid index there.
                    clGridNet.MidPoint(p, ni, nj, 0);
                    p.Z = vdData[ni, nj, nHorizont].Value;
                    // special function
                    if ((clGridNet.ScaleZ != 1d))
                    {
                        p.Z -= clGridNet.Point_BottomLeft.Z;
                        p.Z *= clGridNet.ScaleZ;
                        p.Z += clGridNet.Point_BottomLeft.Z;
                    }
                    p.Z += clGridNet.OffsetZ;

                    nProgressCount++;
                    oMesh.VertexList.Add(new VectorDraw.Geometry.gPoint(p.X, p.Y, p.Z));
                }
                dPercent = (nProgressCount * 100) / (double)nProgressTotalCount / 2;
                m_clVdDocument.MeterProgress.SetProgressBarPercent(dPercent);
            }
            // setup the quads
            nProgressCount = -1;
            nProgressTotalCount = clGridNet.Count_HY * clGridNet.Count_RX;
            for (int j = 0; j < (clGridNet.Count_HY - 1); j++)
            {
                for (int i = 0; i < (clGridNet.Count_RX - 1); i++)
                {
                    nr1 = j * clGridNet.Count_RX + i + 1;
                    nr2 = j * clGridNet.Count_RX + i + 1 + 1;
                    nr3 = (j + 1) * clGridNet.Count_RX + i + 1 + 1;
                    nr4 = (j + 1) * clGridNet.Count_RX + i + 1;

                    nProgressCount++;
                    oMesh.AddFaceItem(nr1, nr2, nr3, nr4, -1);
                }
                dPercent = (nProgressTotalCount + nProgressCount) * 100 / (double)nProgressTotalCount / 2;
                m_clVdDocument.MeterProgress.SetProgressBarPercent(dPercent);
            }
            oMesh.PenColor.SystemColor = clStandardColor;
            if (bShowMitFarbe)
            {
                ElevatedGradientColors pGradientColor = new ElevatedGradientColors();
                for (int i = 0; i < clColorScales.Count; i++)
                {
                    pGradientColor.Elevations.Add(clColorScales[i].Value);
                    pGradientColor.SetAt(clColorScales[i].Value, clColorScales[i].Color.SysColor);
                }
                oMesh.GradientColors = pGradientColor;
            }
            Add_XData_Standard(oMesh, DGM_XDKZ_RAS);
            CL_aldenorVDRAW.AddToActiveLayoutEntities(m_clVdDocument, oMesh);
            m_clVdDocument.MeterProgress.stop();
            m_clVdDocument.Redraw(true);
        }

        public void DrawGridNet(aldenorGridNet3D clGridNet, aldenorGridNet_DataItem[,,] vdData, int nHorizont, 
            bool bShowMitFarbe, CL_aldenorDGM_ColorScale clColorScales, string strLayerRas)
        {
            // Uses black as the mesh pen colour.
            DrawGridNet(clGridNet, vdData, nHorizont, System.Drawing.Color.Black, bShowMitFarbe, clColorScales, strLayerRas);
        }
        /// <summary>
        /// Farblich generiertes DGM ausgeben
        /// </summary>
        public void FillGridNet(aldenorGridNet3D clGridNet, double[,] vdDataMidPoint, double dNiveau,
            CL_aldenorDGM_ColorScale clColorScales, int nSolidFillTransparency, bool bShowBoundary, string strLayerRas)
        {
            // Keeps the new fills in insertion order.
            FillGridNet(clGridNet, vdDataMidPoint, dNiveau, clColorScales, nSolidFillTransparency, bShowBoundary, strLayerRas, false);
        }

        /// <summary>
        /// Draws the same per-cell fills as the aldenorGridNet overload, reading corners through
        /// the four-argument PunktKoordinaten. The scale colour is set on the pen, the fill and the
        /// background fill, each with AlphaBlending 100.
        /// </summary>
        public void FillGridNet(aldenorGridNet3D clGridNet, double[,] vdDataMidPoint, double dNiveau,
            CL_aldenorDGM_ColorScale clColorScales, int nSolidFillTransparency, bool bShowBoundary, string strLayerRas,
            bool bDrawOrderToBack)
        {
            Point3D p1 = new Point3D();
            Point3D p2 = new Point3D();
            Point3D p3 = new Point3D();
            Point3D p4 = new Point3D();

            int nProgressCount = 0;
            int nProgressTotalCount = 0;
            double dPercent = 0;
            Color clColor = Color.White;

            if (!String.IsNullOrEmpty(strLayerRas))
                CL_aldenorVDRAW.AddNewLayer(strLayerRas, m_clVdDocument);

            m_clVdDocument.MeterProgress.start("", 100);
            m_clVdDocument.MeterProgress.SetProgressBarPercent(dPercent);

            nProgressCount = -1;
            nProgressTotalCount = (clGridNet.Count_HY + 1) * (clGridNet.Count_RX + 1);
            for (int nj = 0; nj < clGridNet.Count_HY; nj++)
            {
                for (int ni = 0; ni < clGridNet.Count_RX; ni++)
                {
                    // NaN midpoint values skip the cell without drawing it or advancing progress.
                    if (Double.IsNaN(vdDataMidPoint[ni, nj]))
                        continue;
                    clGridNet.PunktKoordinaten(p1, ni, nj, 0);
                    clGridNet.PunktKoordinaten(p2, ni, nj + 1, 0);
                    clGridNet.PunktKoordinaten(p3, ni + 1, nj + 1, 0);
                    clGridNet.PunktKoordinaten(p4, ni + 1, nj, 0);
                    if (!Double.IsNaN(dNiveau))
                    {
                        p1.Z = dNiveau;
                        p2.Z = dNiveau;
                        p3.Z = dNiveau;
                        p4.Z = dNiveau;
                    }
                    // color
                    clColor = clColorScales.GetColor(vdDataMidPoint[ni, nj]);
                    // draw
                    VectorDraw.Professional.vdFigures.vdPolyline poly = new VectorDraw.Professional.vdFigures.vdPolyline();
                    poly.SetUnRegisterDocument(m_clVdDocument);
                    poly.setDocumentDefaults();
                    // Every vertex takes p1.Z, so each fill is flat at its first corner's height
                    // or at dNiveau.
                    poly.AppendVertex(new VectorDraw.Geometry.Vertex(p1.X, p1.Y, p1.Z));
                    poly.AppendVertex(new VectorDraw.Geometry.Vertex(p2.X, p2.Y, p1.Z));
                    poly.AppendVertex(new VectorDraw.Geometry.Vertex(p3.X, p3.Y, p1.Z));
                    poly.AppendVertex(new VectorDraw.Geometry.Vertex(p4.X, p4.Y, p1.Z));
                    poly.Flag = VectorDraw.Professional.Constants.VdConstPlineFlag.PlFlagCLOSE;
                    poly.Layer = m_clVdDocument.Layers.FindName(strLayerRas);
                    poly.PenColor.FromSystemColor(clColor);
                    // The pen, the fill colour and the background fill colour all get the same
                    // scale colour and the fixed alpha value 100.
                    poly.PenColor.AlphaBlending = 100;
                    poly.HatchProperties = new vdHatchProperties();
                    poly.HatchProperties.FillMode = VectorDraw.Professional.Constants.VdConstFill.VdFillModeSolid;
                    poly.HatchProperties.FillBkColor.FromSystemColor(clColor);
                    poly.HatchProperties.FillBkColor.AlphaBlending = 100;
                    poly.HatchProperties.FillColor.FromSystemColor(clColor);
                    poly.HatchProperties.FillColor.AlphaBlending = 100;
                    poly.HatchProperties.DrawBoundary = bShowBoundary;
                    CL_aldenorVDRAW.AddToActiveLayoutEntities(m_clVdDocument, poly);
                    // The reorder happens after the add. A vdLayoutSplit active layout reorders
                    // Model.Entities instead of the layout's entities.
                    if (bDrawOrderToBack)
                    {
                        if (m_clVdDocument.ActiveLayOut is VectorDraw.Professional.vdPrimaries.vdLayoutSplit)
                            m_clVdDocument.Model.Entities.ChangeOrder(poly, true);
                        else
                            m_clVdDocument.ActiveLayOut.Entities.ChangeOrder(poly, true);
                    }
                    // progress
                    nProgressCount++;
                    // The count started at -1, so the first drawn cell reports 0 %.
                    dPercent = (nProgressCount * 100d) / nProgressTotalCount;
                    m_clVdDocument.MeterProgress.SetProgressBarPercent(dPercent);
                }
            }
            m_clVdDocument.MeterProgress.stop();
            m_clVdDocument.Redraw(true);
        }
        #endregion
    }
}
