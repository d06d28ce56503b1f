/*
 * Shows a template's title, size, preview, description and a download button in a fixed panel
 * beside a TemplateManagerWin. OnLoad matches the parent's height and places the panel flush
 * against the parent's left edge. It then slides the panel into view with the Win32 AnimateWindow
 * call. The read-only description box passes focus on whenever it receives it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace RenmeRia
{
    public class TemplateSliderWin : Form
    {
        [DllImport("user32", EntryPoint = "AnimateWindow")]
        private static extern bool AnimateWindow(IntPtr hwnd, int time, int flags);

        /// <summary>
        /// Flags for AnimateWindow: slide rather than roll, moving horizontally from right to left.
        /// </summary>
        private const int AW_SLIDE = 0x40000;
        private const int AW_HOR_NEGATIVE = 0x00000002;

        public TemplateManagerWin parentWin;
        private Label templateTitle;
        private Label sizeLbl;
        private Label size;
        private PictureBox templateImage;
        private RichTextBox templateDesc;
        private Button templateActionBtn;
        private System.ComponentModel.IContainer components = null;
        private ProgressBar actionProgress;

        /// <summary>
        /// parentWin must be non-null, because OnLoad reads its location and height.
        /// </summary>
        public TemplateSliderWin(TemplateManagerWin parentWin)
        {
            this.parentWin = parentWin;
            InitializeComponent();
        }

        private void TemplateSliderWin_Load(object sender, EventArgs e)
        {
        }

        private void RTBGotFocus(object sender, System.EventArgs e)
        {
            // Tab moves focus to the next control in tab order, so the description box never keeps
            // keyboard focus.
            SendKeys.Send("{tab}");
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            int parentWinXPos = parentWin.Location.X;
            int parentWinYPos = parentWin.Location.Y;

            // On focus, pass focus on to the next control
            this.templateDesc.GotFocus += new System.EventHandler(this.RTBGotFocus);
            
            // Positons and size of the window
            this.Height = parentWin.Height;
            // The right edge meets the parent's left edge; for example, with the parent at X=500
            // and this form 240 wide, X becomes 260.
            this.Location = new Point(parentWinXPos - this.Width, parentWinYPos);
            
            // The slide runs for 500 ms.
            AnimateWindow(this.Handle, 500, AW_SLIDE | AW_HOR_NEGATIVE);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.templateTitle = new System.Windows.Forms.Label();
            this.sizeLbl = new System.Windows.Forms.Label();
            this.size = new System.Windows.Forms.Label();
            this.templateImage = new System.Windows.Forms.PictureBox();
            this.templateDesc = new System.Windows.Forms.RichTextBox();
            this.templateActionBtn = new System.Windows.Forms.Button();
            this.actionProgress = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.templateImage)).BeginInit();
            this.SuspendLayout();
            // 
            // templateTitle
            // 
            this.templateTitle.AutoSize = true;
            this.templateTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.templateTitle.Location = new System.Drawing.Point(13, 13);
            this.templateTitle.Name = "templateTitle";
            this.templateTitle.Size = new System.Drawing.Size(108, 20);
            this.templateTitle.TabIndex = 0;
            this.templateTitle.Text = "Template Title";
            // 
            // sizeLbl
            // 
            this.sizeLbl.AutoSize = true;
            this.sizeLbl.ForeColor = System.Drawing.Color.DimGray;
            this.sizeLbl.Location = new System.Drawing.Point(14, 36);
            this.sizeLbl.Name = "sizeLbl";
            this.sizeLbl.Size = new System.Drawing.Size(80, 13);
            this.sizeLbl.TabIndex = 1;
            this.sizeLbl.Text = "Template Size: ";
            // 
            // size
            // 
            this.size.AutoSize = true;
            this.size.ForeColor = System.Drawing.Color.DimGray;
            this.size.Location = new System.Drawing.Point(90, 36);
            this.size.Name = "size";
            this.size.Size = new System.Drawing.Size(28, 13);
            this.size.TabIndex = 2;
            this.size.Text = "0 kb";
            // 
            // templateImage
            // 
            this.templateImage.Location = new System.Drawing.Point(18, 58);
            this.templateImage.Name = "templateImage";
            this.templateImage.Size = new System.Drawing.Size(200, 100);
            this.templateImage.TabIndex = 3;
            this.templateImage.TabStop = false;
            // 
            // templateDesc
            // 
            this.templateDesc.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.templateDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.templateDesc.Location = new System.Drawing.Point(18, 164);
            this.templateDesc.Name = "templateDesc";
            this.templateDesc.ReadOnly = true;
            this.templateDesc.Size = new System.Drawing.Size(200, 180);
            this.templateDesc.TabIndex = 4;
            this.templateDesc.Text = "";
            // 
            // templateActionBtn
            // 
            this.templateActionBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.templateActionBtn.Location = new System.Drawing.Point(17, 379);
            this.templateActionBtn.Name = "templateActionBtn";
            this.templateActionBtn.Size = new System.Drawing.Size(201, 75);
            this.templateActionBtn.TabIndex = 5;
            this.templateActionBtn.Text = "Download";
            this.templateActionBtn.UseVisualStyleBackColor = true;
            // 
            // actionProgress
            // 
            this.actionProgress.Location = new System.Drawing.Point(18, 350);
            this.actionProgress.Name = "actionProgress";
            this.actionProgress.Size = new System.Drawing.Size(200, 23);
            this.actionProgress.TabIndex = 6;
            this.actionProgress.Visible = false;
            // 
            // TemplateSliderWin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(233, 462);
            this.ControlBox = false;
            this.Controls.Add(this.actionProgress);
            this.Controls.Add(this.templateActionBtn);
            this.Controls.Add(this.templateDesc);
            this.Controls.Add(this.templateImage);
            this.Controls.Add(this.size);
            this.Controls.Add(this.sizeLbl);
            this.Controls.Add(this.templateTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TemplateSliderWin";
            this.ShowIcon = false;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.TemplateSliderWin_Load);
            ((System.ComponentModel.ISupportInitialize)(this.templateImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
