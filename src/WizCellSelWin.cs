/*
 * A small always-on-top picker that shows the address of Excel's active cell while the user clicks
 * around the sheet. Display records the wizard and shows the form. Load then places the form,
 * shows the current address and starts a global mouse hook, and each mouse-up re-reads the active
 * cell. The OK button and the grid icon both hand the last shown address to the wizard and close
 * the picker.
 */
using System;
using System.Windows.Forms;

using Excel = Microsoft.Office.Interop.Excel;
using MouseKeyboardLibrary;

namespace RenmeRia {
    /// <summary>
    /// Lets the user pick, in the sheet, the cell where the function wizard inserts its rows.
    /// </summary>
    public class WizCellSelWin : Form {
        private WizWin myParent;
        public MouseHook mouseHook;

        private System.Windows.Forms.PictureBox selectCellBtn;
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.TextBox currentCell;
        private System.Windows.Forms.PictureBox instructionPic;
        private System.Windows.Forms.RichTextBox instructionsTxt;
        private System.Windows.Forms.Panel textWrapPanel;
        private System.Windows.Forms.Label titleLbl;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.selectCellBtn = new System.Windows.Forms.PictureBox();
            this.okBtn = new System.Windows.Forms.Button();
            this.currentCell = new System.Windows.Forms.TextBox();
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
            // currentCell
            // 
            this.currentCell.BackColor = System.Drawing.Color.WhiteSmoke;
            this.currentCell.Location = new System.Drawing.Point(11, 141);
            this.currentCell.Name = "currentCell";
            this.currentCell.ReadOnly = true;
            this.currentCell.Size = new System.Drawing.Size(374, 20);
            this.currentCell.TabIndex = 8;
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
            this.instructionsTxt.Text = "Please click, within Excel, the cell where the selected bond data should be inser" +
    "ted.";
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
            this.titleLbl.Size = new System.Drawing.Size(89, 18);
            this.titleLbl.TabIndex = 6;
            this.titleLbl.Text = "Choose Cell";
            // 
            // WizCellSelWin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(419, 198);
            this.ControlBox = false;
            this.Controls.Add(this.selectCellBtn);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.currentCell);
            this.Controls.Add(this.instructionPic);
            this.Controls.Add(this.textWrapPanel);
            this.Controls.Add(this.titleLbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizCellSelWin";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "RenmeRia Insert Function";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.WizCellSelWin_Load);
            ((System.ComponentModel.ISupportInitialize)(this.selectCellBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.instructionPic)).EndInit();
            this.textWrapPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public WizCellSelWin() {
            InitializeComponent();
        }

        private void WizCellSelWin_Load(object sender, EventArgs e) {
            // StartPosition is Manual, so this fixed spot near the screen's top-left corner is
            // where the window appears.
            Location = new System.Drawing.Point(10, 10);
            // Both read-only boxes pass the focus on with a Tab key press as soon as they receive
            // it, so neither keeps a caret.
            instructionsTxt.GotFocus += new EventHandler(RTBGotFocus);
            currentCell.GotFocus += new EventHandler(RTBGotFocus);

            // Show the active cell.
            readActiveCell();

            // Start the global mouse hook; every click into Excel re-reads the active cell.
            mouseHook = new MouseHook();
            mouseHook.MouseUp += mouseHook_MouseUp;
            mouseHook.Start();
            // However the window closes, the hook stops with it.
            FormClosed += delegate { mouseHook.Stop(); };
        }

        private void RTBGotFocus(object sender, EventArgs e) {
            System.Windows.Forms.SendKeys.Send("{tab}");
        }

        /// <summary>
        /// This has to be the call that shows the form, because endSelection uses the wizard stored
        /// here.
        /// </summary>
        public void Display(WizWin myParent) {
            this.myParent = myParent;
            Show();
        }

        private void readActiveCell() {
            // Reads through the add-in's shared Excel application object, so the address is
            // whichever cell Excel treats as active at that moment.
            Excel._Application app = AddinModule.CurrentInstance.ExcelApp;
            // With no workbook open there is no active cell, and the shown address stays.
            if (app.ActiveCell != null)
                currentCell.Text = app.ActiveCell.Address;
        }

        private void mouseHook_MouseUp(object sender, MouseEventArgs e) {
            readActiveCell();
        }

        private void okBtn_Click(object sender, EventArgs e) {
            endSelection();
        }

        /// <summary>
        /// The OK button and the grid icon both end here: the hook is stopped, the wizard is shown
        /// again and gets the address.
        /// </summary>
        private void endSelection() {
            // Stopping here means later clicks no longer change the address. The FormClosed
            // handler set in Load calls Stop again when Close runs.
            mouseHook.Stop();

            this.myParent.Visible = true;
            this.myParent.setCell(currentCell.Text);
            this.Close();
        }

        private void selectCellBtn_Click(object sender, EventArgs e) {
            endSelection();
        }
    }
}
