/*
 * A fixed-size, always-on-top notice asking the user to log in. Its only action is closing, and
 * because closeBtn is both AcceptButton and CancelButton, Enter and Escape close it as well as the
 * button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace RenmeRia
{
    /// <summary>
    /// Shown instead of a request when no user is logged in.
    /// </summary>
    public class DemoOnly : Form
    {
        private Label titleLbl;
        private Label noticeLbl;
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
            titleLbl = new Label();
            noticeLbl = new Label();
            closeBtn = new Button();
            SuspendLayout();
            titleLbl.AutoSize = true;
            titleLbl.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            titleLbl.ForeColor = Color.Maroon;
            titleLbl.Location = new Point(13, 13);
            titleLbl.Name = "titleLbl";
            titleLbl.Size = new Size(117, 20);
            titleLbl.TabIndex = 0;
            titleLbl.Text = "Login required";
            noticeLbl.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            noticeLbl.Location = new Point(14, 42);
            noticeLbl.Name = "noticeLbl";
            noticeLbl.Size = new Size(378, 80);
            noticeLbl.TabIndex = 1;
            noticeLbl.Text = "This feature needs a RenmeRia account. Please log in under Settings on the RenmeRia tab, "
                + "or create an account first, and then try again.";
            closeBtn.Location = new Point(284, 130);
            closeBtn.Name = "closeBtn";
            closeBtn.Size = new Size(109, 23);
            closeBtn.TabIndex = 2;
            closeBtn.Text = "Close";
            closeBtn.UseVisualStyleBackColor = true;
            closeBtn.Click += new EventHandler(closeBtn_Click);
            AcceptButton = closeBtn;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = closeBtn;
            ClientSize = new Size(405, 165);
            Controls.Add(closeBtn);
            Controls.Add(noticeLbl);
            Controls.Add(titleLbl);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DemoOnly";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "RenmeRia";
            TopMost = true;
            ResumeLayout(false);
            PerformLayout();
        }

        public DemoOnly()
        {
            InitializeComponent();
        }

        private void closeBtn_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
