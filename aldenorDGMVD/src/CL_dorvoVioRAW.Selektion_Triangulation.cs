/*
 * Gathers the input of a terrain model from a VectorDraw drawing into three handle lists,
 * m_SS_Bruch, m_SS_Rand and m_SS_Sonst, and passes them on to saving and triangulation.
 * CmdLineDlg_Selection fills the lists through a keyword loop at the command line, where the user
 * can also save, clear, remove picks or change the point-symbol pattern. The
 * TriangulationOfSelectionSet overloads fill the lists from a given selection set, save them to a
 * .koo file in the default data path, call Clear and then triangulate. The pattern
 * base.Application.m_csDGMMatchPS is shared state: the dialog changes it for good, while the
 * overloads change it only during saving.
 */
using System.Collections.Generic;
using System.IO;

using VectorDraw.Actions;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

using aldenor.DGM;
using aldenor.DGM_VD.Properties;

namespace aldenor.DGM_VD
{
    /// <summary>
    /// Die Klasse CL_dorvoVioRAW stellt die vdFigure-abhängigen
    /// Funktionen für die aldenorDGM.dll bereit
    /// </summary>
    public partial class CL_dorvoVioRAW : CL_aldenorDGM
    {
        //Enumerations
        private enum SelectionType { SEL_RAND, SEL_BRUCH, SEL_SONST };

        internal enum eEDIT_Cmd
        {
            EXIT,
            HOEHE,
            MOVEZ,
            SCALEZ,
            TAUSCHEN,
            LOESCHEN,
            ADDPUNKT,
            NEUZ,
            AUTONEUZ,
            ABBRECHEN,
            SICHERN
        }

        /// <summary>
        /// The values are bit flags: ByPointOrLine is ByPoint | ByLine, that is 0x01 | 0x02 = 0x03,
        /// so testing it with &amp; against either single flag succeeds.
        /// </summary>
        public enum eDeleteTriangles
        {
            ByPoint = 0x01,
            ByLine = 0x02,
            ByPointOrLine = 0x03
        }

        //------------------------------------------------------------------------------------
        // Definition der von der Dialogleiste aufzurufenden Funktionen
        //-------------------------------------------------------------------------------------
        public void CmdLineDlg_Selection()
        {
            gPoint pt;
            vdFigure selEnt;

            string strAntwort = string.Empty;
            // res starts at Cancel, and the outer loop repeats only while res is Query; every
            // branch except eXit leaves it at Query.
            StatusCode res = StatusCode.Cancel;

            //Schlüsselwörter
            string[] astrWorte ={dorvoVioRes.KeyWord_Bruchkante,
                                 dorvoVioRes.KeyWord_Rand,
                                 dorvoVioRes.KeyWord_Fenster,
                                 dorvoVioRes.KeyWord_FPoly,
                                 dorvoVioRes.KeyWord_SOnstige,
                                 dorvoVioRes.KeyWord_Del ,
                                 dorvoVioRes.KeyWord_PSmuster,
                                 dorvoVioRes.KeyWord_SIchern,
                                 dorvoVioRes.KeyWord_Neu,
                                 dorvoVioRes.KeyWord_eXit};

            // Fresh lists on each call drop picks from an earlier run; the lists stay in the
            // fields after the method returns.
            m_SS_Sonst = new List<vdHandle>();
            m_SS_Bruch = new List<vdHandle>();
            m_SS_Rand = new List<vdHandle>();

            //Anwenderbefragung und Ausführen
            do
            {
                m_clVdDocument.Prompt(dorvoVioRes.IDS_DGM_32320);
                m_clVdDocument.ActionUtility.SetAcceptedStringValues(astrWorte, KeyWord(dorvoVioRes.KeyWord_SOnstige));
                strAntwort = m_clVdDocument.ActionUtility.getUserString();
                m_clVdDocument.Prompt(null);

                // A null answer leaves the loop at once; the unhighlighting after the loop still
                // runs.
                if (strAntwort == null) break;
                
                // res is set here, before the comparisons, so that a branch which never touches
                // res, such as SIchern, keeps the loop going.
                res = StatusCode.Query;

                if (strAntwort.Equals(KeyWord(dorvoVioRes.KeyWord_eXit)))
                {
                    res = StatusCode.Normal;
                }
                else if (strAntwort.Equals(KeyWord(dorvoVioRes.KeyWord_Neu)))
                {
                    //Am besten hebt man es schon vor dem Löschen der Liste wieder auf, wenn noch etwas markiert ist
                    aldenor.VDRAW.CL_aldenorVDRAW.HighLightEntities(m_clVdDocument, m_SS_Sonst, false);
                    aldenor.VDRAW.CL_aldenorVDRAW.HighLightEntities(m_clVdDocument, m_SS_Bruch, false);
                    aldenor.VDRAW.CL_aldenorVDRAW.HighLightEntities(m_clVdDocument, m_SS_Rand, false);

                    // The list objects are kept and only emptied, so later picks land in the same
                    // instances.
                    m_SS_Sonst.Clear();
                    m_SS_Bruch.Clear();
                    m_SS_Rand.Clear();

                    res = StatusCode.Query;
                }
                else if (strAntwort.Equals(KeyWord(dorvoVioRes.KeyWord_SIchern)))
                {
                    // The lists are not emptied after saving, so the user can keep picking and
                    // save again.
                    Clear();
                    SaveSelectedEntities();
                }
                else if (strAntwort.Equals(KeyWord(dorvoVioRes.KeyWord_PSmuster)))
                {
                    m_clVdDocument.Prompt("\r\n" + dorvoVioRes.IDS_DGM_32440 + base.Application.m_csDGMMatchPS);
                    m_clVdDocument.Prompt(null);
                    m_clVdDocument.Prompt(dorvoVioRes.IDS_DGM_32441);

                    string strMatchPS = m_clVdDocument.ActionUtility.getUserString();
                    m_clVdDocument.Prompt(null);

                    // A null or empty answer keeps the old pattern. A new pattern stays in
                    // base.Application after this method returns and is used by every later
                    // IsPunktSymbol test.
                    if (!string.IsNullOrEmpty(strMatchPS))
                        base.Application.m_csDGMMatchPS = strMatchPS.Trim();

                    res = StatusCode.Query;
                }
                else if (strAntwort.Equals(KeyWord(dorvoVioRes.KeyWord_Bruchkante)))
                {
                    // Picks repeat until getUserEntity returns anything other than Success; objects
                    // that Is3DLineObject rejects are ignored without a message.
                    do
                    {
                        m_clVdDocument.Prompt(dorvoVioRes.IDS_DGM_32302);
                        res = m_clVdDocument.ActionUtility.getUserEntity(out selEnt, out pt);
                        m_clVdDocument.Prompt(null);

                        if (res == StatusCode.Success)
                            if (aldenor.VDRAW.CL_aldenorVDRAW.Is3DLineObject(selEnt)) AddEntityToSelection(selEnt.Handle, SelectionType.SEL_BRUCH, true);

                    } while (res == StatusCode.Success);

                    // The inner loop always ends with a status other than Success, so res must be
                    // reset here to keep the outer menu open.
                    res = StatusCode.Query;
                }
                else if (strAntwort.Equals(KeyWord(dorvoVioRes.KeyWord_Rand)))
                {
                    // Unlike the Bruchkante branch, only one object is picked here; a failed pick
                    // prints IDS_DGM_32323 instead.
                    m_clVdDocument.Prompt(dorvoVioRes.IDS_DGM_32303);
                    res = m_clVdDocument.ActionUtility.getUserEntity(out selEnt, out pt);
                    m_clVdDocument.Prompt(null);

                    if (res == StatusCode.Success)
                    {
                        if (aldenor.VDRAW.CL_aldenorVDRAW.Is3DLineObject(selEnt)) AddEntityToSelection(selEnt.Handle, SelectionType.SEL_RAND, true);
                    }
                    else
                    {
                        m_clVdDocument.Prompt("\r\n" + dorvoVioRes.IDS_DGM_32323);
                        m_clVdDocument.Prompt(null);
                    }

                    res = StatusCode.Query;
                }
                else if (strAntwort.Equals(KeyWord(dorvoVioRes.KeyWord_SOnstige)))
                {
                    do //Pkt Auswahl
                    {
                        m_clVdDocument.Prompt(dorvoVioRes.IDS_DGM_32301);
                        res = m_clVdDocument.ActionUtility.getUserEntity(out selEnt, out pt);
                        m_clVdDocument.Prompt(null);

                        // Both tests are applied independently, so an object that meets both is
                        // passed to AddEntityToSelection twice, each time with SEL_SONST.
                        if (res == StatusCode.Success)
                        {
                            if (aldenor.VDRAW.CL_aldenorVDRAW.Is3DLineObject(selEnt)) AddEntityToSelection(selEnt.Handle, SelectionType.SEL_SONST, true);

                            if (aldenor.VDRAW.CL_aldenorVDRAW.IsPunktSymbol(m_clVdDocument, selEnt.Handle, base.Application.m_csDGMMatchPS)) AddEntityToSelection(selEnt.Handle, SelectionType.SEL_SONST, true);
                        }
                        else
                        {
                            m_clVdDocument.Prompt("\r\n" + dorvoVioRes.IDS_DGM_32323);
                            m_clVdDocument.Prompt(null);
                        }
                    } while (res == StatusCode.Success);

                    res = StatusCode.Query;
                }
                else if (strAntwort.Equals(KeyWord(dorvoVioRes.KeyWord_Fenster)) || strAntwort.Equals(KeyWord(dorvoVioRes.KeyWord_FPoly)))
                {
                    m_clVdDocument.Prompt(dorvoVioRes.IDS_DGM_32301);

                    // The Fenster and FPoly keywords run the same selection command. Its outcome
                    // is read back from the selection set named VDRAW_PREVIOUS_SELSET, not from
                    // the returned bool.
                    m_clVdDocument.CommandAction.CmdSelect("USERwp");

                    vdSelection vdSelPrevious = m_clVdDocument.Selections.FindName("VDRAW_PREVIOUS_SELSET");
                    m_clVdDocument.Prompt(null);

                    // If no selection set with that name exists, nothing is added.
                    if (vdSelPrevious != null)
                    {
                        for (int i = 0; i < vdSelPrevious.Count; i++)
                        {
                            selEnt = vdSelPrevious[i];

                            // Here line objects go to SEL_BRUCH, whereas single picks under
                            // SOnstige put them into SEL_SONST.
                            if (aldenor.VDRAW.CL_aldenorVDRAW.Is3DLineObject(selEnt)) AddEntityToSelection(selEnt.Handle, SelectionType.SEL_BRUCH, true);

                            if (aldenor.VDRAW.CL_aldenorVDRAW.IsPunktSymbol(m_clVdDocument, selEnt.Handle, base.Application.m_csDGMMatchPS)) AddEntityToSelection(selEnt.Handle, SelectionType.SEL_SONST, true);
                        }
                    }

                    res = StatusCode.Query;
                }
                else if (strAntwort.Equals(KeyWord(dorvoVioRes.KeyWord_Del)))
                {
                    do
                    {
                        m_clVdDocument.Prompt(dorvoVioRes.IDS_DGM_32304);
                        res = m_clVdDocument.ActionUtility.getUserEntity(out selEnt, out pt);
                        m_clVdDocument.Prompt(null);

                        if (res == StatusCode.Success)
                        {
                            // A handle is removed from the first list that holds it, checked in
                            // the order Rand, Bruch, Sonst; List.Remove drops only its first
                            // occurrence in that list.
                            if (m_SS_Rand.Contains(selEnt.Handle))
                            {
                                m_SS_Rand.Remove(selEnt.Handle);

                                aldenor.VDRAW.CL_aldenorVDRAW.HighLightEntity(m_clVdDocument, selEnt.Handle, false);
                            }
                            else if (m_SS_Bruch.Contains(selEnt.Handle))
                            {
                                m_SS_Bruch.Remove(selEnt.Handle);

                                aldenor.VDRAW.CL_aldenorVDRAW.HighLightEntity(m_clVdDocument, selEnt.Handle, false);
                            }
                            else if (m_SS_Sonst.Contains(selEnt.Handle))
                            {
                                m_SS_Sonst.Remove(selEnt.Handle);

                                aldenor.VDRAW.CL_aldenorVDRAW.HighLightEntity(m_clVdDocument, selEnt.Handle, false);
                            }

                            // WriteMessageOfSelectedItems runs after every successful pick, even
                            // when the handle was in no list and nothing changed.
                            WriteMessageOfSelectedItems();
                        }
                        else
                        {
                            m_clVdDocument.Prompt("\r\n" + dorvoVioRes.IDS_DGM_32323);
                            m_clVdDocument.Prompt(null);
                        }
                    } while (res == StatusCode.Success);
                            
                    res = StatusCode.Query;
              }
            } while (res == StatusCode.Query);

            // However the loop ended, all three lists are unhighlighted here; their contents stay
            // in the fields.
            aldenor.VDRAW.CL_aldenorVDRAW.HighLightEntities(m_clVdDocument, m_SS_Sonst, false);
            aldenor.VDRAW.CL_aldenorVDRAW.HighLightEntities(m_clVdDocument, m_SS_Bruch, false);
            aldenor.VDRAW.CL_aldenorVDRAW.HighLightEntities(m_clVdDocument, m_SS_Rand, false);

        }

        /// <summary>
        /// Runs without prompts. It classifies the selection set, writes the lists to a temporary
        /// .koo file, restores the pattern, calls Clear, triangulates under the name
        /// Convert_SelectionSet and shows DrawDialog only when Triangulation returns true. The
        /// temporary file is removed at the end whether or not triangulation succeeded.
        /// </summary>
        public void TriangulationOfSelectionSet(vdSelection clSelSet, string csPattern, string csDgmName)
        {
            //Prüfen der Eingangsgrößen
            if (clSelSet == null) return;
            // A null or empty set returns before Clear, so the lists and the pattern are left as
            // they were.
            if (clSelSet.Count <= 0) return;

            //Wenn schon Entities in der Liste sind, dann erst einmal räumen
            Clear();

            vdFigure selEnt = null;
            // The application pattern is saved first because csPattern, if it is neither null nor
            // empty, replaces it for the classification and the save. The saved value is written
            // back right after SaveSelectedEntities.
            string strMatchPSSav = base.Application.m_csDGMMatchPS;
            m_SS_Sonst = new List<vdHandle>();
            m_SS_Bruch = new List<vdHandle>();
            m_SS_Rand = new List<vdHandle>();

            if (!string.IsNullOrEmpty(csPattern))
                base.Application.m_csDGMMatchPS = csPattern.Trim();

            //Auflistung der Entities der selektierten Gruppe übergeben
            for (int ssIDX = 0; ssIDX < clSelSet.Count; ssIDX++)
            {
                selEnt = clSelSet[ssIDX];

                // The three tests run independently. Unlike interactive picking, plain VectorDraw
                // points found by IsVDrawPoint also go to SEL_SONST, and nothing goes to SEL_RAND
                // in this overload.
                if (aldenor.VDRAW.CL_aldenorVDRAW.Is3DLineObject(selEnt)) AddEntityToSelection(selEnt.Handle, SelectionType.SEL_BRUCH, false);

                if (aldenor.VDRAW.CL_aldenorVDRAW.IsPunktSymbol(m_clVdDocument, selEnt.Handle, base.Application.m_csDGMMatchPS)) AddEntityToSelection(selEnt.Handle, SelectionType.SEL_SONST, false);

                if (aldenor.VDRAW.CL_aldenorVDRAW.IsVDrawPoint(m_clVdDocument, selEnt.Handle)) AddEntityToSelection(selEnt.Handle, SelectionType.SEL_SONST, false);
            }

            aldenor.VDRAW.CL_aldenorVDRAW.HighLightEntities(m_clVdDocument, m_SS_Sonst, false);
            aldenor.VDRAW.CL_aldenorVDRAW.HighLightEntities(m_clVdDocument, m_SS_Bruch, false);
            aldenor.VDRAW.CL_aldenorVDRAW.HighLightEntities(m_clVdDocument, m_SS_Rand, false);

            //Kopie der selektierten Gruppe dem Namen nach in csDgmName temporär als Koo-Datei wegspeichern
            string csDgmSaveAsName = Path.Combine(base.Application.DefaultDataPath, Path.GetFileName(csDgmName));
            // Example: csDgmName D:\Proj\Hang.dgm with DefaultDataPath C:\Daten gives
            // C:\Daten\Hang.dgm and then C:\Daten\Hang.koo; only the file name of csDgmName is
            // used, never its folder.
            csDgmSaveAsName = Path.ChangeExtension(csDgmSaveAsName, ".koo");

            // The save runs while the lists are still filled, before Clear; the saved pattern is
            // restored right after it.
            SaveSelectedEntities(csDgmSaveAsName);
            base.Application.m_csDGMMatchPS = strMatchPSSav;

            //cmd-Elemente entfernen
            Clear();

            try
            {
                // Any exception from Triangulation or DrawDialog reaches the caller; CloseErrorDatei
                // and RemoveFiles in finally always run.
                if (Triangulation("Convert_SelectionSet")) DrawDialog();
            }
            finally
            {
                base.CloseErrorDatei("TriangulationOfSelectionSet");

                RemoveFiles(csDgmSaveAsName, 1044);
            }
        }

        /// <summary>
        /// Example: GetRandomFileName returns a name such as k3f2a9x1.q7z, which the called
        /// overload turns into k3f2a9x1.koo in the default data path.
        /// </summary>
        public void TriangulationOfSelectionSet(vdSelection clSelSet, string csPattern)
        {
            //Wenn kein DGM-Name angeben wurde, dann ein Random-Name
            string strDgmName = System.IO.Path.GetRandomFileName();

            TriangulationOfSelectionSet(clSelSet, csPattern, strDgmName);
        }

        /// <summary>
        /// Variante zur Methode "TriangulationOfSelectionSet", es wird die Randpolyline bereits übergeben
        /// </summary>
        public void TriangulationOfSelectionSet(vdSelection clSelSet, vdHandle clHdlPolyRand, string csPattern, string csDgmName)
        {
            //Prüfen der Eingangsgrößen
            if (clSelSet == null) return;
            // The checks and sequence match the three-argument overload; only the handling of the
            // boundary handle differs.
            if (clSelSet.Count <= 0) return;

            //Wenn schon Entities in der Liste sind, dann erst einmal räumen
            Clear();
 
            vdFigure selEnt = null;
            string strMatchPSSav = base.Application.m_csDGMMatchPS;
            m_SS_Sonst = new List<vdHandle>();
            m_SS_Bruch = new List<vdHandle>();
            m_SS_Rand = new List<vdHandle>();

            if (!string.IsNullOrEmpty(csPattern))
                base.Application.m_csDGMMatchPS = csPattern.Trim();

            //Auflistung der Entities der selektierten Gruppe übergeben
            for (int ssIDX = 0; ssIDX < clSelSet.Count; ssIDX++)
            {
                selEnt = clSelSet[ssIDX];

                // The given boundary is skipped here so that Is3DLineObject cannot also put it
                // into SEL_BRUCH.
                if (selEnt.Handle == clHdlPolyRand) continue;

                if (aldenor.VDRAW.CL_aldenorVDRAW.Is3DLineObject(selEnt)) AddEntityToSelection(selEnt.Handle, SelectionType.SEL_BRUCH, false);

                if (aldenor.VDRAW.CL_aldenorVDRAW.IsPunktSymbol(m_clVdDocument, selEnt.Handle, base.Application.m_csDGMMatchPS)) AddEntityToSelection(selEnt.Handle, SelectionType.SEL_SONST, false);

                if (aldenor.VDRAW.CL_aldenorVDRAW.IsVDrawPoint(m_clVdDocument, selEnt.Handle)) AddEntityToSelection(selEnt.Handle, SelectionType.SEL_SONST, false);
            }

            // The boundary is added as the only SEL_RAND entry, even if it is not part of
            // clSelSet. With null, the method works like the overload without a boundary.
            if (clHdlPolyRand != null) AddEntityToSelection(clHdlPolyRand, SelectionType.SEL_RAND, false);

            aldenor.VDRAW.CL_aldenorVDRAW.HighLightEntities(m_clVdDocument, m_SS_Sonst, false);
            aldenor.VDRAW.CL_aldenorVDRAW.HighLightEntities(m_clVdDocument, m_SS_Bruch, false);
            aldenor.VDRAW.CL_aldenorVDRAW.HighLightEntities(m_clVdDocument, m_SS_Rand, false);

            //Kopie der selektierten Gruppe dem Namen nach in csDgmName temporär als Koo-Datei wegspeichern
            string strDgmSaveAsName = Path.Combine(base.Application.DefaultDataPath, Path.GetFileName(csDgmName));
            strDgmSaveAsName = Path.ChangeExtension(strDgmSaveAsName, ".koo");

            SaveSelectedEntities(strDgmSaveAsName);
            base.Application.m_csDGMMatchPS = strMatchPSSav;

            //cmd-Elemente entfernen
            Clear();

            try
            {
                // As above, exceptions reach the caller, and the error file is closed and the .koo
                // file removed in every case.
                if (Triangulation("Convert_SelectionSet")) DrawDialog();
            }
            finally
            {
                base.CloseErrorDatei("TriangulationOfSelectionSet");

                RemoveFiles(strDgmSaveAsName, 1044);
            }
        }
    }
}
