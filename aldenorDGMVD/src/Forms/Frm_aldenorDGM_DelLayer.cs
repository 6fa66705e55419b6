/*
 * Fragt, was auf einem schon vorhandenen Layer vor dem Neuzeichnen gelöscht werden soll: nur die
 * DGM-Elemente, alle Elemente des Layers oder nichts. Der Aufrufer liest DelLayerItems nach OK.
 */
using System;
using System.Windows.Forms;
using aldenor.DGM;

namespace aldenor.DGM_VD
{
    public partial class Frm_aldenorDGM_DelLayer : Form
    {
        #region Membervariablen

        private eDgmDelLayerItems m_eDelLayerItems = eDgmDelLayerItems.Entities;

        #endregion Membervariablen

        #region Konstruktor

        /// <summary>
        /// Dialog für den vorhandenen Layer csLayer
        /// </summary>
        public Frm_aldenorDGM_DelLayer(string csLayer)
        {
            InitializeComponent();
            LBL_Info.Text = string.Format(LBL_Info.Text, csLayer);
        }

        #endregion Konstruktor

        #region Properties

        /// <summary>
        /// Entities: nur DGM-Elemente, Layers: alle Elemente des Layers, None: nichts löschen
        /// </summary>
        public eDgmDelLayerItems DelLayerItems
        {
            get { return m_eDelLayerItems; }
        }

        #endregion Properties

        #region Ereignismethoden

        private void BUT_Ok_Click(object sender, EventArgs e)
        {
            if (RB_Layers.Checked) m_eDelLayerItems = eDgmDelLayerItems.Layers;
            else if (RB_None.Checked) m_eDelLayerItems = eDgmDelLayerItems.None;
            else m_eDelLayerItems = eDgmDelLayerItems.Entities;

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
