/*
 * Provides interactive editing and drawing for the triangulated model in a VectorDraw document.
 * Edit runs a command-line loop that maps typed keywords to commands: height change, Z shift and
 * scale, triangle swap and delete, adding points through Edit_AddPunkt, redraw switches and save.
 * On exit it writes the model if anything changed. Dlg_DelGridLayer clears the raster layer after
 * asking. The drawing methods turn an aldenorGridNet into lines with index labels, or into one
 * vdPolyface. Its vertices are either the grid nodes, with heights interpolated from the model, or
 * the cell midpoints, with heights from an array such as GetMidPointDataArray returns. Each
 * polyface is tagged with XData and added to the active layout.
 */
using System;

using aldenor.DGM;
using aldenor.VDRAW;

using VectorDraw.Actions;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.Constants;
using VectorDraw.Geometry;
using VectorDraw.Render;

namespace aldenor.DGM_VD
{
  public partial class CL_dorvoVioRAW : CL_aldenorDGM
  {
    ///////////////////////////////////////////////////////////////////
    // Edit: Punkt einfügen
    //

    // (*) CL_dorvoVioRAW.Edit_AddPunkt
    internal bool Edit_AddPunkt(ref CL_VdView clAktView, bool bAutoNeuzeich)
    {
      // Becomes true once any point is added and stays true even if later inputs are cancelled or
      // refused.
      bool bReturn = false; // Rückgabewert der Funktion

      // Workvariablen 
      aldenor.GEO.Point3D clPoint = new aldenor.GEO.Point3D();
      int nIndTriang_Start;
      int nIndPktNew = -1;

      gPoint pt = null;

      double dHoehe = 0.0;
      double dHoehe2;

      VectorDraw.Actions.StatusCode rc = StatusCode.Cancel; // Defaultwert

      // One pass per picked point; the loop ends on a cancelled pick, a typed keyword, or a status
      // other than Success at the check below.
      while (true)
      {
        // Koordinaten anfordern
        if ((this.EditAktViewModified(ref clAktView, false) & bAutoNeuzeich))
          this.GrDraw(CL_aldenorDGM_App.Defaults.EditColor, false);

        m_clVdDocument.Prompt(Properties.dorvoVioRes.IDS_DGM_32419);

        string[] CmdOptions =
        {
          Properties.dorvoVioRes.KeyWord_eXit
        };

        m_clVdDocument.ActionUtility.SetAcceptedStringValues(CmdOptions, string.Empty);
        object res = m_clVdDocument.ActionUtility.getUserPoint();

        m_clVdDocument.Prompt(null);

        // Button-Callback ?
        if (res == null)
        {
          // Abbruch
          return bReturn;
        }

        rc = StatusCode.Cancel;

        // Rückgabewert überprüfen
        if (res is string) // Sonderfunktion ?
        {
          // A typed keyword (only eXit is offered) ends the point input without adding anything.
          return bReturn;
        }
        else if (res is gPoint) // Punkt wurde vom Benutzer eingegeben
        {
          pt = (gPoint)res;
          rc = StatusCode.Success;
        }

        clPoint.Set(pt.x, pt.y, pt.z);

        if (MitAttributen)
        {
          // The attribute interpolated at the picked position is offered as the default in the
          // prompt; outside the model the default is 0.0.
          if (!InterpolPktAttribut(clPoint, out nIndTriang_Start, out dHoehe))
            dHoehe = 0.0;

          m_clVdDocument.Prompt(string.Format(
              System.Globalization.CultureInfo.InvariantCulture,
              Properties.dorvoVioRes.IDS_DGM_32421,
              dHoehe));

          rc = m_clVdDocument.ActionUtility.getUserDouble(out dHoehe2);
          m_clVdDocument.Prompt(null);

          // A cancelled attribute input drops this point and asks for the next one.
          if (rc != StatusCode.Success)
          {
            continue;
          }
          else
          {
            dHoehe = dHoehe2;
          }
        }

        if (rc != StatusCode.Success)
        {
          break; // Zurück zum Menu
        }

        // Punkt schon vorhanden ?
        if (Punkte.PunktExistiert(clPoint, 0.0, ref nIndPktNew))
          continue;

        // Triangle für Punkt suchen
        nIndTriang_Start = SucheDreieckFuerPkt(clPoint);

        // No triangle holds the point. A point on the model's boundary is ignored; any other
        // outside point is added through AddPunktAusserhalbVomRand after confirmation, with dHoehe
        // as its attribute, which stays 0.0 when the model has no attributes.
        if (nIndTriang_Start < 0)
        {
          // Punkt ausserhalb SIDEGEOM
          if (IsPunktInOnDgmRand(clPoint))
          {
            continue;
          }

          if (CL_aldenorVDRAW.QueryYesNo(m_clVdDocument,
                  Properties.dorvoVioRes.IDS_DGM_32420, true)
                        == System.Windows.Forms.DialogResult.Yes)
          {
            if (AddPunktAusserhalbVomRand(clPoint, dHoehe))
              bReturn = true;
          }

          continue;
        }

        // A view changed since the last redraw is redrawn first; then the triangle found for the
        // point is highlighted so the user sees where it will go.
        if (EditAktViewModified(ref clAktView, false) && bAutoNeuzeich)
        {
          this.GrDraw(CL_aldenorDGM_App.Defaults.EditColor, false);
        }

        // Triangle zeichnen
        GrDraw_Triang(nIndTriang_Start, 1, false);

        // User fragen, ob Punkt hinzugefügt werden soll
        if (CL_aldenorVDRAW.QueryYesNo(m_clVdDocument,
                Properties.dorvoVioRes.IDS_DGM_32420, true)
                        == System.Windows.Forms.DialogResult.Yes)
        {
          // The triangle found above is passed as the start triangle; the attribute is set only
          // when insertion succeeds and the model has attributes.
          if (PunktInclTriangHinzufuegen(clPoint, nIndTriang_Start, out nIndPktNew))
          {
            if (MitAttributen)
              Punkte[nIndPktNew].Attribut = dHoehe;
            bReturn = true;
          }
        }

        // After each confirmed or refused point the whole model is redrawn, but only in
        // auto-redraw mode.
        if (bAutoNeuzeich)
          this.GrDraw(CL_aldenorDGM_App.Defaults.EditColor, false);
      }

      return bReturn;
    } // *** CL_dorvoVioRAW.Edit_AddPunkt ***


    ///////////////////////////////////////////////////////////////////
    // Edit: DGM-Model
    //

    // (*) CL_dorvoVioRAW.Edit
    public bool Edit()
    {
      CL_VdView clAktView = new CL_VdView();

      bool bReturn = false;

      double dOffsetZ = 0.0;
      double dScaleZ = 1.0;

      double dValueWork;

      aldenor.GEO.Point3D clPointWork = new aldenor.GEO.Point3D();
      aldenor.GEO.Point3D clPointHoehe2 = new aldenor.GEO.Point3D();

      aldenor.DGM_VD.CL_dorvoVioRAW.eEDIT_Cmd enCmd = eEDIT_Cmd.HOEHE;
      // Models with 32767 or more points start with auto-redraw off; the AutoRedraw keyword
      // switches it.
      bool bAutoNeuzeich = (Punkte.Count < 32767); // Default = TRUE; bei großen Modellen FALSE !
      bool bZeichnen = false;

      bool bSichern = false;
      bool bChanged_Dgm = false;

      VectorDraw.Actions.StatusCode rc = StatusCode.Cancel; // Defaultwert

      string csPrompt = String.Empty;
      string csUserInput = String.Empty;

      // Command-Options erstellen für voreingestellte Liste
      string[] CmdOptions =
      {
        aldenor.DGM_VD.Properties.dorvoVioRes.KeyWord_Hoehe,
        aldenor.DGM_VD.Properties.dorvoVioRes.KeyWord_MoveZ,
        aldenor.DGM_VD.Properties.dorvoVioRes.KeyWord_ScaleZ,
        aldenor.DGM_VD.Properties.dorvoVioRes.KeyWord_Tauschen,
        aldenor.DGM_VD.Properties.dorvoVioRes.KeyWord_Delete,
        aldenor.DGM_VD.Properties.dorvoVioRes.KeyWord_Point,
        aldenor.DGM_VD.Properties.dorvoVioRes.KeyWord_AutoRedraw,
        aldenor.DGM_VD.Properties.dorvoVioRes.KeyWord_Redraw,
        aldenor.DGM_VD.Properties.dorvoVioRes.KeyWord_Cancel,
        aldenor.DGM_VD.Properties.dorvoVioRes.KeyWord_Save,
        aldenor.DGM_VD.Properties.dorvoVioRes.KeyWord_eXit
      };

      // Voller Bildschirm
      Zoom();

      // AktView initialisieren
      EditAktViewModified(ref clAktView, true);

      // The first full draw comes after zooming to the full extent and storing the current view,
      // so later view changes can be detected.
      GrDraw(CL_aldenorDGM_App.Defaults.EditColor, false);

      // Each pass reads one keyword and runs one command. Only EXIT and ABBRECHEN end the loop,
      // and a cancelled keyword prompt returns at once without the final save handling.
      while (enCmd != eEDIT_Cmd.EXIT && enCmd != eEDIT_Cmd.ABBRECHEN)
      {
        // Model neu zeichnen
        if (bZeichnen
          || (EditAktViewModified(ref clAktView, false) && bAutoNeuzeich))
        {
          // bZeichnen forces one redraw (set by NEUZ, by switching AUTONEUZ on, and by SICHERN);
          // otherwise only a changed view redraws, and only in auto-redraw mode.
          GrDraw(CL_aldenorDGM_App.Defaults.EditColor, false);
        }

        bZeichnen = false;

        // Eingabeaufforderung
        csPrompt = Properties.dorvoVioRes.IDS_DGM_32406;
        csUserInput = string.Empty;

        // Command Options einschalten
        this.m_clVdDocument.ActionUtility.SetAcceptedStringValues(CmdOptions, string.Empty);

        m_clVdDocument.Prompt(csPrompt);

        // Command Options auswerten
        csUserInput = m_clVdDocument.ActionUtility.getUserString();

        // Input that matches no keyword leaves enCmd unchanged, so the previous command runs
        // again; before the first command that is HOEHE.
        m_clVdDocument.Prompt(null);

        // Button-Callback ?
        if (csUserInput == null)
        {
          // Abbruch
          return bReturn;
        }

        // Command = Options aktualisieren
        if (csUserInput.Equals(KeyWord(
            aldenor.DGM_VD.Properties.dorvoVioRes.KeyWord_Hoehe)))
          enCmd = eEDIT_Cmd.HOEHE;
        else if (csUserInput.Equals(KeyWord(
                 aldenor.DGM_VD.Properties.dorvoVioRes.KeyWord_MoveZ)))
          enCmd = eEDIT_Cmd.MOVEZ;
        else if (csUserInput.Equals(KeyWord(
          aldenor.DGM_VD.Properties.dorvoVioRes.KeyWord_ScaleZ)))
          enCmd = eEDIT_Cmd.SCALEZ;
        else if (csUserInput.Equals(KeyWord(
          aldenor.DGM_VD.Properties.dorvoVioRes.KeyWord_Tauschen)))
          enCmd = eEDIT_Cmd.TAUSCHEN;
        else if (csUserInput.Equals(KeyWord(
          aldenor.DGM_VD.Properties.dorvoVioRes.KeyWord_Delete)))
          enCmd = eEDIT_Cmd.LOESCHEN;
        else if (csUserInput.Equals(KeyWord(
          aldenor.DGM_VD.Properties.dorvoVioRes.KeyWord_Point)))
          enCmd = eEDIT_Cmd.ADDPUNKT;
        else if (csUserInput.Equals(KeyWord(
          aldenor.DGM_VD.Properties.dorvoVioRes.KeyWord_Redraw)))
          enCmd = eEDIT_Cmd.NEUZ;
        else if (csUserInput.Equals(KeyWord(
          aldenor.DGM_VD.Properties.dorvoVioRes.KeyWord_AutoRedraw)))
          enCmd = eEDIT_Cmd.AUTONEUZ;
        else if (csUserInput.Equals(KeyWord(
          aldenor.DGM_VD.Properties.dorvoVioRes.KeyWord_Cancel)))
          enCmd = eEDIT_Cmd.ABBRECHEN;
        else if (csUserInput.Equals(KeyWord(
          aldenor.DGM_VD.Properties.dorvoVioRes.KeyWord_Save)))
          enCmd = eEDIT_Cmd.SICHERN;
        else if (csUserInput.Equals(KeyWord(
          aldenor.DGM_VD.Properties.dorvoVioRes.KeyWord_eXit)))
          enCmd = eEDIT_Cmd.EXIT;

        // Befehl von der Command_Line ausführen
        switch (enCmd)
        {
          // Height change loop: pick a model point and type its new height; it repeats until the
          // pick is cancelled.
          case eEDIT_Cmd.HOEHE:
            {
              while (true)
              {
                if ((this.EditAktViewModified(ref clAktView, false)
                    && bAutoNeuzeich))
                  this.GrDraw(
                    CL_aldenorDGM_App.Defaults.EditColor, false);

                // Snapping is limited to end points for this pick, and the previous mode is
                // restored right after the pick, before any early exit.
                OsnapMode osnapMode_bak = m_clVdDocument.osnapMode;
                m_clVdDocument.osnapMode = OsnapMode.END;

                // Koordinaten anfordern
                m_clVdDocument.Prompt(Properties.dorvoVioRes.IDS_DGM_32393);

                object UserActionGetPoint = m_clVdDocument.ActionUtility.getUserPoint();
                m_clVdDocument.Prompt(null);
                m_clVdDocument.osnapMode = osnapMode_bak;

                if (UserActionGetPoint == null)
                  break; // Abbruch

                // Rückgabewert überprüfen
                if (UserActionGetPoint is gPoint) // Punkt wurde vom Benutzer eingegeben
                {
                  gPoint res = (gPoint)UserActionGetPoint;

                  clPointWork.Set(res.x, res.y, res.z);

                  // A pick for which EditGetPunkt returns a negative index is ignored; otherwise
                  // clPointWork.Z is shown as the current height.
                  if (EditGetPunkt(clPointWork) < 0)
                    continue;

                  // clPointHoehe2 is the same position with the typed height; EditHoehe receives
                  // both the old and the new point.
                  clPointHoehe2.Set(clPointWork);

                  csPrompt = string.Format(
                        System.Globalization.CultureInfo.InvariantCulture,
                        Properties.dorvoVioRes.IDS_DGM_32403,
                        clPointWork.Z);

                  m_clVdDocument.Prompt(csPrompt);

                  rc = m_clVdDocument.ActionUtility.getUserDouble(out dValueWork);

                  m_clVdDocument.Prompt(null);

                  if (rc != StatusCode.Success)
                  {
                    continue;
                  }

                  clPointHoehe2.Z = dValueWork;

                  // CoordinatesModified accumulates with |=, so one successful edit keeps it true
                  // for the rest of the session.
                  this.CoordinatesModified |= EditHoehe(
                                            clPointWork, clPointHoehe2, bAutoNeuzeich);
                }
              } // while (true)
            }
            break;

          // dOffsetZ and dScaleZ keep the last entered value as the default for the next prompt,
          // and each run applies the entered value to the model again.
          case eEDIT_Cmd.MOVEZ:
            csPrompt = string.Format(
                  System.Globalization.CultureInfo.InvariantCulture,
                  Properties.dorvoVioRes.IDS_DGM_32404,
                  dOffsetZ);

            m_clVdDocument.Prompt(csPrompt);

            rc = m_clVdDocument.ActionUtility.getUserDouble(out dValueWork);
            m_clVdDocument.Prompt(null);

            // A cancelled input leaves both the model and the remembered offset unchanged.
            if (rc != StatusCode.Success)
            {
              break;
            }
            else
            {
              dOffsetZ = dValueWork;
            }

            Translation_Z(dOffsetZ);
            break;

          case eEDIT_Cmd.SCALEZ:
            csPrompt = string.Format(
                  System.Globalization.CultureInfo.InvariantCulture,
                  Properties.dorvoVioRes.IDS_DGM_32405,
                  dScaleZ);

            m_clVdDocument.Prompt(csPrompt);

            rc = m_clVdDocument.ActionUtility.getUserDouble(out dValueWork);
            m_clVdDocument.Prompt(null);

            if (rc != StatusCode.Success)
            {
              break;
            }
            else
            {
              dScaleZ = dValueWork;
            }

            Scale_Z(dScaleZ);
            break;

          case eEDIT_Cmd.TAUSCHEN:
            // The edit sub-commands report whether they changed triangles; the results are ORed,
            // so one change marks the model for saving at exit.
            bChanged_Dgm |= Edit_DreieckeTauschen(
                      ref clAktView, bAutoNeuzeich, false, false);
            break;

          case eEDIT_Cmd.LOESCHEN:
            bChanged_Dgm |= Edit_DreieckeLoeschen(
                                       ref clAktView,
                                       bAutoNeuzeich,
                                       false, true, eDeleteTriangles.ByPointOrLine);
            break;

          case eEDIT_Cmd.ADDPUNKT:
            bChanged_Dgm |= Edit_AddPunkt(ref clAktView, bAutoNeuzeich);
            break;

          case eEDIT_Cmd.NEUZ:
            bZeichnen = true;
            break;

          // Switching auto-redraw on also requests one immediate redraw so the display catches up;
          // switching it off only reports the new mode.
          case eEDIT_Cmd.AUTONEUZ:
            if (bAutoNeuzeich)
            {
              bAutoNeuzeich = false;
              m_clVdDocument.Prompt(
                string.Format
                  ("\r\n{0}", Properties.dorvoVioRes.IDS_DGM_32423));
              m_clVdDocument.Prompt(null);
            }
            else
            {
              bAutoNeuzeich = true;
              bZeichnen = true;

              m_clVdDocument.Prompt(
                string.Format
                  ("\r\n{0}", Properties.dorvoVioRes.IDS_DGM_32422));
              m_clVdDocument.Prompt(null);
            }
            break;
          case eEDIT_Cmd.SICHERN:
            // User nach Dateinamen fragen
            bZeichnen = true;

            // bZeichnen is set before the file dialog, so the model is redrawn on the next pass
            // even when the dialog is cancelled.
            if (!QueryDateinameForOutput(
                    Properties.dorvoVioRes.IDS_DGM_30950,
                    base.Application.DefaultDataPath))
            {
              break;
            }

            // Dgm schreiben
            this.SaveDgmToFile();

            // KooBrk schreiben
            this.SaveKooBrkRnd();

            // After saving, triangle changes count as saved, but CoordinatesModified is not reset,
            // so it still triggers a save at EXIT.
            bChanged_Dgm = false;
            bSichern = true;
            break;
        } // switch(enCmd)

      } // while (enCmd != CmdOptions.Abbrechen)

      // This redraw runs for both EXIT and ABBRECHEN, but not after a cancelled keyword prompt,
      // which has already returned.
      m_clVdDocument.Redraw(true); // auf jeden Fall zeichnen

      // On EXIT the model is saved if anything changed; on ABBRECHEN after an earlier save,
      // LoadKomplett reloads the model. The result is true only when a save happened in this
      // session; ABBRECHEN without an earlier save returns false.
      if (enCmd == eEDIT_Cmd.EXIT || bSichern)
      {
        // Abschluss
        if (this.CoordinatesModified || bChanged_Dgm)
        {
          if (!(enCmd == eEDIT_Cmd.ABBRECHEN))
          {
            this.SaveDgmToFile();
            this.UpdateKooBrkRnd();

            bSichern = true;
          }
        }

        if (bSichern)
        {
          // Abbruch falls modelldaten
          // unverändert sind aber BRIGDE MODIFIZIERT WURDE
          // bzw. hinzufügt oder gelöscht wurde
          // wird der ursprungl. Zustand
          // wieder HERGESTELLT WERDEN!!!
          if (enCmd == eEDIT_Cmd.ABBRECHEN)
            this.LoadKomplett(false);

          bReturn = true;
        }
      }

      return bReturn;
    } // *** CL_dorvoVioRAW.Edit ***

    /// <summary>
    /// Returns OK when there is no raster layer, or after the chosen cleanup; it returns Cancel
    /// when the dialog closes any other way. The option None keeps the layer content and still
    /// returns OK.
    /// </summary>
    public System.Windows.Forms.DialogResult Dlg_DelGridLayer()
    {
      if (! CL_aldenorVDRAW.LayerExist(this.LayerRas, this.m_clVdDocument))
        return System.Windows.Forms.DialogResult.OK;

      eDgmDelLayerItems enDelOption = eDgmDelLayerItems.DeleteItemsOnLayer;

      System.Windows.Forms.DialogResult dlgrc;
      // The dialog is disposed by using; its chosen option is read before disposal.
      using (Frm_aldenorDGM_DelLayer clDlg = new Frm_aldenorDGM_DelLayer(this.LayerRas))
      {
        dlgrc = clDlg.ShowDialog();

        if (dlgrc != System.Windows.Forms.DialogResult.OK)
          return System.Windows.Forms.DialogResult.Cancel;
        enDelOption = clDlg.DelLayerItems;
      }

      if (enDelOption != eDgmDelLayerItems.None)
        this.DropOnLayer(this.LayerRas, DGM_XDKZ_RAS, enDelOption);

      return dlgrc;
    }

    // (*) CL_dorvoVioRAW.DrawFlatGridNet
    public void DrawFlatGridNet(
      aldenor.GEO.aldenorGridNet clGridNet, int nKennungGrid, int nKennungText,
      double dTextHoehe, string csLayer)
    {
      aldenor.GEO.Point3D pnt1 = new aldenor.GEO.Point3D();
      aldenor.GEO.Point3D pnt2 = new aldenor.GEO.Point3D();

      double dWinkel;
      string csIndex1_Index2 = string.Empty;
      aldenor.VDRAW.CL_aldenorXData clXData = null;

      pnt1.Z = 0.0;
      pnt2.Z = 0.0;

      // Grid lines carry XData only for a positive nKennungGrid; the labels use their own
      // nKennungText.
      if (nKennungGrid > 0)
        clXData = new aldenor.VDRAW.CL_aldenorXData(
                     m_csApplicationName, this.BaseName, nKennungGrid);

      // Lines run through node indices 0..Count_HY and 0..Count_RX, so here Count_RX and Count_HY
      // count cells: Count_RX = 3 and Count_HY = 2 give 3 horizontal and 4 vertical lines.
      for (int zIndex = 0; zIndex <= clGridNet.Count_HY; zIndex++)
      {
        pnt1 = clGridNet.PunktKoordinaten(0, zIndex);
        pnt2 = clGridNet.PunktKoordinaten(clGridNet.Count_RX, zIndex);

        CL_aldenorVDRAW.CreatePolyline3D(
          this.m_clVdDocument, pnt1, pnt2, csLayer, 256 /*ByLayer*/, clXData);
      }

      for (int sIndex = 0; sIndex <= clGridNet.Count_RX; sIndex++)
      {
        pnt1 = clGridNet.PunktKoordinaten(sIndex, 0);
        pnt2 = clGridNet.PunktKoordinaten(sIndex, clGridNet.Count_HY);

        CL_aldenorVDRAW.CreatePolyline3D(
          m_clVdDocument, pnt1, pnt2, csLayer, 256 /*ByLayer*/, clXData);
      }

      // A text height of zero or less draws only the lines.
      if (dTextHoehe <= 0.0)
        return;

      pnt1 = clGridNet.PunktKoordinaten(0, 0);
      pnt2 = clGridNet.PunktKoordinaten(1, 0);

      // The label angle, in radians, follows the bottom row's first edge from node (0, 0) to (1,
      // 0), so labels turn with a rotated grid.
      dWinkel = Math.Atan2(pnt2.Y - pnt1.Y, pnt2.X - pnt1.X);

      if (nKennungText > 0)
        clXData = new aldenor.VDRAW.CL_aldenorXData(
                     m_csApplicationName, this.BaseName, nKennungText);
      else
        clXData = null;

      // One label per cell, at the middle of its diagonal, reading column/row counted from 1:
      // Count_RX = 3 and Count_HY = 2 give labels 1/1 to 3/2.
      for (int zIndex = 0; zIndex < clGridNet.Count_HY; zIndex++)
      {
        for (int sIndex = 0; sIndex < clGridNet.Count_RX; sIndex++)
        {
          pnt1 = clGridNet.PunktKoordinaten(sIndex, zIndex);
          pnt2 = clGridNet.PunktKoordinaten(sIndex + 1, zIndex + 1);

          pnt1.X = ((pnt1.X + pnt2.X) * 0.5);
          pnt1.Y = ((pnt1.Y + pnt2.Y) * 0.5);

          csIndex1_Index2 = string.Format("{0}/{1}", sIndex + 1, zIndex + 1);

          aldenor.VDRAW.CL_aldenorVDRAW.CreateMText(
            m_clVdDocument, pnt1, csIndex1_Index2,
            aldenor.VDRAW.aldenorVDraw_MTEXT_POS.MIDDLE_CENTER,
            dTextHoehe, dWinkel, string.Empty, csLayer, 6, clXData);
        }
      }
    } // *** DrawFlatGridNet ***

    // (*) CL_dorvoVioRAW.DrawGridNet_RasterIndizes***
    public void DrawGridNet_RasterIndizes(
      aldenor.GEO.aldenorGridNet clGridNet, int nKennungText,
      double dTextHoehe, string csLayer)
    {
      aldenor.GEO.Point3D pnt1 = new aldenor.GEO.Point3D();
      aldenor.GEO.Point3D pnt2 = new aldenor.GEO.Point3D();

      double dWinkel;
      string csIndex1_Index2 = string.Empty;
      aldenor.VDRAW.CL_aldenorXData clXData = null;

      pnt1.Z = 0.0;
      pnt2.Z = 0.0;

      // Gives the same labels and angle as DrawFlatGridNet, without drawing lines.
      pnt1 = clGridNet.PunktKoordinaten(0, 0);
      pnt2 = clGridNet.PunktKoordinaten(1, 0);

      dWinkel = Math.Atan2(
              pnt2.Y - pnt1.Y,
              pnt2.X - pnt1.X);

      if (nKennungText > 0)
        clXData = new aldenor.VDRAW.CL_aldenorXData(
                            m_csApplicationName, this.BaseName, nKennungText);

      for (int zIndex = 0; zIndex < clGridNet.Count_HY; zIndex++)
      {
        for (int sIndex = 0; sIndex < clGridNet.Count_RX; sIndex++)
        {
          pnt1 = clGridNet.PunktKoordinaten(sIndex, zIndex);
          pnt2 = clGridNet.PunktKoordinaten(sIndex + 1, zIndex + 1);

          pnt1.X = ((pnt1.X + pnt2.X) * 0.5);
          pnt1.Y = ((pnt1.Y + pnt2.Y) * 0.5);

          csIndex1_Index2 = string.Format("{0}/{1}", sIndex + 1, zIndex + 1);

          aldenor.VDRAW.CL_aldenorVDRAW.CreateMText(
                          m_clVdDocument, pnt1, csIndex1_Index2,
                          aldenor.VDRAW.aldenorVDraw_MTEXT_POS.MIDDLE_CENTER,
                          dTextHoehe, dWinkel, string.Empty, csLayer, 6, clXData);
        }
      }
    } // *** DrawGridNet_RasterIndizes ***

    // (*) CL_dorvoVioRAW.DrawGridNet: VdPolyface
    /// <summary>
    /// DrawGridNet - Zeichnet Grid als Polyface mit XData
    /// </summary>
    public void DrawGridNet(aldenor.GEO.aldenorGridNet clGridNet)
    {
      int nVertexInd1, nVertexInd2, nVertexInd3, nVertexInd4;

      double dHoehe;

      aldenor.GEO.Point3D clPoint = new aldenor.GEO.Point3D();
      int nTriang = -1;
      int nProgressCtrl = 0;
      int nCnt_Vertexes = 0;

      int nColor = 7; // White

      double dProgressOut = 0;

      // The raster layer is created if needed; the polyface is put on it by name below.
      aldenor.VDRAW.CL_aldenorVDRAW.AddNewLayer(this.LayerRas, this.m_clVdDocument);

      m_clVdDocument.MeterProgress.start("", 100);
      m_clVdDocument.MeterProgress.SetProgressBarPercent(dProgressOut);

      // VdPolyface zeichnen - zuerst Polyface-Object (Vertex...) erzeugen
      vdPolyface vdPoly = new vdPolyface();

      vdPoly.SetUnRegisterDocument(m_clVdDocument);
      vdPoly.setDocumentDefaults();
      vdPoly.Layer = m_clVdDocument.Layers.FindName(this.LayerRas);

      nProgressCtrl = -1;
      // The vertex count (Count_HY + 1) * (Count_RX + 1) only drives the progress bar; vertices go
      // in row by row, with the column index running fastest.
      nCnt_Vertexes = (clGridNet.Count_HY + 1) * (clGridNet.Count_RX + 1);

      for (int zIndex = 0; zIndex <= clGridNet.Count_HY; zIndex++)
      {
        for (int sIndex = 0; sIndex <= clGridNet.Count_RX; sIndex++)
        {
          clGridNet.PunktKoordinaten(clPoint, sIndex, zIndex);

          // A node the model cannot interpolate gets NullValue as its height, which then goes
          // through scaling and offset like any other height.
          if (!base.InterpolPktHoehe(clPoint, out nTriang))
            clPoint.Z = clGridNet.NullValue;

          // Heights are stretched about the bottom-left node's Z, then shifted: z0 = 100, z = 110,
          // ScaleZ = 2 and OffsetZ = 5 give (110 - 100) * 2 + 100 + 5 = 125.
          if (clGridNet.ScaleZ != 1.0)
          {
            clPoint.Z -= clGridNet.Point_BottomLeft.Z;
            clPoint.Z *= clGridNet.ScaleZ;
            clPoint.Z += clGridNet.Point_BottomLeft.Z;
          }

          clPoint.Z += clGridNet.OffsetZ;

          nProgressCtrl++;

          vdPoly.VertexList.Add(
              new VectorDraw.Geometry.gPoint(clPoint.X, clPoint.Y, clPoint.Z)); //?z
        }

        // The vertex pass fills the first half of the bar, and the face pass the second.
        dProgressOut = nProgressCtrl * 100.0 / nCnt_Vertexes / 2;

        m_clVdDocument.MeterProgress.SetProgressBarPercent(dProgressOut);
      }

      nProgressCtrl = -1;
      nCnt_Vertexes = clGridNet.Count_HY * clGridNet.Count_RX;

      for (int zIndex = 0; zIndex < clGridNet.Count_HY; zIndex++)
      {
        for (int sIndex = 0; sIndex < clGridNet.Count_RX; sIndex++)
        {
          // FaceItem
          nVertexInd1 = zIndex * (clGridNet.Count_RX + 1) + sIndex + 1;
          // Face corners are 1-based vertex indices with row stride Count_RX + 1, in the order
          // bottom-left, bottom-right, top-right, top-left; with Count_RX = 3, cell (0, 0) gives
          // 1, 2, 6, 5.
          nVertexInd2 = zIndex * (clGridNet.Count_RX + 1) + sIndex + 1 + 1;
          nVertexInd3 = ((zIndex + 1)) * (clGridNet.Count_RX + 1) + sIndex + 1 + 1;
          nVertexInd4 = ((zIndex + 1)) * (clGridNet.Count_RX + 1) + sIndex + 1;

          // With colors on, the face color comes from the mean of its four corner heights,
          // interpolated again and unscaled, so the color follows the model height rather than the
          // drawn height; missing corners enter the mean as NullValue.
          if (base.Application.m_bShowMitFarbe)
          {
            dHoehe = 0.0;

            // Punkt 1
            clGridNet.PunktKoordinaten(clPoint, sIndex, zIndex);

            if (!base.InterpolPktHoehe(clPoint, out nTriang))
              clPoint.Z = clGridNet.NullValue;

            dHoehe += clPoint.Z;

            // Punkt 2
            clGridNet.PunktKoordinaten(clPoint, sIndex + 1, zIndex);

            if (!base.InterpolPktHoehe(clPoint, out nTriang))
              clPoint.Z = clGridNet.NullValue;

            dHoehe += clPoint.Z;

            // Punkt 3
            clGridNet.PunktKoordinaten(clPoint, sIndex, zIndex + 1);

            if (!base.InterpolPktHoehe(clPoint, out nTriang))
              clPoint.Z = clGridNet.NullValue;

            dHoehe += clPoint.Z;

            // Punkt 4
            clGridNet.PunktKoordinaten(clPoint, sIndex + 1, zIndex + 1);

            if (!base.InterpolPktHoehe(clPoint, out nTriang))
              clPoint.Z = clGridNet.NullValue;

            dHoehe += clPoint.Z;

            dHoehe /= 4;

            System.Drawing.Color clColor = base.Application.ColorScales.GetColor(dHoehe);

            vdColor vdColor = new vdColor(clColor);
            vdColor.Palette = m_clVdDocument.Palette;

            // nColor is not reset per face; with colors off, every face gets 7.
            nColor = vdColor.ColorIndex;
          }

          nProgressCtrl++;

          vdPoly.AddFaceItem
                (nVertexInd1, nVertexInd2, nVertexInd3, nVertexInd4, nColor);
        }

        // The face pass adds the vertex total, so this half moves the bar from about 50 toward 100
        // percent.
        dProgressOut = (nCnt_Vertexes + nProgressCtrl) * 100.0 / nCnt_Vertexes / 2;

        m_clVdDocument.MeterProgress.SetProgressBarPercent(dProgressOut);
      }

      // DGM_XDKZ_RAS is the same tag that Dlg_DelGridLayer passes to DropOnLayer for LayerRas.
      this.Add_XData_Standard(vdPoly, DGM_XDKZ_RAS);

      CL_aldenorVDRAW.AddToActiveLayoutEntities(m_clVdDocument, vdPoly);

      m_clVdDocument.MeterProgress.stop();
      m_clVdDocument.Redraw(true);
    } // *** DrawGridNet

    // (*) CL_dorvoVioRAW.DrawGridNet
    public void DrawGridNet(aldenor.GEO.aldenorGridNet clGridNet,
      double[,] vdData, bool bShowMitFarbe,
      aldenor.DGM.CL_aldenorDGM_ColorScale clColorScales, string strLayerRas)
    {
      int nVertexInd1, nVertexInd2, nVertexInd3, nVertexInd4;

      aldenor.GEO.Point3D clPoint = new aldenor.GEO.Point3D();

      int nColor = 7; // Initial Value
      int nProgressCtrl = 0;
      int nCnt_Vertexes = 0;

      double dProgress = 0;

      aldenor.VDRAW.CL_aldenorVDRAW.AddNewLayer(strLayerRas, this.m_clVdDocument);

      m_clVdDocument.MeterProgress.start("", 100);
      m_clVdDocument.MeterProgress.SetProgressBarPercent(dProgress);

      // VdPolyface zeichnen - zuerst Polyface-Object (Vertex...) erzeugen
      vdPolyface vdPoly = new vdPolyface();

      vdPoly.SetUnRegisterDocument(m_clVdDocument);
      vdPoly.setDocumentDefaults();

      vdPoly.Layer = m_clVdDocument.Layers.FindName(strLayerRas);

      nProgressCtrl = -1;
      // Here the vertices are the Count_RX * Count_HY cell midpoints, with heights read from
      // vdData[s, z]; the array must be at least that size, as GetMidPointDataArray returns it.
      nCnt_Vertexes = clGridNet.Count_HY * clGridNet.Count_RX;

      for (int zIndex = 0; zIndex < clGridNet.Count_HY; zIndex++)
      {
        for (int sIndex = 0; sIndex < clGridNet.Count_RX; sIndex++)
        {
          clGridNet.MidPoint(clPoint, sIndex, zIndex);

          clPoint.Z = vdData[sIndex, zIndex];

          if (clGridNet.ScaleZ != 1.0)
          {
            clPoint.Z -= clGridNet.Point_BottomLeft.Z;
            clPoint.Z *= clGridNet.ScaleZ;
            clPoint.Z += clGridNet.Point_BottomLeft.Z;
          }

          clPoint.Z += clGridNet.OffsetZ;

          nProgressCtrl++;

          vdPoly.VertexList.Add(new VectorDraw.Geometry.gPoint(clPoint.X, clPoint.Y, clPoint.Z)); //?z
        }

        dProgress = ((nProgressCtrl) * 100.0) / (nCnt_Vertexes) / 2;

        m_clVdDocument.MeterProgress.SetProgressBarPercent(dProgress);
      }

      nProgressCtrl = -1;
      nCnt_Vertexes = clGridNet.Count_HY * clGridNet.Count_RX;

      // Faces join four neighboring midpoints, so there are (Count_RX - 1) * (Count_HY - 1) of
      // them and the row stride is Count_RX; a grid only one cell wide in either direction gives
      // no faces.
      for (int zIndex = 0; zIndex < clGridNet.Count_HY - 1; zIndex++)
      {
        for (int sIndex = 0; sIndex < clGridNet.Count_RX - 1; sIndex++)
        {
          // FaceItem
          nVertexInd1 = zIndex * clGridNet.Count_RX + sIndex + 1;
          // With Count_RX = 3, cell (0, 0) gives the corners 1, 2, 5, 4 in the same order as the
          // node-based overload.
          nVertexInd2 = zIndex * clGridNet.Count_RX + sIndex + 1 + 1;
          nVertexInd3 = ((zIndex + 1)) * clGridNet.Count_RX + sIndex + 1 + 1;
          nVertexInd4 = ((zIndex + 1)) * clGridNet.Count_RX + sIndex + 1;

          if (bShowMitFarbe)
          {

            double dHoehe = 0.0;
            dHoehe += vdData[sIndex, zIndex];
            dHoehe += vdData[sIndex + 1, zIndex];
            dHoehe += vdData[sIndex, zIndex + 1];
            dHoehe += vdData[sIndex + 1, zIndex + 1];
            dHoehe *= 0.25;

            // The color index comes from the unscaled mean of the four vdData values, so the scale
            // applies to data heights, not drawn heights.
            nColor = clColorScales.GetColorIndex(dHoehe);
          }

          nProgressCtrl++;

          vdPoly.AddFaceItem(nVertexInd1,
                             nVertexInd2,
                             nVertexInd3,
                             nVertexInd4,
                             nColor);
        }

        dProgress = (nCnt_Vertexes + nProgressCtrl) * 100.0 / (nCnt_Vertexes) / 2;

        m_clVdDocument.MeterProgress.SetProgressBarPercent(dProgress);
      }

      this.Add_XData_Standard(vdPoly, DGM_XDKZ_RAS);

      CL_aldenorVDRAW.AddToActiveLayoutEntities(m_clVdDocument, vdPoly);

      m_clVdDocument.MeterProgress.stop();
      m_clVdDocument.Redraw(true);
    } // *** DrawGridNet

    /// <summary>
    /// Builds the same midpoint mesh as the vdData overload of DrawGridNet, but the faces get no
    /// color of their own (-1); the coloring comes from the gradient built from the color scale.
    /// </summary>
    public void DrawColoredGridNet(aldenor.GEO.aldenorGridNet clGridNet,
      double[,] vdData,
      aldenor.DGM.CL_aldenorDGM_ColorScale clColorScales, string strLayerRas)
    {
      int nVertexInd1, nVertexInd2, nVertexInd3, nVertexInd4;

      aldenor.GEO.Point3D clPoint = new aldenor.GEO.Point3D();

      int nColor = 7; // Initial Value
      int nProgressCtrl = 0;
      int nCnt_Vertexes = 0;

      double dProgress = 0;

      ElevatedGradientColors clGradientColor;

      aldenor.VDRAW.CL_aldenorVDRAW.AddNewLayer(strLayerRas, this.m_clVdDocument);

      m_clVdDocument.MeterProgress.start("", 100);
      m_clVdDocument.MeterProgress.SetProgressBarPercent(dProgress);

      // VdPolyface zeichnen - zuerst Polyface-Object (Vertex...) erzeugen
      vdPolyface vdPoly = new vdPolyface();

      vdPoly.SetUnRegisterDocument(m_clVdDocument);
      vdPoly.setDocumentDefaults();

      vdPoly.Layer = m_clVdDocument.Layers.FindName(strLayerRas);

      nProgressCtrl = -1;
      nCnt_Vertexes = clGridNet.Count_HY * clGridNet.Count_RX;

      for (int zIndex = 0; zIndex < clGridNet.Count_HY; zIndex++)
      {
        for (int sIndex = 0; sIndex < clGridNet.Count_RX; sIndex++)
        {
          clGridNet.MidPoint(clPoint, sIndex, zIndex);

          clPoint.Z = vdData[sIndex, zIndex];

          if (clGridNet.ScaleZ != 1.0)
          {
            clPoint.Z -= clGridNet.Point_BottomLeft.Z;
            clPoint.Z *= clGridNet.ScaleZ;
            clPoint.Z += clGridNet.Point_BottomLeft.Z;
          }

          clPoint.Z += clGridNet.OffsetZ;

          nProgressCtrl++;

          vdPoly.VertexList.Add(
              new VectorDraw.Geometry.gPoint(clPoint.X, clPoint.Y, clPoint.Z)); //?z
        }

        dProgress = ((nProgressCtrl) * 100.0) / (nCnt_Vertexes) / 2;

        m_clVdDocument.MeterProgress.SetProgressBarPercent(dProgress);
      }

      nProgressCtrl = -1;
      nCnt_Vertexes = clGridNet.Count_HY * clGridNet.Count_RX;

      for (int zIndex = 0; zIndex < clGridNet.Count_HY - 1; zIndex++)
      {
        for (int sIndex = 0; sIndex < clGridNet.Count_RX - 1; sIndex++)
        {
          // FaceItem
          nVertexInd1 = zIndex * clGridNet.Count_RX + sIndex + 1;
          nVertexInd2 = zIndex * clGridNet.Count_RX + sIndex + 1 + 1;
          nVertexInd3 = ((zIndex + 1)) * clGridNet.Count_RX + sIndex + 1 + 1;
          nVertexInd4 = ((zIndex + 1)) * clGridNet.Count_RX + sIndex + 1;

          nProgressCtrl++;

          vdPoly.AddFaceItem(nVertexInd1,
                             nVertexInd2,
                             nVertexInd3,
                             nVertexInd4,
                             -1);
        }

        dProgress = (nCnt_Vertexes + nProgressCtrl) * 100.0 / (nCnt_Vertexes) / 2;

        m_clVdDocument.MeterProgress.SetProgressBarPercent(dProgress);
      }

      // The pen color index is 7 here, since nColor is never changed in this method.
      vdPoly.PenColor.ColorIndex = (short)nColor;

      // VectorDraw.Render.ElevatedGradientColors
      clGradientColor = new ElevatedGradientColors();
      // Each color scale entry adds its Value as an elevation and sets its color at that elevation
      // in the gradient assigned to the polyface.
      for (int nCnt = 0; nCnt < clColorScales.Count; nCnt++)
      {
        clGradientColor.Elevations.Add(clColorScales[nCnt].Value);
        clGradientColor.SetAt(clColorScales[nCnt].Value,
               clColorScales[nCnt].Color.SysColor);
          }

      vdPoly.GradientColors = clGradientColor;

      this.Add_XData_Standard(vdPoly, DGM_XDKZ_RAS);

      CL_aldenorVDRAW.AddToActiveLayoutEntities(m_clVdDocument, vdPoly);

      m_clVdDocument.MeterProgress.stop();
      m_clVdDocument.Redraw(true);
    } // *** DrawColoredGridNet


    /// <summary>
    /// Each value is the mean of the cell's four corner heights from the model, not an
    /// interpolation at the midpoint; corners the model cannot interpolate count as NullValue.
    /// </summary>
    public double[,] GetMidPointDataArray(aldenor.GEO.aldenorGridNet clGridNet)
    {
      aldenor.GEO.Point3D clPoint = new aldenor.GEO.Point3D();
      int nTriang = -1;

      // Sized [Count_RX, Count_HY] and indexed [column, row], matching what both vdData drawing
      // methods read.
      double[,] dVdGrid = new double[clGridNet.Count_RX, clGridNet.Count_HY];

      for (int zIndex = 0; zIndex < clGridNet.Count_HY; zIndex++)
      {
        for (int sIndex = 0; sIndex < clGridNet.Count_RX; sIndex++)
        {
          double dHoehe = 0.0;

          clGridNet.PunktKoordinaten(clPoint, sIndex, zIndex);

          if (!base.InterpolPktHoehe(clPoint, out nTriang))
            clPoint.Z = clGridNet.NullValue;

          dHoehe += clPoint.Z;

          clGridNet.PunktKoordinaten(clPoint, sIndex + 1, zIndex);

          if (!base.InterpolPktHoehe(clPoint, out nTriang))
            clPoint.Z = clGridNet.NullValue;

          dHoehe += clPoint.Z;

          clGridNet.PunktKoordinaten(clPoint, sIndex, zIndex + 1);

          if (!base.InterpolPktHoehe(clPoint, out nTriang))
            clPoint.Z = clGridNet.NullValue;

          dHoehe += clPoint.Z;

          clGridNet.PunktKoordinaten(clPoint, sIndex + 1, zIndex + 1);

          if (!base.InterpolPktHoehe(clPoint, out nTriang))
            clPoint.Z = clGridNet.NullValue;

          dHoehe += clPoint.Z;

          // Corner heights 10, 12, 11 and 13 sum to 46; times 0.25 gives 11.5.
          dHoehe *= 0.25;

          dVdGrid[sIndex, zIndex] = dHoehe;
        }
      }

      return dVdGrid;
    }


  } // *** CL_dorvoVioRAW ***

} // *** namespace aldenor.DGM_VD ***
