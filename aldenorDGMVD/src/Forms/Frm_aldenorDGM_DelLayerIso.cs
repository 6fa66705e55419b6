/*
 * Fragt vor dem Zeichnen der Isolinien, welche vorhandenen Isolinien-Layer wie gelöscht werden.
 * Die Liste zeigt die Layer der Konturstile, die Prepare_DelIsoLayer zum Löschen markiert hat.
 * Bei OK verlieren die Stile der abgewählten Layer ihre Markierung; DelLayer (alle, von-bis,
 * keinen) und DelLayerItems (nur Isolinien oder ganze Layer) liest der Aufrufer.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using aldenor.DGM;

namespace aldenor.DGM_VD
{
    public partial class Frm_aldenorDGM_DelLayerIso : Form
    {
        #region Membervariablen

        private CL_dorvoVioRAW m_clDgm = null;
        private eDgmDelLayer m_eDelLayer = eDgmDelLayer.alle_auswaehlen;
        private eDgmDelLayerItems m_eDelLayerItems = eDgmDelLayerItems.nur_isolinie;

        #endregion Membervariablen

        #region Konstruktor

        public Frm_aldenorDGM_DelLayerIso(CL_dorvoVioRAW clDgm)
        {
            InitializeComponent();
            m_clDgm = clDgm;
            CL_aldenorDGM_Contours clContours = clDgm.Application.Contours;

            // Jeder markierte Layer nur einmal, zunächst alle ausgewählt
            for (int li = 0; li < clContours.Count; li++)
            {
                if (!clContours[li].DelLayer || CLB_Layer.Items.Contains(clContours[li].FullLayer)) continue;
                CLB_Layer.Items.Add(clContours[li].FullLayer, true);
            }

            RB_VonBis.Text = string.Format(RB_VonBis.Text,
                clContours.MinContour.ToString(CultureInfo.InvariantCulture),
                clContours.MaxContour.ToString(CultureInfo.InvariantCulture));
        }

        #endregion Konstruktor

        #region Properties

        /// <summary>
        /// Welche Layer gelöscht werden: alle markierten, die der Höhen von MinContour bis MaxContour, keinen
        /// </summary>
        public eDgmDelLayer DelLayer
        {
            get { return m_eDelLayer; }
        }

        /// <summary>
        /// nur_isolinie: Isolinien und ihre Beschriftung, Layers: alle Elemente der Layer
        /// </summary>
        public eDgmDelLayerItems DelLayerItems
        {
            get { return m_eDelLayerItems; }
        }

        #endregion Properties

        #region Ereignismethoden

        private void BUT_Ok_Click(object sender, EventArgs e)
        {
            if (RB_VonBis.Checked) m_eDelLayer = eDgmDelLayer.auswahl_mit_von_bis;
            else if (RB_Keinen.Checked) m_eDelLayer = eDgmDelLayer.keinen;
            else m_eDelLayer = eDgmDelLayer.alle_auswaehlen;

            m_eDelLayerItems = RB_GanzerLayer.Checked ? eDgmDelLayerItems.Layers : eDgmDelLayerItems.nur_isolinie;

            // Abgewählte Layer bleiben stehen
            CL_aldenorDGM_Contours clContours = m_clDgm.Application.Contours;
            for (int ii = 0; ii < CLB_Layer.Items.Count; ii++)
            {
                if (CLB_Layer.GetItemChecked(ii)) continue;
                string csLayer = (string)CLB_Layer.Items[ii];
                for (int li = 0; li < clContours.Count; li++)
                    if (clContours[li].FullLayer == csLayer) clContours[li].DelLayer = false;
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
