/*
 * Modaler Dialog für die Einstellungen beim Digitalisieren von Punktsymbolen: Layer, Blocksymbol
 * (Block der Zeichnung oder Symboldatei), Massstab und Texthöhe. Aufbau und Prüfungen wie beim
 * Dialog zum Ersetzen von Punktsymbolen, ohne das zu ersetzende Symbol. Die Werte werden erst
 * übernommen, wenn alle Prüfungen bei OK bestanden sind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using aldenor.DGM;
using aldenor.DGM_VD.Properties;
using aldenor.VDRAW;
using VectorDraw.Professional.vdObjects;

namespace aldenor.DGM_VD
{
    public partial class Frm_aldenorDGM_GetPunktSymbol : Form
    {
        #region Membervariablen

        private string m_csApplicationPath = string.Empty;
        private string m_csLayer = string.Empty;
        private string m_csPktSymbol = string.Empty;
        private double m_dMasstab = 1.0;
        private double m_dTextHoehe = 1.0;
        /// <summary>
        /// Zahlen werden unabhängig von der Ländereinstellung mit Dezimalpunkt geschrieben und gelesen
        /// </summary>
        private System.Globalization.CultureInfo m_CultureInfo = System.Globalization.CultureInfo.InvariantCulture;
        /// <summary>
        /// false: Texthöhe wird weder angezeigt noch geprüft
        /// </summary>
        private bool m_bMitTexthoehe = true;
        private vdDocument m_clVdDocument = null;

        #endregion Membervariablen

        #region Konstruktor

        /// <summary>
        /// Die Werte des Aufrufers sind Vorgaben; eine Texthöhe &lt;= 0 blendet die Texthöhe aus
        /// </summary>
        public Frm_aldenorDGM_GetPunktSymbol(vdDocument clVdDocument,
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
            m_bMitTexthoehe = (m_dTextHoehe > 0.0);

            if (csLayerPraefix != null) LBL_Layer.Text = string.Format(dorvoVioRes.PROMPT_Layer, csLayerPraefix);
            EDT_Layer.Text = m_csLayer;
            EDT_Symbol.Text = m_csPktSymbol;
            EDT_Scale.Text = m_dMasstab.ToString(m_CultureInfo);
            EDT_TextHight.Text = m_dTextHoehe.ToString(m_CultureInfo);
            if (!m_bMitTexthoehe)
            {
                LBL_TextHight.Visible = false;
                EDT_TextHight.Visible = false;
            }
        }

        #endregion Konstruktor

        #region Properties

        public string Layer
        {
            get { return m_csLayer; }
        }

        /// <summary>
        /// Blockname oder die von der Dateiprüfung gelieferte Symboldatei
        /// </summary>
        public string SymbolName
        {
            get { return m_csPktSymbol; }
        }

        public double Masstab
        {
            get { return m_dMasstab; }
        }

        public double TextHoehe
        {
            get { return m_dTextHoehe; }
        }

        #endregion Properties

        #region Ereignismethoden

        /// <summary>
        /// Jede fehlgeschlagene Prüfung setzt den Fokus auf ihr Feld und lässt den Dialog offen
        /// </summary>
        private void BUT_Ok_Click(object sender, EventArgs e)
        {
            double dMasstab;
            double dTextHoehe = m_dTextHoehe;

            // Massstab
            if (!Double.TryParse(EDT_Scale.Text, System.Globalization.NumberStyles.Float, m_CultureInfo, out dMasstab)
                || dMasstab <= 0.0)
            {
                MessageBox.Show(dorvoVioRes.ERR_IllegalMasstab, dorvoVioRes.MSG_Titel_Warning);
                EDT_Scale.Focus();
                return;
            }

            // Texthöhe
            if (m_bMitTexthoehe
                && (!Double.TryParse(EDT_TextHight.Text, System.Globalization.NumberStyles.Float, m_CultureInfo, out dTextHoehe)
                    || dTextHoehe <= 0.0))
            {
                MessageBox.Show(dorvoVioRes.ERR_IllegalTextHeight, dorvoVioRes.MSG_Titel_Error);
                EDT_TextHight.Focus();
                return;
            }

            // Layer: der Layer wird erst beim Zeichnen angelegt
            if (CL_aldenorVDRAW.CheckLayerName(EDT_Layer.Text.Trim()) == null)
            {
                MessageBox.Show(dorvoVioRes.ERR_IllegalLayerName, dorvoVioRes.MSG_Titel_Error);
                EDT_Layer.Focus();
                return;
            }

            // Symbol: Block der Zeichnung, sonst Datei im angegebenen Verzeichnis oder unter dem Anwendungspfad
            if (CL_aldenorVDRAW.BlockExist(EDT_Symbol.Text.Trim(), m_clVdDocument) == false)
            {
                string csFile = EDT_Symbol.Text.Trim();
                string csTemp = string.Empty;
                List<string> liPntSymPfad = new List<string>();
                liPntSymPfad.Add(Path.GetDirectoryName(csFile) ?? "");
                liPntSymPfad.Add(m_csApplicationPath);
                if (CL_aldenorVDRAW.CheckFilePunktsymbol(liPntSymPfad, csFile, ref csTemp) == false)
                {
                    MessageBox.Show(dorvoVioRes.ERR_UnknownSymbol, dorvoVioRes.MSG_Titel_Error);
                    EDT_Symbol.Focus();
                    return;
                }
                EDT_Symbol.Text = csTemp; // Übernahme der Korrektur
            }

            // Übernehmen
            m_dMasstab = dMasstab;
            m_dTextHoehe = dTextHoehe;
            m_csLayer = EDT_Layer.Text.Trim();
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
            Help.ShowHelp(this, CL_aldenorDGM_App.HelpFile, HelpNavigator.Topic, dorvoVioRes.HELP_BefehleUeberblick);
        }

        private void BUT_SelectSymbol_Click(object sender, EventArgs e)
        {
            string csDatei = (string)m_clVdDocument.GetOpenFileNameDlg(0, EDT_Symbol.Text, 0, this);
            if (csDatei != null) EDT_Symbol.Text = csDatei;
        }

        #endregion Ereignismethoden
    }
}
