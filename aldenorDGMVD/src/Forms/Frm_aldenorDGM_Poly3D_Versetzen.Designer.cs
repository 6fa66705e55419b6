namespace aldenor.DGM_VD
{
    partial class Frm_aldenorDGM_Poly3D_Versetzen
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
            this.LBL_Farbindex = new System.Windows.Forms.Label();
            this.NUM_Farbindex = new System.Windows.Forms.NumericUpDown();
            this.LBL_HorizDist = new System.Windows.Forms.Label();
            this.EDT_HorizDist = new System.Windows.Forms.TextBox();
            this.LBL_VertDist = new System.Windows.Forms.Label();
            this.EDT_VertDist = new System.Windows.Forms.TextBox();
            this.LBL_Step = new System.Windows.Forms.Label();
            this.EDT_Step = new System.Windows.Forms.TextBox();
            this.LBL_Ausduennen = new System.Windows.Forms.Label();
            this.CB_Ausduennen = new System.Windows.Forms.ComboBox();
            this.LBL_Toleranz = new System.Windows.Forms.Label();
            this.EDT_Toleranz = new System.Windows.Forms.TextBox();
            this.LBL_MaxWkl = new System.Windows.Forms.Label();
            this.EDT_MaxWkl = new System.Windows.Forms.TextBox();
            this.CHK_Hilfslinien = new System.Windows.Forms.CheckBox();
            this.CHK_Polygon = new System.Windows.Forms.CheckBox();
            this.BUT_Ok = new System.Windows.Forms.Button();
            this.BUT_Cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.NUM_Farbindex)).BeginInit();
            this.SuspendLayout();
            // LBL_Layer
            this.LBL_Layer.AutoSize = true;
            this.LBL_Layer.Location = new System.Drawing.Point(12, 18);
            this.LBL_Layer.Name = "LBL_Layer";
            this.LBL_Layer.TabIndex = 0;
            this.LBL_Layer.Text = "Layer (leer = aktueller):";
            // EDT_Layer
            this.EDT_Layer.Location = new System.Drawing.Point(160, 15);
            this.EDT_Layer.Name = "EDT_Layer";
            this.EDT_Layer.Size = new System.Drawing.Size(195, 20);
            this.EDT_Layer.TabIndex = 1;
            // LBL_Farbindex
            this.LBL_Farbindex.AutoSize = true;
            this.LBL_Farbindex.Location = new System.Drawing.Point(12, 46);
            this.LBL_Farbindex.Name = "LBL_Farbindex";
            this.LBL_Farbindex.TabIndex = 2;
            this.LBL_Farbindex.Text = "Farbindex:";
            // NUM_Farbindex
            this.NUM_Farbindex.Maximum = new decimal(new int[] { 256, 0, 0, 0 });
            this.NUM_Farbindex.Location = new System.Drawing.Point(160, 43);
            this.NUM_Farbindex.Name = "NUM_Farbindex";
            this.NUM_Farbindex.Size = new System.Drawing.Size(60, 20);
            this.NUM_Farbindex.TabIndex = 3;
            // LBL_HorizDist
            this.LBL_HorizDist.AutoSize = true;
            this.LBL_HorizDist.Location = new System.Drawing.Point(12, 74);
            this.LBL_HorizDist.Name = "LBL_HorizDist";
            this.LBL_HorizDist.TabIndex = 4;
            this.LBL_HorizDist.Text = "horizontaler Abstand:";
            // EDT_HorizDist
            this.EDT_HorizDist.Location = new System.Drawing.Point(160, 71);
            this.EDT_HorizDist.Name = "EDT_HorizDist";
            this.EDT_HorizDist.Size = new System.Drawing.Size(76, 20);
            this.EDT_HorizDist.TabIndex = 5;
            // LBL_VertDist
            this.LBL_VertDist.AutoSize = true;
            this.LBL_VertDist.Location = new System.Drawing.Point(12, 102);
            this.LBL_VertDist.Name = "LBL_VertDist";
            this.LBL_VertDist.TabIndex = 6;
            this.LBL_VertDist.Text = "vertikaler Abstand:";
            // EDT_VertDist
            this.EDT_VertDist.Location = new System.Drawing.Point(160, 99);
            this.EDT_VertDist.Name = "EDT_VertDist";
            this.EDT_VertDist.Size = new System.Drawing.Size(76, 20);
            this.EDT_VertDist.TabIndex = 7;
            // LBL_Step
            this.LBL_Step.AutoSize = true;
            this.LBL_Step.Location = new System.Drawing.Point(12, 130);
            this.LBL_Step.Name = "LBL_Step";
            this.LBL_Step.TabIndex = 8;
            this.LBL_Step.Text = "Schrittweite:";
            // EDT_Step
            this.EDT_Step.Location = new System.Drawing.Point(160, 127);
            this.EDT_Step.Name = "EDT_Step";
            this.EDT_Step.Size = new System.Drawing.Size(76, 20);
            this.EDT_Step.TabIndex = 9;
            // LBL_Ausduennen
            this.LBL_Ausduennen.AutoSize = true;
            this.LBL_Ausduennen.Location = new System.Drawing.Point(12, 158);
            this.LBL_Ausduennen.Name = "LBL_Ausduennen";
            this.LBL_Ausduennen.TabIndex = 10;
            this.LBL_Ausduennen.Text = "Ausdünnen:";
            // CB_Ausduennen
            this.CB_Ausduennen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_Ausduennen.Items.AddRange(new object[] { "keine", "im Grundriss", "als Raumkurve" });
            this.CB_Ausduennen.Location = new System.Drawing.Point(160, 155);
            this.CB_Ausduennen.Name = "CB_Ausduennen";
            this.CB_Ausduennen.Size = new System.Drawing.Size(195, 21);
            this.CB_Ausduennen.TabIndex = 11;
            // LBL_Toleranz
            this.LBL_Toleranz.AutoSize = true;
            this.LBL_Toleranz.Location = new System.Drawing.Point(12, 186);
            this.LBL_Toleranz.Name = "LBL_Toleranz";
            this.LBL_Toleranz.TabIndex = 12;
            this.LBL_Toleranz.Text = "Toleranz (Raumkurve):";
            // EDT_Toleranz
            this.EDT_Toleranz.Location = new System.Drawing.Point(160, 183);
            this.EDT_Toleranz.Name = "EDT_Toleranz";
            this.EDT_Toleranz.Size = new System.Drawing.Size(76, 20);
            this.EDT_Toleranz.TabIndex = 13;
            // LBL_MaxWkl
            this.LBL_MaxWkl.AutoSize = true;
            this.LBL_MaxWkl.Location = new System.Drawing.Point(12, 214);
            this.LBL_MaxWkl.Name = "LBL_MaxWkl";
            this.LBL_MaxWkl.TabIndex = 14;
            this.LBL_MaxWkl.Text = "max. Winkel (Grundriss):";
            // EDT_MaxWkl
            this.EDT_MaxWkl.Location = new System.Drawing.Point(160, 211);
            this.EDT_MaxWkl.Name = "EDT_MaxWkl";
            this.EDT_MaxWkl.Size = new System.Drawing.Size(76, 20);
            this.EDT_MaxWkl.TabIndex = 15;
            // CHK_Hilfslinien
            this.CHK_Hilfslinien.AutoSize = true;
            this.CHK_Hilfslinien.Location = new System.Drawing.Point(15, 239);
            this.CHK_Hilfslinien.Name = "CHK_Hilfslinien";
            this.CHK_Hilfslinien.TabIndex = 16;
            this.CHK_Hilfslinien.Text = "Hilfslinien zeichnen";
            // CHK_Polygon
            this.CHK_Polygon.AutoSize = true;
            this.CHK_Polygon.Location = new System.Drawing.Point(15, 263);
            this.CHK_Polygon.Name = "CHK_Polygon";
            this.CHK_Polygon.TabIndex = 17;
            this.CHK_Polygon.Text = "Ausgangspolylinie neu zeichnen";
            // BUT_Ok
            this.BUT_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BUT_Ok.Location = new System.Drawing.Point(200, 297);
            this.BUT_Ok.Name = "BUT_Ok";
            this.BUT_Ok.Size = new System.Drawing.Size(75, 23);
            this.BUT_Ok.TabIndex = 18;
            this.BUT_Ok.Text = "OK";
            this.BUT_Ok.Click += new System.EventHandler(this.BUT_Ok_Click);
            // BUT_Cancel
            this.BUT_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BUT_Cancel.Location = new System.Drawing.Point(281, 297);
            this.BUT_Cancel.Name = "BUT_Cancel";
            this.BUT_Cancel.Size = new System.Drawing.Size(75, 23);
            this.BUT_Cancel.TabIndex = 19;
            this.BUT_Cancel.Text = "Abbrechen";
            this.BUT_Cancel.Click += new System.EventHandler(this.BUT_Cancel_Click);
            // Frm_aldenorDGM_Poly3D_Versetzen
            this.AcceptButton = this.BUT_Ok;
            this.CancelButton = this.BUT_Cancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(368, 332);
            this.Controls.Add(this.LBL_Layer);
            this.Controls.Add(this.EDT_Layer);
            this.Controls.Add(this.LBL_Farbindex);
            this.Controls.Add(this.NUM_Farbindex);
            this.Controls.Add(this.LBL_HorizDist);
            this.Controls.Add(this.EDT_HorizDist);
            this.Controls.Add(this.LBL_VertDist);
            this.Controls.Add(this.EDT_VertDist);
            this.Controls.Add(this.LBL_Step);
            this.Controls.Add(this.EDT_Step);
            this.Controls.Add(this.LBL_Ausduennen);
            this.Controls.Add(this.CB_Ausduennen);
            this.Controls.Add(this.LBL_Toleranz);
            this.Controls.Add(this.EDT_Toleranz);
            this.Controls.Add(this.LBL_MaxWkl);
            this.Controls.Add(this.EDT_MaxWkl);
            this.Controls.Add(this.CHK_Hilfslinien);
            this.Controls.Add(this.CHK_Polygon);
            this.Controls.Add(this.BUT_Ok);
            this.Controls.Add(this.BUT_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Frm_aldenorDGM_Poly3D_Versetzen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "3D-Polylinie versetzen";
            ((System.ComponentModel.ISupportInitialize)(this.NUM_Farbindex)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label LBL_Layer;
        private System.Windows.Forms.TextBox EDT_Layer;
        private System.Windows.Forms.Label LBL_Farbindex;
        private System.Windows.Forms.NumericUpDown NUM_Farbindex;
        private System.Windows.Forms.Label LBL_HorizDist;
        private System.Windows.Forms.TextBox EDT_HorizDist;
        private System.Windows.Forms.Label LBL_VertDist;
        private System.Windows.Forms.TextBox EDT_VertDist;
        private System.Windows.Forms.Label LBL_Step;
        private System.Windows.Forms.TextBox EDT_Step;
        private System.Windows.Forms.Label LBL_Ausduennen;
        private System.Windows.Forms.ComboBox CB_Ausduennen;
        private System.Windows.Forms.Label LBL_Toleranz;
        private System.Windows.Forms.TextBox EDT_Toleranz;
        private System.Windows.Forms.Label LBL_MaxWkl;
        private System.Windows.Forms.TextBox EDT_MaxWkl;
        private System.Windows.Forms.CheckBox CHK_Hilfslinien;
        private System.Windows.Forms.CheckBox CHK_Polygon;
        private System.Windows.Forms.Button BUT_Ok;
        private System.Windows.Forms.Button BUT_Cancel;
    }
}
