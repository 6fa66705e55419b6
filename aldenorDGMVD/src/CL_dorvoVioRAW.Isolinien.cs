/*
 * Converts the contour segments left in ContourLines for one height into CAD polylines, with
 * optional smoothing and gaps holding height labels, and drives that over every height the contour
 * styles define. The flow runs from CreateContourLines or CreateFilledContourLines, which call
 * IsolinienBerechnen for each height and then read ContourLines, to DrawContourLines, which picks
 * the style for that height and hands it to DrawContourLinesAs. Prepare_ContourLayerName must run
 * first, because every drawing and deleting step uses each style's FullLayer. Layer deletion
 * follows a fixed order: Prepare_DelIsoLayer sets the DelLayer flags, then a dialog asks what to
 * delete, then DelIsoLayer clears the flags as it goes. The file also draws a colour-scale legend,
 * interpolates out-of-range heights along a line, and reads heights and point-symbol settings
 * while digitizing.
 */
namespace aldenor.DGM_VD
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Globalization;
  using System.Windows.Forms;
  using System.Drawing;

  using aldenor.GEO;
  using aldenor.VDRAW;
  using aldenor.DGM;

  using VectorDraw.Geometry;
  using VectorDraw.Professional.Constants;
  using VectorDraw.Professional.vdObjects;
  using VectorDraw.Professional.vdPrimaries;
  using VectorDraw.Actions;

  /// <summary>
  /// Basisklasse zum Digitalen Geländemodell
  /// </summary>
  public partial class CL_dorvoVioRAW : CL_aldenorDGM
  {
    #region Methoden für die Isoliniendarstellung

    /// <summary>
    /// Zeichnet die Isolinien der Höhe dZaktuell als Objekt
    /// </summary>
    /// <param name="dZaktuell">Höhe</param>
    /// <param name="clContourStyle">Stileinstellungen für die Isolinien-Darstellung</param>
    /// <returns>TRUE, wenn erfolgreich</returns>
    private Boolean DrawContourLinesAs(double dZaktuell, CL_aldenorDGM_ContourStyle clContourStyle)
    {
      // Three smoothing modes are chosen from StepSpline when DoSpline is set. A negative value
      // sets bSpline and draws with VdSfitLW. A positive value resamples the points through
      // CL_aldenorGeo_Spline before drawing. Zero draws with VdSfitPLine.
      Boolean bSpline = false;
      String csText = "";
      double dTextLength = 0.0;
      double dZ = 0.0;
      Point3D[] arrPoints = null;

      Debug.Assert(m_clVdDocument != null, "Das VDRAW-Document muß angegeben werden!");
      Debug.Assert(clContourStyle != null, "Die Stilinformatíonen für die Isolinien müssen übergeben werden!");

      // wenn keine Linien zum Rendern vorhanden sind
      if (ContourLines.Count < 1) return true;
      // setze Z der Konturlinien auf DK
      dZ = clContourStyle.Add_Z ? dZaktuell : 0.0;
      // Spline?
      bSpline = clContourStyle.DoSpline && clContourStyle.StepSpline < 0.0;

      // Example: CountDezimal 2 gives format "F02", so a height of 123.456 becomes "123.46" (6
      // characters). With TextHeight 0.5 the length is 0.5 * 7 = 3.5. Twice that is 7, which is at
      // least a DistanceText of 5, so DistanceText becomes 7. The change is written into the
      // shared style object, so later heights drawn with the same style keep the larger distance.
      if (clContourStyle.WithText)
      {
        // Textlaenge berechnen
        csText = dZaktuell.ToString("F0" + clContourStyle.CountDezimal);
        dTextLength = clContourStyle.TextHeight * (csText.Length + 1); // mit Vorzeichen
        // ist der Textabstand zu gering, so nimm Zweifache Textbreite
        if (dTextLength * 2.0 >= clContourStyle.DistanceText)
          clContourStyle.DistanceText = dTextLength * 2.0;
      }

      // einzelne Polylinie?
      if (ContourLines.Count == 1 && !clContourStyle.WithText)
      {
        // A lone segment with no label is drawn straight from its two end points, with no chaining
        // and no smoothing.
        CL_aldenorVDRAW.CreatePolyline2D(m_clVdDocument,
          ContourLines[0].Pkt0, ContourLines[0].Pkt1, dZ,
          clContourStyle.LineWidth,
          clContourStyle.FullLayer,
          clContourStyle.Color.SysColor,
          DGM_XDKZ_ISO,
          m_csApplicationName,
          BaseName
          );
        // Immer einfrieren
        CL_aldenorVDRAW.LayerFreeze(clContourStyle.FullLayer, false, m_clVdDocument);
        return true;
      }

      // lFirstPoint and lLastPoint index segments, not points. A run of chained segments [first,
      // last) yields last - first + 1 points, because each segment adds its end point to the first
      // start point.
      int lFirstPoint = 0;
      int lLastPoint = 0;
      int lPointCount = 0;
      do
      {
        // Suche nach der naechsten nicht zusammenhaengenden Polyline
        lFirstPoint = lLastPoint;
        // Example: segments 0, 1 and 2 chain and segment 3 does not. The first pass ends with
        // lLastPoint = 3 and collects 4 points. The next pass starts at 3, and with 4 segments it
        // stops at 4 and collects 2 points.
        lLastPoint++;
        if (lLastPoint < ContourLines.Count)
        {
          // Segments belong to the same run only while each start point matches the previous end
          // point in 2D. The order of ContourLines therefore decides how the runs are grouped.
          while (ContourLines[lLastPoint].Pkt0.IDENT_2D(ContourLines[lLastPoint - 1].Pkt1))
          {
            lLastPoint++;
            // This break stops the index at Count, so the next line cannot read past the list.
            if (lLastPoint == ContourLines.Count)
              break;
          }
        }
        lPointCount = lLastPoint - lFirstPoint + 1;

        // dimensioniere das temporäre Array für die Punkte
        arrPoints = new Point3D[lPointCount];
        if (arrPoints == null)
        {
          m_clVdDocument.Prompt(String.Format("\r\n" + aldenor.DGM_VD.Properties.dorvoVioRes.IDS_DGM_32223, dZaktuell));
          m_clVdDocument.Prompt(null);
          continue;
        }

        // sammle alle Punkte
        arrPoints[0] = new Point3D(ContourLines[lFirstPoint].Pkt0);
        // Point 0 is the start of the run's first segment, and each following slot holds a
        // segment's end point. The points are copies, so the label step can overwrite them without
        // touching ContourLines.
        for (Int32 l = lFirstPoint; l < lLastPoint; l++) arrPoints[l - lFirstPoint + 1] = new Point3D(ContourLines[l].Pkt1);

        // Spline?
        if (clContourStyle.DoSpline && clContourStyle.StepSpline > 0.0)
        {
          CL_aldenorGeo_Spline clSpline = new CL_aldenorGeo_Spline();
          Point3D[] arrSplinePoints = null;
          Int32 lSplinePointCount = 0;
          // A run counts as closed when its first and last points match in 2D, and that flag is
          // passed to the spline.
          Boolean bClosed = arrPoints[0].IDENT_2D(arrPoints[lPointCount - 1]);
          Boolean bSlowCalc = false; // bei 1500 Punkten etwa 1-2 Sekunden schneller
          Int32 lAlg = 2;
          Double dKeySpace = 0.4;

          // The spline result replaces the points only on success. If the spline fails, the
          // unsmoothed run is drawn instead.
          if (clSpline.Spline(arrPoints, lPointCount, out arrSplinePoints, out lSplinePointCount, bClosed, clContourStyle.StepSpline, clContourStyle.SplineGewicht, bSlowCalc, lAlg, dKeySpace))
          {
            arrPoints = null;
            arrPoints = arrSplinePoints;
            lPointCount = lSplinePointCount;
            arrSplinePoints = null;
            lSplinePointCount = 0;
          }
        }

        // Kontenlinie ohne Text
        if (!clContourStyle.WithText)
        {
          // Without labels, each run becomes exactly one polyline with the chosen smoothing flag.
          if (clContourStyle.DoSpline && clContourStyle.StepSpline == 0.0) // Bezier
          {
            CL_aldenorVDRAW.CreatePolyline2D(m_clVdDocument,
              arrPoints, lPointCount, dZ,
              VdConstSplineFlag.VdSfitPLine,
              clContourStyle.LineWidth,
              clContourStyle.FullLayer,
              clContourStyle.Color.SysColor,
              DGM_XDKZ_ISO,
              m_csApplicationName,
              BaseName
              );
          }
          else
          {
            CL_aldenorVDRAW.CreatePolyline2D(m_clVdDocument,
              arrPoints, lPointCount, dZ,
              bSpline ? VdConstSplineFlag.VdSfitLW : VdConstSplineFlag.VdSfitNone,
              clContourStyle.LineWidth,
              clContourStyle.FullLayer,
              clContourStyle.Color.SysColor,
              DGM_XDKZ_ISO,
              m_csApplicationName,
              BaseName
              );
          }
          // In a do-while, continue jumps to the loop condition, so the next run starts or the
          // loop ends. The reset at the end of the body is skipped, but arrPoints is allocated
          // anew on the next pass.
          continue;
        }

        // Kontenlinie mit Text
        Point3D Pkt1 = new Point3D();
        // Pkt1 and PktTemp are read after BeschriftungMoeglich returns. The line is drawn up to
        // PktTemp and resumes at Pkt1, and the label sits between them. Pkt2 first holds a saved
        // point and is later reused as the text position.
        Point3D Pkt2 = new Point3D();
        Point3D PktTemp = new Point3D();
        // lFirst is the first point of the piece still to draw. lLast and lInd come back from
        // BeschriftungMoeglich by reference and mark where the gap begins and ends.
        Int32 lFirst = 0;
        Int32 lLast = 0;
        Int32 lInd = 0;
        Boolean bNoText = true;
        Double dAngle = 0.0;
        // Test, ob die Polylinie zum Beschriften groß genug ist
        do
        {
          // bNoText is true only until the first label on this run is placed, and it is passed so
          // the helper can tell the first gap from later ones.
          if (BeschriftungMoeglich(arrPoints, lPointCount, lFirst, ref lLast, ref lInd, bNoText, PktTemp, Pkt1, dTextLength, clContourStyle.DistanceText))
          {
            bNoText = false;
            // Point lLast+1 is swapped for the gap start PktTemp and restored after drawing. This
            // lets the polyline helper take the array slice as it is and still end exactly at the
            // gap, with no copy.
            Pkt2.Set(arrPoints[lLast + 1]);
            arrPoints[lLast + 1].Set(PktTemp);

            // Temp-Polyline zeichnen
            if (clContourStyle.DoSpline && clContourStyle.StepSpline == 0.0) // Bezier
            {
              // The count lLast - lFirst + 2 covers points lFirst..lLast plus the swapped-in gap
              // start. Example: lFirst 0 and lLast 3 give 5 points: 0, 1, 2, 3 and PktTemp.
              CL_aldenorVDRAW.CreatePolyline2D(m_clVdDocument,
                arrPoints, lFirst, lLast - lFirst + 2, dZ,
                VdConstSplineFlag.VdSfitPLine,
                clContourStyle.LineWidth,
                clContourStyle.FullLayer,
                clContourStyle.Color.SysColor,
                DGM_XDKZ_ISO,
                m_csApplicationName,
                BaseName
                );
            }
            else
            {
              CL_aldenorVDRAW.CreatePolyline2D(m_clVdDocument,
                arrPoints, lFirst, lLast - lFirst + 2, dZ,
                bSpline ? VdConstSplineFlag.VdSfitLW : VdConstSplineFlag.VdSfitNone,
                clContourStyle.LineWidth,
                clContourStyle.FullLayer,
                clContourStyle.Color.SysColor,
                DGM_XDKZ_ISO,
                m_csApplicationName,
                BaseName
                );
            }
            // Restoring the saved point keeps the array intact for the next BeschriftungMoeglich
            // call.
            arrPoints[lLast + 1].Set(Pkt2);

            // Text schreiben
            dAngle = Math.Atan2(Pkt1.Y - PktTemp.Y, Pkt1.X - PktTemp.X);
            // The text anchor is the midpoint of the gap, placed at the drawing height dZ. Its
            // angle follows the gap direction from PktTemp to Pkt1.
            Pkt2.X = (Pkt1.X + PktTemp.X) * 0.5;
            Pkt2.Y = (Pkt1.Y + PktTemp.Y) * 0.5;
            Pkt2.Z = arrPoints[lFirst].Z;
            Pkt2.Z = dZ;
            // Textausrichten?
            if (!CL_aldenorDGM_App.Defaults.DrawIsoTextNorm)
            {
              // The angle is first normalised into [0, 2π).
              while (dAngle < 0.0)
                dAngle += 2.0 * Math.PI;
              // Angles in (π/2, 3π/2] are turned by π so labels never read upside down. Example:
              // -2.5 rad becomes 3.78, then 6.92, then 0.64 after the final wrap. This happens
              // only when DrawIsoTextNorm is false.
              if (dAngle > Math.PI * 0.5 && dAngle <= Math.PI * 1.5)
                dAngle += Math.PI;
              while (dAngle >= 2.0 * Math.PI)
                dAngle -= 2.0 * Math.PI;
            }
            CL_aldenorVDRAW.CreateText(m_clVdDocument, Pkt2, csText,
              VdConstVerJust.VdTextBaseMid,
              VdConstHorJust.VdTextCenter,
              clContourStyle.TextHeight, dAngle,
              clContourStyle.FullLayer,
              clContourStyle.Color.SysColor,
              DGM_XDKZ_ISOTXT,
              m_csApplicationName,
              BaseName
              );

            // das nächste Segment bestimmen
            lFirst = lInd - 1;
            // The next piece starts at index lInd - 1, and that point is overwritten with Pkt1 so
            // drawing resumes at the far side of the label. The change stays in this run's copy of
            // the points.
            arrPoints[lFirst].Set(Pkt1);
            lLast = lFirst;
            // This continue goes to the condition lLast < lPointCount. With lLast reset to lFirst,
            // the loop searches for the next label position.
            continue;
          }

          // den gesamten Rest auf einmal zeichnen
          if (clContourStyle.DoSpline && clContourStyle.StepSpline == 0.0) // Bezier
          {
            // When no further label fits, the rest is drawn up to point lLast (at most the last
            // point). Example: lFirst 5 and lLast 12 (= lPointCount) draw points 5..11; a segment
            // too long for labels (lLast = lFirst + 1) is drawn whole.
            CL_aldenorVDRAW.CreatePolyline2D(m_clVdDocument,
              arrPoints, lFirst, Math.Min(lLast + 1, lPointCount) - lFirst, dZ,
              VdConstSplineFlag.VdSfitPLine,
              clContourStyle.LineWidth,
              clContourStyle.FullLayer,
              clContourStyle.Color.SysColor,
              DGM_XDKZ_ISO,
              m_csApplicationName,
              BaseName
              );
          }
          else
          {
            CL_aldenorVDRAW.CreatePolyline2D(m_clVdDocument,
              arrPoints, lFirst, Math.Min(lLast + 1, lPointCount) - lFirst, dZ,
              bSpline ? VdConstSplineFlag.VdSfitLW : VdConstSplineFlag.VdSfitNone,
              clContourStyle.LineWidth,
              clContourStyle.FullLayer,
              clContourStyle.Color.SysColor,
              DGM_XDKZ_ISO,
              m_csApplicationName,
              BaseName
              );
          }
          // The inner loop ends when lLast reaches the last point, so the value
          // BeschriftungMoeglich leaves in lLast decides when the run is finished.
          lFirst = lLast;

        } while (lLast < lPointCount - 1);

        arrPoints = null;
        lPointCount = 0;
      } while (lLastPoint < ContourLines.Count);

      // Immer einfrieren
      CL_aldenorVDRAW.LayerFreeze(clContourStyle.FullLayer, false, m_clVdDocument);

      return true;
    }


    /// <summary>
    /// Zeichnet die Isolinien als Linienzug ohne Text
    /// </summary>
    /// <param name="csLayer">Layer der die Linien bekommen soll</param>
    /// <param name="clColor">Farbe für den Layer</param>
    /// <returns>TRUE, wenn erfolgreich</returns>
    internal Boolean DrawContourLines(String csLayer, Color clColor)
    {
      Debug.Assert(m_clVdDocument != null, "für die Isolinienberechnung muss ein gültiges VDRAW.vdDocument-Objekt übergeben werden");
      if (ContourLines.Count < 1) return true;

      // This uses the same run detection as DrawContourLinesAs, but with no style, no smoothing,
      // no labels and Z 0. Each run becomes one polyline on csLayer in clColor.
      Int32 lFirstPoint = 0;
      Int32 lLastPoint = 0;
      List<Point3D> arrPoints = new List<Point3D>();
      do
      {
        // One list is reused for every run, so it is cleared before each run's points are
        // collected.
        arrPoints.Clear();
        // Suche nach der naechsten nicht zusammenhaengenden Polyline
        lFirstPoint = lLastPoint;
        lLastPoint++;
        if (lLastPoint < ContourLines.Count)
        {
          while (ContourLines[lLastPoint].Pkt0.IDENT_2D(ContourLines[lLastPoint - 1].Pkt1))
          {
            lLastPoint++;
            if (lLastPoint == ContourLines.Count)
              break;
          }
        }
        // sammle alle Punkte
        arrPoints.Add(new Point3D(ContourLines[lFirstPoint].Pkt0));
        for (Int32 l = lFirstPoint; l < lLastPoint; l++)
          arrPoints.Add(new Point3D(ContourLines[l].Pkt1));

        // Zeichne Polylinie
        CL_aldenorVDRAW.CreatePolyline2D(m_clVdDocument, arrPoints, 0.0, 0.0, csLayer, clColor, new CL_aldenorXData(m_csApplicationName, BaseName, DGM_XDKZ_RAS));
      } while (lLastPoint < ContourLines.Count);

      return true;
    }
   

    /// <summary>
    /// Zeichnet die Isolinien der Kote dZaktuell als Objekt
    /// </summary>
    /// <param name="dZaktuell">die Höhe</param>
    /// <param name="clContourStyles">Definition der Stile bzw. Konturvorgabedaten</param>
    /// <returns>TRUE, wenn erfolgreich</returns>
    internal Boolean DrawContourLines(double dZaktuell, CL_aldenorDGM_Contours clContourStyles)
    {
      Debug.Assert(m_clVdDocument != null, "für die Isolinienberechnung muss ein gültiges VDRAW.vdDocument-Objekt übergeben werden");
      Debug.Assert(clContourStyles != null, "die Stilinformatíonen für die Isolinien müssen übergeben werden!");

      // wenn die Contourstile keinen Inhalt haben oder keine Linien zum Rendern vorhanden sind
      if (clContourStyles == null) return true;
      // Debug.Assert is removed from release builds, so a null style set or an empty segment list
      // lands here and counts as success with nothing drawn.
      if (ContourLines.Count < 1) return true;

      // dem Style den Stil entsprechend der Höhe zuweisen
      CL_aldenorDGM_ContourStyle clStyle = clContourStyles.GetStyle(dZaktuell);
      // A height with no matching style is skipped but still reported as success, so the caller
      // goes on to the next height.
      if (clStyle == null) return true;

      // ColorIndex übernehmen! (zur Sicherheit prüfen, ob der ArgbWert bereits definiert wurde)
      clStyle.Color.ColorIndex = (Int16)CL_aldenorVDRAW.ColorArgbToIndex(m_clVdDocument, clStyle.Color.Argb);
      // Zeichne die Linie
      return DrawContourLinesAs(dZaktuell, clStyle);
    }
    #endregion

    #region öffentliche schnittstelle vom VDRAW

    /// <summary>
    /// Zeichnet die Konturlinien in einem neuen Layer mit einem regulären Abstand se 
    /// Anwender programmiert Schleife aus Abstand, Abstand, ..., letzter Abstand
    /// </summary>
    /// <remarks>Die Darstellungsparameter sind aus ContourStyles nach der Höhe entnehmen</remarks>
    public void CreateContourLines()
    {
      // per default Layer erzeugen falls diese noch nicht vorhanden sind
      Prepare_ContourLayerName();
      // falls noch eine Color = -1 ist, so muss diese aus VDraw aktuellem Argb ermitelt werden
      for (int li = 0; li < Application.Contours.Count; li++)
      {
        // Argb -1 marks a colour given only as an index. It is filled from the document's colour
        // for that index before any drawing, so DrawContourLines can derive the index back from
        // Argb.
        if (Application.Contours[li].Color.Argb == -1)
          Application.Contours[li].Color.Argb = CL_aldenorVDRAW.ColorIndexToArgb(m_clVdDocument, Application.Contours[li].Color.ColorIndex);
      }

      // Aufsplittung je nach Dateformat (Array oder Tabelle)
      switch (Application.Contours.ContourDefinitionType)
      {
        // Heights run from MinContour to MaxContour inclusive in steps of Step. The loop ends only
        // when Step is positive.
        case E_ContourDefType.aus_array:
          {
            // Each new height is rounded to 6 decimals so repeated addition does not drift.
            // Example: Min 100 with Step 0.1 reaches exactly 101 after ten steps rather than a
            // value just below it.
            double dZaktuell = Application.Contours.MinContour;
            while (dZaktuell <= Application.Contours.MaxContour)
            {
              // aktuelle Isoliniehoehe einstellen
              // Wertunterdrückung greift -> evtl. kann nicht wie gewünscht eingestellt werden
              IsolinienBerechnen(dZaktuell);
              // A height that produced no segments is skipped silently.
              if (ContourLines.Count == 0) { /* nix berechnet*/ }
              else if (!DrawContourLines(dZaktuell, Application.Contours)) break;

              // Nächste Kontur berechnen
              dZaktuell = Math.Round(dZaktuell + Application.Contours.Step, 6);
            }
          }
          break;

        // In table mode each entry's Step holds a height, not an increment. aus_tabelle draws only
        // those heights.
        case E_ContourDefType.aus_tabelle:
        // With intermediate values, each entry except the last also gets heights from its own
        // height plus Step2, in Step2 increments, below the next entry's height. Example: entries
        // 100 (Step2 0.5) and 102 give 100, 100.5, 101, 101.5 and 102.
        case E_ContourDefType.aus_tabelle_mit_zwischenwerten:
          {
            // alle Kotensprünge
            for (int li = 0; li < Application.Contours.Count; li++)
            {
              double dZaktuell = Application.Contours[li].Step;
              // aktuelle Kote einstellen
              // Wertunterdrückung greift -> evtl. kann nicht wie gewünscht eingestellt werden
              IsolinienBerechnen(dZaktuell);
              if (ContourLines.Count > 0)
              {
                // This break leaves the whole table loop, while the break inside the intermediate
                // loop further down only ends that entry's intermediate heights.
                if (!DrawContourLines(dZaktuell, Application.Contours))
                  break;
              }

              //  falls es der letzte Eintrag ist dann beende
              //  beginne bei Kote "Step"
              if (Application.Contours.ContourDefinitionType == E_ContourDefType.aus_tabelle ||
                li == Application.Contours.Count - 1)
              {
                // nix
              }
              else
              {
                // das gleiche für alle anderen Konturen
                dZaktuell = Math.Round(dZaktuell + Application.Contours[li].Step2, 6);
                // The upper bound is exclusive because the next entry's own height is drawn on its
                // own pass. The loop ends only when Step2 is positive.
                while (dZaktuell < Application.Contours[li +1].Step)
                {
                  // aktuelle Isoliniehoehe einstellen
                  // Wertunterdrückung greift -> evtl. kann nicht wie gewünscht eingestellt werden
                  IsolinienBerechnen(dZaktuell);
                  if (ContourLines.Count == 0) { /* nix berechnet*/ }
                  else if (!DrawContourLines(dZaktuell, Application.Contours)) break;

                  // Nächste Kontur berechnen
                  dZaktuell = Math.Round(dZaktuell + Application.Contours[li].Step2, 6);
                };
              }

            }
          }
          break;

        default:
          // nix auf default!!!
          break;
      }
    }


    /// <summary>
    /// Zeichnet die Konturlinien in einem neuen Layer mit einem regulären Abstand se 
    /// Anwender programmiert Schleife aus Abstand, Abstand, ..., letzter Abstand
    /// </summary>
    /// <remarks>Die Darstellungsparameter sind aus ContourStyles nach der Höhe entnehmen</remarks>
    public void CreateFilledContourLines()
    {
      // Filled areas use the same Argb fill-in and layer names as CreateContourLines, but only the
      // min/max/Step walk; the table modes are not used.
      CL_aldenorDGM_ContourStyle clStyle;

      // per default Layer erzeugen falls diese noch nicht vorhanden sind
      Prepare_ContourLayerName();
      // falls noch eine Color = -1 ist, so muss diese aus VDraw aktuellem Argb ermitelt werden
      for (int li = 0; li < Application.Contours.Count; li++)
      {
        if (Application.Contours[li].Color.Argb == -1)
          Application.Contours[li].Color.Argb = CL_aldenorVDRAW.ColorIndexToArgb(m_clVdDocument, Application.Contours[li].Color.ColorIndex);
      }

      // Heights are walked from MaxContour down to MinContour, rounded to 6 decimals like
      // CreateContourLines, so the highest areas are created first.
      double dZaktuell = Application.Contours.MaxContour;
      while (dZaktuell >= Application.Contours.MinContour)
      {
        // aktuelle Isoliniehoehe einstellen
        // Wertunterdrückung greift -> evtl. kann nicht wie gewünscht eingestellt werden
        IsolinienBerechnen(dZaktuell);
        if (ContourLines.Count == 0) { /* nix berechnet*/ }
        else
        {
          // dem Style den Stil entsprechend der Höhe zuweisen
          clStyle = Application.Contours.GetStyle(dZaktuell);
          if (clStyle != null)
          {
            // jetzt ohne Texte
            List<PolyLine3D> arrIsoLinien = GetContourLines(dZaktuell, false, 10.0);
            for (int i = 0; i < arrIsoLinien.Count; i++)
            {
              // Each filled area gets the same DGM_XDKZ_ISO tag as ordinary contour lines, so
              // DelIsoLayer finds them the same way.
              CL_aldenorXData clData = new CL_aldenorXData(m_csApplicationName, BaseName, DGM_XDKZ_ISO);
              // Unlike DrawContourLinesAs, Z is always the height itself. The polyline is closed
              // and filled in the style's colour.
              CL_aldenorVDRAW.CreatePolyline2D(m_clVdDocument, arrIsoLinien[i], dZaktuell, VdConstSplineFlag.VdSfitWEIGHT, true, VdConstFill.VdFillModeSolid, clStyle.LineWidth, clStyle.FullLayer, clStyle.Color.SysColor, clData);
            }
          }
        }
        // Nächste Kontur berechnen
        dZaktuell = Math.Round(dZaktuell - Application.Contours.Step, 6);
      }
    }

    /// <summary>
    /// Erzeugt die vollständigen Layernamen der Konturen aus Präfix, Basisname und Layererweiterung
    /// </summary>
    internal void Prepare_ContourLayerName()
    {
      // The layer prefix combines BaseName with either the application's ISO prefix or the contour
      // set's own prefix. Each style's FullLayer is that prefix plus its LayerExtension.
      String csLayerPraefix;
      if (Application.Contours.UseStdLayerPraefix)
        csLayerPraefix = CL_aldenorVDRAW.CreateLayerName(Application.PraefixLayerISO, BaseName);
      else
        csLayerPraefix = CL_aldenorVDRAW.CreateLayerName(Application.Contours.LayerPraefix, BaseName);

      // Styles with the same extension end up on the same layer, which is why DelIsoLayer marks
      // shared layers as done after handling them once.
      for (int li = 0; li < Application.Contours.Count; li++)
        Application.Contours[li].FullLayer = CL_aldenorVDRAW.CreateLayerName(csLayerPraefix, Application.Contours[li].LayerExtension);
    }
    #endregion

    #region Methoden "Isolinien löschen"
    /// <summary>
    /// Überprüft ob angegebene Layer existieren und stellt die Löschen-KZ entsprechend ein
    /// </summary>
    /// <returns>DialogResult.Yes, wenn mindestens ein Layer gelöscht werden kann, DialogResult.None, wenn keine Konturen definiert sind, sonst DialogResult.No</returns>
    public DialogResult Prepare_DelIsoLayer()
    {
      // With no styles defined there is nothing to check, and Dlg_DelIsoLayer turns this result
      // into Cancel.
      if (Application.Contours.Count == 0) return DialogResult.None;

      Boolean bTryDel = false;
      Prepare_ContourLayerName();
      for (int li = 0; li < Application.Contours.Count; li++)
      {
        // DelLayer is set to true only for styles whose layer exists in the document, and
        // DelIsoLayer later reads these flags.
        Application.Contours[li].DelLayer = CL_aldenorVDRAW.LayerExist(Application.Contours[li].FullLayer, m_clVdDocument);
        if (Application.Contours[li].DelLayer) bTryDel = true;
      }

      // No means no layer exists, which Dlg_DelIsoLayer reports as OK without opening the dialog.
      if (!bTryDel) return DialogResult.No;
      else return DialogResult.Yes;
    }

    /// <summary>
    /// Löscht den oder die Layer mit den Isolinien
    /// </summary>
    /// <param name="eWhichLayer">Definiert, welcher Layer/Layer gelöscht werden soll. Siehe DgmDelLayer</param>
    /// <param name="eWhatToDelete">Definiert, welche Objekte auf dem Layer gelöscht werden sollen. Siehe DgmDelLayerItems</param>
    public void DelIsoLayer(eDgmDelLayer eWhichLayer, eDgmDelLayerItems eWhatToDelete)
    {
      double dVon = 0.0;
      CL_aldenorDGM_ContourStyle clStyle = null;

      switch (eWhichLayer)
      {
        case eDgmDelLayer.alle_auswaehlen:
          #region alle Layer auswählen
          // Only styles flagged by Prepare_DelIsoLayer are handled, and each layer is handled
          // once.
          for (int li = 0; li < Application.Contours.Count; li++)
          {
            if (!Application.Contours[li].DelLayer) continue;

            DropOnLayer(Application.Contours[li].FullLayer, DGM_XDKZ_ISO, eWhatToDelete);
            // With nur_isolinie, a second pass also drops the items tagged as contour text
            // (DGM_XDKZ_ISOTXT) on the same layer.
            if (eWhatToDelete == eDgmDelLayerItems.nur_isolinie) DropOnLayer(Application.Contours[li].FullLayer, DGM_XDKZ_ISOTXT, eWhatToDelete);
            Application.Contours[li].DelLayer = false;

            // alle Konturen mit den selben Layern: dann nur ein mal löschen
            for (int lj = li + 1; lj < Application.Contours.Count; lj++)
            {
              // Later styles on the same FullLayer have their flag cleared, so the loop skips
              // them.
              if (Application.Contours[lj].FullLayer.Equals(Application.Contours[li].FullLayer))
                Application.Contours[lj].DelLayer = false;
            }
          }
          #endregion
          break;

        case eDgmDelLayer.auswahl_mit_von_bis:
          #region von - bis
          // Heights are walked from MinContour to MaxContour by Step, and each height's style is
          // handled at most once through its flag. Styles never reached by the walk keep their
          // flag.
          dVon = Application.Contours.MinContour;
          while (dVon <= Application.Contours.MaxContour)
          {
            clStyle = Application.Contours.GetStyle(dVon);
            if (clStyle != null && clStyle.DelLayer)
            {
              DropOnLayer(clStyle.FullLayer, DGM_XDKZ_ISO, eWhatToDelete);
              if (eWhatToDelete == eDgmDelLayerItems.nur_isolinie) DropOnLayer(clStyle.FullLayer, DGM_XDKZ_ISOTXT, eWhatToDelete);
              clStyle.DelLayer = false;

              // alle Konturen mit den selben Layern: dann nur ein mal löschen
              for (int li = 0; li < Application.Contours.Count; li++)
              {
                // This clears every style sharing the layer, earlier ones included, because the
                // walk can reach styles in any order.
                if (Application.Contours[li].FullLayer.Equals(clStyle.FullLayer))
                  Application.Contours[li].DelLayer = false;
              }
            }
            dVon += Application.Contours.Step;
          }
          #endregion
          break;

        case eDgmDelLayer.keinen:
          // Choosing no layer only clears every flag, so nothing is dropped.
          for (int li = 0; li < Application.Contours.Count; li++) Application.Contours[li].DelLayer = false;
          break;
      }
    }

    /// <summary>
    /// Liest die Laye aus dem definierte Layer für Kote löschen aus und startet einen Dialog
    /// zum Abfragen der Isolinienlayer "von bis" und der Isolinie
    /// In der Funktion werden die Isolinien auch gelöscht
    /// </summary>
    /// <returns>DialogResult.OK, wenn erfolgfreich, sonst DialogResult.Cancel</returns>
    public DialogResult Dlg_DelIsoLayer()
    {
      // The preparing step also rebuilds the layer names and sets the flags that the dialog and
      // DelIsoLayer read.
      DialogResult eResult = Prepare_DelIsoLayer();
      if (eResult == DialogResult.None) return DialogResult.Cancel;
      else if (eResult == DialogResult.No) return DialogResult.OK;

      Frm_aldenorDGM_DelLayerIso dlgDelLayer = new Frm_aldenorDGM_DelLayerIso(this);
      // Anything other than OK from the dialog leaves the layers untouched and the flags as
      // Prepare_DelIsoLayer set them.
      if (dlgDelLayer.ShowDialog() != DialogResult.OK) return DialogResult.Cancel;
      DelIsoLayer(dlgDelLayer.DelLayer, dlgDelLayer.DelLayerItems);
      return DialogResult.OK;
    }
    #endregion

    #region Insertierung Legenden
    /// <summary>
    /// zeichte einen Collor-Scala an die angegebene Position ein
    /// Gesamthöhe = (clColorScale.Count - 1) * 1.5 * dTextHeight + 3 * dTextHeight (mit Überschrift zusätzlich 1.5 * dTextHeight); Breite = max. Textlänge + 7 * dTextHeight
    /// </summary>
    /// <param name="clVdDocument">aktives VD-Document</param>
    /// <param name="clColorScale">Darstellung des Collor-Scala</param>
    /// <param name="csHeader">Text der oberhalb des Color-Scala gezeigt werden soll</param>
    /// <param name="clPointBottomLeft">links unten Position, wobei die Kanten dann von linke-untere-Ecke + dTextHeight sind</param>
    /// <param name="dTextHeight">Schrifthöhe der Texte und Größe der Elemente</param>
    /// <param name="csLayer">Layer-Name für die Elemente</param>
    /// <param name="dRotationMathRad">math. Drehung und um welchen Basispunkt</param>
    public static void DrawLegend_ColorScale(
      vdDocument clVdDocument, CL_aldenorDGM_ColorScale clColorScale, String csHeader,
      aldenor.GEO.Point3D clPointBottomLeft, double dTextHeight, String csLayer, double dRotationMathRad)
    {
      // siegedaten
      double dHoehe = 2.0 * dTextHeight;
      // Both starting values are replaced once the texts are measured.
      double dBreite = 10.0 * dTextHeight;
      double dMaxTextLength = 0.0;
      
      // Vorbereitungen
      String csTemp = String.Empty;
      double dSekHigh = dTextHeight * 1.5;
      for (int li = 0; li < clColorScale.Count; li++)
      {
        // Values are measured with the same two-decimal format used for drawing them, so the
        // widest text sets the column width.
        csTemp = String.Format("{0:F2}", clColorScale[li].Value);
        dMaxTextLength = Math.Max(dMaxTextLength, CL_aldenorVDRAW.GetStringLength(clVdDocument, csTemp, dTextHeight));
      }
      // Example: 3 entries, TextHeight 1 and widest value text 4 give an X extent of 4 + 7 = 11
      // and a Y extent of 2 * 1.5 + 3 = 6, or 7.5 with a header.
      dBreite = dMaxTextLength + 7.0 * dTextHeight;
      dHoehe = ((clColorScale.Count - 1) * dSekHigh) + 3.0 * dTextHeight;

      // Überschrift?
      if (!String.IsNullOrEmpty(csHeader)) dHoehe += dSekHigh;

      // alle Punkte kreieren
      Point3D[] arrPoints = new Point3D[4];
      Point3D[] arrRotatePoints = new Point3D[4];
      Point3D PkTxtLeft = new Point3D();
      Point3D PkTxtRight = new Point3D();
      Point3D pkPlineL = new Point3D();
      Point3D pkPlineR = new Point3D();
      // Drehpunkt
      Point3D PktA = new Point3D(clPointBottomLeft);

      // Bemessungspolylinie
      arrPoints[0] = new Point3D(clPointBottomLeft);
      // The frame corners go counter-clockwise from the insertion point, which also serves as the
      // pivot, so corner 0 never moves when rotated.
      arrPoints[1] = new Point3D(clPointBottomLeft.X + dBreite, clPointBottomLeft.Y, clPointBottomLeft.Z);
      arrPoints[2] = new Point3D(clPointBottomLeft.X + dBreite, clPointBottomLeft.Y + dHoehe, clPointBottomLeft.Z);
      arrPoints[3] = new Point3D(clPointBottomLeft.X, clPointBottomLeft.Y + dHoehe, clPointBottomLeft.Z);
      arrRotatePoints[0] = new Point3D();
      arrRotatePoints[1] = new Point3D();
      arrRotatePoints[2] = new Point3D();
      arrRotatePoints[3] = new Point3D();
      // rotiere
      aldenorGeo.Rotate(arrPoints[1], PktA, dRotationMathRad);
      aldenorGeo.Rotate(arrPoints[2], PktA, dRotationMathRad);
      aldenorGeo.Rotate(arrPoints[3], PktA, dRotationMathRad);

      // erstmalig Bemessungspolylinie einzeichnen
      CL_aldenorVDRAW.CreatePolyline2D(clVdDocument, arrPoints, 0, 4, clPointBottomLeft.Z, VdConstSplineFlag.VdSfitNone, true, 0.0, csLayer, Color.Black, null);

      // Texte ... Anordnung von unten nach oben
      // LINKE SEITE = für Textrichtungsanzeige
      arrPoints[0].X += dTextHeight;
      arrPoints[0].Y -= 0.5 * dTextHeight;
      // The swatch rectangle is rebuilt in unrotated coordinates: 2 text heights wide and 1 tall,
      // starting 1 text height in and half a text height below the base. Each row first moves it
      // up by dSekHigh, so with TextHeight 1 the first swatch spans Y 1 to 2.
      arrPoints[1].X = arrPoints[0].X + 2.0 * dTextHeight;
      arrPoints[1].Y = arrPoints[0].Y;
      arrPoints[2].X = arrPoints[1].X;
      arrPoints[2].Y = arrPoints[1].Y + dTextHeight;
      arrPoints[3].X = arrPoints[0].X;
      arrPoints[3].Y = arrPoints[2].Y;
      // The comparison sign is centred 1.5 text heights right of the swatch. The value is
      // right-aligned 3 text heights plus the widest text further right, which leaves 1 text
      // height to the frame edge.
      pkPlineL.Set(arrPoints[1].X + 1.5 * dTextHeight, arrPoints[0].Y, arrPoints[0].Z);
      // recht stehende Texte
      pkPlineR.Set(arrPoints[1].X + 3.0 * dTextHeight + dMaxTextLength, arrPoints[0].Y, arrPoints[0].Z);

      // Polylinien von unten nach oben kreieren ab UNTEN
      for (int li = clColorScale.Count - 1; li >= 0; li-- )
      {
        // mache vier Eckpunkte für die äußere Polylinie (und um PktA drehen)
        for (int lj = 0; lj < 4; lj++)
        {
          // Every row shifts the unrotated rectangle up first, then rotates a copy about the
          // pivot. This keeps the working rectangle free of rotation error from one row to the
          // next.
          arrPoints[lj].Y += dSekHigh;

          // Kopiere Punkt, damit ich hier nicht was zerstöre
          arrRotatePoints[lj].Set(arrPoints[lj]);
          // darstellungsabhängige Drehung des Objektes um PktA
          aldenorGeo.Rotate(arrRotatePoints[lj], PktA, dRotationMathRad);
        }
        pkPlineL.Y += dSekHigh;
        pkPlineR.Y += dSekHigh;
        // The text anchors are copied before rotating, so pkPlineL and pkPlineR stay unrotated for
        // the next row.
        PkTxtLeft.Set(pkPlineL);
        PkTxtRight.Set(pkPlineR);
        aldenorGeo.Rotate(PkTxtLeft, PktA, dRotationMathRad);
        aldenorGeo.Rotate(PkTxtRight, PktA, dRotationMathRad);

        // polyline
        CL_aldenorVDRAW.CreatePolyline2D(clVdDocument, arrRotatePoints, 0, 4, clPointBottomLeft.Z, VdConstSplineFlag.VdSfitNone, true, VdConstFill.VdFillModeSolid,
                         0.0, csLayer, clColorScale[li].Color.SysColor, null);

        // Text
        csTemp = clColorScale[li].IsGreaterEqualItem ? ">=" : "<";
        // The sign shows whether the colour applies from its value upward (>=) or below it (<).
        // Entries are drawn from the last to the first, so entry 0 is the top row.
        CL_aldenorVDRAW.CreateText(clVdDocument, PkTxtLeft, csTemp,
                  VdConstVerJust.VdTextCenter,
                  VdConstHorJust.VdTextCenter,
                  dTextHeight, dRotationMathRad, csLayer, Color.Black, null);

        csTemp = String.Format("{0:F2}", clColorScale[li].Value);
        CL_aldenorVDRAW.CreateText(clVdDocument, PkTxtRight, csTemp,
                  VdConstVerJust.VdTextCenter,
                  VdConstHorJust.VdTextRight,
                  dTextHeight, dRotationMathRad, csLayer, Color.Black, null);
      }

      // Überschrift?
      if (!String.IsNullOrEmpty(csHeader))
      {
        // After the loop, arrPoints[0] holds the top swatch's corner. One more row up gives the
        // header position, left-aligned with the swatches.
        arrPoints[0].Y += dSekHigh;
        arrRotatePoints[0].Set(arrPoints[0]);
        aldenorGeo.Rotate(arrRotatePoints[0], PktA, dRotationMathRad);

        CL_aldenorVDRAW.CreateText(clVdDocument, arrRotatePoints[0], csHeader,
                  VdConstVerJust.VdTextCenter,
                  VdConstHorJust.VdTextLeft,
                  dTextHeight, dRotationMathRad, csLayer, Color.Black, null);
      }
    }

    /// <summary>
    /// zeichte einen Collor-Scala an die angegebene Position ein
    /// Gesamthöhe = (clColorScale.Count - 1) * 1.5 * dTextHeight + 3 * dTextHeight (mit Überschrift zusätzlich 1.5 * dTextHeight); Breite = max. Textlänge + 7 * dTextHeight
    /// </summary>
    /// <param name="clVdDocument">aktives VD-Document</param>
    /// <param name="clColorScale">Darstellung des Collor-Scala</param>
    /// <param name="csHeader">Text der oberhalb des Color-Scala gezeigt werden soll</param>
    /// <param name="dTextHeight">Schrifthöhe der Texte und Größe der Elemente</param>
    /// <param name="csLayer">Layer-Name für die Elemente</param>
    /// <param name="dRotationMathRad">math. Drehung und um welchen Basispunkt</param>
    /// <param name="p_csPrompt">Ausgabetext im VectorDraw</param>
    public static void DrawLegend_ColorScaleDialog(
      vdDocument clVdDocument, CL_aldenorDGM_ColorScale clColorScale, String csHeader,
      double dTextHeight, String csLayer, double dRotationMathRad, String p_csPrompt)
    {
      VectorDraw.Geometry.gPoint clPkt = new gPoint();

      // The legend is drawn only when a point was actually picked. Any other status returns with
      // nothing drawn.
      StatusCode stc = CL_aldenorVDRAW.GetPoint(clVdDocument, ref clPkt, p_csPrompt);
      if (stc == StatusCode.Success)
      {
        // The picked Z is kept and becomes the elevation of all legend items.
        Point3D PkEinf = new Point3D(clPkt.x, clPkt.y, clPkt.z);
        DrawLegend_ColorScale(clVdDocument, clColorScale, csHeader, PkEinf, dTextHeight, csLayer, dRotationMathRad);
      }
    }
    #endregion

    /// <summary>
    /// Interpoliert die Höhen der undefinierten Punkte durch
    /// das Teilen der Strecke in Anteilen nach horizontalen Abständen
    /// </summary>
    /// <param name="clPolyPunkte">Liste aller Punkte der Linie</param>
    /// <param name="dMinHoehe">untere Kote für undef.</param>
    /// <param name="dMaxHoehe">obere Kore für undef.</param>
    private void InterpoliereUndefHoehen(PolyLine3D clPolyPunkte, double dMinHoehe, double dMaxHoehe)
    {
      Int32 lLast;
      double dL, dZ;
      double dDist = 0.0;

      // Heights outside [dMinHoehe, dMaxHoehe] count as undefined. Each pass finds one run of them
      // and fills it by 2D length along the line, then continues from the run's end.
      for (int li = 0; li < clPolyPunkte.Count; li = lLast)
      {
        // den genau nächsten Punkt, der ungültig ist
        while (li < clPolyPunkte.Count - 1 && clPolyPunkte[li].Z >= dMinHoehe && clPolyPunkte[li].Z <= dMaxHoehe) li++;
        // The search stops at the last index, so a last point is never taken as the start of a gap
        // and the method returns there.
        if (li == clPolyPunkte.Count - 1)
          return; // es wurde nichts interpoliert
        
        // den genau letzten Punkt der undefiniert ist
        lLast = li + 1;
        while (lLast <= clPolyPunkte.Count - 1 && (clPolyPunkte[lLast].Z < dMinHoehe || clPolyPunkte[lLast].Z > dMaxHoehe)) lLast++;
        // When a gap runs to the end of the line, lLast is the last point, and its own Z is used
        // as the target even though it is out of range.
        if (lLast == clPolyPunkte.Count) lLast--;

        // A gap at index 0 is moved to start at 1, so point 0, whatever its Z, becomes the base
        // height.
        if (li == 0) li++;

        // Länge ermitteln
        dDist = 0.0;
        for (int lj = li; lj <= lLast; lj++)
          dDist += clPolyPunkte[lj - 1].Distance2D(clPolyPunkte[lj]);
        // A zero-length gap cannot be split into proportions. It is left as it is, and the
        // for-step moves on to lLast.
        if (dDist == 0.0) continue;

        // Höhenunterschied 
        dZ = clPolyPunkte[lLast].Z - clPolyPunkte[li - 1].Z;

        // Berechnung von Anfang bis Ende
        dL = 0.0;
        // Example: Z values 10, undefined, undefined, 16 with spacings of 1 give dDist 3 and dZ 6,
        // so points 1 and 2 become 12 and 14. lLast keeps its own Z.
        for (int lj = li; lj < lLast; lj++)
        {
          dL += clPolyPunkte[lj - 1].Distance2D(clPolyPunkte[lj]);
          clPolyPunkte[lj].Z = clPolyPunkte[li - 1].Z + (dZ / dDist) * dL;
        }
      }
    }

    #region Abfrage-Routinen
    /// <summary>
    /// Eingabe aufbereiteN
    /// </summary>
    internal StatusCode CmdLineDlg_DigiGetHoehe(String csCmdText, ref Double dAktHoehe)
    {
      // Cancel is returned when the typed text is neither the keyword nor a number.
      StatusCode eResult = StatusCode.Cancel;
      Double dWert = 0.0;
      // The current height is formatted with the invariant culture, so the prompt always shows a
      // dot as the decimal separator.
      String csPrompt = String.Format(CultureInfo.InvariantCulture, aldenor.DGM_VD.Properties.dorvoVioRes.IDS_DGM_32165, csCmdText, dAktHoehe);

      // The keyword is registered as an accepted answer, so typing it returns the keyword instead
      // of being rejected as a number.
      String[] arrAccessWords = new String[] { aldenor.DGM_VD.Properties.dorvoVioRes.KeyWord_Text };
      String csString = String.Empty;

      // Fragen
      m_clVdDocument.ActionUtility.SetAcceptedStringValues(arrAccessWords, String.Empty);
      m_clVdDocument.Prompt(csPrompt);
      csString = m_clVdDocument.ActionUtility.getUserString();
      m_clVdDocument.Prompt(null);

      // Abbruch
      if (csString == null) return StatusCode.Cancel;
      // A null string means the input was cancelled and maps to Cancel. An empty string (Enter)
      // returns Success and keeps dAktHoehe unchanged.
      if (String.IsNullOrEmpty(csString)) return StatusCode.Success; // ENTER

      // Dialog?
      if (csString.Equals(KeyWord(aldenor.DGM_VD.Properties.dorvoVioRes.KeyWord_Text)))
      {
        // Auswaehlen der Werte aus der Zeichnung
        gPoint pPoint = null;
        vdFigure pFigure = null;
        // abfragen der Zeichnungsdaten etc.
        csPrompt = String.Format(aldenor.DGM_VD.Properties.dorvoVioRes.IDS_DGM_32167, csCmdText);
        m_clVdDocument.Prompt(csPrompt);
        // In keyword mode the method returns this pick status. A pick that is not text, or text
        // that does not parse, still returns Success with the height unchanged.
        eResult = m_clVdDocument.ActionUtility.getUserEntity(out pFigure, out pPoint);
        m_clVdDocument.Prompt(null);
        // abfragen der Inhalte
        if (eResult == StatusCode.Success)
        {
          // prüfen, ob der Text angekreuzt wurde
          if (CL_aldenorVDRAW.IsTextObject(pFigure))
          {
            // Text in the drawing is parsed with the invariant culture and NumberStyles.Number, so
            // "1,234.5" is read as 1234.5.
            if (Double.TryParse(CL_aldenorVDRAW.GetText(pFigure), NumberStyles.Number, CultureInfo.InvariantCulture, out dWert))
              // in Zielparameter übergeben
              dAktHoehe = dWert;
          }
          else
          {
            csPrompt = String.Format(aldenor.DGM_VD.Properties.dorvoVioRes.IDS_DGM_32168, csCmdText);
            m_clVdDocument.Prompt("\r\n" + csPrompt);
            m_clVdDocument.Prompt(null);
          }
        }
      }
      else
      {
        // prüfe, ob Wert angegeben wurde
        if (Double.TryParse(csString, NumberStyles.Number, CultureInfo.InvariantCulture, out dWert))
        {
          // in Zielparameter übergeben
          dAktHoehe = dWert;
          return StatusCode.Success;
        }
      }

      // This is reached with the pick status from keyword mode, or with Cancel when typed text
      // failed to parse.
      return eResult;
    }
    #endregion

    #region Punktsymbol wählen
    /// <summary>
    /// Start des Dialogs
    /// </summary>
    internal void Dlg_QueryPunktsymbol()
    {
      // The dialog opens with the current digitizing layer, symbol, scale and text height.
      Frm_aldenorDGM_GetPunktSymbol clDlg = new Frm_aldenorDGM_GetPunktSymbol(m_clVdDocument, Application.UserIniPath, String.Empty, m_csAktDigiLayer, m_csAktDigiPktSymbol, m_dAktDigiMassstab, m_dAktDigiHoehe);
      // The four settings are copied back only on OK. Cancelling keeps the previous digitizing
      // settings.
      if (clDlg.ShowDialog() == DialogResult.OK)
      {
        m_csAktDigiLayer = clDlg.Layer;
        m_csAktDigiPktSymbol = clDlg.SymbolName;
        m_dAktDigiMassstab = clDlg.Masstab;
        m_dAktDigiHoehe = clDlg.TextHoehe;
      }
    }
    #endregion
  }
}
