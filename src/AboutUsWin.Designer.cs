namespace RenmeRia {
    partial class AboutUsWin {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.bvAboutTitle = new System.Windows.Forms.Label();
            this.AboutUsVersion = new System.Windows.Forms.Label();
            this.aboutUsLink = new System.Windows.Forms.LinkLabel();
            this.aboutUsCloseBtn = new System.Windows.Forms.Button();
            this.supportTitleLbl = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.supportEmailLink = new System.Windows.Forms.LinkLabel();
            this.phoneLbl = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.bvAboutUsImage = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bvAboutUsImage)).BeginInit();
            this.SuspendLayout();
            // 
            // bvAboutTitle
            // 
            this.bvAboutTitle.AutoSize = true;
            this.bvAboutTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bvAboutTitle.Location = new System.Drawing.Point(136, 28);
            this.bvAboutTitle.Name = "bvAboutTitle";
            this.bvAboutTitle.Size = new System.Drawing.Size(97, 24);
            this.bvAboutTitle.TabIndex = 1;
            this.bvAboutTitle.Text = "RenmeRia";
            // 
            // AboutUsVersion
            // 
            this.AboutUsVersion.AutoSize = true;
            this.AboutUsVersion.Location = new System.Drawing.Point(139, 52);
            this.AboutUsVersion.Name = "AboutUsVersion";
            this.AboutUsVersion.Size = new System.Drawing.Size(42, 13);
            this.AboutUsVersion.TabIndex = 2;
            this.AboutUsVersion.Text = "Version";
            // 
            // aboutUsLink
            // 
            this.aboutUsLink.AutoSize = true;
            this.aboutUsLink.Location = new System.Drawing.Point(138, 107);
            this.aboutUsLink.Name = "aboutUsLink";
            this.aboutUsLink.Size = new System.Drawing.Size(146, 13);
            this.aboutUsLink.TabIndex = 3;
            this.aboutUsLink.TabStop = true;
            this.aboutUsLink.Text = "Learn more at vendor.example";
            this.aboutUsLink.VisitedLinkColor = System.Drawing.Color.Blue;
            this.aboutUsLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.aboutUsLink_LinkClicked);
            // 
            // aboutUsCloseBtn
            // 
            this.aboutUsCloseBtn.Location = new System.Drawing.Point(329, 141);
            this.aboutUsCloseBtn.Name = "aboutUsCloseBtn";
            this.aboutUsCloseBtn.Size = new System.Drawing.Size(75, 23);
            this.aboutUsCloseBtn.TabIndex = 4;
            this.aboutUsCloseBtn.Text = "Close";
            this.aboutUsCloseBtn.UseVisualStyleBackColor = true;
            this.aboutUsCloseBtn.Click += new System.EventHandler(this.aboutUsCloseBtn_Click);
            // 
            // supportTitleLbl
            // 
            this.supportTitleLbl.AutoSize = true;
            this.supportTitleLbl.Location = new System.Drawing.Point(137, 74);
            this.supportTitleLbl.Name = "supportTitleLbl";
            this.supportTitleLbl.Size = new System.Drawing.Size(47, 13);
            this.supportTitleLbl.TabIndex = 5;
            this.supportTitleLbl.Text = "Support:";
            this.supportTitleLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(137, 90);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Phone:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // supportEmailLink
            // 
            this.supportEmailLink.AutoSize = true;
            this.supportEmailLink.Location = new System.Drawing.Point(185, 75);
            this.supportEmailLink.Name = "supportEmailLink";
            this.supportEmailLink.Size = new System.Drawing.Size(122, 13);
            this.supportEmailLink.TabIndex = 7;
            this.supportEmailLink.TabStop = true;
            this.supportEmailLink.Text = "support@vendor.example";
            this.supportEmailLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.supportEmailLink_LinkClicked);
            // 
            // phoneLbl
            // 
            this.phoneLbl.AutoSize = true;
            this.phoneLbl.Location = new System.Drawing.Point(184, 92);
            this.phoneLbl.Name = "phoneLbl";
            this.phoneLbl.Size = new System.Drawing.Size(85, 13);
            this.phoneLbl.TabIndex = 8;
            this.phoneLbl.Text = "(555) 010 - 0199";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::RenmeRia.Properties.Resources.beta;
            this.pictureBox1.Location = new System.Drawing.Point(258, 52);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(30, 13);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 9;
            this.pictureBox1.TabStop = false;
            // 
            // bvAboutUsImage
            // 
            this.bvAboutUsImage.Image = global::RenmeRia.Properties.Resources.logo1;
            this.bvAboutUsImage.Location = new System.Drawing.Point(21, 27);
            this.bvAboutUsImage.Name = "bvAboutUsImage";
            this.bvAboutUsImage.Size = new System.Drawing.Size(100, 101);
            this.bvAboutUsImage.TabIndex = 0;
            this.bvAboutUsImage.TabStop = false;
            // 
            // AboutUsWin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(416, 176);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.phoneLbl);
            this.Controls.Add(this.supportEmailLink);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.supportTitleLbl);
            this.Controls.Add(this.aboutUsCloseBtn);
            this.Controls.Add(this.aboutUsLink);
            this.Controls.Add(this.AboutUsVersion);
            this.Controls.Add(this.bvAboutTitle);
            this.Controls.Add(this.bvAboutUsImage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutUsWin";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "vendor.example Excel Add-in";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.AboutUsWin_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bvAboutUsImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label bvAboutTitle;
        private System.Windows.Forms.Label AboutUsVersion;
        private System.Windows.Forms.LinkLabel aboutUsLink;
        private System.Windows.Forms.Button aboutUsCloseBtn;
        private System.Windows.Forms.PictureBox bvAboutUsImage;
        private System.Windows.Forms.Label supportTitleLbl;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel supportEmailLink;
        private System.Windows.Forms.Label phoneLbl;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
