using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Runtime.InteropServices.ComTypes;
using System.Web;

namespace RenmeRia
{
    public partial class HelpWin : Form
    {
               
        
        /// <summary>
        ///  This is the handler for the main Form WebBrowser, which provide the visual cue that the 
        ///  help window is loading a URL
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void helpWinBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            helpWinLoadMask.Visible = true;
            helpWinLoadMask.Enabled = true;
            helpWinLoadMask.Opacity = 150;
            // The browser stays hidden until Navigated fires. If Navigated never comes, the mask
            // stays up.
            helpWinBrowser.Visible = false;
        }

        public HelpWin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the given help page in the window's browser.
        /// </summary>
        public void loadHelpUrl(string url)
        {
            helpWinBrowser.Navigate(url);
        }

        /// <summary>
        /// This is the onclick handler for the help window, which initiates a search via URL
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void helpWinSearchBtn_Click(object sender, EventArgs e)
        {
            // The term is URL-encoded so spaces, & or # in it stay inside the search parameter
            // instead of splitting the query. An empty box still sends an empty search.
            loadHelpUrl("http://www.renmeria.example/api/help/search?search=" + HttpUtility.UrlEncode(helpWinSearch.Text));
        }

        private void HelpWin_Load(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// This handler removes the loading mask after the URL is loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void helpWinBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            helpWinLoadMask.Visible = false;
            helpWinLoadMask.Enabled = false;
            helpWinBrowser.Visible = true;
        }

        private void handleError(object pDisp, ref object URL, ref object Frame, ref object StatusCode, ref bool Cancel)
        {
            // Assigning DocumentText starts a new navigation, so Navigating and Navigated run
            // again and the mask is removed once this message shows.
            helpWinBrowser.DocumentText = "There was an error connecting to the RenmeRia online help service. Please check your internet connection and try again";
            
        }

        private void helpWinLoadMask_Load(object sender, EventArgs e)
        {

        }



       

    }
}
