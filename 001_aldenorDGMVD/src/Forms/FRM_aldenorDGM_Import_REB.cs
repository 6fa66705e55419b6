/*
 * Import eines DGM aus einer REB-Datei; die Auswahl nennt den Datensatz, wenn die Datei mehrere
 * enthält.
 * Dateifeld mit Auswahlknopf, Auswahl, OK und Abbrechen. Bei OK liest der Import Punkte und
 * Dreiecke in das übergebene DGM und speichert es, wenn bSaveToFile gesetzt ist.
 */
using System;
using System.Windows.Forms;
using aldenor.DGM_VD.Properties;

namespace aldenor.DGM_VD
{
    public partial class FRM_aldenorDGM_Import_REB : Form
    {
        #region Membervariablen

        private CL_dorvoVioRAW m_clDgm = null;
        private string m_csEnvPath = string.Empty;
        private bool m_bSaveToFile = false;

        #endregion Membervariablen

        #region Konstruktor

        public FRM_aldenorDGM_Import_REB(CL_dorvoVioRAW clDgm, string csEnvPath, bool bSaveToFile)
        {
            InitializeComponent();
            m_clDgm = clDgm;
            m_csEnvPath = csEnvPath ?? string.Empty;
            m_bSaveToFile = bSaveToFile;
        }

        #endregion Konstruktor

        #region Properties

        /// <summary>
        /// Vorgabe der Importdatei
        /// </summary>
        public string REB_FileName
        {
            set { EDT_Datei.Text = value ?? string.Empty; }
        }

        #endregion Properties

        #region Ereignismethoden

        private void BUT_Datei_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog clDlg = new OpenFileDialog())
            {
                clDlg.Filter = "REB-Dateien (*.reb)|*.reb|Alle Dateien (*.*)|*.*";
                clDlg.InitialDirectory = m_csEnvPath;
                clDlg.FileName = EDT_Datei.Text;
                if (clDlg.ShowDialog(this) == DialogResult.OK) EDT_Datei.Text = clDlg.FileName;
            }
        }

        private void BUT_Ok_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(EDT_Datei.Text.Trim()))
            {
                MessageBox.Show(dorvoVioRes.ERR_NoFilenameGiven, dorvoVioRes.MSG_Titel_Error);
                EDT_Datei.Focus();
                return;
            }

            if (!Import(EDT_Datei.Text.Trim(), CB_Auswahl.Text, m_bSaveToFile)) return;

            DialogResult = DialogResult.OK;
            Close();
        }

        private void EDT_Datei_TextChanged(object sender, EventArgs e)
        {
            CL_aldenorDGM_Import.AuswahlFuellen(CB_Auswahl, CL_aldenorDGM_Import.REB_Datensaetze(EDT_Datei.Text.Trim()));
        }

        private void BUT_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion Ereignismethoden

        #region Import

        /// <summary>
        /// Liest die Datei in m_clDgm und speichert das DGM, wenn bSaveToFile; false bei Fehler
        /// </summary>
        private bool Import(string csDatei, string csAuswahl, bool bSaveToFile)
        {
            return CL_aldenorDGM_Import.Importieren(m_clDgm, m_csEnvPath, csDatei, csAuswahl, bSaveToFile, CL_aldenorDGM_Import.LeseREB);
        }

        #endregion Import
    }
}
