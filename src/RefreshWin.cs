/*
 * A progress notice with one centred label filling the window. With ControlBox off it has no close
 * button, so it stays until the code that showed it closes it. It floats above other windows
 * without a taskbar entry.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace RenmeRia
{
    /// <summary>
    /// Shown while a request to the service runs; the caller closes it when the answer arrives.
    /// </summary>
    public class RefreshWin : Form
    {
        private Label refreshLbl;
        private IContainer components = null;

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
            refreshLbl = new Label();
            SuspendLayout();
            refreshLbl.Dock = DockStyle.Fill;
            refreshLbl.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            refreshLbl.Location = new Point(0, 0);
            refreshLbl.Name = "refreshLbl";
            refreshLbl.Size = new Size(300, 70);
            refreshLbl.TabIndex = 0;
            refreshLbl.Text = "Fetching data from RenmeRia, please wait...";
            refreshLbl.TextAlign = ContentAlignment.MiddleCenter;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(300, 70);
            ControlBox = false;
            Controls.Add(refreshLbl);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "RefreshWin";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "RenmeRia";
            TopMost = true;
            ResumeLayout(false);
        }

        public RefreshWin()
        {
            InitializeComponent();
        }

        // Shown while the user may still be typing into the sheet, so it does not take the focus.
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }
    }
}
