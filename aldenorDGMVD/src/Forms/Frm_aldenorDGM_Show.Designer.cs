namespace aldenor.DGM_VD
{
    partial class Frm_aldenorDGM_Show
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
            this.GRP_Anzeigen = new System.Windows.Forms.GroupBox();
            this.CHK_Netz = new System.Windows.Forms.CheckBox();
            this.CHK_Brk = new System.Windows.Forms.CheckBox();
            this.CHK_Rnd = new System.Windows.Forms.CheckBox();
            this.CHK_Pkt = new System.Windows.Forms.CheckBox();
            this.CHK_Farbe = new System.Windows.Forms.CheckBox();
            this.CHK_Delta = new System.Windows.Forms.CheckBox();
            this.GRP_Loeschen = new System.Windows.Forms.GroupBox();
            this.CHK_DelNetz = new System.Windows.Forms.CheckBox();
            this.CHK_DelBrk = new System.Windows.Forms.CheckBox();
            this.CHK_DelRnd = new System.Windows.Forms.CheckBox();
            this.CHK_DelPkt = new System.Windows.Forms.CheckBox();
            this.RB_DelNichts = new System.Windows.Forms.RadioButton();
            this.RB_DelEntities = new System.Windows.Forms.RadioButton();
            this.RB_DelLayers = new System.Windows.Forms.RadioButton();
            this.GRP_Farbe = new System.Windows.Forms.GroupBox();
            this.LBL_Farbindex = new System.Windows.Forms.Label();
            this.NUM_Farbindex = new System.Windows.Forms.NumericUpDown();
            this.LBL_Deckung = new System.Windows.Forms.Label();
            this.NUM_Deckung = new System.Windows.Forms.NumericUpDown();
            this.BUT_Ok = new System.Windows.Forms.Button();
            this.BUT_Cancel = new System.Windows.Forms.Button();
            this.GRP_Anzeigen.SuspendLayout();
            this.GRP_Loeschen.SuspendLayout();
            this.GRP_Farbe.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUM_Farbindex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUM_Deckung)).BeginInit();
            this.SuspendLayout();
            // GRP_Anzeigen
            this.GRP_Anzeigen.Controls.Add(this.CHK_Netz);
            this.GRP_Anzeigen.Controls.Add(this.CHK_Brk);
            this.GRP_Anzeigen.Controls.Add(this.CHK_Rnd);
            this.GRP_Anzeigen.Controls.Add(this.CHK_Pkt);
            this.GRP_Anzeigen.Controls.Add(this.CHK_Farbe);
            this.GRP_Anzeigen.Controls.Add(this.CHK_Delta);
            this.GRP_Anzeigen.Location = new System.Drawing.Point(12, 12);
            this.GRP_Anzeigen.Name = "GRP_Anzeigen";
            this.GRP_Anzeigen.Size = new System.Drawing.Size(200, 180);
            this.GRP_Anzeigen.TabIndex = 0;
            this.GRP_Anzeigen.TabStop = false;
            this.GRP_Anzeigen.Text = "Anzeigen";
            // CHK_Netz
            this.CHK_Netz.AutoSize = true;
            this.CHK_Netz.Location = new System.Drawing.Point(12, 22);
            this.CHK_Netz.Name = "CHK_Netz";
            this.CHK_Netz.TabIndex = 0;
            this.CHK_Netz.Text = "Dreiecksnetz";
            // CHK_Brk
            this.CHK_Brk.AutoSize = true;
            this.CHK_Brk.Location = new System.Drawing.Point(12, 46);
            this.CHK_Brk.Name = "CHK_Brk";
            this.CHK_Brk.TabIndex = 1;
            this.CHK_Brk.Text = "Bruchkanten";
            // CHK_Rnd
            this.CHK_Rnd.AutoSize = true;
            this.CHK_Rnd.Location = new System.Drawing.Point(12, 70);
            this.CHK_Rnd.Name = "CHK_Rnd";
            this.CHK_Rnd.TabIndex = 2;
            this.CHK_Rnd.Text = "Randkanten";
            // CHK_Pkt
            this.CHK_Pkt.AutoSize = true;
            this.CHK_Pkt.Location = new System.Drawing.Point(12, 94);
            this.CHK_Pkt.Name = "CHK_Pkt";
            this.CHK_Pkt.TabIndex = 3;
            this.CHK_Pkt.Text = "Punkte";
            // CHK_Farbe
            this.CHK_Farbe.AutoSize = true;
            this.CHK_Farbe.Location = new System.Drawing.Point(12, 118);
            this.CHK_Farbe.Name = "CHK_Farbe";
            this.CHK_Farbe.TabIndex = 4;
            this.CHK_Farbe.Text = "farbig nach Höhe";
            this.CHK_Farbe.CheckedChanged += new System.EventHandler(this.CHK_Farbe_CheckedChanged);
            // CHK_Delta
            this.CHK_Delta.AutoSize = true;
            this.CHK_Delta.Location = new System.Drawing.Point(28, 142);
            this.CHK_Delta.Name = "CHK_Delta";
            this.CHK_Delta.TabIndex = 5;
            this.CHK_Delta.Text = "Differenz zum Attribut";
            // GRP_Loeschen
            this.GRP_Loeschen.Controls.Add(this.CHK_DelNetz);
            this.GRP_Loeschen.Controls.Add(this.CHK_DelBrk);
            this.GRP_Loeschen.Controls.Add(this.CHK_DelRnd);
            this.GRP_Loeschen.Controls.Add(this.CHK_DelPkt);
            this.GRP_Loeschen.Controls.Add(this.RB_DelNichts);
            this.GRP_Loeschen.Controls.Add(this.RB_DelEntities);
            this.GRP_Loeschen.Controls.Add(this.RB_DelLayers);
            this.GRP_Loeschen.Location = new System.Drawing.Point(224, 12);
            this.GRP_Loeschen.Name = "GRP_Loeschen";
            this.GRP_Loeschen.Size = new System.Drawing.Size(220, 180);
            this.GRP_Loeschen.TabIndex = 1;
            this.GRP_Loeschen.TabStop = false;
            this.GRP_Loeschen.Text = "Vorher löschen";
            // CHK_DelNetz
            this.CHK_DelNetz.AutoSize = true;
            this.CHK_DelNetz.Location = new System.Drawing.Point(12, 22);
            this.CHK_DelNetz.Name = "CHK_DelNetz";
            this.CHK_DelNetz.TabIndex = 0;
            this.CHK_DelNetz.Text = "Dreiecksnetz";
            // CHK_DelBrk
            this.CHK_DelBrk.AutoSize = true;
            this.CHK_DelBrk.Location = new System.Drawing.Point(12, 46);
            this.CHK_DelBrk.Name = "CHK_DelBrk";
            this.CHK_DelBrk.TabIndex = 1;
            this.CHK_DelBrk.Text = "Bruchkanten";
            // CHK_DelRnd
            this.CHK_DelRnd.AutoSize = true;
            this.CHK_DelRnd.Location = new System.Drawing.Point(12, 70);
            this.CHK_DelRnd.Name = "CHK_DelRnd";
            this.CHK_DelRnd.TabIndex = 2;
            this.CHK_DelRnd.Text = "Randkanten";
            // CHK_DelPkt
            this.CHK_DelPkt.AutoSize = true;
            this.CHK_DelPkt.Location = new System.Drawing.Point(12, 94);
            this.CHK_DelPkt.Name = "CHK_DelPkt";
            this.CHK_DelPkt.TabIndex = 3;
            this.CHK_DelPkt.Text = "Punkte";
            // RB_DelNichts
            this.RB_DelNichts.AutoSize = true;
            this.RB_DelNichts.Location = new System.Drawing.Point(110, 22);
            this.RB_DelNichts.Name = "RB_DelNichts";
            this.RB_DelNichts.TabIndex = 4;
            this.RB_DelNichts.Text = "nichts";
            // RB_DelEntities
            this.RB_DelEntities.AutoSize = true;
            this.RB_DelEntities.Location = new System.Drawing.Point(110, 46);
            this.RB_DelEntities.Name = "RB_DelEntities";
            this.RB_DelEntities.TabIndex = 5;
            this.RB_DelEntities.Text = "DGM-Elemente";
            // RB_DelLayers
            this.RB_DelLayers.AutoSize = true;
            this.RB_DelLayers.Location = new System.Drawing.Point(110, 70);
            this.RB_DelLayers.Name = "RB_DelLayers";
            this.RB_DelLayers.TabIndex = 6;
            this.RB_DelLayers.Text = "ganze Layer";
            // GRP_Farbe
            this.GRP_Farbe.Controls.Add(this.LBL_Farbindex);
            this.GRP_Farbe.Controls.Add(this.NUM_Farbindex);
            this.GRP_Farbe.Controls.Add(this.LBL_Deckung);
            this.GRP_Farbe.Controls.Add(this.NUM_Deckung);
            this.GRP_Farbe.Location = new System.Drawing.Point(12, 198);
            this.GRP_Farbe.Name = "GRP_Farbe";
            this.GRP_Farbe.Size = new System.Drawing.Size(432, 52);
            this.GRP_Farbe.TabIndex = 2;
            this.GRP_Farbe.TabStop = false;
            this.GRP_Farbe.Text = "Netzfarbe";
            // LBL_Farbindex
            this.LBL_Farbindex.AutoSize = true;
            this.LBL_Farbindex.Location = new System.Drawing.Point(12, 22);
            this.LBL_Farbindex.Name = "LBL_Farbindex";
            this.LBL_Farbindex.TabIndex = 0;
            this.LBL_Farbindex.Text = "Farbindex:";
            // NUM_Farbindex
            this.NUM_Farbindex.Location = new System.Drawing.Point(90, 20);
            this.NUM_Farbindex.Maximum = new decimal(new int[] { 256, 0, 0, 0 });
            this.NUM_Farbindex.Name = "NUM_Farbindex";
            this.NUM_Farbindex.Size = new System.Drawing.Size(60, 20);
            this.NUM_Farbindex.TabIndex = 1;
            // LBL_Deckung
            this.LBL_Deckung.AutoSize = true;
            this.LBL_Deckung.Location = new System.Drawing.Point(200, 22);
            this.LBL_Deckung.Name = "LBL_Deckung";
            this.LBL_Deckung.TabIndex = 2;
            this.LBL_Deckung.Text = "Deckung (0-255):";
            // NUM_Deckung
            this.NUM_Deckung.Location = new System.Drawing.Point(300, 20);
            this.NUM_Deckung.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.NUM_Deckung.Name = "NUM_Deckung";
            this.NUM_Deckung.Size = new System.Drawing.Size(60, 20);
            this.NUM_Deckung.TabIndex = 3;
            // BUT_Ok
            this.BUT_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BUT_Ok.Location = new System.Drawing.Point(288, 262);
            this.BUT_Ok.Name = "BUT_Ok";
            this.BUT_Ok.Size = new System.Drawing.Size(75, 23);
            this.BUT_Ok.TabIndex = 3;
            this.BUT_Ok.Text = "OK";
            this.BUT_Ok.Click += new System.EventHandler(this.BUT_Ok_Click);
            // BUT_Cancel
            this.BUT_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BUT_Cancel.Location = new System.Drawing.Point(369, 262);
            this.BUT_Cancel.Name = "BUT_Cancel";
            this.BUT_Cancel.Size = new System.Drawing.Size(75, 23);
            this.BUT_Cancel.TabIndex = 4;
            this.BUT_Cancel.Text = "Abbrechen";
            this.BUT_Cancel.Click += new System.EventHandler(this.BUT_Cancel_Click);
            // Frm_aldenorDGM_Show
            this.AcceptButton = this.BUT_Ok;
            this.CancelButton = this.BUT_Cancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(456, 297);
            this.Controls.Add(this.GRP_Anzeigen);
            this.Controls.Add(this.GRP_Loeschen);
            this.Controls.Add(this.GRP_Farbe);
            this.Controls.Add(this.BUT_Ok);
            this.Controls.Add(this.BUT_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Frm_aldenorDGM_Show";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DGM darstellen";
            this.GRP_Anzeigen.ResumeLayout(false);
            this.GRP_Anzeigen.PerformLayout();
            this.GRP_Loeschen.ResumeLayout(false);
            this.GRP_Loeschen.PerformLayout();
            this.GRP_Farbe.ResumeLayout(false);
            this.GRP_Farbe.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NUM_Farbindex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUM_Deckung)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox GRP_Anzeigen;
        private System.Windows.Forms.CheckBox CHK_Netz;
        private System.Windows.Forms.CheckBox CHK_Brk;
        private System.Windows.Forms.CheckBox CHK_Rnd;
        private System.Windows.Forms.CheckBox CHK_Pkt;
        private System.Windows.Forms.CheckBox CHK_Farbe;
        private System.Windows.Forms.CheckBox CHK_Delta;
        private System.Windows.Forms.GroupBox GRP_Loeschen;
        private System.Windows.Forms.CheckBox CHK_DelNetz;
        private System.Windows.Forms.CheckBox CHK_DelBrk;
        private System.Windows.Forms.CheckBox CHK_DelRnd;
        private System.Windows.Forms.CheckBox CHK_DelPkt;
        private System.Windows.Forms.RadioButton RB_DelNichts;
        private System.Windows.Forms.RadioButton RB_DelEntities;
        private System.Windows.Forms.RadioButton RB_DelLayers;
        private System.Windows.Forms.GroupBox GRP_Farbe;
        private System.Windows.Forms.Label LBL_Farbindex;
        private System.Windows.Forms.NumericUpDown NUM_Farbindex;
        private System.Windows.Forms.Label LBL_Deckung;
        private System.Windows.Forms.NumericUpDown NUM_Deckung;
        private System.Windows.Forms.Button BUT_Ok;
        private System.Windows.Forms.Button BUT_Cancel;
    }
}
