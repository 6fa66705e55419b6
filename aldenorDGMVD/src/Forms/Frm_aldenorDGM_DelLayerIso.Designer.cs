namespace aldenor.DGM_VD
{
    partial class Frm_aldenorDGM_DelLayerIso
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        private void InitializeComponent()
        {
            this.LBL_Info = new System.Windows.Forms.Label();
            this.CLB_Layer = new System.Windows.Forms.CheckedListBox();
            this.GRP_Layer = new System.Windows.Forms.GroupBox();
            this.RB_Alle = new System.Windows.Forms.RadioButton();
            this.RB_VonBis = new System.Windows.Forms.RadioButton();
            this.RB_Keinen = new System.Windows.Forms.RadioButton();
            this.GRP_Items = new System.Windows.Forms.GroupBox();
            this.RB_NurIso = new System.Windows.Forms.RadioButton();
            this.RB_GanzerLayer = new System.Windows.Forms.RadioButton();
            this.BUT_Ok = new System.Windows.Forms.Button();
            this.BUT_Cancel = new System.Windows.Forms.Button();
            this.GRP_Layer.SuspendLayout();
            this.GRP_Items.SuspendLayout();
            this.SuspendLayout();
            // LBL_Info
            this.LBL_Info.AutoSize = true;
            this.LBL_Info.Location = new System.Drawing.Point(12, 9);
            this.LBL_Info.Name = "LBL_Info";
            this.LBL_Info.TabIndex = 0;
            this.LBL_Info.Text = "Vorhandene Isolinien-Layer (abgewählte bleiben stehen):";
            // CLB_Layer
            this.CLB_Layer.CheckOnClick = true;
            this.CLB_Layer.Location = new System.Drawing.Point(12, 28);
            this.CLB_Layer.Name = "CLB_Layer";
            this.CLB_Layer.Size = new System.Drawing.Size(380, 109);
            this.CLB_Layer.TabIndex = 1;
            // GRP_Layer
            this.GRP_Layer.Controls.Add(this.RB_Alle);
            this.GRP_Layer.Controls.Add(this.RB_VonBis);
            this.GRP_Layer.Controls.Add(this.RB_Keinen);
            this.GRP_Layer.Location = new System.Drawing.Point(12, 146);
            this.GRP_Layer.Name = "GRP_Layer";
            this.GRP_Layer.Size = new System.Drawing.Size(380, 94);
            this.GRP_Layer.TabIndex = 2;
            this.GRP_Layer.TabStop = false;
            this.GRP_Layer.Text = "Layer löschen";
            // RB_Alle
            this.RB_Alle.AutoSize = true;
            this.RB_Alle.Checked = true;
            this.RB_Alle.Location = new System.Drawing.Point(12, 20);
            this.RB_Alle.Name = "RB_Alle";
            this.RB_Alle.TabIndex = 0;
            this.RB_Alle.TabStop = true;
            this.RB_Alle.Text = "alle ausgewählten Layer";
            // RB_VonBis
            this.RB_VonBis.AutoSize = true;
            this.RB_VonBis.Location = new System.Drawing.Point(12, 44);
            this.RB_VonBis.Name = "RB_VonBis";
            this.RB_VonBis.TabIndex = 1;
            this.RB_VonBis.Text = "nur die ausgewählten Layer der Höhen von {0} bis {1}";
            // RB_Keinen
            this.RB_Keinen.AutoSize = true;
            this.RB_Keinen.Location = new System.Drawing.Point(12, 68);
            this.RB_Keinen.Name = "RB_Keinen";
            this.RB_Keinen.TabIndex = 2;
            this.RB_Keinen.Text = "keinen Layer";
            // GRP_Items
            this.GRP_Items.Controls.Add(this.RB_NurIso);
            this.GRP_Items.Controls.Add(this.RB_GanzerLayer);
            this.GRP_Items.Location = new System.Drawing.Point(12, 246);
            this.GRP_Items.Name = "GRP_Items";
            this.GRP_Items.Size = new System.Drawing.Size(380, 70);
            this.GRP_Items.TabIndex = 3;
            this.GRP_Items.TabStop = false;
            this.GRP_Items.Text = "Was löschen";
            // RB_NurIso
            this.RB_NurIso.AutoSize = true;
            this.RB_NurIso.Checked = true;
            this.RB_NurIso.Location = new System.Drawing.Point(12, 20);
            this.RB_NurIso.Name = "RB_NurIso";
            this.RB_NurIso.TabIndex = 0;
            this.RB_NurIso.TabStop = true;
            this.RB_NurIso.Text = "nur Isolinien und ihre Beschriftung";
            // RB_GanzerLayer
            this.RB_GanzerLayer.AutoSize = true;
            this.RB_GanzerLayer.Location = new System.Drawing.Point(12, 44);
            this.RB_GanzerLayer.Name = "RB_GanzerLayer";
            this.RB_GanzerLayer.TabIndex = 1;
            this.RB_GanzerLayer.Text = "alle Elemente der Layer";
            // BUT_Ok
            this.BUT_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BUT_Ok.Location = new System.Drawing.Point(236, 326);
            this.BUT_Ok.Name = "BUT_Ok";
            this.BUT_Ok.Size = new System.Drawing.Size(75, 23);
            this.BUT_Ok.TabIndex = 4;
            this.BUT_Ok.Text = "OK";
            this.BUT_Ok.Click += new System.EventHandler(this.BUT_Ok_Click);
            // BUT_Cancel
            this.BUT_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BUT_Cancel.Location = new System.Drawing.Point(317, 326);
            this.BUT_Cancel.Name = "BUT_Cancel";
            this.BUT_Cancel.Size = new System.Drawing.Size(75, 23);
            this.BUT_Cancel.TabIndex = 5;
            this.BUT_Cancel.Text = "Abbrechen";
            this.BUT_Cancel.Click += new System.EventHandler(this.BUT_Cancel_Click);
            // Frm_aldenorDGM_DelLayerIso
            this.AcceptButton = this.BUT_Ok;
            this.CancelButton = this.BUT_Cancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 361);
            this.Controls.Add(this.LBL_Info);
            this.Controls.Add(this.CLB_Layer);
            this.Controls.Add(this.GRP_Layer);
            this.Controls.Add(this.GRP_Items);
            this.Controls.Add(this.BUT_Ok);
            this.Controls.Add(this.BUT_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Frm_aldenorDGM_DelLayerIso";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Isolinien-Layer löschen";
            this.GRP_Layer.ResumeLayout(false);
            this.GRP_Layer.PerformLayout();
            this.GRP_Items.ResumeLayout(false);
            this.GRP_Items.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label LBL_Info;
        private System.Windows.Forms.CheckedListBox CLB_Layer;
        private System.Windows.Forms.GroupBox GRP_Layer;
        private System.Windows.Forms.RadioButton RB_Alle;
        private System.Windows.Forms.RadioButton RB_VonBis;
        private System.Windows.Forms.RadioButton RB_Keinen;
        private System.Windows.Forms.GroupBox GRP_Items;
        private System.Windows.Forms.RadioButton RB_NurIso;
        private System.Windows.Forms.RadioButton RB_GanzerLayer;
        private System.Windows.Forms.Button BUT_Ok;
        private System.Windows.Forms.Button BUT_Cancel;
    }
}
