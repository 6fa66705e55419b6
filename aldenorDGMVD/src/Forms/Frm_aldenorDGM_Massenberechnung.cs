/*
 * Parameter der Massenberechnung, nicht modal: der Aufrufer zeigt den Dialog mit Show(), wartet
 * auf Closed und liest dann DialogResult und DefinedParameter. Bearbeitet wird eine Kopie der
 * Parameter mit eigenem Raster; eine geänderte Rasterweite teilt die Ausdehnung des Rasters neu
 * ein. Schliessen ohne OK gilt als Abbruch.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using aldenor.DGM;
using aldenor.DGM_VD.Properties;
using aldenor.GEO;

namespace aldenor.DGM_VD
{
    public partial class Frm_aldenorDGM_Massenberechnung : Form
    {
        #region Membervariablen

        /// <summary>
        /// Working copy edited by this dialog; the caller's object is left alone, and the result is
        /// read through DefinedParameter.
        /// </summary>
        private CL_aldenorDGM_Parameter_Massen m_clParameter = null;

        #endregion Membervariablen

        #region Konstruktor

        public Frm_aldenorDGM_Massenberechnung(CL_dorvoVioRAW clDgm, CL_aldenorDGM_Parameter_Massen clParameter)
        {
            InitializeComponent();
            // The grid is replaced with a new object from RasterKopie, so the count and step
            // changes made on OK touch only this dialog's grid.
            m_clParameter = clParameter.Clone();
            if (clParameter.m_clGridNet != null) m_clParameter.m_clGridNet = RasterKopie(clParameter.m_clGridNet);

            CHK_MitRaster.Checked = m_clParameter.m_bMitRaster;
            CHK_DrawRaster.Checked = m_clParameter.m_bDrawRaster;
            CHK_DrawAufAbtrag.Checked = m_clParameter.m_bDrawAufAbtrag;
            CHK_CreateDG3.Checked = m_clParameter.m_bCreateDG3;
            CHK_CreateREB22.Checked = m_clParameter.m_bCreateREB22;
            EDT_TextHoehe.Text = m_clParameter.m_dTextHoehe.ToString(CultureInfo.InvariantCulture);
            if (m_clParameter.m_clGridNet != null)
            {
                EDT_StepRX.Text = m_clParameter.m_clGridNet.Step_RX.ToString(CultureInfo.InvariantCulture);
                EDT_StepHY.Text = m_clParameter.m_clGridNet.Step_HY.ToString(CultureInfo.InvariantCulture);
            }
            // Without a grid the step fields stay empty and disabled, and BUT_Ok_Click does not
            // read them.
            EDT_StepRX.Enabled = EDT_StepHY.Enabled = (m_clParameter.m_clGridNet != null);
            // CHK_MitRaster_CheckedChanged keeps this in step with CHK_MitRaster; the checked
            // state of CHK_DrawRaster is still saved while it is disabled.
            CHK_DrawRaster.Enabled = CHK_MitRaster.Checked;
        }

        #endregion Konstruktor

        #region Properties

        /// <summary>
        /// Die im Dialog festgelegten Parameter (eine Kopie der übergebenen)
        /// </summary>
        public CL_aldenorDGM_Parameter_Massen DefinedParameter
        {
            // After Cancel or closing through the window this is still the unchanged copy, because
            // fields are only written on a valid OK.
            get { return m_clParameter; }
        }

        #endregion Properties

        #region Ereignismethoden

        private void CHK_MitRaster_CheckedChanged(object sender, EventArgs e)
        {
            CHK_DrawRaster.Enabled = CHK_MitRaster.Checked;
        }

        /// <summary>
        /// Every field is validated before the first assignment, so a rejected value leaves the
        /// copy untouched and the dialog open, with the focus on that field.
        /// </summary>
        private void BUT_Ok_Click(object sender, EventArgs e)
        {
            // The steps start at 0 only so they are definitely assigned when there is no grid;
            // they are used only together with the grid.
            double dTextHoehe, dStepRX = 0.0, dStepHY = 0.0;
            if (!WertLesen(EDT_TextHoehe, out dTextHoehe)) return;
            aldenorGridNet clRaster = m_clParameter.m_clGridNet;
            if (clRaster != null && (!WertLesen(EDT_StepRX, out dStepRX) || !WertLesen(EDT_StepHY, out dStepHY))) return;

            m_clParameter.m_bMitRaster = CHK_MitRaster.Checked;
            m_clParameter.m_bDrawRaster = CHK_DrawRaster.Checked;
            m_clParameter.m_bDrawAufAbtrag = CHK_DrawAufAbtrag.Checked;
            m_clParameter.m_bCreateDG3 = CHK_CreateDG3.Checked;
            m_clParameter.m_bCreateREB22 = CHK_CreateREB22.Checked;
            m_clParameter.m_dTextHoehe = dTextHoehe;
            if (clRaster != null)
            {
                // gleiche Ausdehnung, neu eingeteilt
                clRaster.Count_RX = Einteilung(clRaster.Count_RX * clRaster.Step_RX, dStepRX, clRaster.Count_RX);
                clRaster.Count_HY = Einteilung(clRaster.Count_HY * clRaster.Step_HY, dStepHY, clRaster.Count_HY);
                clRaster.Step_RX = dStepRX;
                clRaster.Step_HY = dStepHY;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void BUT_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Close() from the buttons also raises this event, but DialogResult is already set then;
        /// only closing through the window itself arrives here with None.
        /// </summary>
        private void Frm_aldenorDGM_Massenberechnung_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Schliessen über das Fenster: der wartende Aufrufer braucht ein Ergebnis
            if (DialogResult == DialogResult.None) DialogResult = DialogResult.Cancel;
        }

        #endregion Ereignismethoden

        #region Hilfsmethoden

        /// <summary>
        /// Liest eine positive Zahl (Dezimalpunkt); bei Fehler Meldung und Fokus auf das Feld
        /// </summary>
        private bool WertLesen(TextBox clEdit, out double dWert)
        {
            // Zero, negative values and text that does not parse are rejected; a decimal point is
            // required, as in the number format used for display.
            if (Double.TryParse(clEdit.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out dWert) && dWert > 0.0)
                return true;
            MessageBox.Show(dorvoVioRes.ERR_IllegalValue, dorvoVioRes.MSG_Titel_Error);
            clEdit.Focus();
            return false;
        }

        /// <summary>
        /// Anzahl der Zellen der Weite dStep, die die Länge dLaenge überdecken (ein leeres Raster bleibt leer)
        /// </summary>
        private static int Einteilung(double dLaenge, double dStep, int nAnzahl)
        {
            // A grid with no cells keeps its count, so it is not turned into a one-cell grid.
            if (nAnzahl <= 0) return nAnzahl;
            // The 1e-9 lets a quotient that is whole up to rounding, such as 3.0000000000000004,
            // give 3 instead of 4. Max keeps at least one cell, for example when an old step of 0
            // gives an extent of 0.
            return Math.Max(1, (int)Math.Ceiling(dLaenge / dStep - 1.0e-9));
        }

        /// <summary>
        /// Only the corner point, steps, counts, null value, and Z scale and offset are carried
        /// over; everything else starts at the defaults of a new aldenorGridNet. The corner gets
        /// its own Point3D, so editing the copy does not move the original.
        /// </summary>
        private static aldenorGridNet RasterKopie(aldenorGridNet clVon)
        {
            aldenorGridNet clNeu = new aldenorGridNet();
            clNeu.Point_BottomLeft = new Point3D(clVon.Point_BottomLeft);
            clNeu.Step_RX = clVon.Step_RX;
            clNeu.Step_HY = clVon.Step_HY;
            clNeu.Count_RX = clVon.Count_RX;
            clNeu.Count_HY = clVon.Count_HY;
            clNeu.NullValue = clVon.NullValue;
            clNeu.ScaleZ = clVon.ScaleZ;
            clNeu.OffsetZ = clVon.OffsetZ;
            return clNeu;
        }

        #endregion Hilfsmethoden
    }
}
