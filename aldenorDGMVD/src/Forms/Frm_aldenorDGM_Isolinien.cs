/*
 * Isolinien-Definition: wie die Höhen festgelegt sind (von - bis in Schritten oder Tabelle) und die
 * Stile in einer Tabelle (Kotensprung bzw. Höhe, Zwischenschritt, Layer-Zusatz, Farbindex, Text,
 * Texthöhe, Textabstand, Spline). Bei OK wird alles in dgm.Application.Contours geschrieben;
 * nicht gezeigte Eigenschaften vorhandener Stile bleiben erhalten. eDlgColor wählt die Teile:
 * onlyContour ohne Farbspalte, onlyColorScale nur die Farben der Stile, ShowBoth alles.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using aldenor.DGM;
using aldenor.DGM_VD.Properties;

namespace aldenor.DGM_VD
{
    public partial class Frm_aldenorDGM_Isolinien : Form
    {
        #region Membervariablen

        /// <summary>
        /// Kept so that BUT_Ok_Click writes the result back into the same Application.Contours that
        /// the rows were loaded from.
        /// </summary>
        private CL_dorvoVioRAW m_clDgm = null;

        #endregion Membervariablen

        #region Konstruktor

        public Frm_aldenorDGM_Isolinien(CL_dorvoVioRAW clDgm, E_aldenorDGM_DlgColor eDlgColor)
        {
            InitializeComponent();
            m_clDgm = clDgm;
            CL_aldenorDGM_Contours clContours = clDgm.Application.Contours;

            // BUT_Ok_Click casts the selected index back to E_ContourDefType, so the item order of
            // CB_DefTyp must follow the numeric values of that enum.
            CB_DefTyp.SelectedIndex = (int)clContours.ContourDefinitionType;
            // Numbers are shown with a decimal point in every locale (2.5, not 2,5), so WertLesen
            // can parse the same text back unchanged.
            EDT_Min.Text = Zahl(clContours.MinContour);
            EDT_Max.Text = Zahl(clContours.MaxContour);
            EDT_Step.Text = Zahl(clContours.Step);

            foreach (CL_aldenorDGM_ContourStyle clStyle in clContours)
            {
                // Rows.Add fills the cells in column order, so these values must stay in the same
                // order as the grid columns that BUT_Ok_Click reads through the COL_ indices.
                int nZeile = DGV_Stile.Rows.Add(Zahl(clStyle.Step), Zahl(clStyle.Step2), clStyle.LayerExtension,
                    clStyle.Color.ColorIndex.ToString(CultureInfo.InvariantCulture), clStyle.WithText,
                    Zahl(clStyle.TextHeight), Zahl(clStyle.DistanceText), clStyle.DoSpline);
                // A row without a Tag is one the user added; BUT_Ok_Click creates a new style only
                // for such rows.
                DGV_Stile.Rows[nZeile].Tag = clStyle;
            }

            GRP_Definition.Visible = (eDlgColor != E_aldenorDGM_DlgColor.onlyColorScale);
            COL_Farbe.Visible = (eDlgColor != E_aldenorDGM_DlgColor.onlyContour);
            if (eDlgColor == E_aldenorDGM_DlgColor.onlyColorScale)
            {
                // In color-only mode every column except the color column is read-only, and rows
                // can be neither added nor removed, so each row keeps its loaded style.
                foreach (DataGridViewColumn clSpalte in DGV_Stile.Columns) clSpalte.ReadOnly = (clSpalte != COL_Farbe);
                DGV_Stile.AllowUserToAddRows = DGV_Stile.AllowUserToDeleteRows = false;
            }
        }

        #endregion Konstruktor

        #region Ereignismethoden

        /// <summary>
        /// All input is checked before anything is written, so a rejected value leaves Contours
        /// exactly as it was and the dialog stays open.
        /// </summary>
        private void BUT_Ok_Click(object sender, EventArgs e)
        {
            double dMin, dMax, dStep;
            // Empty fields count as 0 through WertLesen. An empty minimum and maximum therefore
            // pass (0 to 0), and equal values are allowed. An empty step fails, because the step
            // must be above 0.
            if (!WertLesen(EDT_Min.Text, out dMin) || !WertLesen(EDT_Max.Text, out dMax)
                || !WertLesen(EDT_Step.Text, out dStep) || dMin > dMax || dStep <= 0.0)
            {
                // One message covers the whole height block; the focus goes to the minimum even
                // when the maximum or the step was wrong.
                Fehler(null);
                return;
            }

            // Stile aus den Zeilen; vorhandene Stile werden weiterverwendet
            List<CL_aldenorDGM_ContourStyle> vclStile = new List<CL_aldenorDGM_ContourStyle>();
            foreach (DataGridViewRow clZeile in DGV_Stile.Rows)
            {
                // Skips the grid's empty input row at the end.
                if (clZeile.IsNewRow) continue;
                double dKote, dStep2, dTextHoehe, dTextAbstand;
                short sFarbe;
                // Height, intermediate step, text height and text distance accept an empty cell as
                // 0. The color index, however, must be a whole number in the short range, so an
                // empty color cell rejects the row.
                if (!WertLesen(clZeile.Cells[COL_Step.Index].Value, out dKote)
                    || !WertLesen(clZeile.Cells[COL_Step2.Index].Value, out dStep2)
                    || !short.TryParse(Convert.ToString(clZeile.Cells[COL_Farbe.Index].Value), NumberStyles.Integer, CultureInfo.InvariantCulture, out sFarbe)
                    || !WertLesen(clZeile.Cells[COL_TextHoehe.Index].Value, out dTextHoehe)
                    || !WertLesen(clZeile.Cells[COL_TextAbstand.Index].Value, out dTextAbstand))
                {
                    Fehler(clZeile);
                    return;
                }

                CL_aldenorDGM_ContourStyle clStyle = (clZeile.Tag as CL_aldenorDGM_ContourStyle) ?? new CL_aldenorDGM_ContourStyle();
                clStyle.Step = dKote;
                clStyle.Step2 = dStep2;
                clStyle.LayerExtension = Convert.ToString(clZeile.Cells[COL_Layer.Index].Value) ?? string.Empty;
                // The color object is replaced only when the index changed, so an unchanged index
                // keeps the existing object.
                if (clStyle.Color.ColorIndex != sFarbe) clStyle.Color = new CL_aldenorDGM_Color(sFarbe);
                // Only a cell value of boolean true counts; null, DBNull or false leave the flag
                // off.
                clStyle.WithText = Equals(clZeile.Cells[COL_Text.Index].Value, true);
                clStyle.TextHeight = dTextHoehe;
                clStyle.DistanceText = dTextAbstand;
                clStyle.DoSpline = Equals(clZeile.Cells[COL_Spline.Index].Value, true);
                vclStile.Add(clStyle);
            }

            // Reached only when every field and every row has parsed.
            CL_aldenorDGM_Contours clContours = m_clDgm.Application.Contours;
            clContours.ContourDefinitionType = (E_ContourDefType)CB_DefTyp.SelectedIndex;
            clContours.MinContour = dMin;
            clContours.MaxContour = dMax;
            clContours.Step = dStep;
            // The list is replaced in grid order. Styles of deleted rows are dropped, and the row
            // order becomes the style order.
            clContours.Clear();
            clContours.AddRange(vclStile);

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
        /// Invariant culture gives a decimal point and no digit grouping, the form that WertLesen
        /// expects.
        /// </summary>
        private static string Zahl(double dWert)
        {
            return dWert.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Liest eine Zahl (Dezimalpunkt) aus einem Feld oder einer Tabellenzelle; leer gilt als 0
        /// </summary>
        private static bool WertLesen(object clWert, out double dWert)
        {
            // A null value gives an empty string, and whitespace-only text also counts as empty,
            // so both read as 0.
            string csText = Convert.ToString(clWert, CultureInfo.InvariantCulture) ?? string.Empty;
            if (csText.Trim().Length == 0)
            {
                dWert = 0.0;
                return true;
            }
            // NumberStyles.Float allows a sign, a decimal point, an exponent and surrounding
            // spaces, but no thousands separators, so 1,5 is rejected rather than read as 15.
            return Double.TryParse(csText, NumberStyles.Float, CultureInfo.InvariantCulture, out dWert);
        }

        /// <summary>
        /// Meldung bei ungültiger Eingabe; Fokus auf die Zeile bzw. die Höhenangaben
        /// </summary>
        private void Fehler(DataGridViewRow clZeile)
        {
            // The same message serves every kind of error; a bad row is marked by making its
            // height cell the current cell.
            MessageBox.Show(dorvoVioRes.ERR_IllegalValue, dorvoVioRes.MSG_Titel_Error);
            if (clZeile == null)
                EDT_Min.Focus();
            else
                DGV_Stile.CurrentCell = clZeile.Cells[COL_Step.Index];
        }

        #endregion Hilfsmethoden
    }
}
