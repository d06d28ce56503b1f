/*
 * Lets the user sign in from a fixed settings dialog. loginBtn_Click locks the inputs and posts
 * the URL-encoded credentials to the authorization endpoint through Api.fetchXml, with
 * processLogin as the callback. processLogin reads access_token and user_type from the reply and
 * stores username, protected password, token and a premium flag through BVRegistry. It also
 * updates the add-in's logout button, unlocks the inputs, and closes the form on success.
 * Settings_Load reads the same registry keys back to prefill the username and show the signed-in
 * status.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Windows.Forms;
using System.Xml;

namespace RenmeRia
{
    public class Settings : Form
    {
        // Login form elements
        private System.Windows.Forms.Panel settingLoginContainer;
        private Label settingsLoginLbl;
        private System.Windows.Forms.PictureBox SettingsHelpBtn;
        private System.Windows.Forms.Panel newToBVContainer;
        private System.Windows.Forms.Label newToBVLabel;
        private System.Windows.Forms.Label registerLbl;
        private System.Windows.Forms.Button createAccountBtn;
        private System.Windows.Forms.TextBox usernameField;
        private System.Windows.Forms.Label usernameLbl;
        private System.Windows.Forms.TextBox passwordField;
        private System.Windows.Forms.Label passwordLbl;
        private System.Windows.Forms.LinkLabel forgotPwLink;
        private System.Windows.Forms.Button loginBtn;

        // Status elements
        private Label statusLbl;
        private PictureBox statusIcon;
        /// <summary>
        /// Images are looked up by index, matching the key names set in InitializeComponent: 0 is
        /// the failure icon, 1 success, 2 the connection warning.
        /// </summary>
        private ImageList IconList;
        private Button settingsCloseBtn;
        /// <summary>
        /// Owns the ImageList, so Dispose releases it along with the form; it stays null until
        /// InitializeComponent runs.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        // For forgotten passwords
        private ForgotPw bvForgotPwWin = new ForgotPw();

        // Base registry key
        private BVRegistry reg;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while children are added to both panels, so positions are computed
        /// once at ResumeLayout.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Settings));
            this.settingLoginContainer = new System.Windows.Forms.Panel();
            this.statusLbl = new System.Windows.Forms.Label();
            this.loginBtn = new System.Windows.Forms.Button();
            this.forgotPwLink = new System.Windows.Forms.LinkLabel();
            this.passwordField = new System.Windows.Forms.TextBox();
            this.passwordLbl = new System.Windows.Forms.Label();
            this.usernameField = new System.Windows.Forms.TextBox();
            this.usernameLbl = new System.Windows.Forms.Label();
            this.settingsLoginLbl = new System.Windows.Forms.Label();
            this.newToBVContainer = new System.Windows.Forms.Panel();
            this.createAccountBtn = new System.Windows.Forms.Button();
            this.registerLbl = new System.Windows.Forms.Label();
            this.newToBVLabel = new System.Windows.Forms.Label();
            this.IconList = new System.Windows.Forms.ImageList(this.components);
            this.settingsCloseBtn = new System.Windows.Forms.Button();
            this.statusIcon = new System.Windows.Forms.PictureBox();
            this.SettingsHelpBtn = new System.Windows.Forms.PictureBox();
            this.settingLoginContainer.SuspendLayout();
            this.newToBVContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SettingsHelpBtn)).BeginInit();
            this.SuspendLayout();
            // 
            // settingLoginContainer
            // 
            this.settingLoginContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.settingLoginContainer.Controls.Add(this.statusLbl);
            this.settingLoginContainer.Controls.Add(this.statusIcon);
            this.settingLoginContainer.Controls.Add(this.loginBtn);
            this.settingLoginContainer.Controls.Add(this.forgotPwLink);
            this.settingLoginContainer.Controls.Add(this.passwordField);
            this.settingLoginContainer.Controls.Add(this.passwordLbl);
            this.settingLoginContainer.Controls.Add(this.usernameField);
            this.settingLoginContainer.Controls.Add(this.usernameLbl);
            this.settingLoginContainer.Controls.Add(this.SettingsHelpBtn);
            this.settingLoginContainer.Controls.Add(this.settingsLoginLbl);
            this.settingLoginContainer.Location = new System.Drawing.Point(12, 12);
            this.settingLoginContainer.Name = "settingLoginContainer";
            this.settingLoginContainer.Size = new System.Drawing.Size(360, 217);
            this.settingLoginContainer.TabIndex = 0;
            // 
            // statusLbl
            // 
            this.statusLbl.AutoSize = true;
            this.statusLbl.Location = new System.Drawing.Point(33, 152);
            this.statusLbl.Name = "statusLbl";
            this.statusLbl.Size = new System.Drawing.Size(0, 13);
            this.statusLbl.TabIndex = 9;
            // 
            // loginBtn
            // 
            this.loginBtn.Location = new System.Drawing.Point(273, 179);
            this.loginBtn.Name = "loginBtn";
            this.loginBtn.Size = new System.Drawing.Size(75, 23);
            this.loginBtn.TabIndex = 7;
            this.loginBtn.Text = "Login";
            this.loginBtn.UseVisualStyleBackColor = true;
            this.loginBtn.Click += new System.EventHandler(this.loginBtn_Click);
            // 
            // forgotPwLink
            // 
            this.forgotPwLink.AutoSize = true;
            this.forgotPwLink.Location = new System.Drawing.Point(9, 184);
            this.forgotPwLink.Name = "forgotPwLink";
            this.forgotPwLink.Size = new System.Drawing.Size(91, 13);
            this.forgotPwLink.TabIndex = 6;
            this.forgotPwLink.TabStop = true;
            this.forgotPwLink.Text = "Forgot password?";
            this.forgotPwLink.VisitedLinkColor = System.Drawing.Color.Blue;
            this.forgotPwLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.forgotPwLink_LinkClicked);
            // 
            // passwordField
            // 
            this.passwordField.Location = new System.Drawing.Point(12, 112);
            this.passwordField.Name = "passwordField";
            this.passwordField.PasswordChar = '*';
            this.passwordField.Size = new System.Drawing.Size(336, 20);
            this.passwordField.TabIndex = 5;
            // 
            // passwordLbl
            // 
            this.passwordLbl.AutoSize = true;
            this.passwordLbl.Location = new System.Drawing.Point(9, 96);
            this.passwordLbl.Name = "passwordLbl";
            this.passwordLbl.Size = new System.Drawing.Size(53, 13);
            this.passwordLbl.TabIndex = 4;
            this.passwordLbl.Text = "Password";
            // 
            // usernameField
            // 
            this.usernameField.Location = new System.Drawing.Point(12, 61);
            this.usernameField.Name = "usernameField";
            this.usernameField.Size = new System.Drawing.Size(336, 20);
            this.usernameField.TabIndex = 3;
            // 
            // usernameLbl
            // 
            this.usernameLbl.AutoSize = true;
            this.usernameLbl.Location = new System.Drawing.Point(9, 44);
            this.usernameLbl.Name = "usernameLbl";
            this.usernameLbl.Size = new System.Drawing.Size(55, 13);
            this.usernameLbl.TabIndex = 2;
            this.usernameLbl.Text = "Username";
            // 
            // settingsLoginLbl
            // 
            this.settingsLoginLbl.AutoSize = true;
            this.settingsLoginLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.settingsLoginLbl.Location = new System.Drawing.Point(4, 10);
            this.settingsLoginLbl.Name = "settingsLoginLbl";
            this.settingsLoginLbl.Size = new System.Drawing.Size(70, 25);
            this.settingsLoginLbl.TabIndex = 0;
            this.settingsLoginLbl.Text = "Login";
            // 
            // newToBVContainer
            // 
            this.newToBVContainer.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.newToBVContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.newToBVContainer.Controls.Add(this.createAccountBtn);
            this.newToBVContainer.Controls.Add(this.registerLbl);
            this.newToBVContainer.Controls.Add(this.newToBVLabel);
            this.newToBVContainer.Location = new System.Drawing.Point(13, 236);
            this.newToBVContainer.Name = "newToBVContainer";
            this.newToBVContainer.Size = new System.Drawing.Size(359, 77);
            this.newToBVContainer.TabIndex = 1;
            // 
            // createAccountBtn
            // 
            this.createAccountBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.createAccountBtn.Location = new System.Drawing.Point(219, 27);
            this.createAccountBtn.Name = "createAccountBtn";
            this.createAccountBtn.Size = new System.Drawing.Size(129, 23);
            this.createAccountBtn.TabIndex = 3;
            this.createAccountBtn.Text = "CREATE AN ACCOUNT";
            this.createAccountBtn.UseVisualStyleBackColor = true;
            this.createAccountBtn.Click += new System.EventHandler(this.createAccountBtn_Click);
            // 
            // registerLbl
            // 
            this.registerLbl.AutoSize = true;
            this.registerLbl.Location = new System.Drawing.Point(9, 44);
            this.registerLbl.Name = "registerLbl";
            this.registerLbl.Size = new System.Drawing.Size(168, 13);
            this.registerLbl.TabIndex = 2;
            this.registerLbl.Text = "Register for a free or paid account";
            // 
            // newToBVLabel
            // 
            this.newToBVLabel.AutoSize = true;
            this.newToBVLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.newToBVLabel.Location = new System.Drawing.Point(4, 9);
            this.newToBVLabel.Name = "newToBVLabel";
            this.newToBVLabel.Size = new System.Drawing.Size(208, 25);
            this.newToBVLabel.TabIndex = 1;
            this.newToBVLabel.Text = "New to RenmeRia?";
            // 
            // IconList
            // 
            this.IconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("IconList.ImageStream")));
            this.IconList.TransparentColor = System.Drawing.Color.Transparent;
            this.IconList.Images.SetKeyName(0, "task_failed.png");
            this.IconList.Images.SetKeyName(1, "task_passed.png");
            this.IconList.Images.SetKeyName(2, "task_warning.png");
            // 
            // settingsCloseBtn
            // 
            this.settingsCloseBtn.Location = new System.Drawing.Point(297, 319);
            this.settingsCloseBtn.Name = "settingsCloseBtn";
            this.settingsCloseBtn.Size = new System.Drawing.Size(75, 23);
            this.settingsCloseBtn.TabIndex = 2;
            this.settingsCloseBtn.Text = "Close";
            this.settingsCloseBtn.UseVisualStyleBackColor = true;
            this.settingsCloseBtn.Click += new System.EventHandler(this.settingsCloseBtn_Click);
            // 
            // statusIcon
            // 
            this.statusIcon.Location = new System.Drawing.Point(12, 150);
            this.statusIcon.Name = "statusIcon";
            this.statusIcon.Size = new System.Drawing.Size(16, 16);
            this.statusIcon.TabIndex = 8;
            this.statusIcon.TabStop = false;
            // 
            // SettingsHelpBtn
            // 
            this.SettingsHelpBtn.Image = global::RenmeRia.Properties.Resources.help16_bmp;
            this.SettingsHelpBtn.Location = new System.Drawing.Point(332, 16);
            this.SettingsHelpBtn.Name = "SettingsHelpBtn";
            this.SettingsHelpBtn.Size = new System.Drawing.Size(16, 16);
            this.SettingsHelpBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.SettingsHelpBtn.TabIndex = 1;
            this.SettingsHelpBtn.TabStop = false;
            this.SettingsHelpBtn.Click += new System.EventHandler(this.SettingsHelpBtn_Click);
            // 
            // Settings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 350);
            this.Controls.Add(this.settingsCloseBtn);
            this.Controls.Add(this.newToBVContainer);
            this.Controls.Add(this.settingLoginContainer);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Settings";
            this.ShowIcon = false;
            this.Text = "RenmeRia Settings";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Settings_Load);
            this.settingLoginContainer.ResumeLayout(false);
            this.settingLoginContainer.PerformLayout();
            this.newToBVContainer.ResumeLayout(false);
            this.newToBVContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SettingsHelpBtn)).EndInit();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// The controls must exist before Settings_Load fills them; Load only fires when the form
        /// is shown, so reg is ready by then.
        /// </summary>
        public Settings()
        {
            InitializeComponent();
            reg = new BVRegistry();
        }

        private void SettingsHelpBtn_Click(object sender, EventArgs e)
        {
            AddinModule.CurrentInstance.showHelpWin("topic?topic=settings");
        }

        private void createAccountBtn_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.renmeria.example/account");
            // The dialog closes right after the browser is launched, so no typed input is kept.
            Close();
        }

        private void loginBtn_Click(object sender, EventArgs e)
        {
            Api api = new Api();
            // The inputs stay disabled until processLogin runs, which blocks a second request
            // while one is pending; processLogin re-enables them on every path.
            loginBtn.Enabled = false;
            usernameField.Enabled = false;
            passwordField.Enabled = false;

            // Both values are URL-encoded so a character such as & or = in a password cannot split
            // the form body; for example a&b is sent as a%26b.
            api.fetchXml(Constants.ApiUrl + "authorization/request", "username=" + HttpUtility.UrlEncode(usernameField.Text) + "&password=" + HttpUtility.UrlEncode( passwordField.Text), new Api.processXml(processLogin));
        }

        /// <summary>
        /// passFail chooses between parsing xml and the connection-error message; either way the
        /// inputs are unlocked before a possible close.
        /// </summary>
        private void processLogin( bool passFail, XmlDocument xml )
        {
            bool closeWin = false;

            if(passFail)
            {
                XmlElement rootNode = xml.DocumentElement;

                if (rootNode != null)
                {
                    // Login subnode
                    XmlNode loginNode = rootNode.SelectSingleNode("//access_token");

                    // An absent or empty access_token counts as rejected credentials; clearing the
                    // saved token stops Settings_Load from showing a signed-in status later.
                    if ((loginNode == null || loginNode.InnerText == ""))
                    {
                        statusLbl.Text = "Your username or password is incorrect, please try again";
                        statusIcon.Image = IconList.Images[0];

                        // Null out the saved login
                        reg.setValue("token", "", "");
                        AddinModule.CurrentInstance.setLogoutBtnStatus( false );
                    }
                    else
                    {
                        statusLbl.Text = "Your have successfully logged in to RenmeRia";
                        statusIcon.Image = IconList.Images[1];

                        // Save the login
                        reg.setValue("username", usernameField.Text, "");
                        // Kept encrypted for this Windows user (DPAPI), never as plain text.
                        reg.setValue("password", Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(passwordField.Text), null, DataProtectionScope.CurrentUser)), "");
                        reg.setValue("token", loginNode.InnerText, "");
                        AddinModule.CurrentInstance.setLogoutBtnStatus( true );
                        // The close is deferred to the end so the controls are re-enabled first.
                        closeWin = true;
                    }
                    // premium is written whenever the root element exists, after either branch. A
                    // missing or empty user_type, or the value 1, gives 0; any other non-empty
                    // value, such as 2, gives 1.
                    int isPremium = 0;
                    loginNode = rootNode.SelectSingleNode("//user_type");
                    if (loginNode != null && loginNode.InnerText != "")
                    {
                        if (loginNode.InnerText != "1")
                            isPremium = 1;
                    }
                    reg.setValue("premium", isPremium.ToString(), "");

                }
                else
                {
                    // A reply with no root element gets the same warning as a failed request.
                    statusLbl.Text = "There was an error connecting to RenmeRia";
                    statusIcon.Image = IconList.Images[2];
                }
            }
            else
            {
                statusLbl.Text = "There was an error connecting to RenmeRia";
                statusIcon.Image = IconList.Images[2];
            }

            loginBtn.Enabled = true;
            usernameField.Enabled = true;
            passwordField.Enabled = true;
            
            if( closeWin )
                this.Close();
        }

        private void Settings_Load(object sender, EventArgs e)
        {
            // Load any saved info
            string username = reg.getValue("username", "");
            // A null username leaves the field as designed; an empty string simply clears it.
            if( username != null )
                this.usernameField.Text = username;

            // Show the logged in status if a token is saved
            string token = reg.getValue("token", "");
            // Only a non-empty token shows the success status, and the login fields stay editable
            // so the user can sign in again.
            if (token != null && token != "")
            {
                statusLbl.Text = "Your have successfully logged in to RenmeRia";
                statusIcon.Image = IconList.Images[1];
            }
        }

        private void settingsCloseBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void forgotPwLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Check to see if bvForgotPwWin has been opened before, if yes, get a new object else it'll throw an exception
            if( bvForgotPwWin.IsDisposed )
                bvForgotPwWin = new ForgotPw();

            // The settings dialog closes before the forgotten-password window appears, so the two
            // are not shown together.
            Close();
            bvForgotPwWin.Show();
        }
    }
}
