/*
 * Code-behind for an about dialog. On load it shows the running assembly's version; the website
 * link opens a URL through the shell and closes the dialog, the email link opens a mailto address
 * but leaves the dialog open, and the button only closes it.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;

namespace RenmeRia {
    public partial class AboutUsWin : Form {
        public AboutUsWin() {
            InitializeComponent();
        }

        private void AboutUsWin_Load(object sender, EventArgs e) {
            AboutUsVersion.Text = "Plugin Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        private void aboutUsLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            Process.Start("http://www.vendor.example");
            Close();
        }

        private void aboutUsCloseBtn_Click(object sender, EventArgs e) {
            Close();
        }

        private void supportEmailLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            Process.Start("mailto:support@vendor.example");
        }
    }
}
