namespace aldenor.DGM_VD
{
    partial class FRM_aldenorDGM_Import_Flaeche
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
            this.LBL_Datei = new System.Windows.Forms.Label();
            this.EDT_Datei = new System.Windows.Forms.TextBox();
            this.BUT_Datei = new System.Windows.Forms.Button();
            this.LBL_Auswahl = new System.Windows.Forms.Label();
            this.CB_Auswahl = new System.Windows.Forms.ComboBox();
            this.BUT_Ok = new System.Windows.Forms.Button();
            this.BUT_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // LBL_Datei
            this.LBL_Datei.AutoSize = true;
            this.LBL_Datei.Location = new System.Drawing.Point(12, 15);
            this.LBL_Datei.Name = "LBL_Datei";
            this.LBL_Datei.TabIndex = 0;
            this.LBL_Datei.Text = "Datei:";
            // EDT_Datei
            this.EDT_Datei.Location = new System.Drawing.Point(90, 12);
            this.EDT_Datei.Name = "EDT_Datei";
            this.EDT_Datei.Size = new System.Drawing.Size(314, 20);
            this.EDT_Datei.TabIndex = 1;
            this.EDT_Datei.TextChanged += new System.EventHandler(this.EDT_Datei_TextChanged);
            // BUT_Datei
            this.BUT_Datei.Location = new System.Drawing.Point(410, 10);
            this.BUT_Datei.Name = "BUT_Datei";
            this.BUT_Datei.Size = new System.Drawing.Size(52, 23);
            this.BUT_Datei.TabIndex = 2;
            this.BUT_Datei.Text = "...";
            this.BUT_Datei.Click += new System.EventHandler(this.BUT_Datei_Click);
            // LBL_Auswahl
            this.LBL_Auswahl.AutoSize = true;
            this.LBL_Auswahl.Location = new System.Drawing.Point(12, 49);
            this.LBL_Auswahl.Name = "LBL_Auswahl";
            this.LBL_Auswahl.TabIndex = 3;
            // CB_Auswahl
            this.CB_Auswahl.Location = new System.Drawing.Point(90, 46);
            this.CB_Auswahl.Name = "CB_Auswahl";
            this.CB_Auswahl.Size = new System.Drawing.Size(314, 21);
            this.CB_Auswahl.TabIndex = 4;
            // BUT_Ok
            this.BUT_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BUT_Ok.Location = new System.Drawing.Point(306, 86);
            this.BUT_Ok.Name = "BUT_Ok";
            this.BUT_Ok.Size = new System.Drawing.Size(75, 23);
            this.BUT_Ok.TabIndex = 5;
            this.BUT_Ok.Text = "OK";
            this.BUT_Ok.Click += new System.EventHandler(this.BUT_Ok_Click);
            // BUT_Cancel
            this.BUT_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BUT_Cancel.Location = new System.Drawing.Point(387, 86);
            this.BUT_Cancel.Name = "BUT_Cancel";
            this.BUT_Cancel.Size = new System.Drawing.Size(75, 23);
            this.BUT_Cancel.TabIndex = 6;
            this.BUT_Cancel.Text = "Abbrechen";
            this.BUT_Cancel.Click += new System.EventHandler(this.BUT_Cancel_Click);
            // FRM_aldenorDGM_Import_Flaeche
            this.AcceptButton = this.BUT_Ok;
            this.CancelButton = this.BUT_Cancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(474, 121);
            this.Controls.Add(this.LBL_Datei);
            this.Controls.Add(this.EDT_Datei);
            this.Controls.Add(this.BUT_Datei);
            this.Controls.Add(this.LBL_Auswahl);
            this.Controls.Add(this.CB_Auswahl);
            this.Controls.Add(this.BUT_Ok);
            this.Controls.Add(this.BUT_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FRM_aldenorDGM_Import_Flaeche";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label LBL_Datei;
        private System.Windows.Forms.TextBox EDT_Datei;
        private System.Windows.Forms.Button BUT_Datei;
        private System.Windows.Forms.Label LBL_Auswahl;
        private System.Windows.Forms.ComboBox CB_Auswahl;
        private System.Windows.Forms.Button BUT_Ok;
        private System.Windows.Forms.Button BUT_Cancel;
    }
}
