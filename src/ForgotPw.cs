/*
 * A small dialog that sends the typed username to the service's password reset endpoint and
 * reports the answer in its status label. The click handler disables the button and posts the
 * request. The reply arrives in processReset, which re-enables the button and picks one of three
 * messages from the reply's status element.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Windows.Forms;
using System.Xml;
namespace RenmeRia
{
    /// <summary>
    /// Asks the service to send a password reset e-mail to the user with the given name.
    /// </summary>
    public class ForgotPw : Form
    {
        private Label titleLbl;
        private Label usernameLbl;
        private TextBox usernameTxt;
        private Button resetBtn;
        private Label statusLbl;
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
            usernameLbl = new Label();
            usernameTxt = new TextBox();
            resetBtn = new Button();
            statusLbl = new Label();
            closeBtn = new Button();
            SuspendLayout();
            titleLbl.AutoSize = true;
            titleLbl.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            titleLbl.Location = new Point(13, 13);
            titleLbl.Name = "titleLbl";
            titleLbl.Size = new Size(135, 20);
            titleLbl.TabIndex = 0;
            titleLbl.Text = "Forgot password";
            usernameLbl.AutoSize = true;
            usernameLbl.Location = new Point(14, 48);
            usernameLbl.Name = "usernameLbl";
            usernameLbl.Size = new Size(58, 13);
            usernameLbl.TabIndex = 1;
            usernameLbl.Text = "Username:";
            usernameTxt.Location = new Point(80, 45);
            usernameTxt.Name = "usernameTxt";
            usernameTxt.Size = new Size(200, 20);
            usernameTxt.TabIndex = 2;
            resetBtn.Location = new Point(286, 43);
            resetBtn.Name = "resetBtn";
            resetBtn.Size = new Size(107, 23);
            resetBtn.TabIndex = 3;
            resetBtn.Text = "Reset password";
            resetBtn.UseVisualStyleBackColor = true;
            resetBtn.Click += new EventHandler(resetBtn_Click);
            statusLbl.Location = new Point(14, 76);
            statusLbl.Name = "statusLbl";
            statusLbl.Size = new Size(379, 45);
            statusLbl.TabIndex = 4;
            statusLbl.Text = "Enter your username and we will send a password reset e-mail to the address of your account.";
            closeBtn.Location = new Point(318, 126);
            closeBtn.Name = "closeBtn";
            closeBtn.Size = new Size(75, 23);
            closeBtn.TabIndex = 5;
            closeBtn.Text = "Close";
            closeBtn.UseVisualStyleBackColor = true;
            closeBtn.Click += new EventHandler(closeBtn_Click);
            AcceptButton = resetBtn;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = closeBtn;
            ClientSize = new Size(405, 161);
            Controls.Add(closeBtn);
            Controls.Add(statusLbl);
            Controls.Add(resetBtn);
            Controls.Add(usernameTxt);
            Controls.Add(usernameLbl);
            Controls.Add(titleLbl);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ForgotPw";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "RenmeRia Password Reset";
            TopMost = true;
            ResumeLayout(false);
            PerformLayout();
        }

        public ForgotPw()
        {
            InitializeComponent();
        }

        private void resetBtn_Click(object sender, EventArgs e)
        {
            // One request at a time; the answer enables the button again.
            resetBtn.Enabled = false;
            statusLbl.ForeColor = SystemColors.ControlText;
            statusLbl.Text = "Contacting RenmeRia...";
            // The username is URL-encoded so that spaces, & or = in it stay inside one form value
            // instead of splitting the request body.
            new Api().fetchXml(Constants.ApiUrl + "authorization/reset", "username=" + HttpUtility.UrlEncode(usernameTxt.Text), processReset);
        }

        /// <summary>
        /// Runs on the UI thread once the service answered (or could not be reached).
        /// </summary>
        private void processReset(bool passFail, XmlDocument xml)
        {
            // The button is re-enabled before any branch is chosen, so every outcome, including a
            // failed call, allows another try.
            resetBtn.Enabled = true;

            // A failed call skips the document entirely. The XPath finds a status element at any
            // depth, and only the texts sent and unknown count. A missing element or any other
            // text falls through to the unreachable message, the same as a failed call.
            XmlNode status = passFail ? xml.SelectSingleNode("//status") : null;
            if (status != null && status.InnerText == "sent")
            {
                statusLbl.ForeColor = Color.DarkGreen;
                statusLbl.Text = "A password reset e-mail was sent to the address of your account.";
            }
            else if (status != null && status.InnerText == "unknown")
            {
                statusLbl.ForeColor = Color.Maroon;
                statusLbl.Text = "There is no RenmeRia user with that username.";
            }
            else
            {
                statusLbl.ForeColor = Color.Maroon;
                statusLbl.Text = "The RenmeRia service could not be reached. Please check your internet connection and try again.";
            }
        }

        private void closeBtn_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
