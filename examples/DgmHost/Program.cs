/*
 * Runs a console command loop for a VectorDraw vdDocument. Each pass reads a command name from the
 * document's command line, looks it up in a table of closures, and runs the chosen closure. The
 * closure asks for each argument through the document's ActionUtility, calls a CL_dorvoVioRAW
 * method and hands back a result, which is printed in readable form. App, Doc and the current
 * model M are static fields that every closure reads when it runs, so a command that yields a new
 * model switches all later commands to it. Cancelled prompts and failing calls are reported, and
 * the loop keeps running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using aldenor.DGM;
using aldenor.DGM_VD;
using aldenor.GEO;
using aldenor.VDRAW;

using VectorDraw.Actions;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace DgmHost
{
    /// <summary>
    /// Der Start: tut den Teil des CAD-Programms, das die Bibliothek beherbergt, und nicht mehr.
    /// Legt die Einstellungen (CL_aldenorDGM_App), das Dokument und das DGM an, liest Befehlsnamen
    /// von der Befehlszeile des Dokuments, fragt die Argumente dort ab und ruft die öffentliche
    /// Methode auf. LIST listet die Zeichnung, da der Stellvertreter nichts auf einen Bildschirm zeichnet.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Settings object, created once in Main and passed to every model, to GeoStat and to the
        /// static CL_dorvoVioRAW helpers that take it.
        /// </summary>
        private static CL_aldenorDGM_App App;
        /// <summary>
        /// The one document for the whole run. Prompts, selections, point picks and the LIST output
        /// all go through it.
        /// </summary>
        private static vdDocument Doc;
        /// <summary>
        /// Current model. The closures in Befehle read this field each time they run rather than
        /// keeping their own copy, so reassigning it in Main redirects every later command to the
        /// new model.
        /// </summary>
        private static CL_dorvoVioRAW M;

        [STAThread]
        private static int Main(string[] args)
        {
            // Order matters here: App and Doc must exist before the model is built from them, and
            // M must be set before any closure in the table runs.
            App = new CL_aldenorDGM_App();
            Doc = new vdDocument();
            M = new CL_dorvoVioRAW(App, Doc);
            // Built once. The closures hold no values of their own and only read the static fields
            // when called.
            Dictionary<string, Func<object>> clBefehle = Befehle();

            while (true)
            {
                // Prompt(null) after each read clears the prompt, so a later question does not
                // show an old text.
                Doc.Prompt("\r\nBefehl: ");
                string csBefehl = Doc.ActionUtility.getUserString();
                Doc.Prompt(null);
                // A null read ends the program with exit code 0, the same as EXIT.
                if (csBefehl == null) return 0;
                csBefehl = csBefehl.Trim();
                // Blank input only asks again.
                if (csBefehl.Length == 0) continue;
                if (csBefehl.Equals("EXIT", StringComparison.OrdinalIgnoreCase)) return 0;
                // LIST and EXIT are handled here and are not in the table. HELP therefore appends
                // their names by hand.
                if (csBefehl.Equals("LIST", StringComparison.OrdinalIgnoreCase)) { List(); continue; }

                // The table is keyed case-sensitively, so the lookup scans all keys with an
                // ordinal ignore-case compare. For example, "draw" finds "Draw". The real key is
                // then used for the call and in error messages.
                string csName = clBefehle.Keys.FirstOrDefault(k => k.Equals(csBefehl, StringComparison.OrdinalIgnoreCase));
                if (csName == null)
                {
                    Console.WriteLine("Unbekannter Befehl: " + csBefehl + " (HELP listet die Befehle)");
                    continue;
                }
                try
                {
                    // Argument prompts run inside this call. A cancelled prompt throws
                    // OperationCanceledException, which is caught below, so a half-entered command
                    // never reaches the model method.
                    object clErgebnis = clBefehle[csName]();
                    // When the result is a CL_dorvoVioRAW, it becomes the current model, and only
                    // its BaseName is printed instead of the object.
                    if (clErgebnis is CL_dorvoVioRAW clNeu) { M = clNeu; clErgebnis = "aktuelles DGM: " + M.BaseName; }
                    // Commands whose methods return void give back null and print nothing.
                    if (clErgebnis != null) Console.WriteLine("=> " + Text(clErgebnis));
                }
                catch (OperationCanceledException) { Console.WriteLine("*Abbruch*"); }
                catch (Exception ex) { Console.WriteLine(csName + ": " + ex.GetType().Name + ": " + ex.Message); }
            }
        }

        #region Befehlstabelle
        /// <summary>Eine Zeile je öffentlichem Einstiegspunkt von CL_dorvoVioRAW</summary>
        private static Dictionary<string, Func<object>> Befehle()
        {
            // Keys are exact method names. Overloads get a suffix such as _Farbe or _Raster,
            // because each key maps to one closure.
            var t = new Dictionary<string, Func<object>>();
            // The lambda captures t itself, so the key list is read when HELP runs. It then
            // includes every entry added below, HELP included, sorted with the default string
            // comparer.
            t["HELP"] = () => string.Join(" ", t.Keys.OrderBy(k => k)) + " LIST EXIT";
            // Modell, Ebenen, Farben
            t["Clone"] = () => M.Clone();
            // A void call is wrapped in a block that returns null, so that every entry fits
            // Func<object>.
            t["Clear"] = () => { M.Clear(); return null; };
            // C# evaluates arguments left to right, so the prompts appear in argument order: first
            // the lower-left corner, then the upper-right one.
            t["CreateSubNet"] = () => M.CreateSubNet(P("Ecke unten links"), P("Ecke oben rechts"));
            // The alpha is read as an int and cast to byte. Values outside 0..255 wrap around; for
            // example, 256 becomes 0.
            t["SetCurrentColor"] = () => { M.SetCurrentColor(I("Farbindex"), (byte)I("Alpha (0..255)")); return null; };
            t["ClearCurrentLayerNames"] = () => { M.ClearCurrentLayerNames(); return null; };
            t["DgmNameFromLayerName"] = () => M.DgmNameFromLayerName(S("Layer"));
            // Zeichnen, Löschen, Laden in die Zeichnung
            t["Draw"] = () => { M.Draw(); return null; };
            t["DrawDialog"] = () => { M.DrawDialog(); return null; };
            t["DrawAsPNetz"] = () => { M.DrawAsPNetz(); return null; };
            t["DrawAsPNetz_Farbe"] = () => { M.DrawAsPNetz(I("Farbindex"), S("Layer")); return null; };
            t["DrawAsPNetz_FarbeAlpha"] = () => { M.DrawAsPNetz(I("Farbindex"), (byte)I("Alpha"), S("Layer")); return null; };
            // Color.FromName takes a known color name such as "Red".
            t["DrawAsPNetz_SysFarbe"] = () => { M.DrawAsPNetz(System.Drawing.Color.FromName(S("Farbname")), (byte)I("Alpha"), S("Layer")); return null; };
            t["DrawAsPNetz_Fortschritt"] = () => { M.DrawAsPNetz(System.Drawing.Color.FromName(S("Farbname")), (byte)I("Alpha"), S("Layer"), B("Fortschritt")); return null; };
            t["DrawAs3DFlaeche"] = () => { M.DrawAs3DFlaeche(); return null; };
            t["DrawBruchkanten"] = () => { M.DrawBruchkanten(B("nur Bruchkanten (ohne Innenränder)")); return null; };
            // The user's number is used directly as an index into M.Bruchkanten. A number out of
            // range throws, and the loop reports it with the command name.
            t["DrawBrk"] = () => { M.DrawBrk(M.Bruchkanten[I("Nummer der Bruchkante")], I("Kennung"), S("Layer"), I("Farbindex")); return null; };
            t["DrawRandkanten"] = () => { M.DrawRandkanten(); return null; };
            t["DrawPunkte"] = () => { M.DrawPunkte(); return null; };
            t["DrawDg3_V5"] = () => { M.DrawDg3_V5(S("Layer")); return null; };
            // E parses the answer case-insensitively into the enum, so "entities" works as well as
            // "Entities".
            t["DropOnLayer"] = () => { M.DropOnLayer(S("Layer"), I("Kennung"), E<eDgmDelLayerItems>("Was (None/Entities/Layers)")); return null; };
            t["DropDgmInDwg"] = () => { M.DropDgmInDwg(); return null; };
            t["DropTotalDgmInDwg"] = () => { M.DropTotalDgmInDwg(); return null; };
            // The out value is appended to the return value so that both appear in one printed
            // line.
            t["Dlg_CheckLayerExist"] = () => { eDgmDelLayerItems e; var r = M.Dlg_CheckLayerExist(S("Layer"), out e); return r + " " + e; };
            // The static overload takes the document explicitly instead of using a model.
            t["Dlg_CheckLayerExist_Doc"] = () => { eDgmDelLayerItems e; var r = CL_dorvoVioRAW.Dlg_CheckLayerExist(S("Layer"), out e, Doc); return r + " " + e; };
            t["LoadIntoDrawing"] = () => { M.LoadIntoDrawing(S("DGM-Datei")); return null; };
            t["Zoom"] = () => { M.Zoom(); return null; };
            // The legend uses the color scale currently chosen in App.ColorScales.
            t["DrawLegend_ColorScale"] = () => { CL_dorvoVioRAW.DrawLegend_ColorScale(Doc, App.ColorScales.ColorScaleToUse, S("Überschrift"), P("Einfügepunkt"), D("Texthöhe"), S("Layer"), D("Drehung (rad)")); return null; };
            // The last argument is a fixed prompt text, not something the user is asked for.
            t["DrawLegend_ColorScaleDialog"] = () => { CL_dorvoVioRAW.DrawLegend_ColorScaleDialog(Doc, App.ColorScales.ColorScaleToUse, S("Überschrift"), D("Texthöhe"), S("Layer"), D("Drehung (rad)"), "Einfügepunkt der Legende: "); return null; };
            // Triangulation und Auswahl
            t["CmdLineDlg_Selection"] = () => { M.CmdLineDlg_Selection(); return null; };
            // The three TriangulationOfSelectionSet entries differ only in their arguments: with a
            // DGM name, without one, or with an extra picked boundary handle before the pattern.
            t["TriangulationOfSelectionSet"] = () => { M.TriangulationOfSelectionSet(Sel("Objekte wählen"), S("Punktsymbol-Muster"), S("DGM-Name")); return null; };
            t["TriangulationOfSelectionSet_Zufall"] = () => { M.TriangulationOfSelectionSet(Sel("Objekte wählen"), S("Punktsymbol-Muster")); return null; };
            t["TriangulationOfSelectionSet_Rand"] = () => { M.TriangulationOfSelectionSet(Sel("Objekte wählen"), H("Randpolygon wählen"), S("Punktsymbol-Muster"), S("DGM-Name")); return null; };
            // Laden aus der Zeichnung
            t["Load_3DFaces"] = () => M.Load_3DFaces(S("Umgebungspfad"));
            t["Load_3DFacesEX"] = () => M.Load_3DFacesEX(S("Umgebungspfad"));
            t["Load_Polyfaces"] = () => M.Load_Polyfaces(S("Umgebungspfad"));
            t["Load_PolyfacesEX"] = () => M.Load_PolyfacesEX(S("Umgebungspfad"));
            t["eLoad_Polyfaces"] = () => M.eLoad_Polyfaces(S("Umgebungspfad"));
            t["eLoad_PolyfacesEX"] = () => M.eLoad_PolyfacesEX(S("Umgebungspfad"));
            t["Load_aldenorDgmByNameFromDrawing"] = () => M.Load_aldenorDgmByNameFromDrawing(S("DGM-Name"));
            t["eLoad_aldenorDgmByNameFromDrawing"] = () => M.eLoad_aldenorDgmByNameFromDrawing(S("DGM-Name"));
            t["Load_TotalgtcDgmByNameFromDrawing"] = () => M.Load_TotalgtcDgmByNameFromDrawing(S("DGM-Name"));
            t["eLoad_TotalgtcDgmByNameFromDrawing"] = () => M.eLoad_TotalgtcDgmByNameFromDrawing(S("DGM-Name"));
            t["SelectAndLoadDGM_FromDrawing"] = () => M.SelectAndLoadDGM_FromDrawing(S("Umgebungspfad"), B("mit Speichern unter"));
            // Passes the command name as a fixed string and false as a fixed flag. Only title,
            // path and the eSelectDGM value are asked for.
            t["QueryAndLoad_FromDrawingOrFile"] = () => M.QueryAndLoad_FromDrawingOrFile(S("Titel"), S("Umgebungspfad"), "QueryAndLoad_FromDrawingOrFile", false, E<eSelectDGM>("Auswahl"));
            // Same call as above, but the overload with an out bool. Its value is printed after
            // the result.
            t["QueryAndLoad_FromDrawingOrFile_Datei"] = () => { bool b; var r = M.QueryAndLoad_FromDrawingOrFile(S("Titel"), S("Umgebungspfad"), "QueryAndLoad_FromDrawingOrFile", false, E<eSelectDGM>("Auswahl"), out b); return r + " aus Datei: " + b; };
            t["SelectInDwg"] = () => M.SelectInDwg();
            // Selection-based static helpers take Doc and a fresh window selection. Sel asks for
            // the two corners.
            t["GetListOfLayerNames"] = () => CL_dorvoVioRAW.GetListOfLayerNames(Doc, Sel("Objekte wählen"));
            t["GetDgmsOfSelectionSet"] = () => CL_dorvoVioRAW.GetDgmsOfSelectionSet(Doc, Sel("Objekte wählen"));
            t["GetSelectedDgmsOfDrawing"] = () => CL_dorvoVioRAW.GetSelectedDgmsOfDrawing(Doc);
            t["GetDgmsOfDrawing"] = () => CL_dorvoVioRAW.GetDgmsOfDrawing(Doc);
            t["SelectAllEntitiesInDrawing"] = () => CL_dorvoVioRAW.SelectAllEntitiesInDrawing(Doc, S("DGM-Name"));
            // H picks one entity and passes only its handle.
            t["IstDGM"] = () => CL_dorvoVioRAW.IstDGM(Doc, H("Objekt wählen"));
            t["IstDGM_Element"] = () => CL_dorvoVioRAW.IstDGM_Element(Doc, H("Objekt wählen"));
            t["IstDGM_Element_Name"] = () => CL_dorvoVioRAW.IstDGM_Element(Doc, H("Objekt wählen"), S("DGM-Name"));
            t["GetName"] = () => CL_dorvoVioRAW.GetName(Doc, H("Objekt wählen"));
            t["KeyWord"] = () => CL_dorvoVioRAW.KeyWord(S("Schlüsselworttext"));
            // Digitalisieren, Punktsymbole
            t["CmdLineDlg_Digitize"] = () => { M.CmdLineDlg_Digitize(); return null; };
            t["aldenorDGM_PointToSymbol"] = () => { M.aldenorDGM_PointToSymbol(); return null; };
            t["CmdLineDlg_ReplacePunktsymbol"] = () => { M.CmdLineDlg_ReplacePunktsymbol(); return null; };
            // FileFormat asks for all of the file settings first and then passes the finished
            // object in one call.
            t["aldenorDGM_LoadPktSymbole"] = () => { M.aldenorDGM_LoadPktSymbole(FileFormat()); return null; };
            // The out parameter carries a file name next to the result. Both are printed separated
            // by a space.
            t["CheckFilePunktsymbol"] = () => { string f; var r = M.CheckFilePunktsymbol(S("Punktsymbol"), out f); return r + " " + f; };
            t["CheckFilePunktsymbol_App"] = () => { string f; var r = CL_dorvoVioRAW.CheckFilePunktsymbol(App, S("Punktsymbol"), out f); return r + " " + f; };
            t["CheckFilePunktsymbol_AppExact"] = () => { string f; var r = CL_dorvoVioRAW.CheckFilePunktsymbol_AppExact(App, S("Punktsymbol"), out f); return r + " " + f; };
            t["PunktSymbolDateiExist"] = () => { string f; var r = M.PunktSymbolDateiExist(S("Punktsymbol"), out f); return r + " " + f; };
            t["TrimPunktsymbol_Filename"] = () => CL_dorvoVioRAW.TrimPunktsymbol_Filename(App, S("Punktsymbol"));
            // Import
            t["Import_LandXML_Dialog"] = () => { M.Import_LandXML_Dialog(S("LandXML-Datei"), B("speichern")); return null; };
            t["Import_REB_Dialog"] = () => { M.Import_REB_Dialog(S("REB-Datei"), B("speichern")); return null; };
            // Böschungen, Versatz
            t["Create_BoeschungFromPoly"] = () => M.Create_BoeschungFromPoly(Poly("Polylinie wählen"), new CL_aldenorDGM_BoeschParameter { m_dNeigung = D("Neigung 1:n, n"), m_bDoLinksVomPolygon = B("fällt nach links"), m_dStep = D("Stationsabstand") });
            // Same as Create_BoeschungFromPoly, plus the horizon height as a last prompt.
            t["Create_BoeschungToHorizont"] = () => M.Create_BoeschungToHorizont(Poly("Polylinie wählen"), new CL_aldenorDGM_BoeschParameter { m_dNeigung = D("Neigung 1:n, n"), m_bDoLinksVomPolygon = B("fällt nach links"), m_dStep = D("Stationsabstand"), m_dHorizont = D("Höhe des Horizonts") });
            t["aldenorDGM_Poly3D_Versetzen"] = () => { M.aldenorDGM_Poly3D_Versetzen(); return null; };
            t["aldenorDGM_Poly3D_Offset"] = () => { M.aldenorDGM_Poly3D_Offset(); return null; };
            // Höhenlinien
            t["CreateContourLines"] = () => { M.CreateContourLines(); return null; };
            t["CreateFilledContourLines"] = () => { M.CreateFilledContourLines(); return null; };
            t["Dlg_DelIsoLayer"] = () => M.Dlg_DelIsoLayer();
            t["Prepare_DelIsoLayer"] = () => M.Prepare_DelIsoLayer();
            // Both enum values are parsed case-insensitively. A name that is not in the enum
            // throws ArgumentException.
            t["DelIsoLayer"] = () => { M.DelIsoLayer(E<eDgmDelLayer>("Welche Layer"), E<eDgmDelLayerItems>("Was")); return null; };
            t["Action_ContourLinesMassenBilanz"] = () => { M.Action_ContourLinesMassenBilanz(); return null; };
            // Massen, Durchdringung
            t["Action_Massenberechnung"] = () => { var p = new CL_aldenorDGM_Parameter_Massen(); return M.Action_Massenberechnung(Dgm2(), ref p); };
            t["Action_Massenberechnung_Raster"] = () => { var p = new CL_aldenorDGM_Parameter_Massen(); return M.Action_Massenberechnung(Dgm2(), ref p, B("Standardraster")); };
            t["Action_Massenberechnung_Polygon"] = () => { var p = new CL_aldenorDGM_Parameter_Massen(); return M.Action_Massenberechnung(Dgm2(), Poly("Begrenzung wählen"), ref p); };
            t["Action_Massenberechnung_PolygonRaster"] = () => { var p = new CL_aldenorDGM_Parameter_Massen(); return M.Action_Massenberechnung(Dgm2(), Poly("Begrenzung wählen"), ref p, B("Standardraster")); };
            // Prepare_* takes the parameter object by value with no ref, unlike
            // Action_Massenberechnung.
            t["Prepare_Massenberechnung"] = () => M.Prepare_Massenberechnung(Dgm2(), Poly("Begrenzung wählen"), new CL_aldenorDGM_Parameter_Massen());
            t["Prepare_Massenberechnung_Raster"] = () => M.Prepare_Massenberechnung(Dgm2(), Poly("Begrenzung wählen"), new CL_aldenorDGM_Parameter_Massen(), B("Standardraster"));
            // The second model is loaded once and reused for the layer names, the default grid and
            // the calculation. The four out values are appended with three decimals, for example "
            // 12.500 0.000 3.250 9.250".
            t["Massenberechnung"] = () => { var d2 = Dgm2(); string l1, l2; M.CreateLayerNamen_Massenberechnung(d2, out l1, out l2); double a, b, c, d; return M.Massenberechnung(d2, Massen(d2), l1, l2, out a, out b, out c, out d) + Zahlen(a, b, c, d); };
            t["CreateLayerNamen_Massenberechnung"] = () => { string l1, l2; M.CreateLayerNamen_Massenberechnung(Dgm2(), out l1, out l2); return l1 + " " + l2; };
            // Same pattern as Massenberechnung, but without the layer-name step.
            t["Action_MassenberechnungEX"] = () => { var d2 = Dgm2(); double a, b, c, d; return M.Action_MassenberechnungEX(d2, Massen(d2), out a, out b, out c, out d) + Zahlen(a, b, c, d); };
            t["Action_Durchdringungslinien"] = () => { M.Action_Durchdringungslinien(Dgm2()); return null; };
            // Raster
            t["DrawGridNet"] = () => { M.DrawGridNet(Grid()); return null; };
            t["DrawGridNet_3D"] = () => { M.DrawGridNet(Grid3D()); return null; };
            // The grid object is created first so that GetMidPointDataArray works on the same grid
            // that is drawn.
            t["DrawGridNet_Werte"] = () => { var g = Grid(); M.DrawGridNet(g, M.GetMidPointDataArray(g), B("mit Farbe"), App.ColorScales.ColorScaleToUse, S("Layer")); return null; };
            t["DrawColoredGridNet"] = () => { var g = Grid(); M.DrawColoredGridNet(g, M.GetMidPointDataArray(g), App.ColorScales.ColorScaleToUse, S("Layer")); return null; };
            t["DrawGridNet_3DWerte"] = () => { var g = Grid3D(); M.DrawGridNet(g, M.GetMidPointDataArray(g), B("mit Farbe"), App.ColorScales.ColorScaleToUse, S("Layer")); return null; };
            t["DrawGridNet_3DWerteFarbe"] = () => { var g = Grid3D(); M.DrawGridNet(g, M.GetMidPointDataArray(g), System.Drawing.Color.FromName(S("Farbname")), B("mit Farbe"), App.ColorScales.ColorScaleToUse, S("Layer")); return null; };
            // Horizont wraps the midpoint values in a three-dimensional array with one layer. The
            // literal 0 is passed as a fixed argument.
            t["DrawGridNet_3DHorizont"] = () => { var g = Grid3D(); M.DrawGridNet(g, Horizont(M.GetMidPointDataArray(g)), 0, B("mit Farbe"), App.ColorScales.ColorScaleToUse, S("Layer")); return null; };
            t["DrawGridNet_3DHorizontFarbe"] = () => { var g = Grid3D(); M.DrawGridNet(g, Horizont(M.GetMidPointDataArray(g)), 0, System.Drawing.Color.FromName(S("Farbname")), B("mit Farbe"), App.ColorScales.ColorScaleToUse, S("Layer")); return null; };
            // The grid comes from a .dg4x file rather than from prompts. Color and alpha come from
            // the current model and the user. Unlike the other grid commands, this one returns the
            // call's result.
            t["DrawGridNet_Extended"] = () => M.DrawGridNet(aldenorGridNetExtended.Deserialize(S("Rasterdatei (.dg4x)")), M.CurrentColor, B("mit Farbe"), (byte)I("Alpha"), App.ColorScales.ColorScaleToUse, S("Layer"), false);
            t["GetPointDataArray"] = () => M.GetPointDataArray(Grid());
            t["GetMidPointDataArray"] = () => M.GetMidPointDataArray(Grid());
            // double.NaN and the scale from App are fixed arguments. Only transparency, border
            // flag and layer are asked for.
            t["FillGridNet"] = () => { var g = Grid(); M.FillGridNet(g, M.GetMidPointDataArray(g), double.NaN, App.ColorScales.ColorScaleToUse, I("Transparenz"), B("mit Rand"), S("Layer")); return null; };
            // Same as FillGridNet, with an extra yes/no flag at the end.
            t["FillGridNet_Hinten"] = () => { var g = Grid(); M.FillGridNet(g, M.GetMidPointDataArray(g), double.NaN, App.ColorScales.ColorScaleToUse, I("Transparenz"), B("mit Rand"), S("Layer"), B("nach hinten")); return null; };
            t["FillGridNet_3D"] = () => { var g = Grid3D(); M.FillGridNet(g, M.GetMidPointDataArray(g), double.NaN, App.ColorScales.ColorScaleToUse, I("Transparenz"), B("mit Rand"), S("Layer")); return null; };
            t["FillGridNet_3DHinten"] = () => { var g = Grid3D(); M.FillGridNet(g, M.GetMidPointDataArray(g), double.NaN, App.ColorScales.ColorScaleToUse, I("Transparenz"), B("mit Rand"), S("Layer"), B("nach hinten")); return null; };
            t["DrawGridBorder"] = () => { M.DrawGridBorder(Grid()); return null; };
            t["DrawGridBorder_3D"] = () => { M.DrawGridBorder(Grid3D()); return null; };
            t["DrawFlatGridNet"] = () => { M.DrawFlatGridNet(Grid(), I("Kennung Raster"), I("Kennung Text"), D("Texthöhe"), S("Layer")); return null; };
            t["DrawGridNet_RasterIndizes"] = () => { M.DrawGridNet_RasterIndizes(Grid(), I("Kennung Text"), D("Texthöhe"), S("Layer")); return null; };
            t["Dlg_DelGridLayer"] = () => M.Dlg_DelGridLayer();
            // Dynamisches DGM
            t["Load_Dg4xFile"] = () => M.Load_Dg4xFile();
            // The short overload takes two flags. The _Algorithmus variant below also asks for the
            // algorithm, grid spacing, center and start width.
            t["DynDGM_Init"] = () => M.DynDGM_Init(B("neu zeichnen"), B("farbig"));
            t["DynDGM_Init_Algorithmus"] = () => M.DynDGM_Init(B("neu zeichnen"), B("farbig"), B("Höhen sichern"), E<eDynDGM_Algorithmus>("Algorithmus"), D("Rasterweite"), P("Mittelpunkt"), D("Startbreite"));
            // Three picked points, asked for in the order left, middle, right.
            t["DynDGM_Add_Points"] = () => M.DynDGM_Add_Points(P("links"), P("Mitte"), P("rechts"), B("neu zeichnen"), B("farbig"));
            t["DynDGM_Add_Points_Temp"] = () => M.DynDGM_Add_Points(P("links"), P("Mitte"), P("rechts"), B("neu zeichnen"), B("farbig"), B("temporäres DGM zeichnen"), B("temporäre Punkte zeichnen"));
            t["DynDGM_ConvertDg4xToDg1"] = () => M.DynDGM_ConvertDg4xToDg1();
            // The point object is created before the call. After the call, its Z is printed next
            // to the result, in invariant format.
            t["DynDGM_InterpolPktHoehe"] = () => { var p = P("Punkt"); return M.DynDGM_InterpolPktHoehe(p) + " Z=" + p.Z.ToString(CultureInfo.InvariantCulture); };
            // A two-point track is built with a collection initializer from two picks, followed by
            // the fill value for points that are not interpolated.
            t["DynDGM_SchnittspurErweitern"] = () => M.DynDGM_SchnittspurErweitern(new CL_aldenorProfilePoly { P("Spur von"), P("Spur bis") }, D("Wert für nicht interpolierte Punkte"));
            t["DynDGM_SchnittspurInterpolieren"] = () => M.DynDGM_SchnittspurInterpolieren(new CL_aldenorProfilePoly { P("Spur von"), P("Spur bis") }, D("Wert für nicht interpolierte Punkte"));
            t["DynDGM_Draw"] = () => { M.DynDGM_Draw(B("farbig")); return null; };
            t["SaveGridExtendedToFile"] = () => M.SaveGridExtendedToFile();
            // Bearbeiten
            t["Edit"] = () => M.Edit();
            // A new CL_VdView goes in by ref. The changed view is not printed; only the return
            // value is.
            t["Edit_DreieckeTauschen"] = () => { var v = new CL_VdView(); return M.Edit_DreieckeTauschen(ref v, B("automatisch neu zeichnen"), B("ohne Rückfrage"), B("DGM neu erzeugen")); };
            // The deletion mode is named explicitly as an enum nested in CL_dorvoVioRAW.
            t["Edit_DreieckeLoeschen"] = () => { var v = new CL_VdView(); return M.Edit_DreieckeLoeschen(ref v, B("automatisch neu zeichnen"), B("ohne Rückfrage"), B("DGM neu erzeugen"), E<CL_dorvoVioRAW.eDeleteTriangles>("ByPoint/ByLine/ByPointOrLine")); };
            t["iEdit_DreieckeLoeschen"] = () => { var v = new CL_VdView(); return M.iEdit_DreieckeLoeschen(ref v, B("automatisch neu zeichnen"), B("ohne Rückfrage"), B("DGM neu erzeugen"), E<CL_dorvoVioRAW.eDeleteTriangles>("ByPoint/ByLine/ByPointOrLine")); };
            t["EditAktViewModified"] = () => { var v = new CL_VdView(); return M.EditAktViewModified(ref v, B("initialisieren")); };
            // GeoStat
            t["GeoStat_Calculate"] = () => { new CL_dorvoVioRAW_GeoStat(App, Doc).Calculate(); return null; };
            return t;
        }
        #endregion

        #region Abfragen über die Befehlszeile des Dokuments
        /// <summary>
        /// Core prompt used by all text-based helpers. A null answer throws
        /// OperationCanceledException, which Main reports as *Abbruch*. Any other answer, even an
        /// empty one, is returned trimmed.
        /// </summary>
        private static string S(string csPrompt)
        {
            Doc.Prompt(csPrompt + ": ");
            string cs = Doc.ActionUtility.getUserString();
            Doc.Prompt(null);
            if (cs == null) throw new OperationCanceledException();
            return cs.Trim();
        }

        /// <summary>
        /// Parses with the invariant culture, so the decimal separator is a point: "2.5" gives 2.5.
        /// A non-number throws FormatException, which Main reports.
        /// </summary>
        private static double D(string csPrompt) => double.Parse(S(csPrompt), CultureInfo.InvariantCulture);

        /// <summary>
        /// Invariant integer parse. For example, "-3" gives -3, and "3.0" throws.
        /// </summary>
        private static int I(string csPrompt) => int.Parse(S(csPrompt), CultureInfo.InvariantCulture);

        /// <summary>
        /// Adds " (j/n)" to the prompt and lowercases the answer. Only j, ja, y, yes, true or 1
        /// count as yes. For example, "JA" is true, and "n", "nein" or an empty answer are all
        /// false.
        /// </summary>
        private static bool B(string csPrompt) => "j ja y yes true 1".Split(' ').Contains(S(csPrompt + " (j/n)").ToLowerInvariant());

        /// <summary>
        /// Ignore-case Enum.Parse. It also accepts the enum's numeric value as text, and an unknown
        /// name throws ArgumentException.
        /// </summary>
        private static T E<T>(string csPrompt) where T : struct => (T)Enum.Parse(typeof(T), S(csPrompt), true);

        /// <summary>
        /// Shows the point prompt with its (x,y[,z]) hint.
        /// </summary>
        private static Point3D P(string csPrompt)
        {
            Doc.Prompt(csPrompt + " (x,y[,z]): ");
            // The pick result is cast with as. Anything that is not a gPoint becomes null and
            // counts as a cancel.
            gPoint clPkt = Doc.ActionUtility.getUserPoint() as gPoint;
            Doc.Prompt(null);
            if (clPkt == null) throw new OperationCanceledException();
            // Copies the three coordinates into a new Point3D for the library methods.
            return new Point3D(clPkt.x, clPkt.y, clPkt.z);
        }

        /// <summary>
        /// Returns a live vdSelection from a window pick. A null selection counts as a cancel.
        /// </summary>
        private static vdSelection Sel(string csPrompt)
        {
            Doc.Prompt(csPrompt + " (zwei Ecken): ");
            vdSelection clSel = Doc.ActionUtility.getUserSelection();
            Doc.Prompt(null);
            if (clSel == null) throw new OperationCanceledException();
            return clSel;
        }

        /// <summary>
        /// Shared by H and Poly. It picks one entity and ignores the picked point.
        /// </summary>
        private static vdFigure Figur(string csPrompt)
        {
            vdFigure clFig; gPoint clPkt;
            Doc.Prompt(csPrompt + ": ");
            StatusCode eStatus = Doc.ActionUtility.getUserEntity(out clFig, out clPkt);
            Doc.Prompt(null);
            // Any status other than Success, or a null figure, counts as a cancel, so callers
            // always get a real figure.
            if (eStatus != StatusCode.Success || clFig == null) throw new OperationCanceledException();
            return clFig;
        }

        private static vdHandle H(string csPrompt) => Figur(csPrompt).Handle;

        /// <summary>
        /// Turns the picked figure into a polyline through CL_aldenorVDRAW. The false argument is
        /// fixed.
        /// </summary>
        private static PolyLine3D Poly(string csPrompt) => CL_aldenorVDRAW.GetPolyVekFromEntity(Figur(csPrompt), false);

        /// <summary>Zweites DGM aus einer Datei (.dg1)</summary>
        private static CL_dorvoVioRAW Dgm2()
        {
            // The second model shares App and Doc with the current one but is a separate instance.
            // Only the file path is set on it before loading.
            CL_dorvoVioRAW clDgm2 = new CL_dorvoVioRAW(App, Doc);
            clDgm2.FileName_Pkt = S("Datei des zweiten DGMs");
            // A failed load throws with the file name, so the calling command stops before any
            // calculation.
            if (!clDgm2.LoadKomplett(false)) throw new InvalidOperationException("zweites DGM nicht geladen: " + clDgm2.FileName_Pkt);
            return clDgm2;
        }

        private static CL_aldenorDGM_Parameter_Massen Massen(CL_dorvoVioRAW clDgm2)
        {
            CL_aldenorDGM_Parameter_Massen clParam = new CL_aldenorDGM_Parameter_Massen();
            // The default grid is taken from the current model M together with the second model.
            // This needs M to be set, which Main guarantees.
            clParam.DefineDefaultGrid(M, clDgm2);
            return clParam;
        }

        /// <summary>
        /// Generic, so 2D and 3D grids share the prompts and the caller keeps the concrete type for
        /// the right DrawGridNet or FillGridNet overload. Prompts run in the order written.
        /// </summary>
        private static T Raster<T>(T clGrid) where T : aldenorGridNet
        {
            clGrid.Point_BottomLeft = P("Ursprung des Rasters (unten links)");
            clGrid.Step_RX = D("Rasterweite X");
            clGrid.Step_HY = D("Rasterweite Y");
            clGrid.Count_RX = I("Anzahl Zellen X");
            clGrid.Count_HY = I("Anzahl Zellen Y");
            return clGrid;
        }

        private static aldenorGridNet Grid() => Raster(new aldenorGridNet());

        private static aldenorGridNet3D Grid3D() => Raster(new aldenorGridNet3D());

        /// <summary>
        /// Copies a two-dimensional value array into a third dimension of size one: the value at
        /// [i,j] goes to [i,j,0]. For example, a 4x3 input gives a 4x3x1 result.
        /// </summary>
        private static aldenorGridNet_DataItem[,,] Horizont(double[,] vdWerte)
        {
            var vdData = new aldenorGridNet_DataItem[vdWerte.GetLength(0), vdWerte.GetLength(1), 1];
            for (int i = 0; i < vdWerte.GetLength(0); i++)
                for (int j = 0; j < vdWerte.GetLength(1); j++)
                    vdData[i, j, 0].Value = vdWerte[i, j];
            return vdData;
        }

        private static CL_aldenorDGM_FileFormat FileFormat()
        {
            CL_aldenorDGM_FileFormat clFormat = new CL_aldenorDGM_FileFormat();
            clFormat.InputFileName = S("Koordinatendatei");
            clFormat.FileType = E<eDGM_KooFileType>("Dateityp (ASCII/EXCEL)");
            clFormat.SymbolTableFileName = S("Symboltabelle (.syt)");
            // Expects six comma-separated integers, for example "1,2,3,4,5,0". Fewer than six
            // throw when the array is indexed, and non-numbers throw in int.Parse. Both are
            // reported by Main.
            int[] anSpalten = S("Spalten PNr,X,Y,Z,KZ,Ende (0 = keine)").Split(',').Select(int.Parse).ToArray();
            clFormat.ColumnPointNo = anSpalten[0]; clFormat.ColumnX_Value = anSpalten[1]; clFormat.ColumnY_Value = anSpalten[2];
            clFormat.ColumnZ_Value = anSpalten[3]; clFormat.ColumnSymbol = anSpalten[4]; clFormat.ColumnKzPolyEnd = anSpalten[5];
            clFormat.CountHeaderLines = I("Kopfzeilen");
            clFormat.PatternPolyEnd = S("Endekennzeichen (leer = keine Polylinien)");
            // A non-empty end marker turns on both polyline flags at once. An empty one turns both
            // off.
            clFormat.UseKzPolyEnd = clFormat.CreatePolyline = clFormat.PatternPolyEnd.Length > 0;
            // Always the opposite of UseKzPolyEnd.
            clFormat.UseDefaultFormat = !clFormat.UseKzPolyEnd;
            string csMeridian = S("Mittelmeridian der Polarkoordinaten (leer = keine)");
            // The meridian is parsed only when text was entered, so an empty answer leaves
            // MittlMeridian untouched.
            clFormat.TransformPolarKoordinaten = csMeridian.Length > 0;
            if (csMeridian.Length > 0) clFormat.MittlMeridian = double.Parse(csMeridian, CultureInfo.InvariantCulture);
            return clFormat;
        }
        #endregion

        #region Ausgabe
        /// <summary>
        /// Each value is formatted with three decimals after a leading space, for example (1, 2.5)
        /// gives " 1.000 2.500".
        /// </summary>
        private static string Zahlen(params double[] vdWerte) => " " + string.Join(" ", vdWerte.Select(d => d.ToString("F3", CultureInfo.InvariantCulture)));

        /// <summary>
        /// Order of checks matters: string and double[,] are both IEnumerable, so they must be
        /// tested before the general list branch. Otherwise a string would print as its characters
        /// joined by commas.
        /// </summary>
        private static string Text(object clWert)
        {
            if (clWert is string) return (string)clWert;
            if (clWert is vdSelection) return ((vdSelection)clWert).Count + " Objekte";
            // The first index is the column and the second the row. Rows are printed from the
            // highest second index down, so for a 2x3 array the line for j=2 comes first, each
            // line holding 2 values.
            if (clWert is double[,] vdArr)
            {
                var clZeilen = new List<string>();
                for (int j = vdArr.GetLength(1) - 1; j >= 0; j--)
                    clZeilen.Add(string.Join(" ", Enumerable.Range(0, vdArr.GetLength(0)).Select(i => vdArr[i, j].ToString("F3", CultureInfo.InvariantCulture))));
                return "\r\n" + string.Join("\r\n", clZeilen);
            }
            // Each element is joined through its own ToString, separated by ", ".
            if (clWert is IEnumerable clListe) return string.Join(", ", clListe.Cast<object>());
            // Fallback for numbers, bools and other values, in invariant format.
            return Convert.ToString(clWert, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Up to three decimals with no trailing zeros, for example (1.5,2,0).
        /// </summary>
        private static string G(gPoint p) => string.Format(CultureInfo.InvariantCulture, "({0:0.###},{1:0.###},{2:0.###})", p.x, p.y, p.z);

        /// <summary>Listet die Objekte der Zeichnung: Handle, Typ, Layer, Stützpunkte</summary>
        private static void List()
        {
            // Walks all model entities, including ones flagged deleted, which are skipped below.
            foreach (vdFigure f in Doc.Model.Entities)
            {
                if (f.Deleted) continue;
                string csDaten;
                switch (f)
                {
                    // Marks the polyline as closed only when Flag equals PlFlagCLOSE exactly, then
                    // lists its vertices.
                    case vdPolyline pl: csDaten = (pl.Flag == VectorDraw.Professional.Constants.VdConstPlineFlag.PlFlagCLOSE ? "geschlossen " : "") + string.Join(" ", pl.VertexList.Cast<gPoint>().Select(G)); break;
                    // The face count is FaceList.Count divided by five using integer division, so
                    // 10 entries show as 2 faces.
                    case vdPolyface pf: csDaten = pf.VertexList.Count + " Punkte, " + pf.FaceList.Count / 5 + " Flächen: " + string.Join(" ", pf.VertexList.Cast<gPoint>().Select(G)); break;
                    case vd3DFace f3: csDaten = string.Join(" ", f3.VertexList.Cast<gPoint>().Select(G)); break;
                    // Shows the block name, null-safe, only the X scale, the insertion point and
                    // the values of all attributes.
                    case vdInsert ins: csDaten = ins.Block?.Name + " M=" + ins.Xscale.ToString(CultureInfo.InvariantCulture) + " " + G(ins.InsertionPoint) + " " + string.Join(" ", ins.Attributes.Select(a => a.ValueString)); break;
                    case vdPoint pt: csDaten = G(pt.InsertionPoint); break;
                    case vdText tx: csDaten = "\"" + tx.TextString + "\" " + G(tx.InsertionPoint); break;
                    case vdMText mt: csDaten = "\"" + mt.TextString + "\" " + G(mt.InsertionPoint); break;
                    case vdLine ln: csDaten = G(ln.StartPoint) + " " + G(ln.EndPoint); break;
                    // Other entity types show only the handle, type, layer and XData.
                    default: csDaten = ""; break;
                }
                // XData is shown only when there are at least two XProperties, so indexes 0 and 1
                // exist. CL_aldenorXData describes these two as the DGM name and the Kennung.
                string csXData = f.XProperties.Count > 1 ? " XData " + f.XProperties[0].PropValue + "/" + f.XProperties[1].PropValue : "";
                Console.WriteLine(f.Handle + " " + f.GetType().Name + " Layer=" + f.Layer?.Name + csXData + " " + csDaten);
            }
            // Counts non-deleted entities again, so the total matches the lines printed above.
            Console.WriteLine(Doc.Model.Entities.Cast<vdFigure>().Count(f => !f.Deleted) + " Objekte");
        }
        #endregion
    }
}
