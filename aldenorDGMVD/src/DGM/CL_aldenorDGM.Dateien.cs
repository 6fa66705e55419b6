/*
 * Dateien des Modells. Alle Namen leiten sich von FileName_Pkt ab (nur die Endung wechselt);
 * Zahlen stehen invariant (Punkt als Dezimaltrenner), Werte durch Leerzeichen getrennt,
 * Leerzeilen und Zeilen mit '#' am Anfang werden überlesen.
 *
 * Eingabedateien (SaveKooBrkRnd schreibt, LoadAndPrepareData liest):
 *   .koo  Punkte, eine Zeile je Punkt: "PunktNr X Y Z" (ohne Punktnummer nur "X Y Z";
 *         die letzten drei Werte sind immer X Y Z, alles davor ist die Punktnummer).
 *   .brk  Bruchkanten und Innenränder: eine Kopfzeile "BRK n" (Bruchkante) oder "IRND n"
 *         (Innenrand), danach n Zeilen "X Y Z". Ein geschlossenes Polygon wiederholt am Ende
 *         den ersten Stützpunkt.
 *   .rnd  Außenrand wie .brk mit der Kopfzeile "RND n".
 *
 * Modelldatei .dg1 (SaveDgmToFile schreibt, LoadKomplett liest), Zeilen in dieser Reihenfolge:
 *   DGM1 1
 *   FLAGS MitBruchkanten MitAussenrand MitInnenrand MitAttributen ImBksTrianguliert   (je 0/1)
 *   UCS X0 Y0 Z0 Winkel
 *   PKT n        dann n Zeilen "X Y Z Attribut Beruecksichtigen(0/1) [PunktNr]"
 *   TRI m        dann m Zeilen "i1 i2 i3" (Punktindizes ab 0)
 *   POLY k       dann k Zeilen "BRK|IRND c i1 ... ic" (Punktindizes des Polygons)
 *   RND c i1 ... ic    (nur wenn ein Außenrand vorhanden ist)
 *
 * RemoveFiles(Name, Maske) löscht die Dateien zu den gesetzten Bits:
 *   1 = .dg1, 2 = .dg3, 4 = .koo, 8 = .dg4x, 16 = .brk, 32 = .err, 1024 = .rnd
 *   (1044 = .koo + .brk + .rnd, die Eingabedateien).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using aldenor.GEO;

namespace aldenor.DGM
{
    public partial class CL_aldenorDGM
    {
        #region Dateinamen
        /// <summary>Punktdatei (.koo) des Modells; alle anderen Dateinamen leiten sich davon ab</summary>
        public string FileName_Pkt
        {
            get { return m_csFileName_Pkt; }
            set { m_csFileName_Pkt = value ?? ""; }
        }

        /// <summary>Modelldatei (.dg1)</summary>
        public string FileName_Dg1 { get { return DateiMitEndung(".dg1"); } }

        /// <summary>Differenzmodell der Massenberechnung (.dg3)</summary>
        public string FileName_Dg3 { get { return DateiMitEndung(".dg3"); } }

        /// <summary>Raster des dynamischen DGM (.dg4x)</summary>
        public string FileName_Dg4x { get { return DateiMitEndung(".dg4x"); } }

        /// <summary>Punkte (.koo)</summary>
        private string FileName_Koo { get { return DateiMitEndung(".koo"); } }

        /// <summary>Bruchkanten und Innenränder (.brk)</summary>
        private string FileName_Brk { get { return DateiMitEndung(".brk"); } }

        /// <summary>Außenrand (.rnd)</summary>
        private string FileName_Rnd { get { return DateiMitEndung(".rnd"); } }

        /// <summary>Fehlerdatei (.err)</summary>
        private string FileName_Err { get { return DateiMitEndung(".err"); } }

        /// <summary>FileName_Pkt mit der Endung csEndung, "" ohne FileName_Pkt</summary>
        private string DateiMitEndung(string csEndung)
        {
            return string.IsNullOrEmpty(m_csFileName_Pkt) ? "" : Path.ChangeExtension(m_csFileName_Pkt, csEndung);
        }
        #endregion Dateinamen

        #region RemoveFiles
        /// <summary>
        /// Löscht die Dateien zum Namen csFileName, deren Bit in nMaske gesetzt ist
        /// (1 .dg1, 2 .dg3, 4 .koo, 8 .dg4x, 16 .brk, 32 .err, 1024 .rnd).
        /// </summary>
        public void RemoveFiles(string csFileName, int nMaske)
        {
            if (string.IsNullOrEmpty(csFileName)) return;
            int[] vnBits = { 1, 2, 4, 8, 16, 32, 1024 };
            string[] vcsEndungen = { ".dg1", ".dg3", ".koo", ".dg4x", ".brk", ".err", ".rnd" };
            for (int i = 0; i < vnBits.Length; i++)
            {
                if ((nMaske & vnBits[i]) == 0) continue;
                string csDatei = Path.ChangeExtension(csFileName, vcsEndungen[i]);
                try
                {
                    if (File.Exists(csDatei)) File.Delete(csDatei);
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion RemoveFiles

        #region Eingabedateien KOO, BRK, RND
        /// <summary>Schreibt Punkte (.koo), Bruchkanten/Innenränder (.brk) und Außenrand (.rnd)</summary>
        public void SaveKooBrkRnd()
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            using (StreamWriter clKoo = new StreamWriter(FileName_Koo, false))
            {
                for (int i = 0; i < m_clPunkte.Count; i++)
                {
                    Point3D p = m_clPunkte[i].Koordinaten;
                    string csNr = m_clPunkte[i].PunktNr;
                    string csXYZ = string.Format(ci, "{0:R} {1:R} {2:R}", p.X, p.Y, p.Z);
                    clKoo.WriteLine(string.IsNullOrEmpty(csNr) ? csXYZ : csNr + " " + csXYZ);
                }
            }

            if (m_vclBruchkanten.Count > 0)
            {
                using (StreamWriter clBrk = new StreamWriter(FileName_Brk, false))
                {
                    foreach (CL_aldenorDGM_POLYGON clPoly in m_vclBruchkanten)
                        SchreibePolygon(clBrk, clPoly.PolyType == E_aldenorDGM_Poly.Innerrand ? "IRND" : "BRK", clPoly);
                }
            }
            else if (File.Exists(FileName_Brk))
                File.Delete(FileName_Brk);

            if (m_clRand != null && m_clRand.Count > 0)
            {
                using (StreamWriter clRnd = new StreamWriter(FileName_Rnd, false))
                    SchreibePolygon(clRnd, "RND", m_clRand);
            }
            else if (File.Exists(FileName_Rnd))
                File.Delete(FileName_Rnd);
        }

        /// <summary>Schreibt die Eingabedateien nach einer Bearbeitung neu</summary>
        public void UpdateKooBrkRnd()
        {
            SaveKooBrkRnd();
        }

        /// <summary>Kopfzeile und Stützpunkte eines Polygons</summary>
        private void SchreibePolygon(StreamWriter clWriter, string csKopf, CL_aldenorDGM_POLYGON clPoly)
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            clWriter.WriteLine(string.Format(ci, "{0} {1}", csKopf, clPoly.Count));
            for (int i = 0; i < clPoly.Count; i++)
            {
                Point3D p = m_clPunkte[clPoly[i]].Koordinaten;
                clWriter.WriteLine(string.Format(ci, "{0:R} {1:R} {2:R}", p.X, p.Y, p.Z));
            }
        }

        /// <summary>
        /// Liest die Eingabedateien (.koo, .brk, .rnd) zu FileName_Pkt in das (geleerte) Modell.
        /// Punkte, die in der Lage höchstens Application.m_dPktFangRadius auseinander liegen,
        /// werden zu einem Punkt zusammengefasst; mit MitDatencheck wird jeder solche Punkt in der
        /// Fehlerdatei gemeldet. Stützpunkte der Polygone werden auf die Punkte gefangen.
        /// Setzt MitBruchkanten, MitInnenrand und MitAussenrand nach den gelesenen Daten.
        /// </summary>
        public bool LoadAndPrepareData()
        {
            double dFang = m_clApplication != null ? Math.Max(0.0, m_clApplication.m_dPktFangRadius) : 0.0;
            m_clPunkte.Clear();
            m_vclDreiecke.Clear();
            m_vclBruchkanten.Clear();
            m_clRand = null;

            string csKoo = FileName_Koo;
            if (string.IsNullOrEmpty(csKoo) || !File.Exists(csKoo))
            {
                PrintMessage(string.Format("Punktdatei {0} nicht gefunden.", csKoo));
                return false;
            }

            // Fangraster für die Suche nach Nachbarpunkten
            double dZelle = dFang > 0.0 ? dFang : 1.0;
            Dictionary<long, List<int>> dicRaster = new Dictionary<long, List<int>>();
            Func<double, double, long> fnSchluessel = (x, y) =>
                ((long)Math.Floor(x / dZelle) * 73856093L) ^ ((long)Math.Floor(y / dZelle) * 19349663L);
            Func<Point3D, int> fnSuche = p =>
            {
                for (int dx = -1; dx <= 1; dx++)
                    for (int dy = -1; dy <= 1; dy++)
                    {
                        List<int> vnZelle;
                        if (!dicRaster.TryGetValue(fnSchluessel(p.X + dx * dZelle, p.Y + dy * dZelle), out vnZelle)) continue;
                        foreach (int n in vnZelle)
                            if (m_clPunkte[n].Koordinaten.Distance2D(p) <= dFang) return n;
                    }
                return -1;
            };
            Action<int> fnEintragen = n =>
            {
                long nKey = fnSchluessel(m_clPunkte[n].Koordinaten.X, m_clPunkte[n].Koordinaten.Y);
                List<int> vnZelle;
                if (!dicRaster.TryGetValue(nKey, out vnZelle)) dicRaster[nKey] = vnZelle = new List<int>();
                vnZelle.Add(n);
            };

            int nZeile = 0;
            int nDoppelt = 0;
            foreach (string csZeile in File.ReadAllLines(csKoo))
            {
                nZeile++;
                string csNr;
                Point3D p = LeseKoordinaten(csZeile, out csNr);
                if (p == null)
                {
                    if (csZeile.Trim().Length > 0 && !csZeile.TrimStart().StartsWith("#"))
                        PrintMessage(string.Format("{0}, Zeile {1}: ungültige Punktzeile \"{2}\"", Path.GetFileName(csKoo), nZeile, csZeile));
                    continue;
                }
                int nVorhanden = fnSuche(p);
                if (nVorhanden >= 0)
                {
                    nDoppelt++;
                    if (m_bMitDatencheck)
                        PrintMessage(string.Format(CultureInfo.InvariantCulture,
                            "Datencheck: Punkt {0} ({1:F3} {2:F3} {3:F3}) liegt im Fangradius von Punkt {4} und wird mit ihm zusammengefasst.",
                            csNr ?? ("Zeile " + nZeile), p.X, p.Y, p.Z, m_clPunkte[nVorhanden].PunktNr ?? ("Nr. " + (nVorhanden + 1))));
                    continue;
                }
                int nIndex = -1;
                m_clPunkte.AddNewPunkt(p, csNr, ref nIndex);
                fnEintragen(nIndex);
            }
            if (nDoppelt > 0)
                PrintMessage(string.Format("Datencheck: {0} doppelte Punkte zusammengefasst.", nDoppelt));

            // Polygone: Stützpunkte auf vorhandene Punkte fangen oder neu hinzufügen
            Func<PolyLine3D, E_aldenorDGM_Poly, CL_aldenorDGM_POLYGON> fnPolygon = (clLinie, eTyp) =>
            {
                CL_aldenorDGM_POLYGON clPoly = new CL_aldenorDGM_POLYGON(eTyp);
                foreach (Point3D p in clLinie)
                {
                    int n = fnSuche(p);
                    if (n < 0)
                    {
                        m_clPunkte.AddNewPunkt(p, null, ref n);
                        fnEintragen(n);
                    }
                    clPoly.Add(n);
                }
                bool bGeschlossen = clLinie.Closed || eTyp == E_aldenorDGM_Poly.eDgmPoly_Border;
                if (bGeschlossen && clPoly.Count > 2 && clPoly[0] != clPoly[clPoly.Count - 1]) clPoly.Add(clPoly[0]);
                return clPoly;
            };

            m_bMitBruchkanten = false;
            m_bMitInnenrand = false;
            m_bMitAussenrand = false;
            foreach (KeyValuePair<string, PolyLine3D> kvp in LesePolygone(FileName_Brk))
            {
                E_aldenorDGM_Poly eTyp = kvp.Key == "IRND" ? E_aldenorDGM_Poly.Innerrand : E_aldenorDGM_Poly.BruchkanteIn;
                CL_aldenorDGM_POLYGON clPoly = fnPolygon(kvp.Value, eTyp);
                if (clPoly.Count < 2 || (eTyp == E_aldenorDGM_Poly.Innerrand && clPoly.Count < 4))
                {
                    PrintMessage(string.Format("Datencheck: {0} mit weniger als {1} verschiedenen Punkten wird übergangen.", kvp.Key, eTyp == E_aldenorDGM_Poly.Innerrand ? 3 : 2));
                    continue;
                }
                m_vclBruchkanten.Add(clPoly);
                if (eTyp == E_aldenorDGM_Poly.Innerrand) m_bMitInnenrand = true;
                else m_bMitBruchkanten = true;
            }
            foreach (KeyValuePair<string, PolyLine3D> kvp in LesePolygone(FileName_Rnd))
            {
                CL_aldenorDGM_POLYGON clPoly = fnPolygon(kvp.Value, E_aldenorDGM_Poly.eDgmPoly_Border);
                if (clPoly.Count < 4)
                {
                    PrintMessage("Datencheck: Außenrand mit weniger als 3 verschiedenen Punkten wird übergangen.");
                    continue;
                }
                m_clRand = clPoly;
                m_bMitAussenrand = true;
                break;
            }

            if (m_clPunkte.Count < 3)
            {
                PrintMessage(string.Format("Zu wenige Punkte ({0}) für ein Dreiecksnetz.", m_clPunkte.Count));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Liest eine Koordinatenzeile: die letzten drei Werte sind X Y Z, alles davor die
        /// Punktnummer (null = keine). null bei einer leeren oder ungültigen Zeile.
        /// </summary>
        private static Point3D LeseKoordinaten(string csZeile, out string csNr)
        {
            csNr = null;
            string csText = csZeile.Trim();
            if (csText.Length == 0 || csText.StartsWith("#")) return null;
            string[] vcsTeile = csText.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (vcsTeile.Length < 3) return null;
            double x, y, z;
            CultureInfo ci = CultureInfo.InvariantCulture;
            int n = vcsTeile.Length;
            if (!double.TryParse(vcsTeile[n - 3], NumberStyles.Float, ci, out x) ||
                !double.TryParse(vcsTeile[n - 2], NumberStyles.Float, ci, out y) ||
                !double.TryParse(vcsTeile[n - 1], NumberStyles.Float, ci, out z))
                return null;
            if (n > 3) csNr = string.Join(" ", vcsTeile, 0, n - 3);
            return new Point3D(x, y, z);
        }

        /// <summary>Liest die Polygone einer .brk/.rnd-Datei (Kopf "BRK n", "IRND n" oder "RND n")</summary>
        private List<KeyValuePair<string, PolyLine3D>> LesePolygone(string csDatei)
        {
            List<KeyValuePair<string, PolyLine3D>> vclPolygone = new List<KeyValuePair<string, PolyLine3D>>();
            if (string.IsNullOrEmpty(csDatei) || !File.Exists(csDatei)) return vclPolygone;
            string[] vcsZeilen = File.ReadAllLines(csDatei);
            int i = 0;
            while (i < vcsZeilen.Length)
            {
                string[] vcsKopf = vcsZeilen[i++].Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                int nAnzahl;
                if (vcsKopf.Length < 2 || !int.TryParse(vcsKopf[1], out nAnzahl)) continue;
                string csArt = vcsKopf[0].ToUpperInvariant();
                PolyLine3D clLinie = new PolyLine3D();
                for (int k = 0; k < nAnzahl && i < vcsZeilen.Length; k++)
                {
                    string csNr;
                    Point3D p = LeseKoordinaten(vcsZeilen[i++], out csNr);
                    if (p != null) clLinie.Add(p);
                }
                if (clLinie.Count > 2 && clLinie[0].X == clLinie[clLinie.Count - 1].X && clLinie[0].Y == clLinie[clLinie.Count - 1].Y)
                    clLinie.Closed = true;
                vclPolygone.Add(new KeyValuePair<string, PolyLine3D>(csArt, clLinie));
            }
            return vclPolygone;
        }
        #endregion Eingabedateien KOO, BRK, RND

        #region Modelldatei DG1
        /// <summary>Schreibt das Modell in die Modelldatei FileName_Dg1</summary>
        public DGM_Result SaveDgmToFile()
        {
            string csDatei = FileName_Dg1;
            if (string.IsNullOrEmpty(csDatei)) return DGM_Result.ERR_DGM_WriteFile;
            CultureInfo ci = CultureInfo.InvariantCulture;
            try
            {
                using (StreamWriter w = new StreamWriter(csDatei, false))
                {
                    w.WriteLine("DGM1 1");
                    w.WriteLine(string.Format("FLAGS {0} {1} {2} {3} {4}", m_bMitBruchkanten ? 1 : 0, m_bMitAussenrand ? 1 : 0,
                        m_bMitInnenrand ? 1 : 0, m_bMitAttributen ? 1 : 0, m_bImBksTrianguliert ? 1 : 0));
                    w.WriteLine("UCS " + m_clUCS.ToText());
                    w.WriteLine(string.Format(ci, "PKT {0}", m_clPunkte.Count));
                    for (int i = 0; i < m_clPunkte.Count; i++)
                    {
                        CL_aldenorDGM_Punkt clPkt = m_clPunkte[i];
                        Point3D p = clPkt.Koordinaten;
                        string csZeile = string.Format(ci, "{0:R} {1:R} {2:R} {3:R} {4}", p.X, p.Y, p.Z, clPkt.Attribut, clPkt.Beruecksichtigen ? 1 : 0);
                        if (!string.IsNullOrEmpty(clPkt.PunktNr)) csZeile += " " + clPkt.PunktNr;
                        w.WriteLine(csZeile);
                    }
                    int nAnzahl = 0;
                    foreach (CL_aldenorDGM_TRIANG clDr in m_vclDreiecke) if (clDr.m_lIndPkt1 >= 0) nAnzahl++;
                    w.WriteLine(string.Format(ci, "TRI {0}", nAnzahl));
                    foreach (CL_aldenorDGM_TRIANG clDr in m_vclDreiecke)
                        if (clDr.m_lIndPkt1 >= 0)
                            w.WriteLine(string.Format(ci, "{0} {1} {2}", clDr.m_lIndPkt1, clDr.m_lIndPkt2, clDr.m_lIndPkt3));
                    w.WriteLine(string.Format(ci, "POLY {0}", m_vclBruchkanten.Count));
                    foreach (CL_aldenorDGM_POLYGON clPoly in m_vclBruchkanten)
                        w.WriteLine(PolygonZeile(clPoly.PolyType == E_aldenorDGM_Poly.Innerrand ? "IRND" : "BRK", clPoly));
                    if (m_clRand != null && m_clRand.Count > 0)
                        w.WriteLine(PolygonZeile("RND", m_clRand));
                }
            }
            catch (Exception e)
            {
                PrintMessage(string.Format("Modelldatei {0} konnte nicht geschrieben werden: {1}", csDatei, e.Message));
                return DGM_Result.ERR_DGM_WriteFile;
            }
            return DGM_Result.OK;
        }

        /// <summary>Ein Polygon als Zeile "Art Anzahl Index ..."</summary>
        private static string PolygonZeile(string csArt, CL_aldenorDGM_POLYGON clPoly)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(csArt).Append(' ').Append(clPoly.Count);
            for (int i = 0; i < clPoly.Count; i++) sb.Append(' ').Append(clPoly[i]);
            return sb.ToString();
        }

        /// <summary>
        /// Lädt das komplette Modell (Punkte, Dreiecke, Bruchkanten, Ränder, Merker) aus FileName_Dg1.
        /// Mit bMitFehlerdatei wird dabei die Fehlerdatei geöffnet und geschlossen.
        /// FALSE, wenn die Datei fehlt oder nicht lesbar ist (das Modell ist dann leer).
        /// </summary>
        public bool LoadKomplett(bool bMitFehlerdatei)
        {
            if (bMitFehlerdatei) OpenErrorDatei("LoadKomplett");
            try
            {
                return LeseDg1(FileName_Dg1);
            }
            finally
            {
                if (bMitFehlerdatei) CloseErrorDatei("LoadKomplett");
            }
        }

        /// <summary>Liest die Modelldatei csDatei</summary>
        private bool LeseDg1(string csDatei)
        {
            DatenLeeren();
            if (string.IsNullOrEmpty(csDatei) || !File.Exists(csDatei))
            {
                PrintMessage(string.Format("Modelldatei {0} nicht gefunden.", csDatei));
                return false;
            }
            CultureInfo ci = CultureInfo.InvariantCulture;
            char[] vcTrenner = new char[] { ' ', '\t' };
            try
            {
                string[] vcsZeilen = File.ReadAllLines(csDatei);
                int i = 0;
                Func<string[]> fnNaechste = () =>
                {
                    while (i < vcsZeilen.Length)
                    {
                        string csZeile = vcsZeilen[i++].Trim();
                        if (csZeile.Length > 0 && !csZeile.StartsWith("#")) return csZeile.Split(vcTrenner, StringSplitOptions.RemoveEmptyEntries);
                    }
                    throw new InvalidDataException("unerwartetes Dateiende");
                };
                string[] t = fnNaechste();
                if (t[0] != "DGM1") throw new InvalidDataException("keine DGM-Modelldatei");
                t = fnNaechste();
                m_bMitBruchkanten = t[1] == "1";
                m_bMitAussenrand = t[2] == "1";
                m_bMitInnenrand = t[3] == "1";
                m_bMitAttributen = t[4] == "1";
                m_bImBksTrianguliert = t[5] == "1";
                t = fnNaechste();
                m_clUCS.FromText(t, 1);
                t = fnNaechste();
                int nPunkte = int.Parse(t[1], ci);
                for (int k = 0; k < nPunkte; k++)
                {
                    t = fnNaechste();
                    Point3D p = new Point3D(double.Parse(t[0], ci), double.Parse(t[1], ci), double.Parse(t[2], ci));
                    CL_aldenorDGM_Punkt clPkt = new CL_aldenorDGM_Punkt(p, t.Length > 5 ? string.Join(" ", t, 5, t.Length - 5) : null);
                    clPkt.Attribut = double.Parse(t[3], ci);
                    clPkt.Beruecksichtigen = t[4] != "0";
                    m_clPunkte.Add(clPkt);
                }
                t = fnNaechste();
                int nDreiecke = int.Parse(t[1], ci);
                for (int k = 0; k < nDreiecke; k++)
                {
                    t = fnNaechste();
                    m_vclDreiecke.Add(new CL_aldenorDGM_TRIANG(int.Parse(t[0], ci), int.Parse(t[1], ci), int.Parse(t[2], ci)));
                }
                t = fnNaechste();
                int nPolygone = int.Parse(t[1], ci);
                for (int k = 0; k < nPolygone; k++)
                    m_vclBruchkanten.Add(LiesPolygonZeile(fnNaechste()));
                while (i < vcsZeilen.Length)
                {
                    string csZeile = vcsZeilen[i++].Trim();
                    if (csZeile.StartsWith("RND")) m_clRand = LiesPolygonZeile(csZeile.Split(vcTrenner, StringSplitOptions.RemoveEmptyEntries));
                }
                KantenAufbauen();
                return true;
            }
            catch (Exception e)
            {
                PrintMessage(string.Format("Modelldatei {0} ist nicht lesbar: {1}", csDatei, e.Message));
                m_clPunkte.Clear();
                m_vclDreiecke.Clear();
                m_vclBruchkanten.Clear();
                m_clRand = null;
                return false;
            }
        }

        /// <summary>Polygon aus einer Zeile "Art Anzahl Index ..."</summary>
        private static CL_aldenorDGM_POLYGON LiesPolygonZeile(string[] t)
        {
            E_aldenorDGM_Poly eTyp = t[0] == "IRND" ? E_aldenorDGM_Poly.Innerrand
                : t[0] == "RND" ? E_aldenorDGM_Poly.eDgmPoly_Border : E_aldenorDGM_Poly.BruchkanteIn;
            CL_aldenorDGM_POLYGON clPoly = new CL_aldenorDGM_POLYGON(eTyp);
            int nAnzahl = int.Parse(t[1], CultureInfo.InvariantCulture);
            for (int k = 0; k < nAnzahl; k++) clPoly.Add(int.Parse(t[2 + k], CultureInfo.InvariantCulture));
            return clPoly;
        }
        #endregion Modelldatei DG1

        #region Dateidialoge
        /// <summary>Speichern-Dialog für die Punktdatei (.koo); setzt FileName_Pkt bei OK</summary>
        public bool QueryKooDateinameForOutput(string csTitel, string csPfad)
        {
            string csDatei = DateiDialog(false, csTitel, csPfad, "Punktdateien (*.koo)|*.koo|Alle Dateien (*.*)|*.*", "koo");
            if (csDatei == null) return false;
            FileName_Pkt = Path.ChangeExtension(csDatei, ".koo");
            return true;
        }

        /// <summary>Speichern-Dialog für die Modelldatei (.dg1); setzt FileName_Pkt (und damit FileName_Dg1) bei OK</summary>
        public bool QueryDateinameForOutput(string csTitel, string csPfad)
        {
            string csDatei = DateiDialog(false, csTitel, csPfad, "DGM-Dateien (*.dg1)|*.dg1|Alle Dateien (*.*)|*.*", "dg1");
            if (csDatei == null) return false;
            FileName_Pkt = Path.ChangeExtension(csDatei, ".koo");
            return true;
        }

        /// <summary>Öffnen-Dialog für eine vorhandene Modelldatei (.dg1); setzt FileName_Pkt bei OK</summary>
        public bool QueryDateinameForInput(string csTitel, string csPfad)
        {
            string csDatei = DateiDialog(true, csTitel, csPfad, "DGM-Dateien (*.dg1)|*.dg1|Alle Dateien (*.*)|*.*", "dg1");
            if (csDatei == null) return false;
            FileName_Pkt = Path.ChangeExtension(csDatei, ".koo");
            return true;
        }

        /// <summary>Zeigt den Öffnen- oder Speichern-Dialog; der gewählte Dateiname oder null</summary>
        private string DateiDialog(bool bOeffnen, string csTitel, string csPfad, string csFilter, string csEndung)
        {
            System.Windows.Forms.FileDialog clDlg = bOeffnen
                ? (System.Windows.Forms.FileDialog)new System.Windows.Forms.OpenFileDialog()
                : new System.Windows.Forms.SaveFileDialog();
            using (clDlg)
            {
                clDlg.Title = csTitel;
                clDlg.Filter = csFilter;
                clDlg.DefaultExt = csEndung;
                clDlg.AddExtension = true;
                clDlg.CheckFileExists = bOeffnen;
                if (!string.IsNullOrEmpty(csPfad) && Directory.Exists(csPfad)) clDlg.InitialDirectory = csPfad;
                if (!bOeffnen) clDlg.FileName = BaseName;
                if (clDlg.ShowDialog() != System.Windows.Forms.DialogResult.OK || string.IsNullOrEmpty(clDlg.FileName))
                    return null;
                return clDlg.FileName;
            }
        }

        /// <summary>
        /// Fragt eine Modelldatei ab und lädt sie (LoadKomplett(bMitFehlerdatei));
        /// mit bOpenErrDatei läuft das Laden in der Fehlerdatei des Befehls csCmdName.
        /// </summary>
        public bool QueryAndLoad(string csTitel, string csPfad, string csCmdName, bool bOpenErrDatei, bool bMitFehlerdatei)
        {
            if (!QueryDateinameForInput(csTitel, csPfad)) return false;
            if (bOpenErrDatei) OpenErrorDatei(csCmdName);
            bool bResult = LoadKomplett(bMitFehlerdatei);
            if (bOpenErrDatei) CloseErrorDatei(csCmdName);
            return bResult;
        }
        #endregion Dateidialoge
    }
}
