/*
 * Wahl eines DGM: aus der Liste der DGM der Zeichnung oder, je nach eSelectDGM, aus einer
 * .dg1- bzw. .dg3-Datei. Mit dem ersten Konstruktor wählt der Dialog nur den Namen (der Aufrufer
 * lädt), mit dem zweiten lädt er das DGM selbst: aus der Zeichnung mit
 * Load_TotalgtcDgmByNameFromDrawing, aus einer Datei mit QueryAndLoad bzw. QueryAndLoad_DG3.
 * In den Arten "WithSaveAs" kann das aus der Zeichnung geladene DGM als Datei gespeichert werden.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using aldenor.DGM_VD.Properties;

namespace aldenor.DGM_VD
{
    public partial class FRM_VD_aldenorDGM_Select_DgmName : Form
    {
        #region Membervariablen

        private CL_dorvoVioRAW m_clDgm = null;
        private string m_csEnvPath = string.Empty;
        private string m_csTitel = string.Empty;
        private string m_csCmdName = string.Empty;
        private bool m_bOpenErrDatei = false;
        /// <summary>true: der Dialog lädt das gewählte DGM selbst</summary>
        private bool m_bLaden = false;
        /// <summary>true: das aus der Zeichnung geladene DGM kann als Datei gespeichert werden</summary>
        private bool m_bMitSpeichernUnter = false;

        private string m_csSelectedDGM = string.Empty;
        private string m_csSelectedFilename = string.Empty;
        private bool m_bDGMgeladen = false;

        #endregion Membervariablen

        #region Konstruktoren

        /// <summary>
        /// Nur Auswahl eines DGM der Zeichnung; bWithSaveAs bietet das Speichern als Datei an
        /// </summary>
        public FRM_VD_aldenorDGM_Select_DgmName(CL_dorvoVioRAW clDgm, string csEnvPath, List<string> lDgmNames, bool bWithSaveAs)
            : this(clDgm, csEnvPath, lDgmNames, bWithSaveAs ? eSelectDGM.OnlyFromDrawingWithSaveAs : eSelectDGM.OnlyFromDrawing, null, string.Empty, false)
        {
            m_bLaden = false;
        }

        /// <summary>
        /// Auswahl nach eSelectDGM; das gewählte DGM wird bei OK geladen
        /// </summary>
        public FRM_VD_aldenorDGM_Select_DgmName(CL_dorvoVioRAW clDgm, string csEnvPath, List<string> lDgmNames, eSelectDGM eSelect, string csTitel, string csCmdName, bool bOpenErrDatei)
        {
            InitializeComponent();
            m_clDgm = clDgm;
            m_csEnvPath = csEnvPath ?? string.Empty;
            m_csCmdName = csCmdName;
            m_bOpenErrDatei = bOpenErrDatei;
            m_bLaden = true;
            if (!string.IsNullOrEmpty(csTitel)) Text = csTitel;
            m_csTitel = Text;

            if (lDgmNames != null)
                foreach (string csName in lDgmNames) LB_DgmNamen.Items.Add(csName);
            if (LB_DgmNamen.Items.Count > 0) LB_DgmNamen.SelectedIndex = 0;

            bool bZeichnung = (eSelect != eSelectDGM.OnlyDg1 && eSelect != eSelectDGM.OnlyDg3) && LB_DgmNamen.Items.Count > 0;
            bool bDg1 = (eSelect == eSelectDGM.FromDrawingOrDg1 || eSelect == eSelectDGM.FromDrawingOrDg1OrDg3 || eSelect == eSelectDGM.OnlyDg1);
            bool bDg3 = (eSelect == eSelectDGM.FromDrawingOrDg1OrDg3 || eSelect == eSelectDGM.OnlyDg3);
            m_bMitSpeichernUnter = (eSelect == eSelectDGM.OnlyFromDrawingWithSaveAs);
            RB_Zeichnung.Enabled = LB_DgmNamen.Enabled = bZeichnung;
            RB_Dg1.Visible = bDg1;
            RB_Dg3.Visible = bDg3;
            CHK_SpeichernUnter.Visible = m_bMitSpeichernUnter;

            if (bZeichnung) RB_Zeichnung.Checked = true;
            else if (bDg1) RB_Dg1.Checked = true;
            else if (bDg3) RB_Dg3.Checked = true;
        }

        #endregion Konstruktoren

        #region Properties

        /// <summary>Name des aus der Zeichnung gewählten DGM</summary>
        public string SelectedDGM
        {
            get { return m_csSelectedDGM; }
        }

        /// <summary>Datei, aus der das DGM geladen wurde; leer, wenn aus der Zeichnung</summary>
        public string SelectedFilename
        {
            get { return m_csSelectedFilename; }
        }

        /// <summary>true, wenn das DGM geladen wurde</summary>
        public bool DGMgeladen
        {
            get { return m_bDGMgeladen; }
        }

        #endregion Properties

        #region Ereignismethoden

        private void RB_Zeichnung_CheckedChanged(object sender, EventArgs e)
        {
            LB_DgmNamen.Enabled = RB_Zeichnung.Checked;
        }

        private void BUT_Ok_Click(object sender, EventArgs e)
        {
            if (RB_Dg1.Checked || RB_Dg3.Checked)
            {
                // Dateiauswahl und Laden; ein Abbruch dort lässt den Dialog offen
                if (RB_Dg1.Checked)
                    m_bDGMgeladen = m_clDgm.QueryAndLoad(m_csTitel, m_csEnvPath, m_csCmdName, m_bOpenErrDatei, false);
                else
                    m_bDGMgeladen = m_clDgm.QueryAndLoad_DG3(m_csTitel, m_csEnvPath, m_csCmdName, m_bOpenErrDatei, false);
                if (!m_bDGMgeladen) return;
                m_csSelectedFilename = RB_Dg1.Checked ? m_clDgm.FileName_Dg1 : m_clDgm.FileName_Dg3;
            }
            else
            {
                if (!RB_Zeichnung.Checked || LB_DgmNamen.SelectedItem == null)
                {
                    LB_DgmNamen.Focus();
                    return;
                }
                m_csSelectedDGM = (string)LB_DgmNamen.SelectedItem;

                bool bSpeichern = m_bMitSpeichernUnter && CHK_SpeichernUnter.Checked;
                if (m_bLaden || bSpeichern)
                {
                    m_bDGMgeladen = m_clDgm.Load_TotalgtcDgmByNameFromDrawing(m_csSelectedDGM);
                    if (!m_bDGMgeladen)
                    {
                        MessageBox.Show(dorvoVioRes.ERR_PickingDGM + m_csSelectedDGM, dorvoVioRes.MSG_Titel_Error);
                        return;
                    }
                    if (bSpeichern && m_clDgm.QueryDateinameForOutput(m_csTitel, m_csEnvPath))
                        m_clDgm.SaveDgmToFile();
                }
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void BUT_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion Ereignismethoden
    }
}
