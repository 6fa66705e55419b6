using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using aldenor.GEO;

using VectorDraw.Actions;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace aldenor.VDRAW
{
  /// <summary>
  /// Hilfsfunktionen fuer das VDraw-Dokument: Layer, Erzeugen und Loeschen von Elementen,
  /// XDaten, Farben, Bloecke (Punktsymbole), Typabfragen und Eingaben an der Befehlszeile.
  /// </summary>
  public static class CL_aldenorVDRAW
  {
    #region Konstanten und Felder
    /// <summary>Farbindex "VonLayer"</summary>
    private const int m_nFarbeVonLayer = 256;

    /// <summary>Dateiendung der Punktsymbol-Dateien</summary>
    private const string m_csSymbolEndung = ".vdf";

    /// <summary>Name der Auswahl, die die letzte Fensterwahl enthaelt</summary>
    private const string m_csAktuelleAuswahl = "VDRAW_PREVIOUS_SELSET";

    /// <summary>In Layernamen unzulaessige Zeichen</summary>
    private static readonly char[] m_acUngueltigeLayerZeichen = { '<', '>', '/', '\\', '"', ':', ';', '?', '*', '|', ',', '=', '`' };

    /// <summary>Palette, falls (noch) kein Dokument vorhanden ist</summary>
    private static vdPalette m_clStandardPalette;

    /// <summary>Temporaere Linien zwischen GrDraw_Init und GrDraw</summary>
    private static readonly List<Line3D> m_vclGrDrawLinien = new List<Line3D>();
    private static readonly List<Color> m_vclGrDrawFarben = new List<Color>();
    #endregion

    #region Layer
    /// <summary>
    /// Bildet den Layernamen aus Praefix und Name (Praefix + Name).
    /// </summary>
    public static string CreateLayerName(string csPraefix, string csName)
    {
      return (csPraefix ?? string.Empty) + (csName ?? string.Empty);
    }

    /// <summary>
    /// Prueft einen Layernamen: liefert den Namen oder null, wenn er leer ist oder unzulaessige Zeichen enthaelt.
    /// </summary>
    public static string CheckLayerName(string csLayer)
    {
      if (string.IsNullOrEmpty(csLayer))
        return null;
      string csName = csLayer.Trim();
      if (csName.Length == 0 || csName.IndexOfAny(m_acUngueltigeLayerZeichen) >= 0)
        return null;
      return csName;
    }

    /// <summary>
    /// true, wenn der Layer im Dokument existiert.
    /// </summary>
    public static bool LayerExist(string csLayer, vdDocument clVdDocument)
    {
      if (clVdDocument == null || string.IsNullOrEmpty(csLayer))
        return false;
      return clVdDocument.Layers.FindName(csLayer) != null;
    }

    /// <summary>
    /// Legt den Layer an, falls er fehlt (der aktuelle Layer bleibt unveraendert).
    /// </summary>
    public static bool AddNewLayer(string csLayer, vdDocument clVdDocument)
    {
      if (clVdDocument == null || CheckLayerName(csLayer) == null)
        return false;
      clVdDocument.Layers.Add(csLayer);
      return true;
    }

    /// <summary>
    /// Friert den Layer ein (bFreeze = true) oder taut ihn auf.
    /// </summary>
    public static void LayerFreeze(string csLayer, bool bFreeze, vdDocument clVdDocument)
    {
      if (clVdDocument == null)
        return;
      vdLayer clLayer = clVdDocument.Layers.FindName(csLayer);
      if (clLayer != null)
        clLayer.Frozen = bFreeze;
    }

    /// <summary>
    /// Loescht alle Elemente des Layers.
    /// </summary>
    public static void DeleteAllEntitiesOfLayer(string csLayer, vdDocument clVdDocument)
    {
      if (clVdDocument == null || string.IsNullOrEmpty(csLayer))
        return;
      foreach (vdFigure clFigure in clVdDocument.ActiveLayOut.Entities)
      {
        if (clFigure.Layer != null && string.Equals(clFigure.Layer.Name, csLayer, StringComparison.OrdinalIgnoreCase))
          clFigure.Deleted = true;
      }
    }

    /// <summary>
    /// Liefert Layer und Farbindex eines Elements (unveraendert, wenn das Element fehlt).
    /// </summary>
    public static void GetLayerAndColor(vdDocument clVdDocument, vdHandle clHandle, ref string csLayer, ref int nColorIndex)
    {
      vdFigure clFigure = GetFigure(clVdDocument, clHandle);
      if (clFigure == null)
        return;
      if (clFigure.Layer != null)
        csLayer = clFigure.Layer.Name;
      nColorIndex = clFigure.PenColor.ColorIndex;
    }

    /// <summary>
    /// Der Layer des Namens (wird angelegt); bei leerem Namen der aktuelle Layer.
    /// </summary>
    private static vdLayer LayerHolen(vdDocument clVdDocument, string csLayer)
    {
      if (string.IsNullOrEmpty(csLayer))
        return clVdDocument.ActiveLayer;
      return clVdDocument.Layers.Add(csLayer);
    }
    #endregion

    #region Elemente hinzufuegen und loeschen
    /// <summary>
    /// Fuegt das Element dem aktiven Layout hinzu (es erhaelt dabei sein Handle).
    /// </summary>
    public static void AddToActiveLayoutEntities(vdDocument clVdDocument, vdFigure clFigure)
    {
      if (clVdDocument == null || clFigure == null)
        return;
      clVdDocument.ActiveLayOut.Entities.AddItem(clFigure);
    }

    /// <summary>
    /// Loescht das Element mit dem Handle.
    /// </summary>
    public static void DeleteEntity(vdDocument clVdDocument, vdHandle clHandle)
    {
      vdFigure clFigure = GetFigure(clVdDocument, clHandle);
      if (clFigure != null)
        clFigure.Deleted = true;
    }

    /// <summary>
    /// Initialisiert ein neues Element: Dokument, Layer, Farbe, Strichstaerke.
    /// </summary>
    private static void ElementVorbereiten(vdDocument clVdDocument, vdFigure clFigure, string csLayer, vdColor clColor, double dPenWidth)
    {
      clFigure.SetUnRegisterDocument(clVdDocument);
      clFigure.setDocumentDefaults();
      clFigure.Layer = LayerHolen(clVdDocument, csLayer);
      clFigure.PenColor = clColor;
      clFigure.PenWidth = dPenWidth;
    }

    /// <summary>
    /// Fuegt das Element ein, schreibt die XDaten (falls vorhanden) und liefert sein Handle.
    /// </summary>
    private static vdHandle ElementEinfuegen(vdDocument clVdDocument, vdFigure clFigure, CL_aldenorXData clXData)
    {
      AddToActiveLayoutEntities(clVdDocument, clFigure);
      if (clXData != null)
        Add_XData_Standard(clFigure, clXData.AppName, clXData.BaseName, clXData.Kennung);
      return clFigure.Handle;
    }

    /// <summary>
    /// XDaten aus Einzelangaben (null, wenn kein Applikationsname).
    /// </summary>
    private static CL_aldenorXData XDataAus(int nKennung, string csAppName, string csBaseName)
    {
      if (string.IsNullOrEmpty(csAppName))
        return null;
      return new CL_aldenorXData(csAppName, csBaseName, nKennung);
    }
    #endregion

    #region XDaten
    /// <summary>
    /// Kennzeichnet ein Objekt: Eintrag [0] = {Name = Applikation, Wert = DGM-Name},
    /// Eintrag [1] = {Name = Applikation, Wert = Kennung (int)}.
    /// </summary>
    public static void Add_XData_Standard(vdPrimary clVdObjekt, string csAppName, string csBaseName, int nKennung)
    {
      if (clVdObjekt == null)
        return;
      clVdObjekt.XProperties.Add(csAppName).PropValue = csBaseName;
      clVdObjekt.XProperties.Add(csAppName).PropValue = nKennung;
    }
    #endregion

    #region Polylinien
    /// <summary>
    /// 3D-Polylinie aus den Punkten (geschlossen, wenn clPoly.Closed).
    /// </summary>
    public static vdHandle CreatePolyline3D(vdDocument clVdDocument, PolyLine3D clPoly, string csLayer, int nColorIndex, CL_aldenorXData clXData = null)
    {
      if (clVdDocument == null || clPoly == null)
        return null;
      vdPolyline clPolyline = NeuePolylinie(clVdDocument, clPoly, 0, clPoly.Count, null, csLayer, FarbeAusIndex(clVdDocument, nColorIndex), 0.0);
      if (clPoly.Closed)
        clPolyline.Flag = VdConstPlineFlag.PlFlagCLOSE;
      return ElementEinfuegen(clVdDocument, clPolyline, clXData);
    }

    /// <summary>
    /// 3D-Polylinie zwischen zwei Punkten.
    /// </summary>
    public static vdHandle CreatePolyline3D(vdDocument clVdDocument, Point3D clPkt1, Point3D clPkt2, string csLayer, int nColorIndex, CL_aldenorXData clXData = null)
    {
      if (clVdDocument == null || clPkt1 == null || clPkt2 == null)
        return null;
      vdPolyline clPolyline = NeuePolylinie(clVdDocument, new List<Point3D> { clPkt1, clPkt2 }, 0, 2, null, csLayer, FarbeAusIndex(clVdDocument, nColorIndex), 0.0);
      return ElementEinfuegen(clVdDocument, clPolyline, clXData);
    }

    /// <summary>
    /// 2D-Polylinie zwischen zwei Punkten in der Hoehe dZ, mit XDaten.
    /// </summary>
    public static vdHandle CreatePolyline2D(vdDocument clVdDocument, Point3D clPkt1, Point3D clPkt2, double dZ, double dWidth, string csLayer, Color clColor,
      int nKennung, string csAppName, string csBaseName)
    {
      if (clVdDocument == null || clPkt1 == null || clPkt2 == null)
        return null;
      vdPolyline clPolyline = NeuePolylinie(clVdDocument, new List<Point3D> { clPkt1, clPkt2 }, 0, 2, dZ, csLayer, new vdColor(clColor), dWidth);
      return ElementEinfuegen(clVdDocument, clPolyline, XDataAus(nKennung, csAppName, csBaseName));
    }

    /// <summary>
    /// 2D-Polylinie aus den ersten nCount Punkten in der Hoehe dZ, mit XDaten.
    /// </summary>
    public static vdHandle CreatePolyline2D(vdDocument clVdDocument, Point3D[] aclPoints, int nCount, double dZ, VdConstSplineFlag eSpline, double dWidth,
      string csLayer, Color clColor, int nKennung, string csAppName, string csBaseName)
    {
      return CreatePolyline2D(clVdDocument, aclPoints, 0, nCount, dZ, eSpline, dWidth, csLayer, clColor, nKennung, csAppName, csBaseName);
    }

    /// <summary>
    /// 2D-Polylinie aus den Punkten [nFirst, nFirst + nCount) in der Hoehe dZ, mit XDaten.
    /// </summary>
    public static vdHandle CreatePolyline2D(vdDocument clVdDocument, Point3D[] aclPoints, int nFirst, int nCount, double dZ, VdConstSplineFlag eSpline, double dWidth,
      string csLayer, Color clColor, int nKennung, string csAppName, string csBaseName)
    {
      if (clVdDocument == null || aclPoints == null)
        return null;
      vdPolyline clPolyline = NeuePolylinie(clVdDocument, aclPoints, nFirst, nCount, dZ, csLayer, new vdColor(clColor), dWidth);
      clPolyline.SPlineFlag = eSpline;
      return ElementEinfuegen(clVdDocument, clPolyline, XDataAus(nKennung, csAppName, csBaseName));
    }

    /// <summary>
    /// 2D-Polylinie aus der Punktliste in der Hoehe dZ.
    /// </summary>
    public static vdHandle CreatePolyline2D(vdDocument clVdDocument, List<Point3D> vclPoints, double dZ, double dWidth, string csLayer, Color clColor,
      CL_aldenorXData clXData = null)
    {
      if (clVdDocument == null || vclPoints == null)
        return null;
      vdPolyline clPolyline = NeuePolylinie(clVdDocument, vclPoints, 0, vclPoints.Count, dZ, csLayer, new vdColor(clColor), dWidth);
      return ElementEinfuegen(clVdDocument, clPolyline, clXData);
    }

    /// <summary>
    /// 2D-Polylinie aus der Punktliste in der Hoehe dZ, wahlweise geschlossen und gefuellt.
    /// </summary>
    public static vdHandle CreatePolyline2D(vdDocument clVdDocument, List<Point3D> vclPoints, double dZ, VdConstSplineFlag eSpline, bool bClosed, VdConstFill eFill,
      double dWidth, string csLayer, Color clColor, CL_aldenorXData clXData)
    {
      if (clVdDocument == null || vclPoints == null)
        return null;
      vdPolyline clPolyline = NeuePolylinie(clVdDocument, vclPoints, 0, vclPoints.Count, dZ, csLayer, new vdColor(clColor), dWidth);
      PolylinieFormen(clPolyline, eSpline, bClosed, eFill, clColor);
      return ElementEinfuegen(clVdDocument, clPolyline, clXData);
    }

    /// <summary>
    /// 2D-Polylinie aus den Punkten [nFirst, nFirst + nCount) in der Hoehe dZ, wahlweise geschlossen.
    /// </summary>
    public static vdHandle CreatePolyline2D(vdDocument clVdDocument, Point3D[] aclPoints, int nFirst, int nCount, double dZ, VdConstSplineFlag eSpline, bool bClosed,
      double dWidth, string csLayer, Color clColor, CL_aldenorXData clXData = null)
    {
      return CreatePolyline2D(clVdDocument, aclPoints, nFirst, nCount, dZ, eSpline, bClosed, VdConstFill.VdFillModeNone, dWidth, csLayer, clColor, clXData);
    }

    /// <summary>
    /// 2D-Polylinie aus den Punkten [nFirst, nFirst + nCount) in der Hoehe dZ, wahlweise geschlossen und gefuellt.
    /// </summary>
    public static vdHandle CreatePolyline2D(vdDocument clVdDocument, Point3D[] aclPoints, int nFirst, int nCount, double dZ, VdConstSplineFlag eSpline, bool bClosed,
      VdConstFill eFill, double dWidth, string csLayer, Color clColor, CL_aldenorXData clXData = null)
    {
      if (clVdDocument == null || aclPoints == null)
        return null;
      vdPolyline clPolyline = NeuePolylinie(clVdDocument, aclPoints, nFirst, nCount, dZ, csLayer, new vdColor(clColor), dWidth);
      PolylinieFormen(clPolyline, eSpline, bClosed, eFill, clColor);
      return ElementEinfuegen(clVdDocument, clPolyline, clXData);
    }

    /// <summary>
    /// Neue Polylinie aus den Punkten [nFirst, nFirst + nCount); mit dZ (2D) liegen alle Punkte in dieser Hoehe.
    /// </summary>
    private static vdPolyline NeuePolylinie(vdDocument clVdDocument, IList<Point3D> vclPoints, int nFirst, int nCount, double? dZ,
      string csLayer, vdColor clColor, double dWidth)
    {
      vdPolyline clPolyline = new vdPolyline();
      ElementVorbereiten(clVdDocument, clPolyline, csLayer, clColor, dWidth);
      int nEnde = Math.Min(vclPoints.Count, nFirst + nCount);
      for (int i = Math.Max(0, nFirst); i < nEnde; i++)
      {
        Point3D clPkt = vclPoints[i];
        if (clPkt == null)
          continue;
        clPolyline.AppendVertex(new Vertex(clPkt.X, clPkt.Y, dZ ?? clPkt.Z));
      }
      clPolyline.Flag = VdConstPlineFlag.PlFlagOPEN;
      return clPolyline;
    }

    /// <summary>
    /// Setzt Glaettung, Schliessen und Fuellung einer Polylinie.
    /// </summary>
    private static void PolylinieFormen(vdPolyline clPolyline, VdConstSplineFlag eSpline, bool bClosed, VdConstFill eFill, Color clColor)
    {
      clPolyline.SPlineFlag = eSpline;
      if (bClosed)
        clPolyline.Flag = VdConstPlineFlag.PlFlagCLOSE;
      if (eFill != VdConstFill.VdFillModeNone)
      {
        vdHatchProperties clHatch = new vdHatchProperties();
        clHatch.FillMode = eFill;
        clHatch.FillColor = new vdColor(clColor);
        clPolyline.HatchProperties = clHatch;
      }
    }
    #endregion

    #region Texte
    /// <summary>
    /// Einzeiliger Text mit XDaten.
    /// </summary>
    public static vdHandle CreateText(vdDocument clVdDocument, Point3D clPos, string csText, VdConstVerJust eVerJust, VdConstHorJust eHorJust,
      double dHeight, double dRotationRad, string csLayer, Color clColor, int nKennung, string csAppName, string csBaseName)
    {
      return CreateText(clVdDocument, clPos, csText, eVerJust, eHorJust, dHeight, dRotationRad, csLayer, clColor, XDataAus(nKennung, csAppName, csBaseName));
    }

    /// <summary>
    /// Einzeiliger Text.
    /// </summary>
    public static vdHandle CreateText(vdDocument clVdDocument, Point3D clPos, string csText, VdConstVerJust eVerJust, VdConstHorJust eHorJust,
      double dHeight, double dRotationRad, string csLayer, Color clColor, CL_aldenorXData clXData = null)
    {
      if (clVdDocument == null || clPos == null)
        return null;
      vdText clText = new vdText();
      ElementVorbereiten(clVdDocument, clText, csLayer, new vdColor(clColor), 0.0);
      clText.TextString = csText;
      clText.InsertionPoint = New_gPoint(clPos);
      clText.Height = dHeight;
      clText.Rotation = dRotationRad;
      clText.VerJustify = eVerJust;
      clText.HorJustify = eHorJust;
      return ElementEinfuegen(clVdDocument, clText, clXData);
    }

    /// <summary>
    /// Mehrzeiliger Text, Farbe als Paletten-Index (256 = VonLayer). Der Textstil wird nicht ausgewertet.
    /// </summary>
    public static vdHandle CreateMText(vdDocument clVdDocument, Point3D clPos, string csText, aldenorVDraw_MTEXT_POS ePos, double dHeight, double dRotationRad,
      string csStyle, string csLayer, int nColorIndex, CL_aldenorXData clXData)
    {
      if (clVdDocument == null)
        return null;
      return NeuerMText(clVdDocument, clPos, csText, ePos, dHeight, dRotationRad, csLayer, FarbeAusIndex(clVdDocument, nColorIndex), clXData);
    }

    /// <summary>
    /// Mehrzeiliger Text, Farbe als Systemfarbe. Der Textstil wird nicht ausgewertet.
    /// </summary>
    public static vdHandle CreateMText(vdDocument clVdDocument, Point3D clPos, string csText, aldenorVDraw_MTEXT_POS ePos, double dHeight, double dRotationRad,
      string csStyle, string csLayer, Color clColor, CL_aldenorXData clXData)
    {
      if (clVdDocument == null)
        return null;
      return NeuerMText(clVdDocument, clPos, csText, ePos, dHeight, dRotationRad, csLayer, new vdColor(clColor), clXData);
    }

    private static vdHandle NeuerMText(vdDocument clVdDocument, Point3D clPos, string csText, aldenorVDraw_MTEXT_POS ePos, double dHeight, double dRotationRad,
      string csLayer, vdColor clColor, CL_aldenorXData clXData)
    {
      if (clPos == null)
        return null;
      vdMText clText = new vdMText();
      ElementVorbereiten(clVdDocument, clText, csLayer, clColor, 0.0);
      clText.TextString = csText;
      clText.InsertionPoint = New_gPoint(clPos);
      clText.Height = dHeight;
      clText.Rotation = dRotationRad;
      // die Werte des Bezugspunkts (1..9) stimmen mit VdConstMTextAttachment ueberein
      clText.Attachment = (VdConstMTextAttachment)(int)ePos;
      return ElementEinfuegen(clVdDocument, clText, clXData);
    }

    /// <summary>
    /// Geschaetzte Breite eines Textes: 0,8 x Texthoehe je Zeichen (es werden keine Schriften vermessen).
    /// </summary>
    public static double GetStringLength(vdDocument clVdDocument, string csText, double dHeight)
    {
      if (string.IsNullOrEmpty(csText))
        return 0.0;
      return 0.8 * dHeight * csText.Length;
    }

    /// <summary>
    /// true, wenn das Element ein Text (ein- oder mehrzeilig) ist.
    /// </summary>
    public static bool IsTextObject(vdFigure clFigure)
    {
      return clFigure is vdText || clFigure is vdMText;
    }

    /// <summary>
    /// Der Inhalt eines Textelements (sonst ein leerer Text).
    /// </summary>
    public static string GetText(vdFigure clFigure)
    {
      if (clFigure is vdText)
        return ((vdText)clFigure).TextString ?? string.Empty;
      if (clFigure is vdMText)
        return ((vdMText)clFigure).TextString ?? string.Empty;
      return string.Empty;
    }
    #endregion

    #region Bloecke (Punktsymbole)
    /// <summary>
    /// true, wenn ein Block des Namens definiert ist.
    /// </summary>
    public static bool BlockExist(string csBlockName, vdDocument clVdDocument)
    {
      if (clVdDocument == null || string.IsNullOrEmpty(csBlockName))
        return false;
      return clVdDocument.Blocks.FindName(csBlockName) != null;
    }

    /// <summary>
    /// Fuegt einen Block ein (ohne XDaten oder mit clXData).
    /// </summary>
    public static bool BlockInsert(vdDocument clVdDocument, string csBlockName, Point3D clPos, double dScale, double dRotationRad, string csLayer,
      CL_aldenorXData clXData = null)
    {
      vdInsert clInsert = NeuerBlock(clVdDocument, csBlockName, clPos, dScale, dRotationRad, csLayer);
      if (clInsert == null)
        return false;
      ElementEinfuegen(clVdDocument, clInsert, clXData);
      return true;
    }

    /// <summary>
    /// Fuegt ein Punktsymbol ein, kennzeichnet es mit XDaten und schreibt die Punktnummer in das erste Attribut.
    /// </summary>
    public static bool BlockInsert(vdDocument clVdDocument, string csBlockName, Point3D clPos, double dScale, double dRotationRad, string csLayer,
      int nKennung, string csAppName, string csBaseName, string csPunktNr)
    {
      vdInsert clInsert = NeuerBlock(clVdDocument, csBlockName, clPos, dScale, dRotationRad, csLayer);
      if (clInsert == null)
        return false;
      if (csPunktNr != null)
        AttributSetzen(clInsert, 0, csPunktNr);
      ElementEinfuegen(clVdDocument, clInsert, XDataAus(nKennung, csAppName, csBaseName));
      return true;
    }

    /// <summary>
    /// Fuegt einen Block ein und liefert das Handle der Blockreferenz (null bei Fehler).
    /// </summary>
    public static vdHandle BlockInsert_HDL(vdDocument clVdDocument, string csBlockName, Point3D clPos, double dScale, double dRotationRad, string csLayer)
    {
      vdInsert clInsert = NeuerBlock(clVdDocument, csBlockName, clPos, dScale, dRotationRad, csLayer);
      if (clInsert == null)
        return null;
      return ElementEinfuegen(clVdDocument, clInsert, null);
    }

    /// <summary>
    /// Setzt den Wert des Attributs nIndex einer Blockreferenz (fehlende Attribute werden angelegt).
    /// </summary>
    public static bool BlockRefEditAttribute(vdDocument clVdDocument, vdHandle clHandle, int nIndex, string csValue)
    {
      vdInsert clInsert = GetFigure(clVdDocument, clHandle) as vdInsert;
      if (clInsert == null || nIndex < 0)
        return false;
      AttributSetzen(clInsert, nIndex, csValue);
      return true;
    }

    /// <summary>
    /// Ersetzt alle Referenzen des Blocks csOldBlock durch csNewBlock (Blockname oder Symboldatei);
    /// Massstab und Layer bleiben erhalten, wenn bOrgScale bzw. bOrgLayer gesetzt ist.
    /// </summary>
    public static void ReplaceBlocksymbol(vdDocument clVdDocument, string csOldBlock, string csNewBlock, bool bOrgScale, double dScale, bool bOrgLayer, string csLayer)
    {
      if (clVdDocument == null || string.IsNullOrEmpty(csOldBlock))
        return;
      vdBlock clNewBlock = BlockHolen(clVdDocument, csNewBlock);
      if (clNewBlock == null)
        return;
      foreach (vdFigure clFigure in clVdDocument.ActiveLayOut.Entities)
      {
        vdInsert clInsert = clFigure as vdInsert;
        if (clInsert == null || clInsert.Deleted || clInsert.Block == null)
          continue;
        if (!string.Equals(clInsert.Block.Name, csOldBlock, StringComparison.OrdinalIgnoreCase))
          continue;
        clInsert.Block = clNewBlock;
        if (!bOrgScale)
        {
          clInsert.Xscale = dScale;
          clInsert.Yscale = dScale;
          clInsert.Zscale = dScale;
        }
        if (!bOrgLayer)
          clInsert.Layer = LayerHolen(clVdDocument, csLayer);
      }
    }

    /// <summary>
    /// Sucht die Symboldatei (".vdf" wird ergaenzt, wenn die Endung fehlt) der Reihe nach in den Verzeichnissen;
    /// liefert im Erfolgsfall den gefundenen Dateinamen mit Pfad in csFound.
    /// </summary>
    public static bool CheckFilePunktsymbol(List<string> vcsPfade, string csFile, ref string csFound)
    {
      if (string.IsNullOrEmpty(csFile))
        return false;
      string csName = Path.GetFileName(csFile.Trim());
      if (!csName.EndsWith(m_csSymbolEndung, StringComparison.OrdinalIgnoreCase))
        csName += m_csSymbolEndung;
      if (vcsPfade == null)
        return false;
      foreach (string csPfad in vcsPfade)
      {
        if (csPfad == null)
          continue;
        string csKandidat = Path.Combine(csPfad, csName);
        if (File.Exists(csKandidat))
        {
          csFound = csKandidat;
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// true, wenn das Element eine Blockreferenz ist, deren Blockname dem Muster entspricht (Platzhalter * und ?).
    /// </summary>
    public static bool IsPunktSymbol(vdDocument clVdDocument, vdHandle clHandle, string csPattern)
    {
      vdInsert clInsert = GetFigure(clVdDocument, clHandle) as vdInsert;
      if (clInsert == null || clInsert.Block == null)
        return false;
      if (string.IsNullOrEmpty(csPattern))
        return true;
      string csRegex = "^" + Regex.Escape(csPattern.Trim()).Replace("\\*", ".*").Replace("\\?", ".") + "$";
      return Regex.IsMatch(clInsert.Block.Name ?? string.Empty, csRegex, RegexOptions.IgnoreCase);
    }

    /// <summary>
    /// true, wenn das Element eine Blockreferenz ist.
    /// </summary>
    public static bool IsBlockRefObject(vdFigure clFigure)
    {
      return clFigure is vdInsert;
    }

    /// <summary>
    /// true, wenn das Element mit dem Handle eine Blockreferenz ist.
    /// </summary>
    public static bool IsBlockRefObject(vdDocument clVdDocument, vdHandle clHandle)
    {
      return IsBlockRefObject(GetFigure(clVdDocument, clHandle));
    }

    /// <summary>
    /// Einfuegepunkt einer Blockreferenz; clPos erhaelt jedesmal einen neuen Punkt.
    /// </summary>
    public static bool GetBlockRefInsertPosition(vdFigure clFigure, ref Point3D clPos)
    {
      vdInsert clInsert = clFigure as vdInsert;
      if (clInsert == null)
        return false;
      clPos = New_Point3D(clInsert.InsertionPoint);
      return true;
    }

    /// <summary>
    /// Der Block des Namens; fehlt er, wird er definiert: aus einer Symboldatei (Pfad oder Endung ".vdf")
    /// unter dem Dateinamen, sonst leer unter dem Namen.
    /// </summary>
    private static vdBlock BlockHolen(vdDocument clVdDocument, string csBlockName)
    {
      if (clVdDocument == null || string.IsNullOrEmpty(csBlockName))
        return null;
      string csName = csBlockName.Trim();
      vdBlock clBlock = clVdDocument.Blocks.FindName(csName);
      if (clBlock != null)
        return clBlock;
      if (csName.EndsWith(m_csSymbolEndung, StringComparison.OrdinalIgnoreCase) || File.Exists(csName))
        return clVdDocument.Blocks.AddFromFile(csName);
      return clVdDocument.Blocks.Add(csName);
    }

    /// <summary>
    /// Neue Blockreferenz (noch nicht eingefuegt); die Attribute werden aus den Attributdefinitionen des Blocks uebernommen.
    /// </summary>
    private static vdInsert NeuerBlock(vdDocument clVdDocument, string csBlockName, Point3D clPos, double dScale, double dRotationRad, string csLayer)
    {
      if (clPos == null)
        return null;
      vdBlock clBlock = BlockHolen(clVdDocument, csBlockName);
      if (clBlock == null)
        return null;
      vdInsert clInsert = new vdInsert();
      ElementVorbereiten(clVdDocument, clInsert, csLayer, FarbeAusIndex(clVdDocument, m_nFarbeVonLayer), 0.0);
      clInsert.Block = clBlock;
      clInsert.InsertionPoint = New_gPoint(clPos);   // Kopie: der Aufrufer verwendet clPos weiter
      clInsert.Xscale = dScale;
      clInsert.Yscale = dScale;
      clInsert.Zscale = dScale;
      clInsert.Rotation = dRotationRad;
      foreach (vdFigure clFigure in clBlock.Entities)
      {
        vdAttribDef clDef = clFigure as vdAttribDef;
        if (clDef == null)
          continue;
        vdAttrib clAttrib = new vdAttrib();
        clAttrib.TagString = clDef.TagString;
        clAttrib.ValueString = clDef.ValueString;
        clAttrib.Layer = clInsert.Layer;
        clInsert.Attributes.Add(clAttrib);
      }
      return clInsert;
    }

    private static void AttributSetzen(vdInsert clInsert, int nIndex, string csValue)
    {
      while (clInsert.Attributes.Count <= nIndex)
      {
        vdAttrib clAttrib = new vdAttrib();
        clAttrib.Layer = clInsert.Layer;
        clInsert.Attributes.Add(clAttrib);
      }
      clInsert.Attributes[nIndex].ValueString = csValue;
    }
    #endregion

    #region Typabfragen und Geometrie von Elementen
    /// <summary>
    /// true, wenn das Element vom Typ clType (oder abgeleitet) ist.
    /// </summary>
    public static bool IsTypeOf(vdFigure clFigure, Type clType)
    {
      return clFigure != null && clType != null && clType.IsInstanceOfType(clFigure);
    }

    /// <summary>
    /// true, wenn das Element eine Linie oder (3D-)Polylinie ist.
    /// </summary>
    public static bool Is3DLineObject(vdFigure clFigure)
    {
      return clFigure is vdPolyline || clFigure is vdLine;
    }

    /// <summary>
    /// true, wenn das Element mit dem Handle eine Linie oder (3D-)Polylinie ist.
    /// </summary>
    public static bool Is3DLineObject(vdDocument clVdDocument, vdHandle clHandle)
    {
      return Is3DLineObject(GetFigure(clVdDocument, clHandle));
    }

    /// <summary>
    /// true, wenn das Element mit dem Handle ein Punkt ist.
    /// </summary>
    public static bool IsVDrawPoint(vdDocument clVdDocument, vdHandle clHandle)
    {
      return GetFigure(clVdDocument, clHandle) is vdPoint;
    }

    /// <summary>
    /// Lage eines Punktelements; clPos erhaelt jedesmal einen neuen Punkt.
    /// </summary>
    public static bool GetVDrawPointPosition(vdDocument clVdDocument, vdHandle clHandle, ref Point3D clPos)
    {
      vdPoint clPoint = GetFigure(clVdDocument, clHandle) as vdPoint;
      if (clPoint == null)
        return false;
      clPos = New_Point3D(clPoint.InsertionPoint);
      return true;
    }

    /// <summary>
    /// Die Stuetzpunkte einer Polylinie oder Linie (Closed gesetzt), sonst null.
    /// bSegmentArcs: Boegen segmentieren (die Elemente hier enthalten keine Boegen).
    /// </summary>
    public static PolyLine3D GetPolyVekFromEntity(vdFigure clFigure, bool bSegmentArcs)
    {
      PolyLine3D clPoly = null;
      if (clFigure is vdPolyline)
      {
        vdPolyline clPolyline = (vdPolyline)clFigure;
        clPoly = new PolyLine3D();
        foreach (Vertex clVertex in clPolyline.VertexList)
          clPoly.Add(New_Point3D(clVertex));
        clPoly.Closed = clPolyline.Flag == VdConstPlineFlag.PlFlagCLOSE;
      }
      else if (clFigure is vdLine)
      {
        vdLine clLine = (vdLine)clFigure;
        clPoly = new PolyLine3D();
        clPoly.Add(New_Point3D(clLine.StartPoint));
        clPoly.Add(New_Point3D(clLine.EndPoint));
        clPoly.Closed = false;
      }
      return clPoly;
    }

    /// <summary>
    /// Die Stuetzpunkte des Elements mit dem Handle (siehe GetPolyVekFromEntity(vdFigure, bool)).
    /// </summary>
    public static PolyLine3D GetPolyVekFromEntity(vdDocument clVdDocument, vdHandle clHandle, bool bSegmentArcs)
    {
      return GetPolyVekFromEntity(GetFigure(clVdDocument, clHandle), bSegmentArcs);
    }

    /// <summary>
    /// Das Element zum Handle oder null.
    /// </summary>
    private static vdFigure GetFigure(vdDocument clVdDocument, vdHandle clHandle)
    {
      if (clVdDocument == null || clHandle == null)
        return null;
      return clVdDocument.FindFromHandle(clHandle, typeof(vdFigure)) as vdFigure;
    }
    #endregion

    #region Hervorheben und Auswahl
    /// <summary>
    /// Hebt das Element hervor (bOn = true) oder nimmt die Hervorhebung zurueck.
    /// </summary>
    public static void HighLightEntity(vdDocument clVdDocument, vdHandle clHandle, bool bOn)
    {
      vdFigure clFigure = GetFigure(clVdDocument, clHandle);
      if (clFigure != null)
        clFigure.HighLight = bOn;
    }

    /// <summary>
    /// Hebt alle Elemente der Liste hervor oder nimmt die Hervorhebung zurueck.
    /// </summary>
    public static void HighLightEntities(vdDocument clVdDocument, List<vdHandle> vclHandles, bool bOn)
    {
      if (vclHandles == null)
        return;
      foreach (vdHandle clHandle in vclHandles)
        HighLightEntity(clVdDocument, clHandle, bOn);
    }

    /// <summary>
    /// Die aktuelle Auswahl des Dokuments (die letzte Fensterwahl) oder null.
    /// </summary>
    public static vdSelection GetActualSelectionSet(vdDocument clVdDocument)
    {
      if (clVdDocument == null)
        return null;
      return clVdDocument.Selections.FindName(m_csAktuelleAuswahl);
    }
    #endregion

    #region Farben
    /// <summary>
    /// Systemfarbe zum Paletten-Index (auch ohne Dokument; ausserhalb 0..255 weiss).
    /// </summary>
    public static Color ColorIndexToSysColor(vdDocument clVdDocument, int nColorIndex)
    {
      vdPalette clPalette = Palette(clVdDocument);
      if (nColorIndex < 0 || nColorIndex >= clPalette.Count)
        return clPalette[7].SystemColor;
      return clPalette[nColorIndex].SystemColor;
    }

    /// <summary>
    /// Paletten-Index (1..255) der naechstgelegenen Farbe (RGB-Abstand).
    /// </summary>
    public static int SysColorToColorIndex(vdDocument clVdDocument, Color clColor)
    {
      vdPalette clPalette = Palette(clVdDocument);
      int nBest = 7;
      long nBestAbstand = long.MaxValue;
      for (int i = 1; i < clPalette.Count; i++)
      {
        Color clPal = clPalette[i].SystemColor;
        long dR = clPal.R - clColor.R, dG = clPal.G - clColor.G, dB = clPal.B - clColor.B;
        long nAbstand = dR * dR + dG * dG + dB * dB;
        if (nAbstand < nBestAbstand)
        {
          nBestAbstand = nAbstand;
          nBest = i;
        }
      }
      return nBest;
    }

    /// <summary>
    /// ARGB-Wert zum Paletten-Index.
    /// </summary>
    public static int ColorIndexToArgb(vdDocument clVdDocument, int nColorIndex)
    {
      return ColorIndexToSysColor(clVdDocument, nColorIndex).ToArgb();
    }

    /// <summary>
    /// Paletten-Index der naechstgelegenen Farbe zum ARGB-Wert.
    /// </summary>
    public static int ColorArgbToIndex(vdDocument clVdDocument, int nArgb)
    {
      return SysColorToColorIndex(clVdDocument, Color.FromArgb(nArgb));
    }

    /// <summary>
    /// vdColor zum Paletten-Index (256 = VonLayer).
    /// </summary>
    private static vdColor FarbeAusIndex(vdDocument clVdDocument, int nColorIndex)
    {
      vdColor clColor = new vdColor();
      clColor.Palette = Palette(clVdDocument);
      clColor.ColorIndex = (short)nColorIndex;
      return clColor;
    }

    private static vdPalette Palette(vdDocument clVdDocument)
    {
      if (clVdDocument != null && clVdDocument.Palette != null)
        return clVdDocument.Palette;
      if (m_clStandardPalette == null)
        m_clStandardPalette = new vdPalette();
      return m_clStandardPalette;
    }
    #endregion

    #region Eingaben an der Befehlszeile
    /// <summary>
    /// Fragt einen Punkt ab; bei Erfolg (Success) steht er in clPkt.
    /// </summary>
    public static StatusCode GetPoint(vdDocument clVdDocument, ref gPoint clPkt, string csPrompt)
    {
      gPoint clEingabe;
      clVdDocument.Prompt(csPrompt);
      StatusCode eStatus = clVdDocument.ActionUtility.getUserPoint(out clEingabe);
      clVdDocument.Prompt(null);
      if (eStatus == StatusCode.Success)
      {
        if (clPkt == null)
          clPkt = new gPoint();
        clPkt.SetValue(clEingabe.x, clEingabe.y, clEingabe.z);
      }
      return eStatus;
    }

    /// <summary>
    /// Waehlt eine Polylinie; null bei Abbruch oder Enter.
    /// </summary>
    public static vdHandle GetPolygon(vdDocument clVdDocument, string csPrompt)
    {
      vdFigure clFigure = WaehleObjekt(clVdDocument, csPrompt, f => f is vdPolyline, "\r\nKeine Polylinie gewählt.");
      return clFigure == null ? null : clFigure.Handle;
    }

    /// <summary>
    /// Wiederholt die Objektwahl, bis ein passendes Objekt gewählt ist (sonst Meldung);
    /// null bei Abbruch oder Enter.
    /// </summary>
    private static vdFigure WaehleObjekt(vdDocument clVdDocument, string csPrompt, Predicate<vdFigure> fnPasst, string csMeldung)
    {
      while (true)
      {
        vdFigure clFigure;
        gPoint clPickPkt;
        clVdDocument.Prompt(csPrompt);
        StatusCode eStatus = clVdDocument.ActionUtility.getUserEntity(out clFigure, out clPickPkt);
        clVdDocument.Prompt(null);
        if (eStatus == StatusCode.Success && fnPasst(clFigure))
          return clFigure;
        if (eStatus != StatusCode.Success && eStatus != StatusCode.Error)
          return null;
        clVdDocument.Prompt(csMeldung);
        clVdDocument.Prompt(null);
      }
    }

    /// <summary>
    /// Ja/Nein-Frage an der Befehlszeile (Schluesselwoerter Yes/No, Enter = Vorgabe);
    /// liefert DialogResult.Yes bzw. No, Cancel bei Abbruch (ESC).
    /// </summary>
    public static DialogResult QueryYesNo(vdDocument clVdDocument, string csQuestion, bool bDefaultYes)
    {
      string[] vcsWerte = new string[] { "Yes;Ja", "No;Nein" };
      string csVorgabe = bDefaultYes ? "Yes" : "No";
      while (true)
      {
        clVdDocument.ActionUtility.SetAcceptedStringValues(vcsWerte, null);
        clVdDocument.Prompt("\r\n" + csQuestion + " [Yes/No] <" + csVorgabe + ">: ");
        string csAntwort = clVdDocument.ActionUtility.getUserString();
        clVdDocument.Prompt(null);
        if (csAntwort == null)
          return DialogResult.Cancel;
        if (csAntwort.Length == 0)
          return bDefaultYes ? DialogResult.Yes : DialogResult.No;
        if (csAntwort == "Yes")
          return DialogResult.Yes;
        if (csAntwort == "No")
          return DialogResult.No;
      }
    }
    #endregion

    #region Temporaere Grafik und Ansicht
    /// <summary>
    /// Beginnt eine Folge temporaerer Linien (es wird nichts dauerhaft gezeichnet).
    /// </summary>
    public static void GrDraw_Init(vdDocument clVdDocument)
    {
      m_vclGrDrawLinien.Clear();
      m_vclGrDrawFarben.Clear();
    }

    /// <summary>
    /// Merkt eine temporaere Linie vor.
    /// </summary>
    public static void GrDraw_AddLine(vdDocument clVdDocument, Point3D clPkt1, Point3D clPkt2, Color clColor)
    {
      m_vclGrDrawLinien.Add(new Line3D(new Point3D(clPkt1), new Point3D(clPkt2)));
      m_vclGrDrawFarben.Add(clColor);
    }

    /// <summary>
    /// Zeigt die vorgemerkten Linien: sie werden im Protokoll des Dokuments festgehalten.
    /// </summary>
    public static void GrDraw(vdDocument clVdDocument)
    {
      if (clVdDocument == null)
        return;
      for (int i = 0; i < m_vclGrDrawLinien.Count; i++)
      {
        Line3D clLinie = m_vclGrDrawLinien[i];
        clVdDocument.Protokoll.Add(string.Format(CultureInfo.InvariantCulture, "GrDraw {0},{1},{2} {3},{4},{5} {6}",
          clLinie.Pkt0.X, clLinie.Pkt0.Y, clLinie.Pkt0.Z, clLinie.Pkt1.X, clLinie.Pkt1.Y, clLinie.Pkt1.Z, m_vclGrDrawFarben[i].Name));
      }
      m_vclGrDrawLinien.Clear();
      m_vclGrDrawFarben.Clear();
    }

    /// <summary>
    /// Zoomt auf das Fenster zweier Ecken: setzt die Ansicht des aktiven Layouts und protokolliert den Zoom.
    /// </summary>
    public static void ZoomWindow(vdDocument clVdDocument, Point3D clPkt1, Point3D clPkt2)
    {
      if (clVdDocument == null || clPkt1 == null || clPkt2 == null)
        return;
      vdLayout clLayout = clVdDocument.ActiveLayOut;
      clLayout.ViewCenter = new gPoint((clPkt1.X + clPkt2.X) / 2.0, (clPkt1.Y + clPkt2.Y) / 2.0, 0.0);
      clLayout.ViewSize = Math.Max(Math.Abs(clPkt2.Y - clPkt1.Y), Math.Abs(clPkt2.X - clPkt1.X));
      clVdDocument.Protokoll.Add(string.Format(CultureInfo.InvariantCulture, "ZoomWindow {0},{1} {2},{3}", clPkt1.X, clPkt1.Y, clPkt2.X, clPkt2.Y));
    }
    #endregion

    #region Umwandlungen
    /// <summary>
    /// gPoint aus Point3D (neuer Punkt).
    /// </summary>
    public static gPoint New_gPoint(Point3D clPkt)
    {
      return new gPoint(clPkt.X, clPkt.Y, clPkt.Z);
    }

    /// <summary>
    /// Point3D aus gPoint (neuer Punkt).
    /// </summary>
    public static Point3D New_Point3D(gPoint clPkt)
    {
      return new Point3D(clPkt.x, clPkt.y, clPkt.z);
    }
    #endregion

    #region Polylinien versetzen
    /// <summary>
    /// Ermittelt, ob der Punkt links der Polylinie liegt.
    /// </summary>
    public static bool GetSideOfPoly(Point3D clPkt, PolyLine3D clPoly, ref bool bLinks)
    {
      // Seite der naechstgelegenen Seite der Polylinie; false, wenn der Punkt darauf liegt
      double dMin = double.MaxValue, dSeite = 0.0;
      int nSeiten = clPoly.Closed ? clPoly.Count : clPoly.Count - 1;
      for (int i = 0; i < nSeiten; i++)
      {
        Point3D a = clPoly[i], b = clPoly[(i + 1) % clPoly.Count];
        double dX = b.X - a.X, dY = b.Y - a.Y, dL2 = dX * dX + dY * dY;
        if (dL2 <= 0.0)
          continue;
        double dT = Math.Max(0.0, Math.Min(1.0, ((clPkt.X - a.X) * dX + (clPkt.Y - a.Y) * dY) / dL2));
        double dEx = clPkt.X - a.X - dT * dX, dEy = clPkt.Y - a.Y - dT * dY;
        if (dEx * dEx + dEy * dEy < dMin)
        {
          dMin = dEx * dEx + dEy * dEy;
          dSeite = dX * (clPkt.Y - a.Y) - dY * (clPkt.X - a.X);
        }
      }
      if (dSeite == 0.0)
        return false;
      bLinks = dSeite > 0.0;
      return true;
    }

    /// <summary>
    /// Waehlt eine Polylinie, Linie oder einen Bogen (hervorgehoben); null bei Abbruch.
    /// </summary>
    public static vdHandle GetPolygon_LineArc(vdDocument clVdDocument, string csPrompt)
    {
      vdFigure clFigure = WaehleObjekt(clVdDocument, csPrompt, Is3DLineObject, "\r\nKeine Polylinie, Linie oder Bogen gewählt.");
      if (clFigure == null)
        return null;
      clFigure.HighLight = true;
      return clFigure.Handle;
    }

    /// <summary>
    /// Versetzt eine 3D-Polylinie parallel (mit Hilfslinien) nach den Offset-Parametern.
    /// </summary>
    public static bool Poly3D_Versetzen(PolyLine3D clPoly, ref PolyLine3D clResult, ref List<Line3D> vclHilfslinien, CL_aldenorPolyOffsetParameter clParameter)
    {
      if (vclHilfslinien == null)
        vclHilfslinien = new List<Line3D>();
      double dAbstand = clParameter.m_bDoLinksVomPolygon ? clParameter.m_dHorizDist : -clParameter.m_dHorizDist;
      clResult = Versatz(clPoly, dAbstand, clParameter.m_dVertDist, clParameter.m_dStep, vclHilfslinien);
      return clResult.Count > 1;
    }

    /// <summary>
    /// Versetzt eine 3D-Polylinie horizontal und vertikal und liefert die Schnittlinien.
    /// </summary>
    public static bool Poly3D_Offset(vdDocument clVdDocument, PolyLine3D clPoly, ref List<PolyLine3D> vclSchnitte, ref PolyLine3D clOffset,
      double dHorizDist, double dVertDist, bool bLinks)
    {
      // je Stuetzpunkt ein Schnitt: horizontal zum versetzten Punkt, dann senkrecht
      List<Line3D> vclLinien = new List<Line3D>();
      clOffset = Versatz(clPoly, bLinks ? dHorizDist : -dHorizDist, dVertDist, 0.0, vclLinien);
      vclSchnitte = new List<PolyLine3D>();
      foreach (Line3D clLinie in vclLinien)
      {
        PolyLine3D clSchnitt = new PolyLine3D();
        clSchnitt.Append(new PolyLine3D { clLinie.Pkt0 });
        clSchnitt.Append(new PolyLine3D { new Point3D(clLinie.Pkt1.X, clLinie.Pkt1.Y, clLinie.Pkt0.Z) });
        clSchnitt.Append(new PolyLine3D { clLinie.Pkt1 });
        vclSchnitte.Add(clSchnitt);
      }
      return clOffset.Count > 1;
    }

    /// <summary>
    /// Die um dAbstand (links positiv) und dVert versetzte Polylinie (Stationen alle dStep, 0 = nur
    /// die Stuetzpunkte, Ecken auf Gehrung); je Station eine Linie vom Ausgangs- zum versetzten Punkt.
    /// </summary>
    private static PolyLine3D Versatz(PolyLine3D clPoly, double dAbstand, double dVert, double dStep, List<Line3D> vclLinien)
    {
      List<Point3D> vclStation = new List<Point3D>(), vclQuer = new List<Point3D>();
      aldenor.DGM.CL_aldenorDGM_Boeschung.Stationen(clPoly, dStep, dAbstand, vclStation, vclQuer);
      PolyLine3D clVersatz = new PolyLine3D();
      clVersatz.Closed = clPoly.Closed;
      for (int i = 0; i < vclStation.Count; i++)
      {
        Point3D clSta = vclStation[i];
        Point3D clPkt = new Point3D(clSta.X + dAbstand * vclQuer[i].X, clSta.Y + dAbstand * vclQuer[i].Y, clSta.Z + dVert);
        clVersatz.Add(clPkt);
        vclLinien.Add(new Line3D(clSta, clPkt));
      }
      return clVersatz;
    }
    #endregion
  }
}
