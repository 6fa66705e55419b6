/*
 * Gemeinsamer Teil der Importdialoge LandXML und REB: die Leser und die Übernahme in das DGM.
 *
 * LandXML: je Fläche <Surface name=".."> die Punkte <P id="..">N E Z</P> aus Definition/Pnts
 *   (Hochwert zuerst) und die Dreiecke <F>id id id</F> aus Definition/Faces; Dreiecke mit i="1"
 *   (unsichtbar) entfallen. Der Namensraum der Elemente spielt keine Rolle.
 * REB: Sätze fester Spalten (Spalte 1 = erstes Zeichen, Zahlen mit Dezimalpunkt), Satzart in 1-2:
 *   00  Überschrift, 3-80 Name des Datensatzes; beginnt einen neuen Datensatz
 *   45  Punkt: 3-9 Punktnummer, 10-20 Rechtswert, 21-31 Hochwert, 32-40 Höhe
 *   58  Dreieck: 3-9, 10-16, 17-23 die Punktnummern der drei Ecken
 *   Andere Satzarten werden überlesen; ohne 00-Satz ist die ganze Datei ein Datensatz.
 * Leere Auswahl = die erste Fläche bzw. der erste Datensatz.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using aldenor.GEO;
using aldenor.DGM_VD.Properties;

namespace aldenor.DGM_VD
{
    /// <summary>
    /// Leser für LandXML und REB und Übernahme der Punkte und Dreiecke in das DGM
    /// </summary>
    internal static class CL_aldenorDGM_Import
    {
        #region Übernahme

        /// <summary>
        /// Liest die Datei mit fnLeser, hängt Punkte und Dreiecke an das DGM an, benennt das Modell nach
        /// der Datei im Ordner csEnvPath und speichert es, wenn bSaveToFile; false (mit Meldung) bei Fehler
        /// </summary>
        internal static bool Importieren(CL_dorvoVioRAW clDgm, string csEnvPath, string csDatei, string csAuswahl, bool bSaveToFile,
            Action<string, string, List<KeyValuePair<string, Point3D>>, List<string[]>> fnLeser)
        {
            if (!File.Exists(csDatei)) return Fehler(string.Format("Die Datei {0} existiert nicht.", csDatei));

            List<KeyValuePair<string, Point3D>> vclPunkte = new List<KeyValuePair<string, Point3D>>();
            List<string[]> vvcsDreiecke = new List<string[]>();
            List<int[]> vvnDreiecke = new List<int[]>();
            try
            {
                fnLeser(csDatei, csAuswahl ?? string.Empty, vclPunkte, vvcsDreiecke);
                Dictionary<string, int> clIndex = new Dictionary<string, int>();
                for (int i = 0; i < vclPunkte.Count; i++) clIndex[vclPunkte[i].Key] = i;
                foreach (string[] vcs in vvcsDreiecke)
                {
                    int a = clIndex[vcs[0]], b = clIndex[vcs[1]], c = clIndex[vcs[2]];
                    Point3D p = vclPunkte[a].Value, q = vclPunkte[b].Value, r = vclPunkte[c].Value;
                    // gegen den Uhrzeigersinn
                    if ((q.X - p.X) * (r.Y - p.Y) - (q.Y - p.Y) * (r.X - p.X) < 0.0) { int h = b; b = c; c = h; }
                    vvnDreiecke.Add(new int[] { a, b, c });
                }
            }
            catch (Exception e)
            {
                return Fehler(string.Format("Die Datei {0} ist nicht lesbar: {1}", csDatei, e.Message));
            }
            if (vvnDreiecke.Count == 0)
                return Fehler(string.Format("Die Datei {0} enthält keine Fläche {1} mit Dreiecken.", csDatei, csAuswahl));

            int n0 = clDgm.Punkte.Count, n = 0;
            foreach (KeyValuePair<string, Point3D> kv in vclPunkte) clDgm.Punkte.AddNewPunkt(kv.Value, kv.Key, ref n);
            foreach (int[] vn in vvnDreiecke) clDgm.AddDreieck(n0 + vn[0], n0 + vn[1], n0 + vn[2]);

            clDgm.FileName_Pkt = Path.Combine(csEnvPath, Path.GetFileNameWithoutExtension(csDatei) + ".koo");
            if (bSaveToFile) clDgm.SaveDgmToFile();
            return true;
        }

        /// <summary>Füllt die Auswahl mit den Namen und wählt den ersten</summary>
        internal static void AuswahlFuellen(ComboBox clAuswahl, List<string> vcsNamen)
        {
            clAuswahl.Items.Clear();
            clAuswahl.Items.AddRange(vcsNamen.ToArray());
            clAuswahl.Text = vcsNamen.Count > 0 ? vcsNamen[0] : string.Empty;
        }

        private static bool Fehler(string csMeldung)
        {
            MessageBox.Show(csMeldung, dorvoVioRes.MSG_Titel_Error);
            return false;
        }

        #endregion Übernahme

        #region LandXML

        private static IEnumerable<XElement> Flaechen(XDocument clXml)
        {
            return clXml.Descendants().Where(x => x.Name.LocalName == "Surface");
        }

        private static string Name(XElement clFlaeche)
        {
            return (string)clFlaeche.Attribute("name") ?? string.Empty;
        }

        /// <summary>Namen der Flächen der LandXML-Datei (leer, wenn sie fehlt oder nicht lesbar ist)</summary>
        internal static List<string> LandXML_Flaechen(string csDatei)
        {
            try { return Flaechen(XDocument.Load(csDatei)).Select(Name).ToList(); }
            catch (Exception) { return new List<string>(); }
        }

        /// <summary>Liest Punkte (id, Lage) und Dreiecke (drei ids) der Fläche csAuswahl</summary>
        internal static void LeseLandXML(string csDatei, string csAuswahl, List<KeyValuePair<string, Point3D>> vclPunkte, List<string[]> vvcsDreiecke)
        {
            XElement clFlaeche = Flaechen(XDocument.Load(csDatei)).FirstOrDefault(x => csAuswahl.Length == 0 || Name(x) == csAuswahl);
            if (clFlaeche == null) return;
            foreach (XElement x in clFlaeche.Elements().Where(d => d.Name.LocalName == "Definition").Descendants())
            {
                if (x.Name.LocalName == "P")
                {
                    string[] vcs = Teile(x.Value);
                    vclPunkte.Add(new KeyValuePair<string, Point3D>((string)x.Attribute("id"), new Point3D(Zahl(vcs[1]), Zahl(vcs[0]), Zahl(vcs[2]))));
                }
                else if (x.Name.LocalName == "F" && (string)x.Attribute("i") != "1")
                    vvcsDreiecke.Add(Teile(x.Value));
            }
        }

        private static string[] Teile(string cs)
        {
            return cs.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        #endregion LandXML

        #region REB

        /// <summary>Feld der Spalten nVon bis nBis (ab 1), ohne Leerzeichen</summary>
        private static string Feld(string csZeile, int nVon, int nBis)
        {
            if (csZeile.Length < nVon) return string.Empty;
            return csZeile.Substring(nVon - 1, Math.Min(nBis, csZeile.Length) - nVon + 1).Trim();
        }

        private static double Zahl(string cs)
        {
            return double.Parse(cs, CultureInfo.InvariantCulture);
        }

        /// <summary>Namen der Datensätze (00-Sätze) der REB-Datei (leer, wenn sie fehlt)</summary>
        internal static List<string> REB_Datensaetze(string csDatei)
        {
            if (!File.Exists(csDatei)) return new List<string>();
            return File.ReadAllLines(csDatei).Where(z => Feld(z, 1, 2) == "00").Select(z => Feld(z, 3, 80)).ToList();
        }

        /// <summary>Liest Punkte (Nummer, Lage) und Dreiecke (drei Nummern) des Datensatzes csAuswahl</summary>
        internal static void LeseREB(string csDatei, string csAuswahl, List<KeyValuePair<string, Point3D>> vclPunkte, List<string[]> vvcsDreiecke)
        {
            int nDatensatz = 0;
            bool bAktiv = csAuswahl.Length == 0;
            foreach (string csZeile in File.ReadAllLines(csDatei))
            {
                string csArt = Feld(csZeile, 1, 2);
                if (csArt == "00")
                {
                    nDatensatz++;
                    bAktiv = csAuswahl.Length == 0 ? nDatensatz == 1 : Feld(csZeile, 3, 80) == csAuswahl;
                }
                else if (bAktiv && csArt == "45")
                    vclPunkte.Add(new KeyValuePair<string, Point3D>(Feld(csZeile, 3, 9),
                        new Point3D(Zahl(Feld(csZeile, 10, 20)), Zahl(Feld(csZeile, 21, 31)), Zahl(Feld(csZeile, 32, 40)))));
                else if (bAktiv && csArt == "58")
                    vvcsDreiecke.Add(new string[] { Feld(csZeile, 3, 9), Feld(csZeile, 10, 16), Feld(csZeile, 17, 23) });
            }
        }

        #endregion REB
    }
}
