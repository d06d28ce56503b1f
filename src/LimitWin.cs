/*
 * Shows a fixed-size, topmost warning dialog with a label, read-only text loaded from the form's
 * resources, and a Close button. On load the text is recolored black, and clicking the button
 * closes the form.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
namespace RenmeRia
{
    public class LimitWin : Form
    {
        private Label warningLbl;
        private RichTextBox warningTxt;
        private Button closeBtn;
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LimitWin));
            warningLbl = new Label();
            warningTxt = new RichTextBox();
            closeBtn = new Button();
            SuspendLayout();
            warningLbl.AutoSize = true;
            warningLbl.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            warningLbl.ForeColor = Color.Maroon;
            warningLbl.Location = new Point(13, 13);
            warningLbl.Name = "warningLbl";
            warningLbl.Size = new Size(68, 20);
            warningLbl.TabIndex = 0;
            warningLbl.Text = "Warning";
            warningTxt.BackColor = SystemColors.ButtonFace;
            warningTxt.BorderStyle = BorderStyle.None;
            warningTxt.Enabled = false;
            warningTxt.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            warningTxt.Location = new Point(17, 37);
            warningTxt.Name = "warningTxt";
            warningTxt.ReadOnly = true;
            warningTxt.Size = new Size(376, 100);
            warningTxt.TabIndex = 1;
            warningTxt.Text = resources.GetString("warningTxt.Text");
            closeBtn.Location = new Point(284, 134);
            closeBtn.Name = "closeBtn";
            closeBtn.Size = new Size(109, 23);
            closeBtn.TabIndex = 2;
            closeBtn.Text = "Close";
            closeBtn.UseVisualStyleBackColor = true;
            closeBtn.Click += new EventHandler(closeBtn_Click);
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(405, 169);
            Controls.Add(closeBtn);
            Controls.Add(warningTxt);
            Controls.Add(warningLbl);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "LimitWin";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Warning";
            TopMost = true;
            Load += new EventHandler(LimitWin_Load);
            ResumeLayout(false);
            PerformLayout();
        }

        public LimitWin()
        {
            InitializeComponent();
        }
        private void LimitWin_Load(object sender, EventArgs e)
        {
            // Selecting all text first makes the color change below apply to the whole resource
            // text rather than only at the caret.
            warningTxt.SelectAll();
            warningTxt.SelectionColor = Color.Black;
        }
        private void closeBtn_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
