namespace RenmeRia
{
    partial class HelpWin
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.helpWinBrowser = new System.Windows.Forms.WebBrowser();
            this.helpWinSearch = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.helpWinSearchBtn = new System.Windows.Forms.Button();
            this.helpWinLoadMask = new MaskPanel.MaskPanel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // helpWinBrowser
            // 
            this.helpWinBrowser.Location = new System.Drawing.Point(2, 30);
            this.helpWinBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.helpWinBrowser.Name = "helpWinBrowser";
            this.helpWinBrowser.Size = new System.Drawing.Size(392, 438);
            this.helpWinBrowser.TabIndex = 1;
            this.helpWinBrowser.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.helpWinBrowser_Navigated);
            this.helpWinBrowser.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.helpWinBrowser_Navigating);
            // 
            // helpWinSearch
            // 
            this.helpWinSearch.Location = new System.Drawing.Point(10, 4);
            this.helpWinSearch.Name = "helpWinSearch";
            this.helpWinSearch.Size = new System.Drawing.Size(288, 20);
            this.helpWinSearch.TabIndex = 2;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::RenmeRia.Properties.Resources.tb;
            this.pictureBox1.Location = new System.Drawing.Point(1, -1);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(401, 32);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // helpWinSearchBtn
            // 
            this.helpWinSearchBtn.Image = global::RenmeRia.Properties.Resources.magnifier;
            this.helpWinSearchBtn.Location = new System.Drawing.Point(310, 3);
            this.helpWinSearchBtn.Name = "helpWinSearchBtn";
            this.helpWinSearchBtn.Size = new System.Drawing.Size(75, 23);
            this.helpWinSearchBtn.TabIndex = 3;
            this.helpWinSearchBtn.Text = "Search";
            this.helpWinSearchBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.helpWinSearchBtn.UseVisualStyleBackColor = true;
            this.helpWinSearchBtn.Click += new System.EventHandler(this.helpWinSearchBtn_Click);
            // 
            // helpWinLoadMask
            // 
            this.helpWinLoadMask.BackColor = System.Drawing.Color.Silver;
            this.helpWinLoadMask.Cursor = System.Windows.Forms.Cursors.Help;
            this.helpWinLoadMask.Location = new System.Drawing.Point(1, -1);
            this.helpWinLoadMask.Name = "helpWinLoadMask";
            this.helpWinLoadMask.Opacity = 150;
            this.helpWinLoadMask.Size = new System.Drawing.Size(393, 469);
            this.helpWinLoadMask.TabIndex = 5;
            this.helpWinLoadMask.Load += new System.EventHandler(this.helpWinLoadMask_Load);
            // 
            // HelpWin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(395, 468);
            this.Controls.Add(this.helpWinLoadMask);
            this.Controls.Add(this.helpWinSearchBtn);
            this.Controls.Add(this.helpWinSearch);
            this.Controls.Add(this.helpWinBrowser);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HelpWin";
            this.ShowIcon = false;
            this.Text = "RenmeRia Excel Add-in Help";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.HelpWin_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.WebBrowser helpWinBrowser;
        private System.Windows.Forms.TextBox helpWinSearch;
        private System.Windows.Forms.Button helpWinSearchBtn;
        private System.Windows.Forms.PictureBox pictureBox1;
        private MaskPanel.MaskPanel helpWinLoadMask;
    }
}
