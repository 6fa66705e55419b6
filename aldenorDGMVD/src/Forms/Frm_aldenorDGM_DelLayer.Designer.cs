namespace aldenor.DGM_VD
{
    partial class Frm_aldenorDGM_DelLayer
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
            this.RB_Entities = new System.Windows.Forms.RadioButton();
            this.RB_Layers = new System.Windows.Forms.RadioButton();
            this.RB_None = new System.Windows.Forms.RadioButton();
            this.BUT_Ok = new System.Windows.Forms.Button();
            this.BUT_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // LBL_Info
            this.LBL_Info.AutoSize = true;
            this.LBL_Info.Location = new System.Drawing.Point(12, 12);
            this.LBL_Info.Name = "LBL_Info";
            this.LBL_Info.TabIndex = 0;
            this.LBL_Info.Text = "Der Layer \"{0}\" existiert bereits. Was soll gelöscht werden?";
            // RB_Entities
            this.RB_Entities.AutoSize = true;
            this.RB_Entities.Checked = true;
            this.RB_Entities.Location = new System.Drawing.Point(24, 40);
            this.RB_Entities.Name = "RB_Entities";
            this.RB_Entities.TabIndex = 1;
            this.RB_Entities.TabStop = true;
            this.RB_Entities.Text = "nur die DGM-Elemente auf dem Layer";
            // RB_Layers
            this.RB_Layers.AutoSize = true;
            this.RB_Layers.Location = new System.Drawing.Point(24, 64);
            this.RB_Layers.Name = "RB_Layers";
            this.RB_Layers.TabIndex = 2;
            this.RB_Layers.Text = "alle Elemente des Layers";
            // RB_None
            this.RB_None.AutoSize = true;
            this.RB_None.Location = new System.Drawing.Point(24, 88);
            this.RB_None.Name = "RB_None";
            this.RB_None.TabIndex = 3;
            this.RB_None.Text = "nichts löschen";
            // BUT_Ok
            this.BUT_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BUT_Ok.Location = new System.Drawing.Point(236, 124);
            this.BUT_Ok.Name = "BUT_Ok";
            this.BUT_Ok.Size = new System.Drawing.Size(75, 23);
            this.BUT_Ok.TabIndex = 4;
            this.BUT_Ok.Text = "OK";
            this.BUT_Ok.Click += new System.EventHandler(this.BUT_Ok_Click);
            // BUT_Cancel
            this.BUT_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BUT_Cancel.Location = new System.Drawing.Point(317, 124);
            this.BUT_Cancel.Name = "BUT_Cancel";
            this.BUT_Cancel.Size = new System.Drawing.Size(75, 23);
            this.BUT_Cancel.TabIndex = 5;
            this.BUT_Cancel.Text = "Abbrechen";
            this.BUT_Cancel.Click += new System.EventHandler(this.BUT_Cancel_Click);
            // Frm_aldenorDGM_DelLayer
            this.AcceptButton = this.BUT_Ok;
            this.CancelButton = this.BUT_Cancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 159);
            this.Controls.Add(this.LBL_Info);
            this.Controls.Add(this.RB_Entities);
            this.Controls.Add(this.RB_Layers);
            this.Controls.Add(this.RB_None);
            this.Controls.Add(this.BUT_Ok);
            this.Controls.Add(this.BUT_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Frm_aldenorDGM_DelLayer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Layer löschen";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label LBL_Info;
        private System.Windows.Forms.RadioButton RB_Entities;
        private System.Windows.Forms.RadioButton RB_Layers;
        private System.Windows.Forms.RadioButton RB_None;
        private System.Windows.Forms.Button BUT_Ok;
        private System.Windows.Forms.Button BUT_Cancel;
    }
}
