namespace aldenor.DGM_VD
{
    partial class Frm_aldenorDGM_Isolinien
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
            this.GRP_Definition = new System.Windows.Forms.GroupBox();
            this.LBL_DefTyp = new System.Windows.Forms.Label();
            this.CB_DefTyp = new System.Windows.Forms.ComboBox();
            this.LBL_Min = new System.Windows.Forms.Label();
            this.EDT_Min = new System.Windows.Forms.TextBox();
            this.LBL_Max = new System.Windows.Forms.Label();
            this.EDT_Max = new System.Windows.Forms.TextBox();
            this.LBL_Step = new System.Windows.Forms.Label();
            this.EDT_Step = new System.Windows.Forms.TextBox();
            this.DGV_Stile = new System.Windows.Forms.DataGridView();
            this.COL_Step = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.COL_Step2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.COL_Layer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.COL_Farbe = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.COL_Text = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.COL_TextHoehe = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.COL_TextAbstand = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.COL_Spline = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.BUT_Ok = new System.Windows.Forms.Button();
            this.BUT_Cancel = new System.Windows.Forms.Button();
            this.GRP_Definition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGV_Stile)).BeginInit();
            this.SuspendLayout();
            // GRP_Definition
            this.GRP_Definition.Controls.Add(this.LBL_DefTyp);
            this.GRP_Definition.Controls.Add(this.CB_DefTyp);
            this.GRP_Definition.Controls.Add(this.LBL_Min);
            this.GRP_Definition.Controls.Add(this.EDT_Min);
            this.GRP_Definition.Controls.Add(this.LBL_Max);
            this.GRP_Definition.Controls.Add(this.EDT_Max);
            this.GRP_Definition.Controls.Add(this.LBL_Step);
            this.GRP_Definition.Controls.Add(this.EDT_Step);
            this.GRP_Definition.Location = new System.Drawing.Point(12, 12);
            this.GRP_Definition.Name = "GRP_Definition";
            this.GRP_Definition.Size = new System.Drawing.Size(600, 80);
            this.GRP_Definition.TabIndex = 0;
            this.GRP_Definition.TabStop = false;
            this.GRP_Definition.Text = "Höhen";
            // LBL_DefTyp
            this.LBL_DefTyp.AutoSize = true;
            this.LBL_DefTyp.Location = new System.Drawing.Point(12, 23);
            this.LBL_DefTyp.Name = "LBL_DefTyp";
            this.LBL_DefTyp.TabIndex = 0;
            this.LBL_DefTyp.Text = "Festlegung:";
            // CB_DefTyp
            this.CB_DefTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_DefTyp.Items.AddRange(new object[] { "von - bis in Schritten", "aus der Tabelle", "aus der Tabelle mit Zwischenwerten" });
            this.CB_DefTyp.Location = new System.Drawing.Point(90, 20);
            this.CB_DefTyp.Name = "CB_DefTyp";
            this.CB_DefTyp.Size = new System.Drawing.Size(220, 21);
            this.CB_DefTyp.TabIndex = 1;
            // LBL_Min
            this.LBL_Min.AutoSize = true;
            this.LBL_Min.Location = new System.Drawing.Point(12, 52);
            this.LBL_Min.Name = "LBL_Min";
            this.LBL_Min.TabIndex = 2;
            this.LBL_Min.Text = "von:";
            // EDT_Min
            this.EDT_Min.Location = new System.Drawing.Point(90, 49);
            this.EDT_Min.Name = "EDT_Min";
            this.EDT_Min.Size = new System.Drawing.Size(76, 20);
            this.EDT_Min.TabIndex = 3;
            // LBL_Max
            this.LBL_Max.AutoSize = true;
            this.LBL_Max.Location = new System.Drawing.Point(190, 52);
            this.LBL_Max.Name = "LBL_Max";
            this.LBL_Max.TabIndex = 4;
            this.LBL_Max.Text = "bis:";
            // EDT_Max
            this.EDT_Max.Location = new System.Drawing.Point(234, 49);
            this.EDT_Max.Name = "EDT_Max";
            this.EDT_Max.Size = new System.Drawing.Size(76, 20);
            this.EDT_Max.TabIndex = 5;
            // LBL_Step
            this.LBL_Step.AutoSize = true;
            this.LBL_Step.Location = new System.Drawing.Point(334, 52);
            this.LBL_Step.Name = "LBL_Step";
            this.LBL_Step.TabIndex = 6;
            this.LBL_Step.Text = "Schrittweite:";
            // EDT_Step
            this.EDT_Step.Location = new System.Drawing.Point(410, 49);
            this.EDT_Step.Name = "EDT_Step";
            this.EDT_Step.Size = new System.Drawing.Size(76, 20);
            this.EDT_Step.TabIndex = 7;
            // DGV_Stile
            this.DGV_Stile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.DGV_Stile.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                this.COL_Step, this.COL_Step2, this.COL_Layer, this.COL_Farbe,
                this.COL_Text, this.COL_TextHoehe, this.COL_TextAbstand, this.COL_Spline });
            this.DGV_Stile.Location = new System.Drawing.Point(12, 100);
            this.DGV_Stile.Name = "DGV_Stile";
            this.DGV_Stile.Size = new System.Drawing.Size(600, 200);
            this.DGV_Stile.TabIndex = 1;
            // COL_Step
            this.COL_Step.HeaderText = "Kotensprung / Höhe";
            this.COL_Step.Name = "COL_Step";
            // COL_Step2
            this.COL_Step2.HeaderText = "Zwischenschritt";
            this.COL_Step2.Name = "COL_Step2";
            this.COL_Step2.Width = 70;
            // COL_Layer
            this.COL_Layer.HeaderText = "Layer-Zusatz";
            this.COL_Layer.Name = "COL_Layer";
            // COL_Farbe
            this.COL_Farbe.HeaderText = "Farbindex";
            this.COL_Farbe.Name = "COL_Farbe";
            this.COL_Farbe.Width = 60;
            // COL_Text
            this.COL_Text.HeaderText = "Text";
            this.COL_Text.Name = "COL_Text";
            this.COL_Text.Width = 40;
            // COL_TextHoehe
            this.COL_TextHoehe.HeaderText = "Texthöhe";
            this.COL_TextHoehe.Name = "COL_TextHoehe";
            this.COL_TextHoehe.Width = 60;
            // COL_TextAbstand
            this.COL_TextAbstand.HeaderText = "Textabstand";
            this.COL_TextAbstand.Name = "COL_TextAbstand";
            this.COL_TextAbstand.Width = 70;
            // COL_Spline
            this.COL_Spline.HeaderText = "Spline";
            this.COL_Spline.Name = "COL_Spline";
            this.COL_Spline.Width = 45;
            // BUT_Ok
            this.BUT_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BUT_Ok.Location = new System.Drawing.Point(456, 310);
            this.BUT_Ok.Name = "BUT_Ok";
            this.BUT_Ok.Size = new System.Drawing.Size(75, 23);
            this.BUT_Ok.TabIndex = 2;
            this.BUT_Ok.Text = "OK";
            this.BUT_Ok.Click += new System.EventHandler(this.BUT_Ok_Click);
            // BUT_Cancel
            this.BUT_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BUT_Cancel.Location = new System.Drawing.Point(537, 310);
            this.BUT_Cancel.Name = "BUT_Cancel";
            this.BUT_Cancel.Size = new System.Drawing.Size(75, 23);
            this.BUT_Cancel.TabIndex = 3;
            this.BUT_Cancel.Text = "Abbrechen";
            this.BUT_Cancel.Click += new System.EventHandler(this.BUT_Cancel_Click);
            // Frm_aldenorDGM_Isolinien
            this.AcceptButton = this.BUT_Ok;
            this.CancelButton = this.BUT_Cancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 345);
            this.Controls.Add(this.GRP_Definition);
            this.Controls.Add(this.DGV_Stile);
            this.Controls.Add(this.BUT_Ok);
            this.Controls.Add(this.BUT_Cancel);
            this.Name = "Frm_aldenorDGM_Isolinien";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Isolinien";
            this.GRP_Definition.ResumeLayout(false);
            this.GRP_Definition.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGV_Stile)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox GRP_Definition;
        private System.Windows.Forms.Label LBL_DefTyp;
        private System.Windows.Forms.ComboBox CB_DefTyp;
        private System.Windows.Forms.Label LBL_Min;
        private System.Windows.Forms.TextBox EDT_Min;
        private System.Windows.Forms.Label LBL_Max;
        private System.Windows.Forms.TextBox EDT_Max;
        private System.Windows.Forms.Label LBL_Step;
        private System.Windows.Forms.TextBox EDT_Step;
        private System.Windows.Forms.DataGridView DGV_Stile;
        private System.Windows.Forms.DataGridViewTextBoxColumn COL_Step;
        private System.Windows.Forms.DataGridViewTextBoxColumn COL_Step2;
        private System.Windows.Forms.DataGridViewTextBoxColumn COL_Layer;
        private System.Windows.Forms.DataGridViewTextBoxColumn COL_Farbe;
        private System.Windows.Forms.DataGridViewCheckBoxColumn COL_Text;
        private System.Windows.Forms.DataGridViewTextBoxColumn COL_TextHoehe;
        private System.Windows.Forms.DataGridViewTextBoxColumn COL_TextAbstand;
        private System.Windows.Forms.DataGridViewCheckBoxColumn COL_Spline;
        private System.Windows.Forms.Button BUT_Ok;
        private System.Windows.Forms.Button BUT_Cancel;
    }
}
