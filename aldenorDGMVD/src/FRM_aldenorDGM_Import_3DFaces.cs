/*
 * Collects a drawing layer and an output terrain-model file name for a 3D-face import. The DGM
 * button first fills an empty point file name, then calls QueryDateinameForOutput and shows
 * FileName_Dg1 when it returns true. OK closes only once FileName_Dg1 is set, and callers then
 * read SelectedLayer and SaveDgmAs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using aldenor.DGM;
using aldenor.DGM_VD.Properties;

namespace aldenor.DGM_VD
{

   public partial class FRM_aldenorDGM_Import_3DFaces : Form
   {
      CL_aldenorDGM m_clDgm = null;
      String m_csAktEnvPath = String.Empty;
      String m_csLayer = String.Empty;

      public FRM_aldenorDGM_Import_3DFaces( CL_aldenorDGM clDgm, String csAktEnvPath, List<String> csLayers)
      {
         InitializeComponent();

         m_clDgm = clDgm;
         m_csAktEnvPath = csAktEnvPath ?? String.Empty;
         // csLayers must not be null, and the first entry is preselected.
         for (int ii = 0; ii < csLayers.Count; ++ii) CB_Surfaces.Items.Add(csLayers[ii]);
         if (csLayers.Count > 0)  CB_Surfaces.SelectedItem = CB_Surfaces.Items[0];

      }

      internal String SelectedLayer { get { return m_csLayer; } }
      /// <summary>
      /// Read from the model, so it follows what QueryDateinameForOutput stored, not the text box.
      /// </summary>
      internal String SaveDgmAs { get { return m_clDgm.FileName_Dg1; } }

      void BUT_Ok_Click(object sender, EventArgs e)
      {
         // Stored before the check, so the layer is kept even when OK is refused.
         m_csLayer = CB_Surfaces.Text;

         if (String.IsNullOrEmpty(m_clDgm.FileName_Dg1))
         {
            System.Windows.Forms.MessageBox.Show(dorvoVioRes.ERR_NoFilenameGiven, dorvoVioRes.MSG_Titel_Error);
            // DialogResult stays unset, so the dialog remains open.
            return;
         }

         DialogResult = DialogResult.OK;
         Close();
      }

      void BUT_Cancel_Click(object sender, EventArgs e)
      {
         DialogResult = DialogResult.Cancel;
         Close();
      }

      void BUT_Help_Click(object sender, EventArgs e)
      {
         Help.ShowHelp(this, CL_aldenorDGM_App.HelpFile, HelpNavigator.Topic, dorvoVioRes.HELP_Import3DFace);
      }

      private void BUT_DGM_Click(object sender, EventArgs e)
      {
         this.m_csLayer = CB_Surfaces.Text;

         // For example, environment path C:\Env and layer Roads give C:\Env\Roads.
         if (String.IsNullOrEmpty(m_clDgm.FileName_Pkt))  m_clDgm.FileName_Pkt = Path.Combine(m_csAktEnvPath, m_csLayer);

         if (m_clDgm.QueryDateinameForOutput(dorvoVioRes.IDS_DGM_30951, this.m_csAktEnvPath))
         {
            this.EDT_DGM.Text = this.m_clDgm.FileName_Dg1;
         }

      }

   }
}
