/*
 * Shows a modal dialog that gathers the settings for replacing one point-symbol block with another
 * in a VectorDraw document. The constructor fills the fields and edits from caller defaults and
 * lists the document's block names. The OK handler checks scale, text height, layer name and new
 * symbol in that order. It writes each accepted value into its field and sets DialogResult.OK only
 * when every check passes. The caller reads the properties after the dialog closes; the two
 * checkboxes are read directly and only enable or disable their edits.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using aldenor.VDRAW;
using aldenor.DGM;
using aldenor.DGM_VD.Properties;
using System.IO;
using VectorDraw.Professional.vdObjects;

namespace aldenor.DGM_VD
{
    public partial  class Frm_aldenorDGM_ReplacePunktSymbol : Form
    {
        #region Membervariablen

        private string m_csApplicationPath = string.Empty;
        private string m_csLayer = string.Empty;
        private string m_csPktSymbol = string.Empty;
        private double m_dMasstab = 1.0;
        private double m_dTextHoehe = 1.0;
        /// <summary>
        /// Invariant culture is used for both formatting and parsing, so a decimal point is
        /// expected whatever the user's locale.
        /// </summary>
        private System.Globalization.CultureInfo m_CultureInfo = System.Globalization.CultureInfo.InvariantCulture;
        /// <summary>
        /// When false, the text-height edit is hidden and the OK handler neither parses nor stores
        /// a text height.
        /// </summary>
        private bool m_bMitTexthoehe = true;
        private vdDocument m_clVdDocument = null;
        private bool m_bUseOrgScale = false;
        private bool m_bUseOrgLayer = false;

        #endregion Membervariablen

        #region Konstruktor

        /// <summary>
        /// The caller's values are defaults; a text height of zero or less turns text-height input
        /// off for the whole dialog.
        /// </summary>
        public Frm_aldenorDGM_ReplacePunktSymbol(vdDocument clVdDocument,
                                            string csApplicationPath,
                                            string csLayerPraefix,
                                            string csLayer,
                                            string csPktSymbol,
                                            double dMasstab,
                                            double dTextHoehe)
        {
            InitializeComponent();
            m_clVdDocument = clVdDocument;
            m_csApplicationPath = csApplicationPath;
            m_csLayer = csLayer;
            m_csPktSymbol = csPktSymbol;
            m_dMasstab = dMasstab;
            m_dTextHoehe = dTextHoehe;
            // Example: dTextHoehe 0.0 hides the field, so TextHoehe later returns 0.0 unchanged.
            m_bMitTexthoehe = (m_dTextHoehe > 0.0);

            // With a null prefix the designer's label text stays.
            if (csLayerPraefix != null) LBL_Layer.Text = string.Format(dorvoVioRes.PROMPT_Layer, csLayerPraefix);
            EDT_Layer.Text = m_csLayer;
            EDT_Symbol.Text = m_csPktSymbol;
            // Formats with two decimals, e.g. 1.5 becomes "1.50", which the OK handler parses back
            // with the same culture.
            EDT_Scale.Text = m_dMasstab.ToString("F2", m_CultureInfo);
            EDT_TextHight.Text = m_dTextHoehe.ToString("F2", m_CultureInfo);
            if (!m_bMitTexthoehe)
            {
                LBL_TextHight.Visible = false;
                EDT_TextHight.Visible = false;
            }

            // Only names are added; the combo box keeps its default style, so the user can also
            // type a name that is not in the list.
            for (int iI = 0; iI < clVdDocument.Blocks.Count; iI++)
            {
                if (clVdDocument.Blocks[iI].Name.StartsWith("VDDIM_"))
                {
                    // VectorDraw-Blöcke interessieren hier nicht.
                    continue;
                }
                CB_ExistingBlocks.Items.Add(clVdDocument.Blocks[iI].Name);
            }
        }

        #endregion Konstruktor

        #region Properties

        
        /// <summary>
        /// Returns the combo text as typed or selected; the OK handler only requires it to be
        /// non-empty.
        /// </summary>
        public string OldSymbolName
        {
            get { return this.CB_ExistingBlocks.Text; }
        }
        
        /// <summary>
        /// Holds the constructor value until OK succeeds, then the trimmed edit text, which may
        /// have been replaced by the symbol file check.
        /// </summary>
        public string SymbolName
        {
            get { return this.m_csPktSymbol; }
        }

        public string Layer
        {
         get { return m_csLayer; }
        }

        /// <summary>
        /// Read live from the checkbox; Layer still returns the validated edit text when this is
        /// true.
        /// </summary>
        public bool UseOriginalLayer
        {
            get { return this.ChkB_UseOrgLayer.Checked; }
        }
        
        public double Masstab
        {
            get { return this.m_dMasstab; }
        }

        public bool UseOriginalMasstab
        {
            get { return this.ChkB_UseOrgScale.Checked; }
        }

        public double TextHoehe
        {
            get { return m_dTextHoehe; }
        }

        #endregion Properties

        #region Ereignismethoden

        #region Buttons

        /// <summary>
        /// Each failed check focuses its control and returns, leaving the dialog open; values
        /// stored by earlier checks stay stored, e.g. m_dMasstab keeps a valid scale even if the
        /// text height then fails.
        /// </summary>
        private void BUT_Ok_Click(object sender, EventArgs e)
        {
            double dTemp;

            if (String.IsNullOrEmpty(this.CB_ExistingBlocks.Text))
            {
                this.CB_ExistingBlocks.Focus();
                return;
            }

            // NumberStyles.Number allows a leading sign and a decimal point, so "1.25" gives 1.25.
            if (Double.TryParse(
                EDT_Scale.Text,
                System.Globalization.NumberStyles.Number,
                m_CultureInfo,
                out dTemp) == false)
            {
                MessageBox.Show(dorvoVioRes.ERR_IllegalMasstab, dorvoVioRes.MSG_Titel_Warning);
                EDT_Scale.Focus();
                return;
            }

            // Zero and negative scales are refused, so a parsed 0.0 fails here.
            if (dTemp <= 0.0)
            {
                MessageBox.Show(dorvoVioRes.ERR_IllegalMasstab, dorvoVioRes.MSG_Titel_Warning);
                EDT_Scale.Focus();
                return;
            }

            // Übernehmen
            m_dMasstab = dTemp;

            // Texthöhe
            if (m_bMitTexthoehe)
            {
                if (Double.TryParse(
                    EDT_TextHight.Text,
                    System.Globalization.NumberStyles.Number,
                    m_CultureInfo,
                    out dTemp) == false)
                {
                    MessageBox.Show(dorvoVioRes.ERR_IllegalTextHeight, dorvoVioRes.MSG_Titel_Error);
                    EDT_TextHight.Focus();
                    return;
                }

                if (dTemp <= 0.0)
                {
                    MessageBox.Show(dorvoVioRes.ERR_IllegalTextHeight, dorvoVioRes.MSG_Titel_Error);
                    EDT_TextHight.Focus();
                    return;
                }

                // Übernehmen
                m_dTextHoehe = dTemp;
            }

            // Layer
            if (aldenor.VDRAW.CL_aldenorVDRAW.CheckLayerName(EDT_Layer.Text.Trim()) == null)
            {
                // Es muss nur ein gültiger Layername generiert werden, 
                // Layer wird später im Kontext der Sourcefiles automatisch angelegt
                MessageBox.Show(dorvoVioRes.ERR_IllegalLayerName, dorvoVioRes.MSG_Titel_Error);
                EDT_Layer.Focus();
                return;
            }

            // Übernehmen
            m_csLayer = EDT_Layer.Text.Trim();

            // Neues Symbol
            if (aldenor.VDRAW.CL_aldenorVDRAW.BlockExist(EDT_Symbol.Text.Trim(), m_clVdDocument) == false)
            {
                // Block anlegen, falls die Datei im aktuellen Arbeitsverzeichnis oder unter Main_App_Path zu finden ist
                string csFile = EDT_Symbol.Text.Trim();
                // For a bare file name the directory is empty; a null result is mapped to an empty
                // string as well.
                string csPfad = Path.GetDirectoryName(csFile)??"";
                string csTemp = string.Empty;
                // Search order is the directory typed with the name first, then the application
                // path.
                List<string> liPntSymPfad = new List<string>();
                liPntSymPfad.Add(csPfad);
                liPntSymPfad.Add(m_csApplicationPath);
                // On success the name returned in csTemp is written back into the edit box.
                if (CL_aldenorVDRAW.CheckFilePunktsymbol(liPntSymPfad, csFile, ref csTemp) == false)
                {
                    MessageBox.Show(dorvoVioRes.ERR_UnknownSymbol, dorvoVioRes.MSG_Titel_Error);
                    EDT_Symbol.Focus();
                    return;
                }
                EDT_Symbol.Text = csTemp;// Übernahme der Korrektur
            }

            // Either an existing block name or the name returned by the file check.
            m_csPktSymbol = EDT_Symbol.Text.Trim();
            
            DialogResult = DialogResult.OK;
            Close();
        }

        private void BUT_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void BUT_Help_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Help.ShowHelp(this,
                CL_aldenorDGM_App.HelpFile,
                HelpNavigator.Topic,
                dorvoVioRes.HELP_BefehleUeberblick);
        }

        private void BUT_SelectSymbol_Click(object sender, EventArgs e)
        {
            // A null result leaves the current edit text unchanged.
            string csDatei = (string)m_clVdDocument.GetOpenFileNameDlg(
                0,
                EDT_Symbol.Text,
                0,
                this);
            if (csDatei != null) EDT_Symbol.Text = csDatei;
        }
        
        #endregion Buttons


        #endregion Ereignismethoden

        private void ChkB_UseOrgScale_CheckedChanged(object sender, EventArgs e)
        {
            // Disabling only blocks editing; the OK handler still parses and checks the scale
            // text.
            EDT_Scale.Enabled = !this.ChkB_UseOrgScale.Checked;
        }

        private void ChkB_UseOrgLayer_CheckedChanged(object sender, EventArgs e)
        {
            // The layer text is still checked by the OK handler while the edit is disabled.
            EDT_Layer.Enabled = !this.ChkB_UseOrgLayer.Checked;
        }

    }
}
