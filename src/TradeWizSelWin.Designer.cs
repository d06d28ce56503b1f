namespace RenmeRia {
    partial class TradeWizSelWin {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.selectCellBtn = new System.Windows.Forms.PictureBox();
            this.okBtn = new System.Windows.Forms.Button();
            this.currentCUSIP = new System.Windows.Forms.TextBox();
            this.instructionPic = new System.Windows.Forms.PictureBox();
            this.instructionsTxt = new System.Windows.Forms.RichTextBox();
            this.textWrapPanel = new System.Windows.Forms.Panel();
            this.titleLbl = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.selectCellBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.instructionPic)).BeginInit();
            this.textWrapPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // selectCellBtn
            // 
            this.selectCellBtn.Cursor = System.Windows.Forms.Cursors.Default;
            this.selectCellBtn.Image = global::RenmeRia.Properties.Resources.grid;
            this.selectCellBtn.Location = new System.Drawing.Point(387, 140);
            this.selectCellBtn.Name = "selectCellBtn";
            this.selectCellBtn.Size = new System.Drawing.Size(20, 20);
            this.selectCellBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.selectCellBtn.TabIndex = 11;
            this.selectCellBtn.TabStop = false;
            this.selectCellBtn.Click += new System.EventHandler(this.selectCellBtn_Click);
            // 
            // okBtn
            // 
            this.okBtn.Location = new System.Drawing.Point(362, 167);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(46, 23);
            this.okBtn.TabIndex = 10;
            this.okBtn.Text = "OK";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // currentCUSIP
            // 
            this.currentCUSIP.BackColor = System.Drawing.Color.WhiteSmoke;
            this.currentCUSIP.Location = new System.Drawing.Point(11, 141);
            this.currentCUSIP.Name = "currentCUSIP";
            this.currentCUSIP.ReadOnly = true;
            this.currentCUSIP.Size = new System.Drawing.Size(374, 20);
            this.currentCUSIP.TabIndex = 8;
            // 
            // instructionPic
            // 
            this.instructionPic.Image = global::RenmeRia.Properties.Resources.grid1;
            this.instructionPic.Location = new System.Drawing.Point(308, 34);
            this.instructionPic.Name = "instructionPic";
            this.instructionPic.Size = new System.Drawing.Size(100, 100);
            this.instructionPic.TabIndex = 9;
            this.instructionPic.TabStop = false;
            // 
            // instructionsTxt
            // 
            this.instructionsTxt.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.instructionsTxt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.instructionsTxt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.instructionsTxt.Location = new System.Drawing.Point(4, 5);
            this.instructionsTxt.Name = "instructionsTxt";
            this.instructionsTxt.ReadOnly = true;
            this.instructionsTxt.Size = new System.Drawing.Size(281, 85);
            this.instructionsTxt.TabIndex = 100;
            this.instructionsTxt.Text = "Please navigate within Excel to the cell that contains your desired CUSIP for ret" +
    "rieving historical trade data.";
            // 
            // textWrapPanel
            // 
            this.textWrapPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.textWrapPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textWrapPanel.Controls.Add(this.instructionsTxt);
            this.textWrapPanel.Location = new System.Drawing.Point(11, 34);
            this.textWrapPanel.Name = "textWrapPanel";
            this.textWrapPanel.Size = new System.Drawing.Size(290, 100);
            this.textWrapPanel.TabIndex = 7;
            // 
            // titleLbl
            // 
            this.titleLbl.AutoSize = true;
            this.titleLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLbl.Location = new System.Drawing.Point(8, 12);
            this.titleLbl.Name = "titleLbl";
            this.titleLbl.Size = new System.Drawing.Size(110, 18);
            this.titleLbl.TabIndex = 6;
            this.titleLbl.Text = "Choose CUSIP";
            // 
            // TradeWizSelWin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(419, 198);
            this.ControlBox = false;
            this.Controls.Add(this.selectCellBtn);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.currentCUSIP);
            this.Controls.Add(this.instructionPic);
            this.Controls.Add(this.textWrapPanel);
            this.Controls.Add(this.titleLbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TradeWizSelWin";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Renmeria Historical Trades";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.TradeWizSelWin_Load);
            ((System.ComponentModel.ISupportInitialize)(this.selectCellBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.instructionPic)).EndInit();
            this.textWrapPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox selectCellBtn;
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.TextBox currentCUSIP;
        private System.Windows.Forms.PictureBox instructionPic;
        private System.Windows.Forms.RichTextBox instructionsTxt;
        private System.Windows.Forms.Panel textWrapPanel;
        private System.Windows.Forms.Label titleLbl;
    }
}
