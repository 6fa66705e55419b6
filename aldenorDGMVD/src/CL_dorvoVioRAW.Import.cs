/*
 * Reads survey points from ASCII or Excel coordinate files and draws them as symbol blocks with
 * labels and as 3D polylines. It also opens the LandXML and REB import dialogs, draws slope lines
 * and works out where contour labels fit along a polyline. aldenorDGM_LoadPktSymbole loads the
 * symbol table and then hands off to one of two readers. Both readers handle each point in the
 * same order: optional polar conversion, skip on undefined Z, symbol lookup, layer names, block
 * and label, then polyline collection. BeschriftungMoeglich uses CutKante to place points at a
 * given distance along a segment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VectorDraw.Professional.vdObjects;

// VG Klassen
using aldenor.GEO;
using aldenor.VDRAW;
using aldenor.TG;
using aldenor.DGM;

namespace aldenor.DGM_VD
  {
  public partial class CL_dorvoVioRAW : CL_aldenorDGM
    {

    //---------------------------------------------
    #region "Maßnahmen zur Darstellung von ..."
    //---------------------------------------------








    internal void aldenorDGM_LoadPktSymbole_ASCII(CL_aldenorDGM_FileFormat clAktFileFormat)
      {
      // --- Einlesen einer ASCII-Datei
      // --------------------------------

      StreamReader clStreamReader = new StreamReader(clAktFileFormat.InputFileName);
      if (clStreamReader == null)
        return;

      string LineInput;
      // Starts as the application's default symbol name; GetActualPointSymbol may replace it for
      // each point through its ref parameter.
      string csPktSymbol = Application.m_csPktSymbol;
      // These layer names come from the file format's layer and are replaced by the found symbol's
      // layer for each point. The initial values only matter for a polyline that is closed before
      // any point has found a symbol.
      string csLayerPS = CL_aldenorVDRAW.CreateLayerName(Application.PraefixLayerPS, clAktFileFormat.Layer);
      string csLayerPN = CL_aldenorVDRAW.CreateLayerName(Application.PraefixLayerPN, clAktFileFormat.Layer);
      string csLayerPH = CL_aldenorVDRAW.CreateLayerName(Application.PraefixLayerPH, clAktFileFormat.Layer);
      string csLayerPL = CL_aldenorVDRAW.CreateLayerName(Application.PraefixLayerPL, clAktFileFormat.Layer);

      string csZ_Value = string.Empty;
      // For example, DezimalPlaces 2 gives "{0:F2}", so a Z of 123.456 is written as "123.46".
      string sFormat = "{0:F" + clAktFileFormat.DezimalPlaces.ToString() + "}";
      CL_aldenorDGM_PointSymbol clPktSymbol = null;


      // Counts header lines skipped since the start of the file or since the last form feed.
      int i = 0;
      // nPkt counts every non-header line, including lines that are later rejected. nSymb counts
      // only points that got a symbol. Both counts appear in the final prompt.
      int nPkt = 0;
      int nSymb = 0;
      // Starts at -1 and is carried from one GetActualPointSymbol call to the next by ref.
      int nPktSymbTableIndexActual = -1;
      aldenorPointAttr clPkt = null;
      string csPolyEndSymbol = string.Empty;
      string csKzSymbol = string.Empty;
      // Collects the points of the current polyline across lines until an end marker or the end of
      // the file.
      PolyLine3D clPolyLine3DActual = new PolyLine3D();
      CL_aldenorEarth objEarth = new CL_aldenorEarth();
      // Ellipsoid Bessel1841, Gauß-Krüger
      objEarth.SetEllipsoid(eEARTH_ELLIPSOIDS.EE_BESSEL_1841__GAUSS_KRUEGER, clAktFileFormat.MittlMeridian);


      while (!clStreamReader.EndOfStream)
        {
        LineInput = clStreamReader.ReadLine();

        // A form feed resets the header counter, so each page skips its header again. With
        // CountHeaderLines 3, the form-feed line and the two lines after it are skipped: i goes
        // 0→1, 1→2, 2→3, and the next line is read.
        if(clAktFileFormat.WithFormFeed && LineInput.IndexOf('\f') >= 0)
          i = 0;
        if (clAktFileFormat.CountHeaderLines > 0 && i < clAktFileFormat.CountHeaderLines)
          i++;
        else
          {

          // Incremented before parsing, so the generated name "P_n" reflects the line's position
          // among non-header lines, counting rejected lines too.
          nPkt++;
          // ScanLine fills the point, the symbol code and the end marker by ref. A line it rejects
          // is skipped but still counted.
          if (!clAktFileFormat.ScanLine(LineInput, ref clPkt, ref csKzSymbol, ref csPolyEndSymbol))
            continue;

          //
          // Falls neue Punktnummer nicht in Zeile
          if (clAktFileFormat.ColumnPointNo == 0)
            clPkt.m_csPunktnr = "P_" + nPkt.ToString();


          //
          // Falls Koordinaten in POLAR, muss Höhe berechnet werden:
          // Allerdings muss der MErker vorher auch schon intern gesezt werden
          if (clAktFileFormat.TransformPolarKoordinaten)
            {
            // The values read as X and Y are treated as angles in degrees. The point itself is
            // passed as the target of the Geo2Iso conversion on the Bessel/Gauss-Krüger ellipsoid
            // set above.
            CL_aldenorPolarPoint clPolarKs = new CL_aldenorPolarPoint();
            clPolarKs.m_dLeftRightAngleInDegrees = clPkt.m_clPoint.X;
            clPolarKs.m_dUpDownAngleInDegrees = clPkt.m_clPoint.Y;
            objEarth.Geo2Iso(clPolarKs, clPkt.m_clPoint);
            }


          //
          // Falls UndefZ_Value erreicht, dann wird diese Zeile nicht ausgewertet
          if (clPkt.m_clPoint.Z == clAktFileFormat.Z_ValueUndef)
            continue;


          //
          // falls festgestellt wurde, daß polygon beendet werden muss und Polylinie mehr als einen koordinatenpunkt hat, dann wird Polyline gezeichnet
          if (!clAktFileFormat.UseDefaultFormat)
            {
            // In a non-default format, a marker line without coordinates only closes the current
            // polyline and draws no symbol. With KzPolyEndWithKoordinates set, the line goes on as
            // a normal point and closes the polyline after it is added further down.
            if (clAktFileFormat.UseKzPolyEnd && csPolyEndSymbol.Equals(clAktFileFormat.PatternPolyEnd))
              {
              if (!clAktFileFormat.KzPolyEndWithKoordinates)
                {
                // A polyline with a single point is discarded without being drawn.
                if (clPolyLine3DActual.Count > 1)
                  CL_aldenorVDRAW.CreatePolyline3D(this.m_clVdDocument, clPolyLine3DActual, csLayerPL, 1);
                clPolyLine3DActual.Clear();
                continue;
                }
              }
            }


          //
          // PktSymbolAttribute suchen	
          if (!GetActualPointSymbol(clAktFileFormat, csKzSymbol, ref nPktSymbTableIndexActual, ref clPktSymbol, ref csPktSymbol))
            continue;
          // The layers follow the symbol of the current point, so a polyline is drawn on the layer
          // of the most recent point that had a symbol.
          csLayerPS = CL_aldenorVDRAW.CreateLayerName(Application.PraefixLayerPS, clPktSymbol.Layer);
          csLayerPN = CL_aldenorVDRAW.CreateLayerName(Application.PraefixLayerPN, clPktSymbol.Layer);
          csLayerPH = CL_aldenorVDRAW.CreateLayerName(Application.PraefixLayerPH, clPktSymbol.Layer);
          csLayerPL = CL_aldenorVDRAW.CreateLayerName(Application.PraefixLayerPL, clPktSymbol.Layer);


          // Counted even when ShowSymbols is off, so the prompt reports matched symbols rather
          // than drawn ones.
          nSymb++;

          if (clAktFileFormat.ShowSymbols)
            {
            // The invariant culture always writes a decimal point, whatever the system locale.
            csZ_Value = string.Format(System.Globalization.CultureInfo.InvariantCulture, sFormat, clPkt.m_clPoint.Z);

            // Inserts the symbol block at the point, scaled by Massstab, with rotation 0.
            vdHandle vdSymbolHandle = CL_aldenorVDRAW.BlockInsert_HDL(m_clVdDocument, csPktSymbol, clPkt.m_clPoint, clAktFileFormat.Massstab, 0.0, csLayerPS);

            // Position codes for the point number and the height: -1 writes block attribute 0, -2
            // writes attribute 1, a positive value places free text through DrawText_PktSymbol,
            // and 0 writes nothing. Number and height are decided independently.
            if (clPktSymbol.PositionPointNo == -1)
              CL_aldenorVDRAW.BlockRefEditAttribute(m_clVdDocument, vdSymbolHandle, 0, clPkt.m_csPunktnr);
            if (clPktSymbol.PositionAttribute == -1)
              CL_aldenorVDRAW.BlockRefEditAttribute(m_clVdDocument, vdSymbolHandle, 0, csZ_Value);

            // block from library
            if (clPktSymbol.PositionPointNo == -2)
              CL_aldenorVDRAW.BlockRefEditAttribute(m_clVdDocument, vdSymbolHandle, 1, clPkt.m_csPunktnr);
            if (clPktSymbol.PositionAttribute == -2)
              CL_aldenorVDRAW.BlockRefEditAttribute(m_clVdDocument, vdSymbolHandle, 1, csZ_Value);


            // text
            if (clPktSymbol.PositionPointNo > 0)
              DrawText_PktSymbol(clPkt.m_csPunktnr, clPkt.m_clPoint, clPktSymbol, clPktSymbol.PositionPointNo, csLayerPN, clAktFileFormat);

            if (clPktSymbol.PositionAttribute > 0)
              DrawText_PktSymbol(csZ_Value, clPkt.m_clPoint, clPktSymbol, clPktSymbol.PositionAttribute, csLayerPH, clAktFileFormat);
            }


          // A point rejected by the symbol lookup never reaches the polyline. This end check also
          // applies in the default format and with KzPolyEndWithKoordinates, so the marker point
          // is included before the polyline is drawn.
          if (clAktFileFormat.CreatePolyline)
            {
            clPolyLine3DActual.Add(clPkt.m_clPoint);
            // falls polyline beendet werden soll
            if (clAktFileFormat.UseKzPolyEnd && csPolyEndSymbol.Equals(clAktFileFormat.PatternPolyEnd))
              {
              CL_aldenorVDRAW.CreatePolyline3D(this.m_clVdDocument, clPolyLine3DActual, csLayerPL, 1);
              // Clearing makes the next accepted point start a new polyline.
              clPolyLine3DActual.Clear();
              }

            }


          }
        }

      clStreamReader.Close();



      // letzte Polyline berücksichtigt?
      if (clPolyLine3DActual.Count > 1)
        CL_aldenorVDRAW.CreatePolyline3D(this.m_clVdDocument, clPolyLine3DActual, csLayerPL, 1);

      // The resource format receives nPkt as argument 0 and nSymb as argument 1.
      m_clVdDocument.Prompt(string.Format("\r\n" + aldenor.DGM_VD.Properties.dorvoVioRes.IDS_DGM_32263, nPkt, nSymb));
      m_clVdDocument.Prompt(null);
      }






    //-----------------------------------------
    internal void aldenorDGM_LoadPktSymbole_Excel(CL_aldenorDGM_FileFormat clAktFileFormat)
      //---------------------------------------
      {
      // --- Einlesen einer Excel-Datei
      // --------------------------------

      C1.C1Excel.C1XLBook clC1Book = new C1.C1Excel.C1XLBook();
      // Stays null until the workbook has loaded.
      C1.C1Excel.XLSheet clSheet = null;

      // Any exception while loading the file or reaching its first sheet shows an error box and
      // returns without drawing anything.
      try
        {
        clC1Book.Load(clAktFileFormat.InputFileName);
        // Only the first sheet is read.
        clSheet = clC1Book.Sheets[0];
        }
      catch
        {
        string csErrMsg = aldenor.DGM_VD.Properties.dorvoVioRes.ERR_OpenXlsFile + "\n" + clAktFileFormat.InputFileName;
        System.Windows.Forms.MessageBox.Show(csErrMsg, aldenor.DGM_VD.Properties.dorvoVioRes.MSG_Titel_Error, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
        return;
        }


      string csPktSymbol = Application.m_csPktSymbol;
      string csLayerPS = CL_aldenorVDRAW.CreateLayerName(Application.PraefixLayerPS, clAktFileFormat.Layer);
      string csLayerPN = CL_aldenorVDRAW.CreateLayerName(Application.PraefixLayerPN, clAktFileFormat.Layer);
      string csLayerPH = CL_aldenorVDRAW.CreateLayerName(Application.PraefixLayerPH, clAktFileFormat.Layer);
      string csLayerPL = CL_aldenorVDRAW.CreateLayerName(Application.PraefixLayerPL, clAktFileFormat.Layer);

      string csZ_Value = string.Empty;
      string sFormat = "{0:F" + clAktFileFormat.DezimalPlaces.ToString() + "}";
      CL_aldenorDGM_PointSymbol clPktSymbol = null;


      int nPkt = 0;
      int nSymb = 0;

      int nPktSymbTableIndexActual = -1;
      aldenorPointAttr clPkt = null;

      // The default symbol code, used for each row when no symbol column is configured.
      string csKzSymbol = clAktFileFormat.StdKzSymbol;
      string csPolyEndSymbol = string.Empty;
      PolyLine3D clPolyLine3DActual = new PolyLine3D();
      CL_aldenorEarth objEarth = new CL_aldenorEarth();
      objEarth.SetEllipsoid(eEARTH_ELLIPSOIDS.EE_BESSEL_1841__GAUSS_KRUEGER, clAktFileFormat.MittlMeridian);


      // Sheet rows are zero-based, so starting at CountHeaderLines skips exactly that many header
      // rows. Configured columns are one-based, hence the -1 on every cell access: ColumnX_Value 2
      // reads sheet column 1.
      for (int iRows = clAktFileFormat.CountHeaderLines; iRows < clSheet.Rows.Count; iRows++)
        {

        // Counted before the row is read, so rows skipped later still count.
        nPkt++;
        // Each row gets a new point, so coordinates from unconfigured columns keep the defaults of
        // a new aldenorPointAttr.
        clPkt = new aldenorPointAttr();
        // Any exception while reading the row skips it. An explicit (double) cast of an object
        // only unboxes a boxed double, so a coordinate cell holding text or another numeric type
        // throws here.
        try
          {
          // --- Falls polyline beendet werden soll
          if (clAktFileFormat.UseKzPolyEnd)
            {
            // With end markers switched on but no marker column configured, every row is skipped.
            if (clAktFileFormat.ColumnKzPolyEnd <= 0)
              continue;

            csPolyEndSymbol = Convert.ToString(clSheet[iRows, clAktFileFormat.ColumnKzPolyEnd - 1].Value);
            // As in the ASCII reader, a marker row without coordinates only closes the polyline,
            // drawing it if it has at least two points. Here the check does not depend on
            // UseDefaultFormat.
            if (csPolyEndSymbol.Equals(clAktFileFormat.PatternPolyEnd))
              if (!clAktFileFormat.KzPolyEndWithKoordinates)
                {
                if (clPolyLine3DActual.Count > 1)
                  CL_aldenorVDRAW.CreatePolyline3D(this.m_clVdDocument, clPolyLine3DActual, csLayerPL, 1);
                clPolyLine3DActual.Clear();
                continue;
                }
            }


          // Punktnummer
          if (clAktFileFormat.ColumnPointNo > 0)
            clPkt.m_csPunktnr = Convert.ToString(clSheet[iRows, clAktFileFormat.ColumnPointNo - 1].Value);
          else
            clPkt.m_csPunktnr = "P_" + nPkt.ToString();

          // x,y, z
          if (clAktFileFormat.ColumnX_Value > 0)
            clPkt.m_clPoint.X = (double)clSheet[iRows, clAktFileFormat.ColumnX_Value - 1].Value;
          if (clAktFileFormat.ColumnY_Value > 0)
            clPkt.m_clPoint.Y = (double)clSheet[iRows, clAktFileFormat.ColumnY_Value - 1].Value;
          if (clAktFileFormat.ColumnZ_Value > 0)
            clPkt.m_clPoint.Z = (double)clSheet[iRows, clAktFileFormat.ColumnZ_Value - 1].Value;

          // KZ
          if (clAktFileFormat.ColumnSymbol > 0)
            csKzSymbol = Convert.ToString(clSheet[iRows, clAktFileFormat.ColumnSymbol - 1].Value);
          else
            csKzSymbol = clAktFileFormat.StdKzSymbol;

          //
          // Falls Koordinaten in POLAR, muss Höhe berechnet werden:
          // Allerdings muss der MErker vorher auch schon intern gesezt werden
          if (clAktFileFormat.TransformPolarKoordinaten)
            {
            CL_aldenorPolarPoint clPolarKs = new CL_aldenorPolarPoint();
            clPolarKs.m_dLeftRightAngleInDegrees = clPkt.m_clPoint.X;
            clPolarKs.m_dUpDownAngleInDegrees = clPkt.m_clPoint.Y;
            objEarth.Geo2Iso(clPolarKs, clPkt.m_clPoint);
            }

          }
        catch
          {
          // A failed row is dropped after nPkt has counted it, and no symbol or polyline point is
          // produced.
          continue;
          }


        //
        // Falls UndefZ_Value erreicht, dann wird diese Zeile nicht ausgewertet
        if (clPkt.m_clPoint.Z == clAktFileFormat.Z_ValueUndef)
          continue;

        //
        // PktSymbolAttribute suchen	
        if (!GetActualPointSymbol(clAktFileFormat, csKzSymbol, ref nPktSymbTableIndexActual, ref clPktSymbol, ref csPktSymbol))
          continue;
        // As in the ASCII reader, the layer names follow the symbol found for this row.
        csLayerPS = CL_aldenorVDRAW.CreateLayerName(Application.PraefixLayerPS, clPktSymbol.Layer);
        csLayerPN = CL_aldenorVDRAW.CreateLayerName(Application.PraefixLayerPN, clPktSymbol.Layer);
        csLayerPH = CL_aldenorVDRAW.CreateLayerName(Application.PraefixLayerPH, clPktSymbol.Layer);
        csLayerPL = CL_aldenorVDRAW.CreateLayerName(Application.PraefixLayerPL, clPktSymbol.Layer);


        nSymb++;

        if (clAktFileFormat.ShowSymbols)
          {
          csZ_Value = string.Format(System.Globalization.CultureInfo.InvariantCulture, sFormat, clPkt.m_clPoint.Z);

          vdHandle vdSymbolHandle = CL_aldenorVDRAW.BlockInsert_HDL(
            m_clVdDocument,
            csPktSymbol,
            clPkt.m_clPoint,
            clAktFileFormat.Massstab,
            0.0,
            csLayerPS);

          if (clPktSymbol.PositionPointNo == -1)
            CL_aldenorVDRAW.BlockRefEditAttribute(m_clVdDocument, vdSymbolHandle, 0, clPkt.m_csPunktnr);
          if (clPktSymbol.PositionAttribute == -1)
            CL_aldenorVDRAW.BlockRefEditAttribute(m_clVdDocument, vdSymbolHandle, 0, csZ_Value);

          // block from library
          if (clPktSymbol.PositionPointNo == -2)
            CL_aldenorVDRAW.BlockRefEditAttribute(m_clVdDocument, vdSymbolHandle, 1, clPkt.m_csPunktnr);
          if (clPktSymbol.PositionAttribute == -2)
            CL_aldenorVDRAW.BlockRefEditAttribute(m_clVdDocument, vdSymbolHandle, 1, csZ_Value);


          // text
          if (clPktSymbol.PositionPointNo > 0)
            DrawText_PktSymbol(clPkt.m_csPunktnr, clPkt.m_clPoint, clPktSymbol, clPktSymbol.PositionPointNo, csLayerPN, clAktFileFormat);

          if (clPktSymbol.PositionAttribute > 0)
            DrawText_PktSymbol(csZ_Value, clPkt.m_clPoint, clPktSymbol, clPktSymbol.PositionAttribute, csLayerPH, clAktFileFormat);
          }

        // A marker row that keeps its coordinates is added first and then closes the polyline.
        if (clAktFileFormat.CreatePolyline)
          {
          clPolyLine3DActual.Add(clPkt.m_clPoint);
          // falls polyline beendet werden soll
          if (clAktFileFormat.UseKzPolyEnd && csPolyEndSymbol.Equals(clAktFileFormat.PatternPolyEnd))
            {
            CL_aldenorVDRAW.CreatePolyline3D(this.m_clVdDocument, clPolyLine3DActual, csLayerPL, 1);
            clPolyLine3DActual.Clear();
            }
          }


        }

      clC1Book = null;

      // letzte Polyline berücksichtigt?
      if (clPolyLine3DActual.Count > 1)
        CL_aldenorVDRAW.CreatePolyline3D(this.m_clVdDocument, clPolyLine3DActual, csLayerPL, 1);

      m_clVdDocument.Prompt(string.Format("\r\n" + aldenor.DGM_VD.Properties.dorvoVioRes.IDS_DGM_32263, nPkt, nSymb));
      m_clVdDocument.Prompt(null);
      }



    //--------------------------------------------------------------
    public void aldenorDGM_LoadPktSymbole(CL_aldenorDGM_FileFormat clAktFileFormat)
      //----------------------------------------------------------
      { // Ablauf
      //
      // Einlesen aller Punkte dieser Datei
      // Je Punkt ist die Bedeutung der WertZeile zu bestimmen:
      //	normale Zeile ohne KZ
      //	Zeile mit KZ
      //
      // Zeile mit Kennziffer
      //	im PktSymbolTable für die gelesene KZ den zugehörigen Symbolnamen suchen


      if (!clAktFileFormat.CheckSymbolFile(Application, false, true))
        return;


      // Einlesen der PointSymbolTABELLE
      clAktFileFormat.SymbolTable = new CL_aldenorDGM_PointSymbolContainer ();
      // A new table is loaded from SymbolTableFileName before either reader runs, replacing any
      // table from an earlier import. Every file type other than EXCEL goes to the ASCII reader.
      clAktFileFormat.SymbolTable.LoadFromSytFile(clAktFileFormat.SymbolTableFileName);



      //  Erkennung der Dateien


      if (clAktFileFormat.FileType == eDGM_KooFileType.EXCEL)
        aldenorDGM_LoadPktSymbole_Excel(clAktFileFormat);
      else
        aldenorDGM_LoadPktSymbole_ASCII(clAktFileFormat);
      }




    #endregion  "Maßnahmen zur Darstellung von ..."




    //------------------------------------
    #region "Maßnahmen zur Import von ..."
    //------------------------------------



    public void Import_LandXML_Dialog(string csFileName, bool bSaveToFile)
      {
      // The model is cleared before the dialog opens, so cancelling leaves it empty.
      this.Clear();


      // The form receives this model, the current environment path and the save flag. It reads the
      // file named below into the model.
      FRM_aldenorDGM_Import_LandXML objFrmImportLandXML = new FRM_aldenorDGM_Import_LandXML(this, this.Application.Enviroment.ActEnviroment.Path, bSaveToFile);
      objFrmImportLandXML.LandXML_FileName = csFileName;

      if (objFrmImportLandXML.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
        // The resource format receives a line break as argument 0 and the number of imported
        // points as argument 1.
        m_clVdDocument.Prompt(string.Format(aldenor.DGM_VD.Properties.dorvoVioRes.IDS_DGM_32366, "\r\n", this.Punkte.Count));
        m_clVdDocument.Prompt(null);

        DrawDialog();
        }
      }


    public void Import_REB_Dialog(string csFileName, bool bSaveToFile)
      {
      // Same flow as the LandXML import. Unlike it, no Prompt(null) follows the message.
      this.Clear();


      FRM_aldenorDGM_Import_REB objFrmImportREB = new FRM_aldenorDGM_Import_REB(this, this.Application.Enviroment.ActEnviroment.Path, bSaveToFile);
      objFrmImportREB.REB_FileName = csFileName;

      if (objFrmImportREB.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
        m_clVdDocument.Prompt(string.Format(aldenor.DGM_VD.Properties.dorvoVioRes.IDS_DGM_32366, "\r\n", this.Punkte.Count));

        DrawDialog();
        }
      }



    //-------------------------------
    public DGM_Result SaveGridExtendedToFile()
      //-------------------------------
      {
      // A false return from Serialize is reported as ERR_DGM_WriteFile. The grid is written to
      // FileName_Dg4x.
      if (!m_clDynDGM_Grid.Serialize(this.FileName_Dg4x))
        return DGM_Result.ERR_DGM_WriteFile;

      return DGM_Result.DGM_SUCCESS;
      }

    #endregion "Maßnahmen zur Import von ..."




    // --------------------------
    #region "Boeschungsplanung "
    //---------------------------



    public bool Create_BoeschungFromPoly(PolyLine3D clPoly, CL_aldenorDGM_BoeschParameter clParamBoeschung)
      {
      bool bErg = false;
      List<Line3D> HilfsLinienList = null;
      PolyLine3D clBoeschungskante = null;

      // The slope geometry is computed by CL_aldenorDGM_Boeschung, which returns the slope edge
      // and the helper lines by ref. This method only draws them, all on the parameter's layer and
      // colour, and returns false without drawing when the computation fails.
      if (CL_aldenorDGM_Boeschung.Create_BoeschungFromPoly(this, clPoly, clParamBoeschung,
        ref clBoeschungskante, ref HilfsLinienList))
        {
        // Hilfslinien zeichnen
        if (clParamBoeschung.m_bPlotHilfslinien)
          {
          for (int i = 0; i < HilfsLinienList.Count; i++)
            {
            // Helper lines flagged bUndef are not drawn.
            if (!HilfsLinienList[i].bUndef)
              CL_aldenorVDRAW.CreatePolyline3D(this.m_clVdDocument, HilfsLinienList[i].Pkt0, HilfsLinienList[i].Pkt1,
                clParamBoeschung.m_csLayer, clParamBoeschung.m_nFarbe);
            }
          }

        // Boeschungspolygon zeichnen
        if (clParamBoeschung.m_bPlotPolygon && clPoly.Count > 1)
          CL_aldenorVDRAW.CreatePolyline3D(this.m_clVdDocument, clPoly, clParamBoeschung.m_csLayer, clParamBoeschung.m_nFarbe);

        // Boeschungskante zeichnen
        if (clBoeschungskante.Count > 1)
          CL_aldenorVDRAW.CreatePolyline3D(this.m_clVdDocument, clBoeschungskante, clParamBoeschung.m_csLayer, clParamBoeschung.m_nFarbe);

        bErg = true;
        }
      return bErg;
      }


    public bool Create_BoeschungToHorizont(PolyLine3D clPoly, CL_aldenorDGM_BoeschParameter clParamBoeschung)
      {
      bool bErg = false;
      // Stays empty unless the parameters name a layer.
      string csLayer = string.Empty;
      PolyLine3D clPolyHorizont = null;
      PolyLine3D clPolyBasis = null;

      // Unlike the polygon variant, this call gets no model. It returns a horizon polyline and a
      // base polyline whose points correspond by index.
      if (CL_aldenorDGM_Boeschung.Create_BoeschungToHorizont(clPoly, clParamBoeschung,
        ref clPolyHorizont, ref clPolyBasis))
        {
        if (clParamBoeschung.m_csLayer.Length > 0)
          csLayer = clParamBoeschung.m_csLayer;

        // Linien zeichnen
        if (clParamBoeschung.m_bPlotHilfslinien && clPolyHorizont.Count > 1)
          {
          // Each horizon point is joined to the base point with the same index unless the two
          // coincide in 3D. clPolyBasis is indexed with horizon indices, so it must hold at least
          // as many points.
          for (int i = 0; i < clPolyHorizont.Count; i++)
            {
            if (!clPolyHorizont[i].IDENT_3D(clPolyBasis[i]))
              CL_aldenorVDRAW.CreatePolyline3D(this.m_clVdDocument, clPolyBasis[i], clPolyHorizont[i], csLayer, clParamBoeschung.m_nFarbe);
            }
          }

        // Boeschungspolygon zeichnen
        if (clParamBoeschung.m_bPlotPolygon && clPoly.Count > 1)
          {
          CL_aldenorVDRAW.CreatePolyline3D(this.m_clVdDocument, clPoly, csLayer, clParamBoeschung.m_nFarbe);
          }

        // Boeschungskante zeichnen
        if (clPolyHorizont.Count > 1)
          CL_aldenorVDRAW.CreatePolyline3D(this.m_clVdDocument, clPolyHorizont, csLayer, clParamBoeschung.m_nFarbe);


        bErg = true;
        }
      return bErg;
      }
    #endregion "Boeschungsplanung "









    //-----------------------------------------------------
    internal void CutKante(Point3D Pkt1, Point3D Pkt2, Point3D Pkt, double dLaenge)
      //-----------------------------------------------------
      {// getrimmten Abschlusspunkt ermitteln

      double del;


      // A is the share of the plan distance to cover, and the same share is applied to X, Y and Z.
      // For example, Pkt1 (0,0,10), Pkt2 (3,4,20) and dLaenge 2.5 give A = 0.5 and Pkt = (1.5, 2,
      // 15). A dLaenge longer than the segment places Pkt beyond Pkt2.
      double A = dLaenge / Pkt1.Distance2D(Pkt2);

      del = Pkt2.X - Pkt1.X;
      Pkt.X = Pkt1.X + del * A;

      del = Pkt2.Y - Pkt1.Y;
      Pkt.Y = Pkt1.Y + del * A;

      del = Pkt2.Z - Pkt1.Z;
      Pkt.Z = Pkt1.Z + del * A;
      }



    //---------------------------------------------
    internal bool BeschriftungMoeglich(
      Point3D[] PolyPkt,        // Punkte der Polyline
      int nPolyPkt,             // Größe von KoordListModell
      int ia,                   // Anfangspunktindex der neuen Isolinie
      ref int ie,               // Endpunktindex der neuen Isolinie
      ref int it,               // Polyendpunktindex 
      bool bIstIsoAnfang,       // erste Isolinie
      Point3D PktAnfang,        // Anfangspunkt auf der neuen Isolinie
      Point3D WeiterAbPkt,      // Fortsetzung ab diesem Punkt
      double dTxtLaenge,
      double dIsoStepText)      // nach dieser Strecke wird wieder ein Isotext gesetzt
      //---------------------------------------------
      {// ab der Fortsetzung darf max. dIsoStepText weitergegangen werden
      //	muß die Polyline aber vorher aufhören, gibt es keine Isobeschriftung
      // Falls die Polyline linear verläuft (Abweichung < IsoDiffWinkel),
      // wird an den Fortsetzungspunkten jeweils Anfangs- bzw Endpunkt korrigiert


      double StreckeGes = 0.0;
      double StreckeNeu = 0.0;
      double Streck;
      double Rw1;
      double Rw2;


      // ErsatzPkt0 keeps the original vertex at ie while that vertex is temporarily replaced by
      // PktAnfang. Every return from the inner loop restores it.
      Point3D ErsatzPkt0 = new Point3D();
      Point3D ErsatzPkt1 = new Point3D();
      Point3D PktLinie   = new Point3D();
      CIRCLE_2D clCircle = new CIRCLE_2D();



      // -- Strecke von Anfang der Polyline bis 
      //		getrimmtem Polyendpunkt bestimmen

      // Falls erste Isolinie, dann soll Zeilenabschlusskennung zu letztem
      //	Polylinepunkt geben
      if (bIstIsoAnfang)
        StreckeGes = dIsoStepText * 0.9d;
      else
        {
        // On the first label StreckeGes starts at 0.9 steps, so that label sits 0.1 steps from the
        // polyline start. Later labels return false at once when the next segment is more than 50
        // steps long.
        if ((PolyPkt[ia].Distance2D(PolyPkt[ia + 1]) / dIsoStepText) > 50.0)
          {
          ie = ia + 1;
          return false;
          }
        else
          StreckeGes = 0.0;
        }

      // Streckenlänge bis nPkt geht vom letzten Isopunkt aus, also auch von (ia)
      int nIt = ia + 1;
      // Adds up plan segment lengths from ia until one step is reached or the points run out.
      while (StreckeGes < dIsoStepText && nIt < nPolyPkt)
        {
        StreckeGes += PolyPkt[nIt - 1].Distance2D(PolyPkt[nIt]);
        nIt += 1;
        }

      // wird zu rechts- und linkslaufenden Isolinien Polyline abgeschlossen ??
      // bzw iso wird ins Polylineende "hineingetriebt"
      if (nIt >= nPolyPkt && StreckeGes <= dIsoStepText)
        {
        // The polyline ends before a full step is reached, so no label is placed, and ie =
        // nPolyPkt signals the caller that the end was reached.
        ie = nPolyPkt;
        return false;
        }

      // ie is the start of the segment where the step was crossed, and PktAnfang is cut onto it.
      // Example, not first label, step 10, x = 0,4,8,14: the sum reaches 14, ie = 2, StreckeGes =
      // 8, and PktAnfang lands 2 along the segment at x = 10.
      ie = nIt - 2;
      Streck = PolyPkt[ie].Distance2D(PolyPkt[ie + 1]);
      StreckeGes -= Streck;
      StreckeNeu = dIsoStepText - StreckeGes;
      CutKante(PolyPkt[ie], PolyPkt[ie + 1], PktAnfang, StreckeNeu);


      do
        {
        it = ie + 1;
        ErsatzPkt0.Set(PolyPkt[ie]);
        // From here on, distances are measured from the label start instead of the original
        // vertex.
        PolyPkt[ie].Set(PktAnfang);
        StreckeNeu = 0.0;

        do
          {

          // -- getrimmten WeiterAbPunkt bestimmen
          StreckeNeu += PolyPkt[it - 1].Distance2D(PolyPkt[it]);
          Streck = PolyPkt[ie].Distance2D(PolyPkt[it]);

          // The text fits once both the path length and the chord from PktAnfang exceed
          // dTxtLaenge. Continuing the example with dTxtLaenge 3: it = 3, both lengths are 4, so
          // WeiterAbPkt is cut at x = 13 and the method returns true.
          if (StreckeNeu > dTxtLaenge && Streck > dTxtLaenge)
            {
            if (ie == it - 1)
              CutKante(PolyPkt[ie], PolyPkt[it], WeiterAbPkt, dTxtLaenge);
            else
              {
              clCircle.rad = dTxtLaenge;
              clCircle.cp.Set(PolyPkt[ie]);

              int i;
              // When the text spans several vertices, the continuation point is taken where the
              // circle of radius dTxtLaenge around the label start crosses the last segment. If
              // that fails, it is cut along the chord instead.
              if (!CLgtcTG.intcircleln_ls(clCircle, PolyPkt[it - 1], PolyPkt[it], PktLinie, ErsatzPkt1, out i))
                CutKante(PolyPkt[ie], PolyPkt[it], WeiterAbPkt, dTxtLaenge);
              else
                {
                WeiterAbPkt.Set(PktLinie);
                // The continuation point takes the label start's height instead of the segment's.
                WeiterAbPkt.Z = PolyPkt[ie].Z;
                }
              }


            PolyPkt[ie].Set(ErsatzPkt0);
            return true;
            }

          // The fit test above runs first, so the last point can still hold the text. Otherwise
          // the polyline is used up without room for the label.
          if (it == nPolyPkt - 1)
            {
            PolyPkt[ie].Set(ErsatzPkt0);
            ie = nPolyPkt;
            return false;
            }


          // Falls Richtung von die bis ip+1 in etwa 
          // wie die bis die+1 ist, dann kann noch geschrieben werden
          Rw1 = aldenorGeo.Richtungswinkel(PolyPkt[ie], PolyPkt[ie + 1]);
          // Reading it + 1 here is valid because the check above has returned when it is the last
          // index. Directions within IsoDiffWinkel let the text run over the next vertex.
          Rw2 = aldenorGeo.Richtungswinkel(PolyPkt[ie], PolyPkt[it + 1]);
          if (Math.Abs(aldenorGeo.DiffRichtungswinkel(Rw1, Rw2)) < CL_aldenorDGM_App.Defaults.IsoDiffWinkel)
            it = it + 1;

          else
            {
            // The bend is too sharp, so the label start moves to the next vertex and the outer
            // loop retries from there.
            PolyPkt[ie].Set(ErsatzPkt0);
            ie = ie + 1;
            PktAnfang.Set(PolyPkt[ie]);
            break;
            }



          }
        while (true);
        }
      while (ie < nPolyPkt);

      // Reached only when the outer loop has run past the last vertex without fitting the text.
      ie = nPolyPkt;
      return false;
      }
    }
  }
