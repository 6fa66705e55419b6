namespace aldenor.DGM_VD
{
    partial class FRM_VD_aldenorDGM_Select_DgmName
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
            this.RB_Zeichnung = new System.Windows.Forms.RadioButton();
            this.LB_DgmNamen = new System.Windows.Forms.ListBox();
            this.RB_Dg1 = new System.Windows.Forms.RadioButton();
            this.RB_Dg3 = new System.Windows.Forms.RadioButton();
            this.CHK_SpeichernUnter = new System.Windows.Forms.CheckBox();
            this.BUT_Ok = new System.Windows.Forms.Button();
            this.BUT_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // RB_Zeichnung
            this.RB_Zeichnung.AutoSize = true;
            this.RB_Zeichnung.Location = new System.Drawing.Point(12, 12);
            this.RB_Zeichnung.Name = "RB_Zeichnung";
            this.RB_Zeichnung.TabIndex = 0;
            this.RB_Zeichnung.Text = "DGM aus der Zeichnung:";
            this.RB_Zeichnung.CheckedChanged += new System.EventHandler(this.RB_Zeichnung_CheckedChanged);
            // LB_DgmNamen
            this.LB_DgmNamen.Location = new System.Drawing.Point(30, 36);
            this.LB_DgmNamen.Name = "LB_DgmNamen";
            this.LB_DgmNamen.Size = new System.Drawing.Size(330, 121);
            this.LB_DgmNamen.TabIndex = 1;
            // RB_Dg1
            this.RB_Dg1.AutoSize = true;
            this.RB_Dg1.Location = new System.Drawing.Point(12, 166);
            this.RB_Dg1.Name = "RB_Dg1";
            this.RB_Dg1.TabIndex = 2;
            this.RB_Dg1.Text = "DGM aus Datei (*.dg1) ...";
            // RB_Dg3
            this.RB_Dg3.AutoSize = true;
            this.RB_Dg3.Location = new System.Drawing.Point(12, 190);
            this.RB_Dg3.Name = "RB_Dg3";
            this.RB_Dg3.TabIndex = 3;
            this.RB_Dg3.Text = "DGM aus Datei (*.dg3) ...";
            // CHK_SpeichernUnter
            this.CHK_SpeichernUnter.AutoSize = true;
            this.CHK_SpeichernUnter.Location = new System.Drawing.Point(12, 214);
            this.CHK_SpeichernUnter.Name = "CHK_SpeichernUnter";
            this.CHK_SpeichernUnter.TabIndex = 4;
            this.CHK_SpeichernUnter.Text = "nach dem Laden speichern unter ...";
            // BUT_Ok
            this.BUT_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BUT_Ok.Location = new System.Drawing.Point(204, 246);
            this.BUT_Ok.Name = "BUT_Ok";
            this.BUT_Ok.Size = new System.Drawing.Size(75, 23);
            this.BUT_Ok.TabIndex = 5;
            this.BUT_Ok.Text = "OK";
            this.BUT_Ok.Click += new System.EventHandler(this.BUT_Ok_Click);
            // BUT_Cancel
            this.BUT_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BUT_Cancel.Location = new System.Drawing.Point(285, 246);
            this.BUT_Cancel.Name = "BUT_Cancel";
            this.BUT_Cancel.Size = new System.Drawing.Size(75, 23);
            this.BUT_Cancel.TabIndex = 6;
            this.BUT_Cancel.Text = "Abbrechen";
            this.BUT_Cancel.Click += new System.EventHandler(this.BUT_Cancel_Click);
            // FRM_VD_aldenorDGM_Select_DgmName
            this.AcceptButton = this.BUT_Ok;
            this.CancelButton = this.BUT_Cancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(372, 281);
            this.Controls.Add(this.RB_Zeichnung);
            this.Controls.Add(this.LB_DgmNamen);
            this.Controls.Add(this.RB_Dg1);
            this.Controls.Add(this.RB_Dg3);
            this.Controls.Add(this.CHK_SpeichernUnter);
            this.Controls.Add(this.BUT_Ok);
            this.Controls.Add(this.BUT_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FRM_VD_aldenorDGM_Select_DgmName";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DGM wählen";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.RadioButton RB_Zeichnung;
        private System.Windows.Forms.ListBox LB_DgmNamen;
        private System.Windows.Forms.RadioButton RB_Dg1;
        private System.Windows.Forms.RadioButton RB_Dg3;
        private System.Windows.Forms.CheckBox CHK_SpeichernUnter;
        private System.Windows.Forms.Button BUT_Ok;
        private System.Windows.Forms.Button BUT_Cancel;
    }
}
