/*
 * Parameter zum Versetzen einer 3D-Polylinie: Layer, Farbindex, horizontaler und vertikaler
 * Abstand, Schrittweite, Art des Ausdünnens mit Toleranz bzw. Winkel, dazu ob Hilfslinien und
 * die Ausgangspolylinie gezeichnet werden. Bearbeitet wird eine Kopie der übergebenen Parameter;
 * OffsetParameter liefert sie nach OK.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using aldenor.DGM_VD.Properties;
using aldenor.VDRAW;

namespace aldenor.DGM_VD
{
    public partial class Frm_aldenorDGM_Poly3D_Versetzen : Form
    {
        #region Membervariablen

        /// <summary>
        /// Holds the dialog's own copy made by Kopie. Edits land here, and OffsetParameter hands
        /// this same object back to the caller.
        /// </summary>
        private CL_aldenorPolyOffsetParameter m_clParameter = null;
        /// <summary>
        /// The two drawing options do not come from the parameters. Each new dialog starts with
        /// guide lines on and the source polyline off.
        /// </summary>
        private bool m_bPlotHilfslinien = true;
        private bool m_bPlotPolygon = false;

        #endregion Membervariablen

        #region Konstruktor

        /// <summary>
        /// Fills the controls from the copy. Numbers are written with the invariant culture, so 2.5
        /// shows as "2.5" and not "2,5". WertLesen parses with that same culture and can read the
        /// text back.
        /// </summary>
        public Frm_aldenorDGM_Poly3D_Versetzen(CL_dorvoVioRAW clDgm, CL_aldenorPolyOffsetParameter clParameter)
        {
            InitializeComponent();
            m_clParameter = Kopie(clParameter);

            EDT_Layer.Text = m_clParameter.m_csLayer;
            // Setting a NumericUpDown value outside Minimum..Maximum throws, so the stored index
            // is clamped first. With a range of 0..256, 300 becomes 256 and -1 becomes 0.
            NUM_Farbindex.Value = Math.Max(NUM_Farbindex.Minimum, Math.Min(NUM_Farbindex.Maximum, m_clParameter.m_nColorIndex));
            EDT_HorizDist.Text = m_clParameter.m_dHorizDist.ToString(CultureInfo.InvariantCulture);
            EDT_VertDist.Text = m_clParameter.m_dVertDist.ToString(CultureInfo.InvariantCulture);
            EDT_Step.Text = m_clParameter.m_dStep.ToString(CultureInfo.InvariantCulture);
            CB_Ausduennen.SelectedIndex = (int)m_clParameter.m_eAusduennen;
            EDT_Toleranz.Text = m_clParameter.m_dToleranz.ToString(CultureInfo.InvariantCulture);
            EDT_MaxWkl.Text = m_clParameter.m_dMaxWkl.ToString(CultureInfo.InvariantCulture);
            CHK_Hilfslinien.Checked = m_bPlotHilfslinien;
            CHK_Polygon.Checked = m_bPlotPolygon;
        }

        #endregion Konstruktor

        #region Properties

        /// <summary>
        /// Die bearbeitete Kopie der Parameter
        /// </summary>
        public CL_aldenorPolyOffsetParameter OffsetParameter
        {
            // After Cancel this still holds the unchanged copy of the input values, not any edited
            // ones.
            get { return m_clParameter; }
        }

        /// <summary>
        /// Hilfslinien zwischen Ausgangs- und versetzter Polylinie zeichnen
        /// </summary>
        public bool PlotHilfslinien
        {
            get { return m_bPlotHilfslinien; }
        }

        /// <summary>
        /// Ausgangspolylinie löschen und neu zeichnen
        /// </summary>
        public bool PlotPolygon
        {
            get { return m_bPlotPolygon; }
        }

        #endregion Properties

        #region Ereignismethoden

        /// <summary>
        /// The short-circuiting || reads the fields in order and stops at the first bad one. The
        /// layer name is checked next. The copy is written only after every check passes, so a
        /// rejected OK leaves it untouched.
        /// </summary>
        private void BUT_Ok_Click(object sender, EventArgs e)
        {
            double dHoriz, dVert, dStep, dToleranz, dMaxWkl;
            if (!WertLesen(EDT_HorizDist, out dHoriz) || !WertLesen(EDT_VertDist, out dVert)
                || !WertLesen(EDT_Step, out dStep) || !WertLesen(EDT_Toleranz, out dToleranz)
                || !WertLesen(EDT_MaxWkl, out dMaxWkl))
                return;

            // Ein leerer Layer bedeutet: aktueller Layer
            string csLayer = EDT_Layer.Text.Trim();
            // An empty name skips the check. A null result from CheckLayerName counts as an
            // illegal name.
            if (csLayer.Length > 0 && CL_aldenorVDRAW.CheckLayerName(csLayer) == null)
            {
                MessageBox.Show(dorvoVioRes.ERR_IllegalLayerName, dorvoVioRes.MSG_Titel_Error);
                EDT_Layer.Focus();
                return;
            }

            m_clParameter.m_csLayer = csLayer;
            m_clParameter.m_nColorIndex = (int)NUM_Farbindex.Value;
            m_clParameter.m_dHorizDist = dHoriz;
            m_clParameter.m_dVertDist = dVert;
            m_clParameter.m_dStep = dStep;
            m_clParameter.m_eAusduennen = (CL_aldenorPolyOffsetParameter.eAusduennen)CB_Ausduennen.SelectedIndex;
            m_clParameter.m_dToleranz = dToleranz;
            m_clParameter.m_dMaxWkl = dMaxWkl;
            m_bPlotHilfslinien = CHK_Hilfslinien.Checked;
            m_bPlotPolygon = CHK_Polygon.Checked;

            // Setting DialogResult before Close makes ShowDialog return OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void BUT_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion Ereignismethoden

        #region Hilfsmethoden

        /// <summary>
        /// Liest eine Zahl (Dezimalpunkt); bei Fehler Meldung und Fokus auf das Feld
        /// </summary>
        private bool WertLesen(TextBox clEdit, out double dWert)
        {
            // NumberStyles.Float allows surrounding spaces, a sign, a decimal point and an
            // exponent, but no thousands separator. With the invariant culture, "1.5e2" gives 150
            // and "1,5" fails.
            if (Double.TryParse(clEdit.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out dWert))
                return true;
            MessageBox.Show(dorvoVioRes.ERR_IllegalValue, dorvoVioRes.MSG_Titel_Error);
            clEdit.Focus();
            return false;
        }

        /// <summary>
        /// Copies field by field, including fields this dialog never shows, such as pen width,
        /// side, polyline and generalisation. Those values pass through unchanged.
        /// </summary>
        private static CL_aldenorPolyOffsetParameter Kopie(CL_aldenorPolyOffsetParameter clVon)
        {
            CL_aldenorPolyOffsetParameter clNeu = new CL_aldenorPolyOffsetParameter();
            clNeu.m_csLayer = clVon.m_csLayer;
            clNeu.m_nColorIndex = clVon.m_nColorIndex;
            clNeu.m_dPenWidth = clVon.m_dPenWidth;
            clNeu.m_bDoLinksVomPolygon = clVon.m_bDoLinksVomPolygon;
            clNeu.m_dStep = clVon.m_dStep;
            clNeu.m_dHorizDist = clVon.m_dHorizDist;
            clNeu.m_dVertDist = clVon.m_dVertDist;
            clNeu.m_eAusduennen = clVon.m_eAusduennen;
            clNeu.m_dMaxWkl = clVon.m_dMaxWkl;
            clNeu.m_dToleranz = clVon.m_dToleranz;
            clNeu.m_clPoly = clVon.m_clPoly;
            clNeu.m_bGeneralisieren = clVon.m_bGeneralisieren;
            clNeu.m_dGeneralisierungsRadius = clVon.m_dGeneralisierungsRadius;
            return clNeu;
        }

        #endregion Hilfsmethoden
    }
}
