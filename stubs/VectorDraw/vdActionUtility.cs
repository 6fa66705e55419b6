// Stand-in for the VectorDraw CAD component, written from its callers only.
//
// The command-line requests of a document (vdDocument.ActionUtility). One typed line answers
// one request:
// - end of input or "ESC": cancel; an empty line: Enter;
// - a keyword given to SetAcceptedStringValues as "Key;description" is answered by the key (any
//   case) or by its capital letters (e.g. "SO" for "SOnstige"); the key is returned. The
//   keywords and the default hold for the next request only;
// - a point is "x,y" or "x,y,z" (invariant culture, z = 0 when left out); with osnapMode END
//   it snaps to the nearest vertex within the pick distance;
// - an entity pick is a typed point: the entity nearest to it within the pick distance;
// - a window selection is two typed corners (entities lying completely inside).
// A line that does not fit the request is answered with a message and asked again.
using System;
using System.Globalization;
using VectorDraw.Actions;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Professional.vdObjects
{
    /// <summary>Command-line requests of a document.</summary>
    public partial class vdActionUtility
    {
        private enum eArt { Abbruch, Enter, Schluesselwort, Punkt, Zahl, Text }

        private readonly vdDocument m_clDocument;
        private string[] m_vcsWerte;
        private object m_objDefault;

        // Ergebnis der letzten Anfrage
        private string m_csText;
        private gPoint m_clPunkt;
        private double m_dZahl;

        internal vdActionUtility(vdDocument clDocument)
        {
            m_clDocument = clDocument;
        }

        /// <summary>Keywords ("Key;description") and the Enter default for the next request.</summary>
        public void SetAcceptedStringValues(string[] vcsValues, object objDefaultValue)
        {
            m_vcsWerte = vcsValues;
            m_objDefault = objDefaultValue;
        }

        /// <summary>Text: null on cancel, the default (or "") on Enter, the key for a keyword,
        /// else the typed text.</summary>
        public string getUserString()
        {
            object objDefault = m_objDefault;
            switch (Lesen(false, false))
            {
                case eArt.Abbruch: return null;
                case eArt.Enter: return (objDefault == null) ? string.Empty : objDefault.ToString();
                default: return m_csText;
            }
        }

        /// <summary>A gPoint, the key of a keyword, the default on Enter, or null on cancel.</summary>
        public object getUserPoint()
        {
            object objDefault = m_objDefault;
            switch (Lesen(true, false))
            {
                case eArt.Punkt: return m_clPunkt;
                case eArt.Schluesselwort: return m_csText;
                case eArt.Enter: return objDefault;
                default: return null;
            }
        }

        /// <summary>A point: Success, Cancel, RTNONE (Enter) or KeyWord.</summary>
        public StatusCode getUserPoint(out gPoint clPoint)
        {
            eArt eErgebnis = Lesen(true, false);
            clPoint = (eErgebnis == eArt.Punkt) ? m_clPunkt : null;
            return Status(eErgebnis);
        }

        /// <summary>A point with a rubber band from the reference point (same as getUserPoint).</summary>
        public object getUserRefPoint(gPoint clReference)
        {
            return getUserPoint();
        }

        /// <summary>A number: Success, Cancel, RTNONE (Enter) or KeyWord.</summary>
        public StatusCode getUserDouble(out double dValue)
        {
            eArt eErgebnis = Lesen(false, true);
            dValue = (eErgebnis == eArt.Zahl) ? m_dZahl : 0.0;
            return Status(eErgebnis);
        }

        /// <summary>An entity picked by a typed point: Success with the entity, Error when none
        /// is near (figure null), Cancel, RTNONE (Enter) or KeyWord.</summary>
        public StatusCode getUserEntity(out vdFigure clFigure, out gPoint clPickPoint)
        {
            clFigure = null;
            clPickPoint = null;
            eArt eErgebnis = Lesen(true, false, false);
            if (eErgebnis != eArt.Punkt) return Status(eErgebnis);
            clPickPoint = m_clPunkt;
            clFigure = m_clDocument.NaechstesObjekt(m_clPunkt);
            return (clFigure == null) ? StatusCode.Error : StatusCode.Success;
        }

        /// <summary>Window selection by two typed corners, also kept as the selection
        /// "VDRAW_PREVIOUS_SELSET"; null on cancel or Enter.</summary>
        public vdSelection getUserSelection()
        {
            if (Lesen(true, false) != eArt.Punkt) return null;
            gPoint clEcke1 = m_clPunkt;
            m_clDocument.Prompt("\r\nGegenüberliegende Ecke: ");
            eArt eErgebnis = Lesen(true, false);
            m_clDocument.Prompt(null);
            if (eErgebnis != eArt.Punkt) return null;
            vdSelection clSel = m_clDocument.Selections.Add("VDRAW_PREVIOUS_SELSET");
            foreach (vdFigure clFigure in m_clDocument.Fenster(clEcke1, m_clPunkt, 0.0, true))
                clSel.AddItem(clFigure);
            return clSel;
        }

        private static StatusCode Status(eArt eErgebnis)
        {
            switch (eErgebnis)
            {
                case eArt.Abbruch: return StatusCode.Cancel;
                case eArt.Enter: return StatusCode.RTNONE;
                case eArt.Schluesselwort: return StatusCode.KeyWord;
                default: return StatusCode.Success;
            }
        }

        /// <summary>Reads lines until one fits the request; the keywords are used up.</summary>
        private eArt Lesen(bool bPunkt, bool bZahl, bool bFang = true)
        {
            string[] vcsWerte = m_vcsWerte;
            m_vcsWerte = null;
            m_objDefault = null;
            while (true)
            {
                string csZeile = m_clDocument.ZeileLesen();
                if (csZeile == null) return eArt.Abbruch;
                if (csZeile.Length == 0) return eArt.Enter;
                m_csText = Schluesselwort(vcsWerte, csZeile);
                if (m_csText != null) return eArt.Schluesselwort;
                m_csText = csZeile;
                if (bPunkt && PunktLesen(csZeile, out m_clPunkt))
                {
                    if (bFang && (m_clDocument.osnapMode & OsnapMode.END) != 0)
                        m_clPunkt = m_clDocument.NaechsterEndpunkt(m_clPunkt) ?? m_clPunkt;
                    return eArt.Punkt;
                }
                if (bZahl && double.TryParse(csZeile, NumberStyles.Float, CultureInfo.InvariantCulture, out m_dZahl))
                    return eArt.Zahl;
                if (!bPunkt && !bZahl) return eArt.Text;
                m_clDocument.Meldung(bPunkt ? "Punkt (x,y oder x,y,z) erwartet." : "Zahl erwartet.");
            }
        }

        /// <summary>The key matching the input (whole key or its capital letters, any case), or null.</summary>
        private static string Schluesselwort(string[] vcsWerte, string csEingabe)
        {
            if (vcsWerte == null) return null;
            foreach (string csWert in vcsWerte)
            {
                string csKey = Key(csWert);
                if (csKey.Length > 0 && string.Equals(csKey, csEingabe, StringComparison.OrdinalIgnoreCase)) return csKey;
            }
            foreach (string csWert in vcsWerte)
            {
                string csKey = Key(csWert), csKurz = string.Empty;
                foreach (char c in csKey) if (char.IsUpper(c)) csKurz += c;
                if (csKurz.Length > 0 && string.Equals(csKurz, csEingabe, StringComparison.OrdinalIgnoreCase)) return csKey;
            }
            return null;
        }

        private static string Key(string csWert)
        {
            if (string.IsNullOrEmpty(csWert)) return string.Empty;
            int n = csWert.IndexOf(';');
            return (n < 0) ? csWert : csWert.Substring(0, n);
        }

        private static bool PunktLesen(string csZeile, out gPoint clPunkt)
        {
            clPunkt = null;
            string[] vcsTeile = csZeile.Split(',');
            if (vcsTeile.Length < 2 || vcsTeile.Length > 3) return false;
            double[] ad = new double[3];
            for (int i = 0; i < vcsTeile.Length; i++)
                if (!double.TryParse(vcsTeile[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out ad[i])) return false;
            clPunkt = new gPoint(ad[0], ad[1], ad[2]);
            return true;
        }
    }
}
