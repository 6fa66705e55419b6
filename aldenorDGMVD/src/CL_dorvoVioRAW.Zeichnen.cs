/*
 * Turns the loaded terrain model's points and triangles into VectorDraw entities in
 * m_clVdDocument: one polyface over all points, one 3D face per triangle, polylines for edge and
 * boundary polygons, block inserts for points, and cut/fill faces read from a versioned binary
 * file. Draw is the hub, calling the mesh, edge, boundary and point routines according to the
 * Application's m_bShow flags and then redrawing once; DrawDialog sets those flags and, on OK,
 * calls DropDgmInDwg and then Draw. Every entity it adds goes onto a named layer that is created
 * on demand, and carries standard XData with a DGM_XDKZ code. The GrDraw methods add no entities:
 * each outlines triangles or edges through one sequence that starts with GrDraw_Init and ends with
 * GrDraw.
 */
using System;
using System.IO;
using System.Windows.Forms;

using aldenor.GEO;
using aldenor.DGM;
using aldenor.VDRAW;

using aldenor.DGM_VD.Properties;

using VectorDraw.Geometry;
using VectorDraw.Render;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.Constants;

namespace aldenor.DGM_VD
{
   // ***    ***    ***    ***    ***    ***    ***    ***    ***    ***    ***    ***
   // ***    ***    ***    ***    ***    ***    ***    ***    ***    ***    ***    ***
   // ********************************************************************
   public partial class CL_dorvoVioRAW : CL_aldenorDGM
   {
      #region Draw
      #region DrawAsPNetz
      /// <summary>
      /// Builds a single vdPolyface whose vertex list mirrors Punkte one to one, so point index i
      /// is face vertex i + 1. Faces come from Dreiecke, and are coloured either per face from the
      /// mean of Z minus Attribut, or for the whole polyface by an elevation gradient, depending on
      /// the Application flags.
      /// </summary>
      public void DrawAsPNetz(System.Drawing.Color clColor, byte sAlphaBlending, string csLayer, bool bMeterProgress)
      {
         double value = 0;


         // The layer must exist before the FindName lookup below, or the polyface would get no
         // layer.
         CL_aldenorVDRAW.AddNewLayer(csLayer, m_clVdDocument);
         m_csCurrentLayerDGM = csLayer;

         if (bMeterProgress)
         {
            // Only this overload's callers decide on progress; the public parameterless overload
            // passes true and the layer-clearing overload passes false.
            m_clVdDocument.MeterProgress.start("Lade DGM ...", 100);
            m_clVdDocument.MeterProgress.SetProgressBarPercent(value);
         }

         vdPolyface clPoly = new vdPolyface();
         // The entity is bound to the document without registering it, and gets the document
         // defaults before its own layer and colours are set.
         clPoly.SetUnRegisterDocument(m_clVdDocument);
         clPoly.setDocumentDefaults();

         clPoly.Layer = m_clVdDocument.Layers.FindName(csLayer);

         // Knoten aufnehmen
         for (int i = 0; i < Punkte.Count; i++)
         {
            // Every point is added, including points no triangle uses, so that positions in
            // VertexList stay aligned with Punkte indices.
            Point3D koordWcs = KoordWcs(i);
            clPoly.VertexList.Add(new gPoint(koordWcs.X, koordWcs.Y, koordWcs.Z));
         }

         int iPktIndex, iPktIndex2, iPktIndex3;

         // nColorIndex stays -1 unless the delta-attribute branch sets it, and whatever value it
         // holds is passed as the colour of every face.
         int nColorIndex = -1;

         for (int i = 0; i < Dreiecke.Count; i++)
         {
            // A first index of -1 marks a triangle to leave out entirely, and that triangle does
            // not advance the progress bar.
            if (Dreiecke[i].m_lIndPkt1 == -1)
               continue;

            iPktIndex = Dreiecke[i].m_lIndPkt1;
            iPktIndex2 = Dreiecke[i].m_lIndPkt2;
            iPktIndex3 = Dreiecke[i].m_lIndPkt3;


            // All three indices must fall inside Punkte, because each becomes a one-based vertex
            // reference in the polyface.
            if (iPktIndex >= 0 && iPktIndex < Punkte.Count && iPktIndex2 >= 0 && iPktIndex2 < Punkte.Count && iPktIndex3 >= 0 && iPktIndex3 < Punkte.Count)
            {
               if (Application.m_bShowMitFarbe && Application.m_bShowDeltaAttribut)
               {
                  // Example: Z of 102, 104 and 103 with Attribut 100, 101 and 103 gives deltas of
                  // 2, 3 and 0, so the mean is about 1.67, and that value is looked up in the
                  // colour scale. These deltas use the raw Koordinaten.Z, not KoordWcs.
                  double deltaAtt1 = Punkte[iPktIndex].Koordinaten.Z - Punkte[iPktIndex].Attribut;
                  double deltaAtt2 = Punkte[iPktIndex2].Koordinaten.Z - Punkte[iPktIndex2].Attribut;
                  double deltaAtt3 = Punkte[iPktIndex3].Koordinaten.Z - Punkte[iPktIndex3].Attribut;

                  double deltaAtt = (deltaAtt1 + deltaAtt2 + deltaAtt3)/3;



                  nColorIndex = CL_aldenorVDRAW.SysColorToColorIndex(m_clVdDocument, Application.ColorScales.GetColor(deltaAtt));
               }

               // Vertex references are one-based, and the first index is repeated as a fourth
               // corner, so triangle (0, 5, 7) becomes face 1, 6, 8, 1.
               clPoly.AddFaceItem(iPktIndex + 1, iPktIndex2 + 1, iPktIndex3 + 1, iPktIndex + 1, nColorIndex);

               if (bMeterProgress)
               {
                  // Progress follows the triangle index, so triangle 50 of 200 reports 25 percent.
                  value = i * 100.0 / Dreiecke.Count;
                  m_clVdDocument.MeterProgress.SetProgressBarPercent(value);
               }
            }
         }

         clPoly.PenColor.SystemColor = clColor;

         // Gradient colouring applies only when colour is on and delta mode is off; the library
         // then shades the polyface by height from these stops instead of using per-face indices.
         if (Application.m_bShowMitFarbe && !Application.m_bShowDeltaAttribut)
         {
            ElevatedGradientColors clGradColors = new ElevatedGradientColors();

            // ggfs. Farbskala on demand aktivieren
            if (Application.ColorScales == null)
               Application.ColorScales = new CL_aldenorDGM_ColorScaleContainer();

            CL_aldenorDGM_ColorScale clColorScale = Application.ColorScales.ColorScaleToUse;

            for (int i = 0; i < clColorScale.Count; i++)
            {
               clGradColors.Elevations.Add(clColorScale[i].Value);
               // Each scale entry becomes one elevation stop, mapped to its system colour, in the
               // order the scale holds them.
               clGradColors.SetAt(clColorScale[i].Value, clColorScale[i].Color.SysColor);
            }

            clPoly.GradientColors = clGradColors;
         }

         // 255 is treated as opaque; any other value sets alpha and switches to composition
         // transparency.
         if (sAlphaBlending != 255)
         {
            clPoly.PenColor.AlphaBlending = sAlphaBlending;
            clPoly.TransparencyMethod = vdFigure.TransparencyMethodEnum.VdFigTransMethod_Composition;
         }

         Add_XData_Standard(clPoly, DGM_XDKZ_PNETZ);

         CL_aldenorVDRAW.AddToActiveLayoutEntities(m_clVdDocument, clPoly);

         if (bMeterProgress)
            m_clVdDocument.MeterProgress.stop();
      }
      /// <summary>
      /// Uses the current colour, alpha and DGM layer with a progress bar. Unlike the overload
      /// below, it does not remove earlier entities from the layer.
      /// </summary>
      public void DrawAsPNetz()
      {
         DrawAsPNetz(CurrentColor, CurrentAlphaBlending, LayerDgm, true);
      }
      /// <summary>
      /// Empties the layer before drawing, so repeated calls replace the mesh instead of stacking
      /// copies; no progress bar is shown.
      /// </summary>
      public void DrawAsPNetz(System.Drawing.Color clColor, byte sAlphaBlending, string csLayer)
      {
         CL_aldenorVDRAW.AddNewLayer(csLayer, m_clVdDocument);
         CL_aldenorVDRAW.DeleteAllEntitiesOfLayer(csLayer, m_clVdDocument);

         DrawAsPNetz(clColor, sAlphaBlending, csLayer, false);
      }
      public void DrawAsPNetz(int nColor, byte sAlphaBlending, string csLayer)
      {
         // nColor is a palette index, resolved to its system colour.
         DrawAsPNetz(m_clVdDocument.Palette[nColor].SystemColor, sAlphaBlending, csLayer);
      }
      public void DrawAsPNetz(int nColor, string csLayer)
      {
         DrawAsPNetz(m_clVdDocument.Palette[nColor].SystemColor, 255, csLayer);
      }
      #endregion DrawAsPNetz

      #region DrawAs3DFlaeche
      // ********************************************************************
      public void DrawAs3DFlaeche()
      {
         // Draws each valid triangle as its own vd3DFace on LayerDgm, always with a progress bar.
         // The default colour is palette entry m_nDgmColorIndex, which is replaced per triangle
         // when m_bShowMitFarbe is set.
         vdColor itemColor = m_clVdDocument.Palette[Application.m_nDgmColorIndex];
         double value = 0;

         CL_aldenorVDRAW.AddNewLayer(LayerDgm, m_clVdDocument);
         m_csCurrentLayerDGM = LayerDgm;

         m_clVdDocument.MeterProgress.start("Lade DGM ...", 100);
         m_clVdDocument.MeterProgress.SetProgressBarPercent(value);

         int iPktIndex;
         int iPktIndex2;
         int iPktIndex3;

         for (int i = 0; i < Dreiecke.Count; i++)
         {
            if (Dreiecke[i].m_lIndPkt1 == -1)
               continue;

            iPktIndex = Dreiecke[i].m_lIndPkt1;
            iPktIndex2 = Dreiecke[i].m_lIndPkt2;
            iPktIndex3 = Dreiecke[i].m_lIndPkt3;


            if (iPktIndex >= 0 && iPktIndex < Punkte.Count && iPktIndex2 >= 0 && iPktIndex2 < Punkte.Count && iPktIndex3 >= 0 && iPktIndex3 < Punkte.Count)
            {
               aldenor.GEO.Point3D ptWcs0 = KoordWcs(iPktIndex);
               aldenor.GEO.Point3D ptWcs1 = KoordWcs(iPktIndex2);
               aldenor.GEO.Point3D ptWcs2 = KoordWcs(iPktIndex3);

               gPoint pt3D0 = new gPoint(ptWcs0.X, ptWcs0.Y, ptWcs0.Z);

               gPoint pt3D1 = new gPoint(ptWcs1.X, ptWcs1.Y, ptWcs1.Z);

               gPoint pt3D2 = new gPoint(ptWcs2.X, ptWcs2.Y, ptWcs2.Z);

               if (Application.m_bShowMitFarbe)
               {
                  // The colour key is the mean WCS height, so corners at 10, 12 and 14 look up 12
                  // in the colour scale.
                  double middleHeightOfDreieck = (ptWcs0.Z + ptWcs1.Z + ptWcs2.Z) / 3;
                  itemColor = new vdColor(Application.ColorScales.GetColor(middleHeightOfDreieck));
               }
               // Repeating the third corner as the fourth turns the four-corner face into a
               // triangle.
               vd3DFace cl3DFace = new vd3DFace(m_clVdDocument, pt3D0, pt3D1, pt3D2, pt3D2);
               cl3DFace.Layer = m_clVdDocument.Layers.FindName(LayerDgm);
               cl3DFace.PenColor = itemColor;
               // Transparency here comes from the Application setting, not from a parameter.
               if (Application.m_sDgmAlphaBlending != 255)
               {
                  cl3DFace.PenColor.AlphaBlending = Application.m_sDgmAlphaBlending;
                  cl3DFace.TransparencyMethod = vdFigure.TransparencyMethodEnum.VdFigTransMethod_Composition;
               }

               Add_XData_Standard(cl3DFace, DGM_XDKZ_3DFLAECHE);

               CL_aldenorVDRAW.AddToActiveLayoutEntities(m_clVdDocument, cl3DFace);

               value = i * 100.0 / Dreiecke.Count;
               m_clVdDocument.MeterProgress.SetProgressBarPercent(value);
            }
         }

         m_clVdDocument.MeterProgress.stop();
      }
      #endregion DrawAs3DFlaeche

      #region DrawBrk
      // ********************************************************************
      public void DrawBrk(CL_aldenorDGM_POLYGON clBrk, int nKennung, string csLayer, int nFarbe)
      {
         // A polygon with fewer than two entries cannot form a line, so it is skipped silently.
         if (clBrk.Count < 2)
            return;

         // For a closed polygon the last entry is not used as a vertex and the close flag draws
         // the final segment instead, so a closed list of 5 entries yields 4 vertices.
         int nAnzahlVertex = clBrk.Closed ? clBrk.Count - 1 : clBrk.Count;

         vdPolyline cl3Dline = new vdPolyline();
         cl3Dline.SetUnRegisterDocument(m_clVdDocument);
         cl3Dline.setDocumentDefaults();

         for (int i = 0; i < nAnzahlVertex; i++)
         {
            // clBrk holds indices into Punkte; vertices use the raw Koordinaten, not KoordWcs as
            // the mesh does.
            cl3Dline.AppendVertex(new global::VectorDraw.Geometry.Vertex(
							Punkte[clBrk[i]].Koordinaten.X,
							Punkte[clBrk[i]].Koordinaten.Y,
							Punkte[clBrk[i]].Koordinaten.Z));
         }

         cl3Dline.Layer = m_clVdDocument.Layers.FindName(csLayer);
         // nFarbe is a palette index, cast to short for ColorIndex.
         cl3Dline.PenColor.ColorIndex = (short)nFarbe;
         
         cl3Dline.Flag = clBrk.Closed ? VdConstPlineFlag.PlFlagCLOSE : VdConstPlineFlag.PlFlagOPEN;

         // nKennung is the XData code that marks what kind of polygon this entity came from.
         Add_XData_Standard(cl3Dline, nKennung);
         CL_aldenorVDRAW.AddToActiveLayoutEntities(m_clVdDocument, cl3Dline);
      }
      #endregion DrawBrk
      #region DrawBruchkanten
      // *************************************************************
      public void DrawBruchkanten(bool bDrawBruchkanten)
      {
         // With no polygons it returns before creating layers or starting progress.
         if (Bruchkanten == null || Bruchkanten.Count < 1)
            return;

         // Bruchkantenlayer immer erstellen, auch wenn diese nicht gezeichnet werden sollen
         CL_aldenorVDRAW.AddNewLayer(LayerBrk, m_clVdDocument);
         // Both layers are made up front, because a polygon can be routed to either one.
         CL_aldenorVDRAW.AddNewLayer(LayerRnd, m_clVdDocument);

         int nFarbe;
         int nKennung;
         string szLayer;

         double value = 0;

         m_clVdDocument.MeterProgress.start(dorvoVioRes.IDS_DGM_32330, 100);
         m_clVdDocument.MeterProgress.SetProgressBarPercent(value);

         for (int i = 0; i < Bruchkanten.Count; i++)
         {
            // With bDrawBruchkanten false, BruchkanteIn polygons are skipped and every other type
            // is drawn; with true, Innerrand polygons are skipped and every other type is drawn.
            // Single-entry polygons are always skipped.
            if (Bruchkanten[i].Count > 1 &&
               ((Bruchkanten[i].PolyType != E_aldenorDGM_Poly.BruchkanteIn) || (bDrawBruchkanten)) &&
               !((Bruchkanten[i].PolyType == E_aldenorDGM_Poly.Innerrand) && (bDrawBruchkanten)))
            {

               // BruchkanteIn goes to LayerBrk with palette index 2 and DGM_XDKZ_BRK; every other
               // type goes to LayerRnd with index 3 and DGM_XDKZ_IRND, and the matching
               // CurrentLayer property is updated.
               if (Bruchkanten[i].PolyType == E_aldenorDGM_Poly.BruchkanteIn)
               {
                  nFarbe = 2;
                  nKennung = DGM_XDKZ_BRK;
                  szLayer = LayerBrk;
                  CurrentLayerBrk = szLayer;
               }
               else
               {
                  nFarbe = 3;
                  nKennung = DGM_XDKZ_IRND;
                  szLayer = LayerRnd;
                  CurrentLayerRnd = szLayer;
               }


               DrawBrk(Bruchkanten[i], nKennung, szLayer, nFarbe);

               // Progress follows the polygon index, so skipped polygons leave gaps in the
               // percentage.
               value = i * 100.0 / Bruchkanten.Count;
               m_clVdDocument.MeterProgress.SetProgressBarPercent(value);
            }
         }
         m_clVdDocument.MeterProgress.stop();
      }
      #endregion DrawBruchkanten
      #region DrawRandkanten
      // *************************************************************
      public void DrawRandkanten()
      {
         // The outer boundary Rand is drawn with palette index 0 and DGM_XDKZ_RND. The call with
         // false then covers the Innerrand polygons that DrawBruchkanten(true) leaves out.
         CL_aldenorVDRAW.AddNewLayer(LayerRnd, m_clVdDocument);

         // Außenrand schreiben
         if (Rand != null && Rand.Count > 1) DrawBrk(Rand, DGM_XDKZ_RND, LayerRnd, 0);

         // und Innenrand bzw. Bruchkanten
         DrawBruchkanten(false);

         // nur falls dies nicht in Zeichne gemacht wurde
         CurrentLayerRnd = LayerRnd;
      }
      #endregion DrawRandkanten
      #region DrawPunkte
      // ********************************************************************
      public void DrawPunkte()
      {
         double value;

         string csLayer;

         csLayer = LayerPkt;
         // The symbol name can be replaced through the out parameter of CheckFilePunktsymbol.
         string pktSymbol = Application.m_csPktSymbol;

         // nur falls dies nicht in Zeichne gemacht wurde
         CurrentLayerPkt = csLayer;


         // Lookup order: a block of that name in the document, then a file of that name, then
         // CheckFilePunktsymbol. If that check fails, no points are drawn, although
         // CurrentLayerPkt has already been set.
         if (!CL_aldenorVDRAW.BlockExist(pktSymbol, m_clVdDocument))
         {
            if (!File.Exists(pktSymbol))
            {

               if (!CheckFilePunktsymbol(Application, Application.m_csPktSymbol, out pktSymbol))
                  return;
            }
         }

         value = 0;

         m_clVdDocument.MeterProgress.start(dorvoVioRes.IDS_DGM_32330, 100);
         m_clVdDocument.MeterProgress.SetProgressBarPercent(value);

         for (int i = 0; i < CountPoints; i++)
         {
            // Points not marked Beruecksichtigen are skipped, but they still count toward the
            // progress percentage.
            if (!Punkte[i].Beruecksichtigen)
               continue;

            // Each insert sits at the raw Koordinaten on LayerPkt, is scaled by m_dPktMasstab, and
            // is tagged with DGM_XDKZ_PUNKT, the application name, BaseName and the point number.
            CL_aldenorVDRAW.BlockInsert(m_clVdDocument, pktSymbol, Punkte[i].Koordinaten, Application.m_dPktMasstab, 0,
               csLayer, DGM_XDKZ_PUNKT, m_csApplicationName, BaseName, Punkte[i].PunktNr);

            value = i * 100.0 / CountPoints;
            m_clVdDocument.MeterProgress.SetProgressBarPercent(value);
         }
         m_clVdDocument.MeterProgress.stop();
      }
      #endregion DrawPunkte
      #region Draw
      // ********************************************************************
      public void Draw()
      {
         // The order matters for layering: mesh first, then break lines, boundaries and points,
         // with a single Redraw only after everything has been added.
         if (Application.m_bShowNetz)
         {
            DrawAsPNetz();
         }
         if (Application.m_bShowMitBrk) DrawBruchkanten(true);
         if (Application.m_bShowMitRnd) DrawRandkanten();
         if (Application.m_bShowMitPunkten) DrawPunkte();

         m_clVdDocument.Redraw(true);
      }
      #endregion Draw
      #endregion Draw

      #region DrawMassenFlaeche
      // ********************************************************************
      internal void DrawDg3_V3_V4(BinaryReader clReader, string szLayer)
      {
         // After the header, the stream holds a boolean for ImBksTrianguliert, then the UCS, then
         // records up to the end of the stream. Each record is three XYZ points plus one value, so
         // ten doubles or 80 bytes.
         Point3D[] aptPkt = new Point3D[3];
         aptPkt[0] = new Point3D();
         aptPkt[1] = new Point3D();
         aptPkt[2] = new Point3D();

         ImBksTrianguliert = clReader.ReadBoolean();
         UCS.Load(clReader);

         CL_aldenorVDRAW.AddNewLayer(szLayer, m_clVdDocument);
         // Emptying the layer first means that reloading replaces the earlier cut/fill faces.
         CL_aldenorVDRAW.DeleteAllEntitiesOfLayer(szLayer, m_clVdDocument);

         // A file that ends part-way through a record makes ReadDouble throw EndOfStreamException.
         while (clReader.BaseStream.Position < clReader.BaseStream.Length)
         {
            int nColor;
            for (int i = 0; i < 3; i++)
            {
               aptPkt[i].X = clReader.ReadDouble();
               aptPkt[i].Y = clReader.ReadDouble();
               aptPkt[i].Z = clReader.ReadDouble();
            }

            double dINT = clReader.ReadDouble();
            // Records with a value of exactly zero produce no face. A positive value uses palette
            // index 2 and a negative one uses index 0.
            if (dINT != 0)
            {
               gPoint pt1 = CL_aldenorVDRAW.New_gPoint(aptPkt[0]);
               gPoint pt2 = CL_aldenorVDRAW.New_gPoint(aptPkt[1]);
               gPoint pt3 = CL_aldenorVDRAW.New_gPoint(aptPkt[2]);
               if (dINT > 0)
                  nColor = 2;
               else
                  nColor = 0;
               vd3DFace cl3Dface = new vd3DFace(m_clVdDocument, pt1, pt2, pt3, pt3);
               cl3Dface.Layer = m_clVdDocument.Layers.FindName(szLayer);
               cl3Dface.PenColor.ColorIndex = (short)nColor;

               if (Application.m_sDgmAlphaBlending != 255)
               {
                  cl3Dface.PenColor.AlphaBlending = Application.m_sDgmAlphaBlending;
                  cl3Dface.TransparencyMethod = vdFigure.TransparencyMethodEnum.VdFigTransMethod_Composition;
               }

               Add_XData_Standard(cl3Dface, DGM_XDKZ_MAS_FL);
               CL_aldenorVDRAW.AddToActiveLayoutEntities(m_clVdDocument, cl3Dface);
            }
         }
         clReader.Close();
      }
      // ********************************************************************
      public void DrawDg3_V5(string szLayer)
      {
         // x, y and z only receive the ref outputs of DeltaVolumen_DG3.
         double x, y, z;
         x = y = z = 0;

         vdColor itemColor = m_clVdDocument.Palette[Application.m_nDgmColorIndex];

         CL_aldenorVDRAW.AddNewLayer(szLayer, m_clVdDocument);
         CL_aldenorVDRAW.DeleteAllEntitiesOfLayer(szLayer, m_clVdDocument);

         // Example: Z_max 123.4 and Attribute_max 125.6 give round(125.6) + 10 = 136. Math.Round
         // with 0 digits rounds halves to even, so 124.5 becomes 124.
         double max = Math.Round(Math.Max(Z_max, Attribute_max), 0) + 10;
         int nColor;

         for (int i = 0; i < Dreiecke.Count; i++)
         {
            if (Dreiecke[i].m_lIndPkt1 == -1)
               continue;

            int iPktIndex = Dreiecke[i].m_lIndPkt1;
            int iPktIndex2 = Dreiecke[i].m_lIndPkt2;
            int iPktIndex3 = Dreiecke[i].m_lIndPkt3;


            if (iPktIndex >= 0 && iPktIndex < Punkte.Count && iPktIndex2 >= 0 && iPktIndex2 < Punkte.Count &&
               iPktIndex3 >= 0 && iPktIndex3 < Punkte.Count)
            {
               // The sign of the returned value picks the colour as in the V3/V4 reader, and zero
               // skips the triangle.
               double dINT = Dreiecke[i].DeltaVolumen_DG3(Punkte, max, ref x, ref y, ref z);

               if (dINT != 0)
               {
                  gPoint pt1 = CL_aldenorVDRAW.New_gPoint(KoordWcs(iPktIndex));
                  gPoint pt2 = CL_aldenorVDRAW.New_gPoint(KoordWcs(iPktIndex2));
                  gPoint pt3 = CL_aldenorVDRAW.New_gPoint(KoordWcs(iPktIndex3));

                  // Face heights become Attribut minus WCS Z, so the faces show the difference
                  // between the two surfaces rather than the terrain; Attribut 101.5 over Z 100
                  // gives 1.5.
                  pt1.z = Punkte[iPktIndex].Attribut - pt1.z;
                  pt2.z = Punkte[iPktIndex2].Attribut - pt2.z;
                  pt3.z = Punkte[iPktIndex3].Attribut - pt3.z;

                  if (dINT > 0)
                     nColor = 2;
                  else
                     nColor = 0;

                  vd3DFace cl3Dface = new vd3DFace(m_clVdDocument, pt1, pt2, pt3, pt3);
                  cl3Dface.Layer = m_clVdDocument.Layers.FindName(szLayer);
                  cl3Dface.PenColor.ColorIndex = (short)nColor;

                  if (Application.m_sDgmAlphaBlending != 255)
                  {
                     cl3Dface.PenColor.AlphaBlending = Application.m_sDgmAlphaBlending;
                     cl3Dface.TransparencyMethod = vdFigure.TransparencyMethodEnum.VdFigTransMethod_Composition;
                  }

                  Add_XData_Standard(cl3Dface, DGM_XDKZ_MAS_FL);
                  CL_aldenorVDRAW.AddToActiveLayoutEntities(m_clVdDocument, cl3Dface);
               }
            }
         }
      }
      // ********************************************************************
      internal void DrawDg3(string szLayer)
      {
         // A missing or unreadable file throws from the FileStream constructor.
         FileStream stream = new FileStream(FileName_Dg3, FileMode.Open, FileAccess.Read);
         if (stream == null)		// Schutz
            return;

         BinaryReader reader = new BinaryReader(stream);
         if (reader == null)		// Schutz
            return;

         // The reader is closed on every way out, also for a version above 6 or a read that throws.
         try
         {
            int nDGM_DGXversion = 0;
            string strVersion = "";

            // If the first of 18 characters is 'G', those 18 characters are the version text.
            // Otherwise the stream is rewound and a length-prefixed string is read with ReadString.
            char[] szID = reader.ReadChars(18);

            if (szID[0] == 'G') // aldenorDGM_DGXversion
               strVersion = new string(szID);
            else
            {
               reader.BaseStream.Position = 0;
               strVersion = reader.ReadString();
            }


            // When the text contains DgmDGXversion, the three characters from index 11 are parsed as
            // the version number; int.Parse throws if they are not digits, and any other header
            // leaves the version at 0.
            if (strVersion.Contains(CL_aldenorDGM.DgmDGXversion))  // Version 3 und größer
               nDGM_DGXversion = int.Parse(strVersion.Substring(11, 3));


            // Versions below 3, including headers that were not recognised, close the reader and draw
            // nothing.
            if (nDGM_DGXversion < 3)   // altes dgm format, Version 1 und 2 -> nicht mehr berücksichtigt
               reader.Close();
            else
            {
               switch (nDGM_DGXversion)
               {
                  case 3:        // Version 3 und 4
                  case 4:        // Version 3 und 4
                     // The V3/V4 records are read from the current stream position, directly after
                     // the header.
                     DrawDg3_V3_V4(reader, szLayer);
                     reader.Close();
                     break;

                  case 5:        // Version 5 und 6
                  case 6:
                     // For versions 5 and 6 this file is closed, and a fresh model sharing this
                     // Application and document loads from FileName_Pkt and draws the faces itself,
                     // so this instance's points and triangles stay unchanged.
                     reader.Close();
                     CL_dorvoVioRAW clDgmFl = new CL_dorvoVioRAW(Application, m_clVdDocument);
                     clDgmFl.FileName_Pkt = FileName_Pkt;

                     // In diesem Fall darf DGM_FLAECHE kompl. gelesen werden, falls nicht, hätten die Punkte
                     // keine (Z-)Koordinaten (dies wäre auch nicht nachteilig, da die Koordinaten gleich
                     // berechnet werden würden
                     clDgmFl.LoadKomplett_DG3(false);
                     clDgmFl.DrawDg3_V5(szLayer);
                     break;
               }
            }
         }
         finally
         {
            reader.Close();
         }
         return;
      }
      // ********************************************************************
      #endregion

      #region Dialogs
      public void DrawDialog()
      {
         // Break lines are shown if either break lines or inner boundaries exist, and points and
         // colouring start switched off. Draw reads these flags as they stand after the dialog,
         // and a Cancel leaves them set without drawing anything.
         Application.m_bShowMitBrk = MitBruchkanten | MitInnenrand;
         Application.m_bShowMitRnd = MitAussenrand;
         Application.m_bShowMitPunkten = false;
         Application.m_bShowMitFarbe = false;

         Frm_aldenorDGM_Show clDlg = new Frm_aldenorDGM_Show(this, false,false);
         if (clDlg.ShowDialog() == DialogResult.OK)
         {
            DropDgmInDwg();
            Draw();
         }
      }
      #endregion Dialogs
      #region DGM_LoadIntoDrawing
      /// <summary>
      /// Clears the model and loads it completely from the file; the display dialog opens only when
      /// loading succeeds, so a failed load draws nothing.
      /// </summary>
      public void LoadIntoDrawing(string csFileName)
      {
         Clear();
         FileName_Pkt = csFileName;

         if (LoadKomplett(false))
            DrawDialog();
      }
      #endregion DGM_LoadIntoDrawing

      #region GrDraw
      /// <summary>
      /// Outlines the edges 1→2, 2→3 and 3→1 between GrDraw_Init and GrDraw, using the raw
      /// Koordinaten of the three corner points.
      /// </summary>
      internal void GrDraw_Triang(CL_aldenorDGM_TRIANG clDreieck, System.Drawing.Color clSysColor, bool bHighLight)
      {
         int nIndPkt1 = clDreieck.m_lIndPkt1;
         int nIndPkt2 = clDreieck.m_lIndPkt2;
         int nIndPkt3 = clDreieck.m_lIndPkt3;

         CL_aldenorVDRAW.GrDraw_Init(m_clVdDocument);

         aldenor.GEO.Point3D pt3d1 = new aldenor.GEO.Point3D
            (Punkte[nIndPkt1].Koordinaten.X,
            Punkte[nIndPkt1].Koordinaten.Y,
            Punkte[nIndPkt1].Koordinaten.Z);
         aldenor.GEO.Point3D pt3d2 = new aldenor.GEO.Point3D
            (Punkte[nIndPkt2].Koordinaten.X,
            Punkte[nIndPkt2].Koordinaten.Y,
            Punkte[nIndPkt2].Koordinaten.Z);
         CL_aldenorVDRAW.GrDraw_AddLine(m_clVdDocument, pt3d1, pt3d2, clSysColor);

         pt3d1 = new aldenor.GEO.Point3D
            (Punkte[nIndPkt2].Koordinaten.X,
            Punkte[nIndPkt2].Koordinaten.Y,
            Punkte[nIndPkt2].Koordinaten.Z);
         pt3d2 = new aldenor.GEO.Point3D
            (Punkte[nIndPkt3].Koordinaten.X,
            Punkte[nIndPkt3].Koordinaten.Y,
            Punkte[nIndPkt3].Koordinaten.Z);
         CL_aldenorVDRAW.GrDraw_AddLine(m_clVdDocument, pt3d1, pt3d2, clSysColor);

         pt3d1 = new aldenor.GEO.Point3D
            (Punkte[nIndPkt3].Koordinaten.X,
            Punkte[nIndPkt3].Koordinaten.Y,
            Punkte[nIndPkt3].Koordinaten.Z);
         pt3d2 = new aldenor.GEO.Point3D
            (Punkte[nIndPkt1].Koordinaten.X,
            Punkte[nIndPkt1].Koordinaten.Y,
            Punkte[nIndPkt1].Koordinaten.Z);
         CL_aldenorVDRAW.GrDraw_AddLine(m_clVdDocument, pt3d1, pt3d2, clSysColor);

         CL_aldenorVDRAW.GrDraw(m_clVdDocument);
      }
      /// <summary>
      /// Either triangle may be null. With both null, the Init/GrDraw pair still runs and no lines
      /// are added.
      /// </summary>
      internal void GrDraw_SelectedTriangles(CL_aldenorDGM_TRIANG clDreieck1, CL_aldenorDGM_TRIANG clDreieck2, System.Drawing.Color clSysColor, bool bHighLight)
      {
         CL_aldenorVDRAW.GrDraw_Init(m_clVdDocument);

         // Treiangle 1
         if (clDreieck1 != null)
         {
            int nIndPkt1 = clDreieck1.m_lIndPkt1;
            int nIndPkt2 = clDreieck1.m_lIndPkt2;
            int nIndPkt3 = clDreieck1.m_lIndPkt3;

            aldenor.GEO.Point3D pt3d1 = new aldenor.GEO.Point3D
               (Punkte[nIndPkt1].Koordinaten.X,
               Punkte[nIndPkt1].Koordinaten.Y,
               Punkte[nIndPkt1].Koordinaten.Z);
            aldenor.GEO.Point3D pt3d2 = new aldenor.GEO.Point3D
               (Punkte[nIndPkt2].Koordinaten.X,
               Punkte[nIndPkt2].Koordinaten.Y,
               Punkte[nIndPkt2].Koordinaten.Z);
            CL_aldenorVDRAW.GrDraw_AddLine(m_clVdDocument, pt3d1, pt3d2, clSysColor);

            pt3d1 = new aldenor.GEO.Point3D
               (Punkte[nIndPkt2].Koordinaten.X,
               Punkte[nIndPkt2].Koordinaten.Y,
               Punkte[nIndPkt2].Koordinaten.Z);
            pt3d2 = new aldenor.GEO.Point3D
               (Punkte[nIndPkt3].Koordinaten.X,
               Punkte[nIndPkt3].Koordinaten.Y,
               Punkte[nIndPkt3].Koordinaten.Z);
            CL_aldenorVDRAW.GrDraw_AddLine(m_clVdDocument, pt3d1, pt3d2, clSysColor);

            pt3d1 = new aldenor.GEO.Point3D
               (Punkte[nIndPkt3].Koordinaten.X,
               Punkte[nIndPkt3].Koordinaten.Y,
               Punkte[nIndPkt3].Koordinaten.Z);
            pt3d2 = new aldenor.GEO.Point3D
               (Punkte[nIndPkt1].Koordinaten.X,
               Punkte[nIndPkt1].Koordinaten.Y,
               Punkte[nIndPkt1].Koordinaten.Z);
            CL_aldenorVDRAW.GrDraw_AddLine(m_clVdDocument, pt3d1, pt3d2, clSysColor);
         }

         // Treiangle 2
         if (clDreieck2 != null)
         {
            int nIndPkt1 = clDreieck2.m_lIndPkt1;
            int nIndPkt2 = clDreieck2.m_lIndPkt2;
            int nIndPkt3 = clDreieck2.m_lIndPkt3;

            aldenor.GEO.Point3D pt3d1 = new aldenor.GEO.Point3D
               (Punkte[nIndPkt1].Koordinaten.X,
               Punkte[nIndPkt1].Koordinaten.Y,
               Punkte[nIndPkt1].Koordinaten.Z);
            aldenor.GEO.Point3D pt3d2 = new aldenor.GEO.Point3D
               (Punkte[nIndPkt2].Koordinaten.X,
               Punkte[nIndPkt2].Koordinaten.Y,
               Punkte[nIndPkt2].Koordinaten.Z);
            CL_aldenorVDRAW.GrDraw_AddLine(m_clVdDocument, pt3d1, pt3d2, clSysColor);

            pt3d1 = new aldenor.GEO.Point3D
               (Punkte[nIndPkt2].Koordinaten.X,
               Punkte[nIndPkt2].Koordinaten.Y,
               Punkte[nIndPkt2].Koordinaten.Z);
            pt3d2 = new aldenor.GEO.Point3D
               (Punkte[nIndPkt3].Koordinaten.X,
               Punkte[nIndPkt3].Koordinaten.Y,
               Punkte[nIndPkt3].Koordinaten.Z);
            CL_aldenorVDRAW.GrDraw_AddLine(m_clVdDocument, pt3d1, pt3d2, clSysColor);

            pt3d1 = new aldenor.GEO.Point3D
               (Punkte[nIndPkt3].Koordinaten.X,
               Punkte[nIndPkt3].Koordinaten.Y,
               Punkte[nIndPkt3].Koordinaten.Z);
            pt3d2 = new aldenor.GEO.Point3D
               (Punkte[nIndPkt1].Koordinaten.X,
               Punkte[nIndPkt1].Koordinaten.Y,
               Punkte[nIndPkt1].Koordinaten.Z);
            CL_aldenorVDRAW.GrDraw_AddLine(m_clVdDocument, pt3d1, pt3d2, clSysColor);
         }
         CL_aldenorVDRAW.GrDraw(m_clVdDocument);
      }

      internal void GrDraw_Triang(int nIndTriang, System.Drawing.Color clSysColor, bool bHighLight)
      {
         GrDraw_Triang(Dreiecke[nIndTriang], clSysColor, bHighLight);
      }

      internal void GrDraw_SelectedTriangles(int nIndTriang1, int nIndTriang2, System.Drawing.Color clSysColor, bool bHighLight)
      {
         // A negative index means no triangle, so (4, -1) outlines only triangle 4.
         CL_aldenorDGM_TRIANG clDreieck1 = nIndTriang1 < 0 ? null : Dreiecke[nIndTriang1];
         CL_aldenorDGM_TRIANG clDreieck2 = nIndTriang2 < 0 ? null : Dreiecke[nIndTriang2];

         GrDraw_SelectedTriangles(clDreieck1, clDreieck2, clSysColor, bHighLight);
      }
      internal void GrDraw_Triang(int nIndTriang, int nColor, bool bHighLight)
      {
         // The palette index is resolved to a system colour before drawing.
         System.Drawing.Color clSysColor = CL_aldenorVDRAW.ColorIndexToSysColor(m_clVdDocument, nColor);
         GrDraw_Triang(Dreiecke[nIndTriang], clSysColor, bHighLight);
      }
      /// <summary>
      /// Redraws the document first, then adds a line from each point to every IndexPunkt2(k)
      /// neighbour; points with no edges are skipped.
      /// </summary>
      internal void GrDraw(System.Drawing.Color clSysColor, bool bHighLight)
      {
         m_clVdDocument.Redraw(true);
         CL_aldenorVDRAW.GrDraw_Init(m_clVdDocument);

         for (int i = 0; i < Punkte.Count; i++)
         {
            if (Punkte[i].AnzKanten == 0)
               continue;

            for (int k = 0; k < Punkte[i].AnzKanten; k++)
            {
               int j = Punkte[i].IndexPunkt2(k);

               aldenor.GEO.Point3D pt1 = new aldenor.GEO.Point3D(Punkte[i].Koordinaten.X, Punkte[i].Koordinaten.Y, Punkte[i].Koordinaten.Z);
               aldenor.GEO.Point3D pt2 = new aldenor.GEO.Point3D(Punkte[j].Koordinaten.X, Punkte[j].Koordinaten.Y, Punkte[j].Koordinaten.Z);

               CL_aldenorVDRAW.GrDraw_AddLine(m_clVdDocument, pt1, pt2, clSysColor);
            }
         }
         CL_aldenorVDRAW.GrDraw(m_clVdDocument);
      }
      internal void GrDraw(int nColor, bool bHighLight)
      {
         m_clVdDocument.Redraw(true);

         // Converts the palette index and passes it to the overload above, which redraws again
         // before adding the lines.
         System.Drawing.Color clSysColor = CL_aldenorVDRAW.ColorIndexToSysColor(m_clVdDocument, nColor);
         GrDraw(clSysColor, bHighLight);
      }
      internal void GrDraw(System.Drawing.Color clSysColor, bool bHighLight, bool bRegenDGM)
      {
         // With bRegenDGM true the entities are rebuilt through DropDgmInDwg and Draw, and the
         // colour argument is not used. With false, only the edge lines are drawn.
         if (bRegenDGM)
         {
            DropDgmInDwg();
            Draw();
         }
         else
            GrDraw(clSysColor, bHighLight);
      }
      internal void GrDraw(int nColor, bool bHighLight, bool bRegenDGM)
      {
         if (bRegenDGM)
         {
            DropDgmInDwg();
            Draw();
         }
         else
            GrDraw(nColor, bHighLight);
      }
      #endregion GrDraw

      public void Zoom()
      {
         // Adds a margin of 10 percent on each side. R from 1000 to 1200 and H from 500 to 600
         // give d = 20 and h = 10, so the window runs from (980, 490) to (1220, 610) at Z 0.
         double d = Math.Abs(R_max - R_min) * 0.1;
         double h = Math.Abs(H_max - H_min) * 0.1;

         Point3D pt1 = new Point3D(R_min - d, H_min - h, 0);
         Point3D pt2 = new Point3D(R_max + d, H_max + h, 0);

         CL_aldenorVDRAW.ZoomWindow(m_clVdDocument, pt1, pt2);
      }
   }
   // ********************************************************************
   // ********************************************************************


}
