/*
 * Darstellungsdialog des DGM: was gezeichnet wird (Netz, Bruchkanten, Rand, Punkte, Farbe nach
 * Höhe, Differenz zum Attribut), was vorher gelöscht wird (welche Elemente, nur DGM-Elemente oder
 * ganze Layer) und die Netzfarbe. Die Werte kommen aus dgm.Application und dem aktuellen Farbindex
 * des DGM und werden erst bei OK zurückgeschrieben.
 */
using System;
using System.Windows.Forms;
using aldenor.DGM;

namespace aldenor.DGM_VD
{
    public partial class Frm_aldenorDGM_Show : Form
    {
        #region Membervariablen

        /// <summary>
        /// Kept so that OK can write back to Application and to the current colour.
        /// </summary>
        private CL_dorvoVioRAW m_clDgm = null;
        /// <summary>
        /// The two flags remember which groups are hidden. OK then skips those groups, and hidden
        /// controls cannot overwrite the stored settings.
        /// </summary>
        private bool m_bOhneLoeschen = false;
        private bool m_bOhneFarbe = false;

        #endregion Membervariablen

        #region Konstruktor

        /// <summary>
        /// bOhneLoeschen blendet die Löschangaben aus, bOhneFarbe die Farbangaben
        /// </summary>
        public Frm_aldenorDGM_Show(CL_dorvoVioRAW clDgm, bool bOhneLoeschen, bool bOhneFarbe)
        {
            InitializeComponent();
            m_clDgm = clDgm;
            CL_aldenorDGM_App clApp = clDgm.Application;

            CHK_Netz.Checked = clApp.m_bShowNetz;
            CHK_Brk.Checked = clApp.m_bShowMitBrk;
            CHK_Rnd.Checked = clApp.m_bShowMitRnd;
            CHK_Pkt.Checked = clApp.m_bShowMitPunkten;
            CHK_Farbe.Checked = clApp.m_bShowMitFarbe;
            CHK_Delta.Checked = clApp.m_bShowDeltaAttribut;
            // Set directly because CheckedChanged fires only when Checked actually changes. If
            // m_bShowMitFarbe is false, the handler would never run.
            CHK_Delta.Enabled = CHK_Farbe.Checked;

            CHK_DelNetz.Checked = clApp.m_bDelLayerNetz;
            CHK_DelBrk.Checked = clApp.m_bDelLayerBrk;
            CHK_DelRnd.Checked = clApp.m_bDelLayerRnd;
            CHK_DelPkt.Checked = clApp.m_bDelLayerPkt;
            // If m_eDelLayerItems holds none of the three values, no button is checked, and OK
            // then stores None.
            RB_DelNichts.Checked = (clApp.m_eDelLayerItems == eDgmDelLayerItems.None);
            RB_DelEntities.Checked = (clApp.m_eDelLayerItems == eDgmDelLayerItems.Entities);
            RB_DelLayers.Checked = (clApp.m_eDelLayerItems == eDgmDelLayerItems.Layers);

            // The designer range is 0..256, so a current index of 300 is shown as 256.
            NUM_Farbindex.Value = Math.Max(NUM_Farbindex.Minimum, Math.Min(NUM_Farbindex.Maximum, clDgm.CurrentColorIndex));
            NUM_Deckung.Value = clDgm.CurrentAlphaBlending;

            m_bOhneLoeschen = bOhneLoeschen;
            m_bOhneFarbe = bOhneFarbe;
            // Hidden groups are still filled with values above, but BUT_Ok_Click does not read
            // them.
            GRP_Loeschen.Visible = !bOhneLoeschen;
            GRP_Farbe.Visible = !bOhneFarbe;
        }

        #endregion Konstruktor

        #region Ereignismethoden

        private void CHK_Farbe_CheckedChanged(object sender, EventArgs e)
        {
            // Die Differenz zum Attribut ist nur eine Art der Färbung
            CHK_Delta.Enabled = CHK_Farbe.Checked;
        }

        /// <summary>
        /// Display flags are always written back. Delete settings and colour are written only when
        /// their group was shown.
        /// </summary>
        private void BUT_Ok_Click(object sender, EventArgs e)
        {
            CL_aldenorDGM_App clApp = m_clDgm.Application;

            clApp.m_bShowNetz = CHK_Netz.Checked;
            clApp.m_bShowMitBrk = CHK_Brk.Checked;
            clApp.m_bShowMitRnd = CHK_Rnd.Checked;
            clApp.m_bShowMitPunkten = CHK_Pkt.Checked;
            clApp.m_bShowMitFarbe = CHK_Farbe.Checked;
            clApp.m_bShowDeltaAttribut = CHK_Delta.Checked;

            if (!m_bOhneLoeschen)
            {
                clApp.m_bDelLayerNetz = CHK_DelNetz.Checked;
                clApp.m_bDelLayerBrk = CHK_DelBrk.Checked;
                clApp.m_bDelLayerRnd = CHK_DelRnd.Checked;
                clApp.m_bDelLayerPkt = CHK_DelPkt.Checked;
                // Entities wins over Layers. If neither is checked, including when RB_DelNichts is
                // checked, the result is None.
                if (RB_DelEntities.Checked) clApp.m_eDelLayerItems = eDgmDelLayerItems.Entities;
                else if (RB_DelLayers.Checked) clApp.m_eDelLayerItems = eDgmDelLayerItems.Layers;
                else clApp.m_eDelLayerItems = eDgmDelLayerItems.None;
            }

            // NUM_Deckung is limited to 0..255 by the designer, so the byte cast cannot overflow.
            if (!m_bOhneFarbe)
                m_clDgm.SetCurrentColor((int)NUM_Farbindex.Value, (byte)NUM_Deckung.Value);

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
