/*
 * Import eines DGM aus einer Datei mit einer oder mehreren Flächen; Grundform der Dialoge für
 * LandXML und REB, die Filter, Beschriftung, Titel und Leser vorgeben.
 * Dateifeld mit Auswahlknopf, Auswahl, OK und Abbrechen. Bei OK liest der Import Punkte und
 * Dreiecke in das übergebene DGM und speichert es, wenn bSaveToFile gesetzt ist.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using aldenor.GEO;
using aldenor.DGM_VD.Properties;

namespace aldenor.DGM_VD
{
    public partial class FRM_aldenorDGM_Import_Flaeche : Form
    {
        #region Membervariablen

        private CL_dorvoVioRAW m_clDgm = null;
        private string m_csEnvPath = string.Empty;
        private bool m_bSaveToFile = false;
        private string m_csFilter = string.Empty;
        private Func<string, List<string>> m_fnAuswahl = null;
        private Action<string, string, List<KeyValuePair<string, Point3D>>, List<string[]>> m_fnLeser = null;

        #endregion Membervariablen

        #region Konstruktor

        /// <summary>
        /// fnAuswahl nennt die Flächen der Datei, fnLeser liest die gewählte
        /// </summary>
        protected FRM_aldenorDGM_Import_Flaeche(CL_dorvoVioRAW clDgm, string csEnvPath, bool bSaveToFile, string csFilter, string csAuswahl, string csTitel,
            Func<string, List<string>> fnAuswahl, Action<string, string, List<KeyValuePair<string, Point3D>>, List<string[]>> fnLeser)
        {
            InitializeComponent();
            m_clDgm = clDgm;
            m_csEnvPath = csEnvPath ?? string.Empty;
            m_bSaveToFile = bSaveToFile;
            m_csFilter = csFilter;
            m_fnAuswahl = fnAuswahl;
            m_fnLeser = fnLeser;
            LBL_Auswahl.Text = csAuswahl;
            Text = csTitel;
        }

        #endregion Konstruktor

        #region Properties

        /// <summary>
        /// Vorgabe der Importdatei
        /// </summary>
        protected string Dateiname
        {
            set { EDT_Datei.Text = value ?? string.Empty; }
        }

        #endregion Properties

        #region Ereignismethoden

        private void BUT_Datei_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog clDlg = new OpenFileDialog())
            {
                clDlg.Filter = m_csFilter;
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
            CL_aldenorDGM_Import.AuswahlFuellen(CB_Auswahl, m_fnAuswahl(EDT_Datei.Text.Trim()));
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
            return CL_aldenorDGM_Import.Importieren(m_clDgm, m_csEnvPath, csDatei, csAuswahl, bSaveToFile, m_fnLeser);
        }

        #endregion Import
    }
}
