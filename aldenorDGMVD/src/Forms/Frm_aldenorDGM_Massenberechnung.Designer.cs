namespace aldenor.DGM_VD
{
    partial class Frm_aldenorDGM_Massenberechnung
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
            this.CHK_MitRaster = new System.Windows.Forms.CheckBox();
            this.CHK_DrawRaster = new System.Windows.Forms.CheckBox();
            this.CHK_DrawAufAbtrag = new System.Windows.Forms.CheckBox();
            this.CHK_CreateDG3 = new System.Windows.Forms.CheckBox();
            this.CHK_CreateREB22 = new System.Windows.Forms.CheckBox();
            this.LBL_TextHoehe = new System.Windows.Forms.Label();
            this.EDT_TextHoehe = new System.Windows.Forms.TextBox();
            this.LBL_StepRX = new System.Windows.Forms.Label();
            this.EDT_StepRX = new System.Windows.Forms.TextBox();
            this.LBL_StepHY = new System.Windows.Forms.Label();
            this.EDT_StepHY = new System.Windows.Forms.TextBox();
            this.BUT_Ok = new System.Windows.Forms.Button();
            this.BUT_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // CHK_MitRaster
            this.CHK_MitRaster.AutoSize = true;
            this.CHK_MitRaster.Location = new System.Drawing.Point(12, 12);
            this.CHK_MitRaster.Name = "CHK_MitRaster";
            this.CHK_MitRaster.TabIndex = 0;
            this.CHK_MitRaster.Text = "Auftrag und Abtrag je Rasterzelle berechnen";
            this.CHK_MitRaster.CheckedChanged += new System.EventHandler(this.CHK_MitRaster_CheckedChanged);
            // CHK_DrawRaster
            this.CHK_DrawRaster.AutoSize = true;
            this.CHK_DrawRaster.Location = new System.Drawing.Point(28, 36);
            this.CHK_DrawRaster.Name = "CHK_DrawRaster";
            this.CHK_DrawRaster.TabIndex = 1;
            this.CHK_DrawRaster.Text = "Raster mit den Werten zeichnen";
            // CHK_DrawAufAbtrag
            this.CHK_DrawAufAbtrag.AutoSize = true;
            this.CHK_DrawAufAbtrag.Location = new System.Drawing.Point(12, 60);
            this.CHK_DrawAufAbtrag.Name = "CHK_DrawAufAbtrag";
            this.CHK_DrawAufAbtrag.TabIndex = 2;
            this.CHK_DrawAufAbtrag.Text = "Auftrags- und Abtragsflächen zeichnen";
            // CHK_CreateDG3
            this.CHK_CreateDG3.AutoSize = true;
            this.CHK_CreateDG3.Location = new System.Drawing.Point(12, 84);
            this.CHK_CreateDG3.Name = "CHK_CreateDG3";
            this.CHK_CreateDG3.TabIndex = 3;
            this.CHK_CreateDG3.Text = "Differenzmodell (*.dg3) behalten";
            // CHK_CreateREB22
            this.CHK_CreateREB22.AutoSize = true;
            this.CHK_CreateREB22.Location = new System.Drawing.Point(12, 108);
            this.CHK_CreateREB22.Name = "CHK_CreateREB22";
            this.CHK_CreateREB22.TabIndex = 4;
            this.CHK_CreateREB22.Text = "REB-Datei (22) schreiben";
            // LBL_TextHoehe
            this.LBL_TextHoehe.AutoSize = true;
            this.LBL_TextHoehe.Location = new System.Drawing.Point(12, 141);
            this.LBL_TextHoehe.Name = "LBL_TextHoehe";
            this.LBL_TextHoehe.TabIndex = 5;
            this.LBL_TextHoehe.Text = "Schrifthöhe:";
            // EDT_TextHoehe
            this.EDT_TextHoehe.Location = new System.Drawing.Point(130, 138);
            this.EDT_TextHoehe.Name = "EDT_TextHoehe";
            this.EDT_TextHoehe.Size = new System.Drawing.Size(76, 20);
            this.EDT_TextHoehe.TabIndex = 6;
            // LBL_StepRX
            this.LBL_StepRX.AutoSize = true;
            this.LBL_StepRX.Location = new System.Drawing.Point(12, 169);
            this.LBL_StepRX.Name = "LBL_StepRX";
            this.LBL_StepRX.TabIndex = 7;
            this.LBL_StepRX.Text = "Rasterweite X:";
            // EDT_StepRX
            this.EDT_StepRX.Location = new System.Drawing.Point(130, 166);
            this.EDT_StepRX.Name = "EDT_StepRX";
            this.EDT_StepRX.Size = new System.Drawing.Size(76, 20);
            this.EDT_StepRX.TabIndex = 8;
            // LBL_StepHY
            this.LBL_StepHY.AutoSize = true;
            this.LBL_StepHY.Location = new System.Drawing.Point(12, 197);
            this.LBL_StepHY.Name = "LBL_StepHY";
            this.LBL_StepHY.TabIndex = 9;
            this.LBL_StepHY.Text = "Rasterweite Y:";
            // EDT_StepHY
            this.EDT_StepHY.Location = new System.Drawing.Point(130, 194);
            this.EDT_StepHY.Name = "EDT_StepHY";
            this.EDT_StepHY.Size = new System.Drawing.Size(76, 20);
            this.EDT_StepHY.TabIndex = 10;
            // BUT_Ok
            this.BUT_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BUT_Ok.Location = new System.Drawing.Point(180, 230);
            this.BUT_Ok.Name = "BUT_Ok";
            this.BUT_Ok.Size = new System.Drawing.Size(75, 23);
            this.BUT_Ok.TabIndex = 11;
            this.BUT_Ok.Text = "OK";
            this.BUT_Ok.Click += new System.EventHandler(this.BUT_Ok_Click);
            // BUT_Cancel
            this.BUT_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BUT_Cancel.Location = new System.Drawing.Point(261, 230);
            this.BUT_Cancel.Name = "BUT_Cancel";
            this.BUT_Cancel.Size = new System.Drawing.Size(75, 23);
            this.BUT_Cancel.TabIndex = 12;
            this.BUT_Cancel.Text = "Abbrechen";
            this.BUT_Cancel.Click += new System.EventHandler(this.BUT_Cancel_Click);
            // Frm_aldenorDGM_Massenberechnung
            this.AcceptButton = this.BUT_Ok;
            this.CancelButton = this.BUT_Cancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(348, 265);
            this.Controls.Add(this.CHK_MitRaster);
            this.Controls.Add(this.CHK_DrawRaster);
            this.Controls.Add(this.CHK_DrawAufAbtrag);
            this.Controls.Add(this.CHK_CreateDG3);
            this.Controls.Add(this.CHK_CreateREB22);
            this.Controls.Add(this.LBL_TextHoehe);
            this.Controls.Add(this.EDT_TextHoehe);
            this.Controls.Add(this.LBL_StepRX);
            this.Controls.Add(this.EDT_StepRX);
            this.Controls.Add(this.LBL_StepHY);
            this.Controls.Add(this.EDT_StepHY);
            this.Controls.Add(this.BUT_Ok);
            this.Controls.Add(this.BUT_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Frm_aldenorDGM_Massenberechnung";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Massenberechnung";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm_aldenorDGM_Massenberechnung_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.CheckBox CHK_MitRaster;
        private System.Windows.Forms.CheckBox CHK_DrawRaster;
        private System.Windows.Forms.CheckBox CHK_DrawAufAbtrag;
        private System.Windows.Forms.CheckBox CHK_CreateDG3;
        private System.Windows.Forms.CheckBox CHK_CreateREB22;
        private System.Windows.Forms.Label LBL_TextHoehe;
        private System.Windows.Forms.TextBox EDT_TextHoehe;
        private System.Windows.Forms.Label LBL_StepRX;
        private System.Windows.Forms.TextBox EDT_StepRX;
        private System.Windows.Forms.Label LBL_StepHY;
        private System.Windows.Forms.TextBox EDT_StepHY;
        private System.Windows.Forms.Button BUT_Ok;
        private System.Windows.Forms.Button BUT_Cancel;
    }
}
