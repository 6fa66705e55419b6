namespace aldenor.DGM_VD
{
    partial class Frm_aldenorDGM_GetPunktSymbol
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
            this.LBL_Layer = new System.Windows.Forms.Label();
            this.EDT_Layer = new System.Windows.Forms.TextBox();
            this.LBL_Symbol = new System.Windows.Forms.Label();
            this.EDT_Symbol = new System.Windows.Forms.TextBox();
            this.BUT_SelectSymbol = new System.Windows.Forms.Button();
            this.LBL_Scale = new System.Windows.Forms.Label();
            this.EDT_Scale = new System.Windows.Forms.TextBox();
            this.LBL_TextHight = new System.Windows.Forms.Label();
            this.EDT_TextHight = new System.Windows.Forms.TextBox();
            this.BUT_Ok = new System.Windows.Forms.Button();
            this.BUT_Cancel = new System.Windows.Forms.Button();
            this.BUT_Help = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // LBL_Layer
            this.LBL_Layer.AutoSize = true;
            this.LBL_Layer.Location = new System.Drawing.Point(21, 21);
            this.LBL_Layer.Name = "LBL_Layer";
            this.LBL_Layer.TabIndex = 0;
            this.LBL_Layer.Text = "Layer:";
            // EDT_Layer
            this.EDT_Layer.Location = new System.Drawing.Point(158, 18);
            this.EDT_Layer.Name = "EDT_Layer";
            this.EDT_Layer.Size = new System.Drawing.Size(195, 20);
            this.EDT_Layer.TabIndex = 1;
            // LBL_Symbol
            this.LBL_Symbol.AutoSize = true;
            this.LBL_Symbol.Location = new System.Drawing.Point(21, 55);
            this.LBL_Symbol.Name = "LBL_Symbol";
            this.LBL_Symbol.TabIndex = 2;
            this.LBL_Symbol.Text = "Blocksymbol:";
            // EDT_Symbol
            this.EDT_Symbol.Location = new System.Drawing.Point(158, 52);
            this.EDT_Symbol.Name = "EDT_Symbol";
            this.EDT_Symbol.Size = new System.Drawing.Size(195, 20);
            this.EDT_Symbol.TabIndex = 3;
            // BUT_SelectSymbol
            this.BUT_SelectSymbol.Location = new System.Drawing.Point(359, 50);
            this.BUT_SelectSymbol.Name = "BUT_SelectSymbol";
            this.BUT_SelectSymbol.Size = new System.Drawing.Size(52, 23);
            this.BUT_SelectSymbol.TabIndex = 4;
            this.BUT_SelectSymbol.Text = "...";
            this.BUT_SelectSymbol.Click += new System.EventHandler(this.BUT_SelectSymbol_Click);
            // LBL_Scale
            this.LBL_Scale.AutoSize = true;
            this.LBL_Scale.Location = new System.Drawing.Point(21, 89);
            this.LBL_Scale.Name = "LBL_Scale";
            this.LBL_Scale.TabIndex = 5;
            this.LBL_Scale.Text = "Massstabfaktor:";
            // EDT_Scale
            this.EDT_Scale.Location = new System.Drawing.Point(158, 86);
            this.EDT_Scale.Name = "EDT_Scale";
            this.EDT_Scale.Size = new System.Drawing.Size(76, 20);
            this.EDT_Scale.TabIndex = 6;
            // LBL_TextHight
            this.LBL_TextHight.AutoSize = true;
            this.LBL_TextHight.Location = new System.Drawing.Point(21, 123);
            this.LBL_TextHight.Name = "LBL_TextHight";
            this.LBL_TextHight.TabIndex = 7;
            this.LBL_TextHight.Text = "Texthöhe:";
            // EDT_TextHight
            this.EDT_TextHight.Location = new System.Drawing.Point(158, 120);
            this.EDT_TextHight.Name = "EDT_TextHight";
            this.EDT_TextHight.Size = new System.Drawing.Size(76, 20);
            this.EDT_TextHight.TabIndex = 8;
            // BUT_Ok
            this.BUT_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BUT_Ok.Location = new System.Drawing.Point(170, 160);
            this.BUT_Ok.Name = "BUT_Ok";
            this.BUT_Ok.Size = new System.Drawing.Size(75, 23);
            this.BUT_Ok.TabIndex = 9;
            this.BUT_Ok.Text = "OK";
            this.BUT_Ok.Click += new System.EventHandler(this.BUT_Ok_Click);
            // BUT_Cancel
            this.BUT_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BUT_Cancel.Location = new System.Drawing.Point(251, 160);
            this.BUT_Cancel.Name = "BUT_Cancel";
            this.BUT_Cancel.Size = new System.Drawing.Size(75, 23);
            this.BUT_Cancel.TabIndex = 10;
            this.BUT_Cancel.Text = "Abbrechen";
            this.BUT_Cancel.Click += new System.EventHandler(this.BUT_Cancel_Click);
            // BUT_Help
            this.BUT_Help.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BUT_Help.Location = new System.Drawing.Point(332, 160);
            this.BUT_Help.Name = "BUT_Help";
            this.BUT_Help.Size = new System.Drawing.Size(75, 23);
            this.BUT_Help.TabIndex = 11;
            this.BUT_Help.Text = "Hilfe";
            this.BUT_Help.Click += new System.EventHandler(this.BUT_Help_Click);
            // Frm_aldenorDGM_GetPunktSymbol
            this.AcceptButton = this.BUT_Ok;
            this.CancelButton = this.BUT_Cancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 195);
            this.Controls.Add(this.LBL_Layer);
            this.Controls.Add(this.EDT_Layer);
            this.Controls.Add(this.LBL_Symbol);
            this.Controls.Add(this.EDT_Symbol);
            this.Controls.Add(this.BUT_SelectSymbol);
            this.Controls.Add(this.LBL_Scale);
            this.Controls.Add(this.EDT_Scale);
            this.Controls.Add(this.LBL_TextHight);
            this.Controls.Add(this.EDT_TextHight);
            this.Controls.Add(this.BUT_Ok);
            this.Controls.Add(this.BUT_Cancel);
            this.Controls.Add(this.BUT_Help);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Frm_aldenorDGM_GetPunktSymbol";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Punktsymbol wählen";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label LBL_Layer;
        private System.Windows.Forms.TextBox EDT_Layer;
        private System.Windows.Forms.Label LBL_Symbol;
        private System.Windows.Forms.TextBox EDT_Symbol;
        private System.Windows.Forms.Button BUT_SelectSymbol;
        private System.Windows.Forms.Label LBL_Scale;
        private System.Windows.Forms.TextBox EDT_Scale;
        private System.Windows.Forms.Label LBL_TextHight;
        private System.Windows.Forms.TextBox EDT_TextHight;
        private System.Windows.Forms.Button BUT_Ok;
        private System.Windows.Forms.Button BUT_Cancel;
        private System.Windows.Forms.Button BUT_Help;
    }
}
