/*
 * Lets the user enter a nine-character CUSIP and choose either one predefined period or a custom
 * start and end date, then requests that bond's trade history and writes it into the active Excel
 * sheet. Every checkbox, picker and CUSIP event ends in _checkEnableNext, which enables Submit
 * only when a period is chosen and the CUSIP box holds nine characters. A date picker whose
 * CustomFormat is a single space counts as unset. Opening its dropdown gives it a real format and
 * clears the checkboxes, while checking a box blanks both pickers again. On Submit the form
 * closes. Without a stored token it shows the demo window; otherwise it shows the refresh window,
 * builds the query and passes processHistoryData to Api.fetchXml as the callback.
 */
#region using

using Excel=Microsoft.Office.Interop.Excel;
using System;
using System.Drawing;
using System.Windows.Forms;


#endregion

namespace RenmeRia
{
	/// <summary>
	/// The form the historical trade wizard
	/// </summary>
	public partial class TradeWizWin : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel headerPanel;
		private System.Windows.Forms.PictureBox TradeWizHelp;
		private System.Windows.Forms.Label headerLbl;
		private System.Windows.Forms.RichTextBox instructionTxt;
		private System.Windows.Forms.Label cusipLabel;
		private System.Windows.Forms.TextBox cusip;
		private System.Windows.Forms.Button cusipSelectBtn;
		private System.Windows.Forms.Panel historicalDateOptions;
		private System.Windows.Forms.Label tradeOptLbl;
		private System.Windows.Forms.Label orLbl;
		private System.Windows.Forms.Label dateRangeLbl;
		private System.Windows.Forms.Panel dateRangeOpts;
		private System.Windows.Forms.Panel footerPanel;
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.Button submitBtn;
		private System.Windows.Forms.CheckBox rangeLastYear;
		private System.Windows.Forms.CheckBox rangeYTD;
		private System.Windows.Forms.CheckBox rangeLastMonth;
		private System.Windows.Forms.CheckBox rangeThisMonth;
		private System.Windows.Forms.CheckBox rangeLastWeek;
		private System.Windows.Forms.CheckBox rangeThisWeek;
		private System.Windows.Forms.CheckBox rangeYesterday;
		private System.Windows.Forms.CheckBox rangeToday;
		private System.Windows.Forms.CheckBox rangeAll;
		/// <summary>
		/// Starts blank, with a CustomFormat of a single space, which _checkEnableNext reads as "no
		/// start date chosen".
		/// </summary>
		private System.Windows.Forms.DateTimePicker customStartDate;
		private System.Windows.Forms.Label startDateLbl;
		private System.Windows.Forms.DateTimePicker customEndDate;
		private System.Windows.Forms.Label endDateLbl;
		/// <summary>
		/// Mirrors the add-in's tradeWizHeaderChecked flag, which Load reads and CheckedChanged
		/// writes back.
		/// </summary>
		private System.Windows.Forms.CheckBox DisplayHeader;

		private System.ComponentModel.IContainer components = null;

		//a copy of the variables needed
		RenmeRia.TradeWizSelWin bvTradeSelWin = new RenmeRia.TradeWizSelWin();
		/// <summary>
		/// Kept as fields and rebuilt when disposed, because a form opened with Show is disposed
		/// when it closes.
		/// </summary>
		private RenmeRia.RefreshWin bvRefreshWin = new RenmeRia.RefreshWin();
		private RenmeRia.DemoOnly bvDemoWin = new RenmeRia.DemoOnly();

		#region constructor
		public TradeWizWin()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Sets up the controls. The CUSIP box is capped at nine characters, Submit starts
		/// disabled, and both pickers start blank.
		/// </summary>
		private void InitializeComponent()
		{
			this.headerPanel = new System.Windows.Forms.Panel();
			this.TradeWizHelp = new System.Windows.Forms.PictureBox();
			this.headerLbl = new System.Windows.Forms.Label();
			this.instructionTxt = new System.Windows.Forms.RichTextBox();
			this.cusipLabel = new System.Windows.Forms.Label();
			this.cusip = new System.Windows.Forms.TextBox();
			this.historicalDateOptions = new System.Windows.Forms.Panel();
			this.rangeAll = new System.Windows.Forms.CheckBox();
			this.rangeLastYear = new System.Windows.Forms.CheckBox();
			this.rangeYTD = new System.Windows.Forms.CheckBox();
			this.rangeLastMonth = new System.Windows.Forms.CheckBox();
			this.rangeThisMonth = new System.Windows.Forms.CheckBox();
			this.rangeLastWeek = new System.Windows.Forms.CheckBox();
			this.rangeThisWeek = new System.Windows.Forms.CheckBox();
			this.rangeYesterday = new System.Windows.Forms.CheckBox();
			this.rangeToday = new System.Windows.Forms.CheckBox();
			this.tradeOptLbl = new System.Windows.Forms.Label();
			this.orLbl = new System.Windows.Forms.Label();
			this.dateRangeLbl = new System.Windows.Forms.Label();
			this.dateRangeOpts = new System.Windows.Forms.Panel();
			this.customEndDate = new System.Windows.Forms.DateTimePicker();
			this.endDateLbl = new System.Windows.Forms.Label();
			this.customStartDate = new System.Windows.Forms.DateTimePicker();
			this.startDateLbl = new System.Windows.Forms.Label();
			this.footerPanel = new System.Windows.Forms.Panel();
			this.submitBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.cusipSelectBtn = new System.Windows.Forms.Button();
			this.DisplayHeader = new System.Windows.Forms.CheckBox();
			this.headerPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.TradeWizHelp)).BeginInit();
			this.historicalDateOptions.SuspendLayout();
			this.dateRangeOpts.SuspendLayout();
			this.footerPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// headerPanel
			// 
			this.headerPanel.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.headerPanel.Controls.Add(this.TradeWizHelp);
			this.headerPanel.Controls.Add(this.headerLbl);
			this.headerPanel.Location = new System.Drawing.Point(-2, 0);
			this.headerPanel.Name = "headerPanel";
			this.headerPanel.Size = new System.Drawing.Size(499, 53);
			this.headerPanel.TabIndex = 1;
			// 
			// TradeWizHelp
			// 
			this.TradeWizHelp.BackColor = System.Drawing.Color.Transparent;
			this.TradeWizHelp.Cursor = System.Windows.Forms.Cursors.Hand;
			this.TradeWizHelp.Image = RenmeRia.Properties.Resources.help16;
			this.TradeWizHelp.Location = new System.Drawing.Point(460, 20);
			this.TradeWizHelp.Name = "TradeWizHelp";
			this.TradeWizHelp.Size = new System.Drawing.Size(16, 16);
			this.TradeWizHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.TradeWizHelp.TabIndex = 2;
			this.TradeWizHelp.TabStop = false;
			this.TradeWizHelp.Click += new System.EventHandler(this.TradeWizHelp_Click);
			// 
			// headerLbl
			// 
			this.headerLbl.AutoSize = true;
			this.headerLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.headerLbl.Location = new System.Drawing.Point(6, 15);
			this.headerLbl.Name = "headerLbl";
			this.headerLbl.Size = new System.Drawing.Size(338, 25);
			this.headerLbl.TabIndex = 0;
			this.headerLbl.Text = "RenmeRia Historical Trade Wizard";
			// 
			// instructionTxt
			// 
			this.instructionTxt.BackColor = System.Drawing.Color.White;
			this.instructionTxt.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.instructionTxt.Location = new System.Drawing.Point(9, 60);
			this.instructionTxt.Name = "instructionTxt";
			this.instructionTxt.ReadOnly = true;
			this.instructionTxt.Size = new System.Drawing.Size(459, 29);
			this.instructionTxt.TabIndex = 2;
			this.instructionTxt.Text = "Enter a CUSIP below or click the grid icon to select it from Excel. Finally, select a date range to continue. You may select either a pre-defined range or enter your own date range.";
			// 
			// cusipLabel
			// 
			this.cusipLabel.AutoSize = true;
			this.cusipLabel.Location = new System.Drawing.Point(13, 97);
			this.cusipLabel.Name = "cusipLabel";
			this.cusipLabel.Size = new System.Drawing.Size(39, 13);
			this.cusipLabel.TabIndex = 3;
			this.cusipLabel.Text = "CUSIP";
			// 
			// cusip
			// 
			this.cusip.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.cusip.Location = new System.Drawing.Point(55, 94);
			this.cusip.MaxLength = 9;
			this.cusip.Name = "cusip";
			this.cusip.Size = new System.Drawing.Size(388, 20);
			this.cusip.TabIndex = 4;
			this.cusip.TextChanged += new System.EventHandler(this.cusip_TextChanged);
			// 
			// historicalDateOptions
			// 
			this.historicalDateOptions.BackColor = System.Drawing.Color.White;
			this.historicalDateOptions.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.historicalDateOptions.Controls.Add(this.rangeAll);
			this.historicalDateOptions.Controls.Add(this.rangeLastYear);
			this.historicalDateOptions.Controls.Add(this.rangeYTD);
			this.historicalDateOptions.Controls.Add(this.rangeLastMonth);
			this.historicalDateOptions.Controls.Add(this.rangeThisMonth);
			this.historicalDateOptions.Controls.Add(this.rangeLastWeek);
			this.historicalDateOptions.Controls.Add(this.rangeThisWeek);
			this.historicalDateOptions.Controls.Add(this.rangeYesterday);
			this.historicalDateOptions.Controls.Add(this.rangeToday);
			this.historicalDateOptions.Location = new System.Drawing.Point(13, 166);
			this.historicalDateOptions.Name = "historicalDateOptions";
			this.historicalDateOptions.Size = new System.Drawing.Size(200, 212);
			this.historicalDateOptions.TabIndex = 8;
			// 
			// rangeAll
			// 
			this.rangeAll.AutoSize = true;
			this.rangeAll.Location = new System.Drawing.Point(5, 190);
			this.rangeAll.Name = "rangeAll";
			this.rangeAll.Size = new System.Drawing.Size(37, 17);
			this.rangeAll.TabIndex = 8;
			this.rangeAll.Text = "All";
			this.rangeAll.UseVisualStyleBackColor = true;
			this.rangeAll.CheckedChanged += new System.EventHandler(this.rangeAll_CheckedChanged);
			// 
			// rangeLastYear
			// 
			this.rangeLastYear.AutoSize = true;
			this.rangeLastYear.Location = new System.Drawing.Point(5, 167);
			this.rangeLastYear.Name = "rangeLastYear";
			this.rangeLastYear.Size = new System.Drawing.Size(71, 17);
			this.rangeLastYear.TabIndex = 7;
			this.rangeLastYear.Text = "Last Year";
			this.rangeLastYear.UseVisualStyleBackColor = true;
			this.rangeLastYear.CheckedChanged += new System.EventHandler(this.rangeLastYear_CheckedChanged);
			// 
			// rangeYTD
			// 
			this.rangeYTD.AutoSize = true;
			this.rangeYTD.Location = new System.Drawing.Point(5, 144);
			this.rangeYTD.Name = "rangeYTD";
			this.rangeYTD.Size = new System.Drawing.Size(86, 17);
			this.rangeYTD.TabIndex = 6;
			this.rangeYTD.Text = "Year to Date";
			this.rangeYTD.UseVisualStyleBackColor = true;
			this.rangeYTD.CheckedChanged += new System.EventHandler(this.rangeYTD_CheckedChanged);
			// 
			// rangeLastMonth
			// 
			this.rangeLastMonth.AutoSize = true;
			this.rangeLastMonth.Location = new System.Drawing.Point(5, 121);
			this.rangeLastMonth.Name = "rangeLastMonth";
			this.rangeLastMonth.Size = new System.Drawing.Size(79, 17);
			this.rangeLastMonth.TabIndex = 5;
			this.rangeLastMonth.Text = "Last Month";
			this.rangeLastMonth.UseVisualStyleBackColor = true;
			this.rangeLastMonth.CheckedChanged += new System.EventHandler(this.rangeLastMonth_CheckedChanged);
			// 
			// rangeThisMonth
			// 
			this.rangeThisMonth.AutoSize = true;
			this.rangeThisMonth.Location = new System.Drawing.Point(5, 98);
			this.rangeThisMonth.Name = "rangeThisMonth";
			this.rangeThisMonth.Size = new System.Drawing.Size(79, 17);
			this.rangeThisMonth.TabIndex = 4;
			this.rangeThisMonth.Text = "This Month";
			this.rangeThisMonth.UseVisualStyleBackColor = true;
			this.rangeThisMonth.CheckedChanged += new System.EventHandler(this.rangeThisMonth_CheckedChanged);
			// 
			// rangeLastWeek
			// 
			this.rangeLastWeek.AutoSize = true;
			this.rangeLastWeek.Location = new System.Drawing.Point(5, 75);
			this.rangeLastWeek.Name = "rangeLastWeek";
			this.rangeLastWeek.Size = new System.Drawing.Size(78, 17);
			this.rangeLastWeek.TabIndex = 3;
			this.rangeLastWeek.Text = "Last Week";
			this.rangeLastWeek.UseVisualStyleBackColor = true;
			this.rangeLastWeek.CheckedChanged += new System.EventHandler(this.rangeLastWeek_CheckedChanged);
			// 
			// rangeThisWeek
			// 
			this.rangeThisWeek.AutoSize = true;
			this.rangeThisWeek.Location = new System.Drawing.Point(5, 52);
			this.rangeThisWeek.Name = "rangeThisWeek";
			this.rangeThisWeek.Size = new System.Drawing.Size(78, 17);
			this.rangeThisWeek.TabIndex = 2;
			this.rangeThisWeek.Text = "This Week";
			this.rangeThisWeek.UseVisualStyleBackColor = true;
			this.rangeThisWeek.CheckedChanged += new System.EventHandler(this.rangeThisWeek_CheckedChanged);
			// 
			// rangeYesterday
			// 
			this.rangeYesterday.AutoSize = true;
			this.rangeYesterday.Location = new System.Drawing.Point(5, 29);
			this.rangeYesterday.Name = "rangeYesterday";
			this.rangeYesterday.Size = new System.Drawing.Size(73, 17);
			this.rangeYesterday.TabIndex = 1;
			this.rangeYesterday.Text = "Yesterday";
			this.rangeYesterday.UseVisualStyleBackColor = true;
			this.rangeYesterday.CheckedChanged += new System.EventHandler(this.rangeYesterday_CheckedChanged);
			// 
			// rangeToday
			// 
			this.rangeToday.AutoSize = true;
			this.rangeToday.Location = new System.Drawing.Point(5, 6);
			this.rangeToday.Name = "rangeToday";
			this.rangeToday.Size = new System.Drawing.Size(56, 17);
			this.rangeToday.TabIndex = 0;
			this.rangeToday.Text = "Today";
			this.rangeToday.UseVisualStyleBackColor = true;
			this.rangeToday.CheckedChanged += new System.EventHandler(this.rangeToday_CheckedChanged);
			// 
			// tradeOptLbl
			// 
			this.tradeOptLbl.AutoSize = true;
			this.tradeOptLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tradeOptLbl.Location = new System.Drawing.Point(11, 147);
			this.tradeOptLbl.Name = "tradeOptLbl";
			this.tradeOptLbl.Size = new System.Drawing.Size(195, 16);
			this.tradeOptLbl.TabIndex = 9;
			this.tradeOptLbl.Text = "Choose Historical Date Options";
			// 
			// orLbl
			// 
			this.orLbl.AutoSize = true;
			this.orLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.orLbl.Location = new System.Drawing.Point(219, 254);
			this.orLbl.Name = "orLbl";
			this.orLbl.Size = new System.Drawing.Size(43, 25);
			this.orLbl.TabIndex = 10;
			this.orLbl.Text = "OR";
			// 
			// dateRangeLbl
			// 
			this.dateRangeLbl.AutoSize = true;
			this.dateRangeLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dateRangeLbl.Location = new System.Drawing.Point(265, 147);
			this.dateRangeLbl.Name = "dateRangeLbl";
			this.dateRangeLbl.Size = new System.Drawing.Size(178, 16);
			this.dateRangeLbl.TabIndex = 11;
			this.dateRangeLbl.Text = "Specify a custom date range";
			// 
			// dateRangeOpts
			// 
			this.dateRangeOpts.BackColor = System.Drawing.Color.White;
			this.dateRangeOpts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dateRangeOpts.Controls.Add(this.customEndDate);
			this.dateRangeOpts.Controls.Add(this.endDateLbl);
			this.dateRangeOpts.Controls.Add(this.customStartDate);
			this.dateRangeOpts.Controls.Add(this.startDateLbl);
			this.dateRangeOpts.Location = new System.Drawing.Point(268, 166);
			this.dateRangeOpts.Name = "dateRangeOpts";
			this.dateRangeOpts.Size = new System.Drawing.Size(200, 212);
			this.dateRangeOpts.TabIndex = 9;
			// 
			// customEndDate
			// 
			this.customEndDate.CustomFormat = " ";
			this.customEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.customEndDate.Location = new System.Drawing.Point(78, 42);
			this.customEndDate.Name = "customEndDate";
			this.customEndDate.Size = new System.Drawing.Size(97, 20);
			this.customEndDate.TabIndex = 3;
			this.customEndDate.ValueChanged += new System.EventHandler(this.customEndDate_ValueChanged);
			this.customEndDate.DropDown += new System.EventHandler(this.customEndDate_DropDown);
			// 
			// endDateLbl
			// 
			this.endDateLbl.AutoSize = true;
			this.endDateLbl.Location = new System.Drawing.Point(17, 45);
			this.endDateLbl.Name = "endDateLbl";
			this.endDateLbl.Size = new System.Drawing.Size(52, 13);
			this.endDateLbl.TabIndex = 2;
			this.endDateLbl.Text = "End Date";
			// 
			// customStartDate
			// 
			this.customStartDate.CustomFormat = " ";
			this.customStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.customStartDate.Location = new System.Drawing.Point(78, 13);
			this.customStartDate.Name = "customStartDate";
			this.customStartDate.Size = new System.Drawing.Size(96, 20);
			this.customStartDate.TabIndex = 1;
			this.customStartDate.ValueChanged += new System.EventHandler(this.customStartDate_ValueChanged);
			this.customStartDate.DropDown += new System.EventHandler(this.customStartDate_DropDown);
			// 
			// startDateLbl
			// 
			this.startDateLbl.AutoSize = true;
			this.startDateLbl.Location = new System.Drawing.Point(18, 16);
			this.startDateLbl.Name = "startDateLbl";
			this.startDateLbl.Size = new System.Drawing.Size(55, 13);
			this.startDateLbl.TabIndex = 0;
			this.startDateLbl.Text = "Start Date";
			// 
			// footerPanel
			// 
			this.footerPanel.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.footerPanel.Controls.Add(this.submitBtn);
			this.footerPanel.Controls.Add(this.cancelBtn);
			this.footerPanel.Location = new System.Drawing.Point(-1, 395);
			this.footerPanel.Name = "footerPanel";
			this.footerPanel.Size = new System.Drawing.Size(492, 47);
			this.footerPanel.TabIndex = 12;
			// 
			// submitBtn
			// 
			this.submitBtn.Enabled = false;
			this.submitBtn.Location = new System.Drawing.Point(394, 11);
			this.submitBtn.Name = "submitBtn";
			this.submitBtn.Size = new System.Drawing.Size(75, 23);
			this.submitBtn.TabIndex = 1;
			this.submitBtn.Text = "Submit";
			this.submitBtn.UseVisualStyleBackColor = true;
			this.submitBtn.Click += new System.EventHandler(this.submitBtn_Click);
			// 
			// cancelBtn
			// 
			this.cancelBtn.Location = new System.Drawing.Point(16, 13);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 23);
			this.cancelBtn.TabIndex = 0;
			this.cancelBtn.Text = "Cancel";
			this.cancelBtn.UseVisualStyleBackColor = true;
			this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
			// 
			// cusipSelectBtn
			// 
			this.cusipSelectBtn.BackColor = System.Drawing.Color.White;
			this.cusipSelectBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.cusipSelectBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cusipSelectBtn.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.cusipSelectBtn.Image = RenmeRia.Properties.Resources.grid;
			this.cusipSelectBtn.Location = new System.Drawing.Point(447, 93);
			this.cusipSelectBtn.Name = "cusipSelectBtn";
			this.cusipSelectBtn.Size = new System.Drawing.Size(24, 21);
			this.cusipSelectBtn.TabIndex = 7;
			this.cusipSelectBtn.UseVisualStyleBackColor = false;
			this.cusipSelectBtn.Click += new System.EventHandler(this.cusipSelectBtn_Click);
			// 
			// DisplayHeader
			// 
			this.DisplayHeader.AutoSize = true;
			this.DisplayHeader.Checked = true;
			this.DisplayHeader.CheckState = System.Windows.Forms.CheckState.Checked;
			this.DisplayHeader.Location = new System.Drawing.Point(16, 122);
			this.DisplayHeader.Name = "DisplayHeader";
			this.DisplayHeader.Size = new System.Drawing.Size(385, 17);
			this.DisplayHeader.TabIndex = 13;
			this.DisplayHeader.Text = "Display column headers in the first line and a trade type legend at the bottom";
			this.DisplayHeader.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.DisplayHeader.UseVisualStyleBackColor = true;
			this.DisplayHeader.CheckedChanged += new System.EventHandler(this.DisplayHeader_CheckedChanged);
			// 
			// TradeWizWin
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(483, 441);
			this.Controls.Add(this.DisplayHeader);
			this.Controls.Add(this.footerPanel);
			this.Controls.Add(this.cusip);
			this.Controls.Add(this.dateRangeOpts);
			this.Controls.Add(this.dateRangeLbl);
			this.Controls.Add(this.orLbl);
			this.Controls.Add(this.historicalDateOptions);
			this.Controls.Add(this.tradeOptLbl);
			this.Controls.Add(this.cusipSelectBtn);
			this.Controls.Add(this.cusipLabel);
			this.Controls.Add(this.instructionTxt);
			this.Controls.Add(this.headerPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TradeWizWin";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "RenmeRia Historical Trade Wizard";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.TradeWizWin_Load);
			this.headerPanel.ResumeLayout(false);
			this.headerPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.TradeWizHelp)).EndInit();
			this.historicalDateOptions.ResumeLayout(false);
			this.historicalDateOptions.PerformLayout();
			this.dateRangeOpts.ResumeLayout(false);
			this.dateRangeOpts.PerformLayout();
			this.footerPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region event handlers
		/// <summary>
		/// Lets another window fill the CUSIP box. Changing the text fires TextChanged, which
		/// re-runs the Submit check.
		/// </summary>
		public void setCUSIP(string cusip) {
			this.cusip.Text = cusip;
		}
		private void TradeWizHelp_Click(object sender, System.EventArgs e) {
			AddinModule.CurrentInstance.showHelpWin("topic?topic=tradewizard");
		}

		
		private void TradeWizWin_Load(object sender, System.EventArgs e)
		{
			// Focus is bounced off the read-only instructions so they never hold the caret.
			instructionTxt.GotFocus += new EventHandler(RTBGotFocus); //catch the focus which really is a mouse click on the object
			// Both pickers refuse dates after today.
			customStartDate.MaxDate = DateTime.Today;
			customEndDate.MaxDate = DateTime.Today;
			this.customEndDate.CustomFormat = " ";
			this.customStartDate.CustomFormat = " ";

			// Prefills the CUSIP from the active cell only when that cell's text is exactly nine
			// characters.
			Excel._Application app = AddinModule.CurrentInstance.ExcelApp;
			object theValue =  app.ActiveCell.Value;
			if (theValue != null && theValue.ToString().Length==9) {
			  this.cusip.Text = theValue.ToString();
			}
			// Overrides the designer's checked default with the choice the add-in remembers.
			this.DisplayHeader.Checked = AddinModule.CurrentInstance.tradeWizHeaderChecked;
		}
		private void RTBGotFocus(object sender, System.EventArgs e)
		{
			SendKeys.Send("{tab}");  //won't work with the send focus:false property
		}
		private void cancelBtn_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// Unchecking each box fires its CheckedChanged handler. That runs updateCheckBoxes with
		/// the box unchecked, which re-enables every range box. Passing false leaves rangeAll as it
		/// is.
		/// </summary>
		private void _clearCheckBoxes(bool clearAll=true) {
			if (clearAll) {
				rangeAll.Checked = false;
			}
			rangeLastMonth.Checked = false;
			rangeLastWeek.Checked = false;
			rangeLastYear.Checked = false;
			rangeThisMonth.Checked = false;
			rangeThisWeek.Checked = false;
			rangeToday.Checked = false;
			rangeYesterday.Checked = false;
			rangeYTD.Checked = false;
		}
		private void rangeAll_CheckedChanged(object sender, System.EventArgs e)
		{
			updateCheckBoxes(rangeAll);

		}
		/// <summary>
		/// Checking a box disables all the other range boxes, so at most one period can be checked
		/// at a time. It also blanks both pickers so a custom range cannot stay selected alongside
		/// it. Unchecking the box re-enables all nine.
		/// </summary>
		private void updateCheckBoxes(CheckBox c) {
			if (c.Checked) {
				this.customEndDate.CustomFormat = " ";
				this.customStartDate.CustomFormat = " ";
				if (c!=rangeLastMonth) rangeLastMonth.Enabled = false;
				if (c!=rangeLastWeek) rangeLastWeek.Enabled = false;
				if (c!=rangeLastYear) rangeLastYear.Enabled = false;
				if (c!=rangeThisMonth) rangeThisMonth.Enabled = false;
				if (c!=rangeThisWeek) rangeThisWeek.Enabled = false;
				if (c!=rangeToday) rangeToday.Enabled = false;
				if (c!=rangeYesterday) rangeYesterday.Enabled = false;
				if (c!=rangeYTD) rangeYTD.Enabled = false;
				if (c!=rangeAll) rangeAll.Enabled = false;
			} else {
				rangeLastMonth.Enabled = true;
				rangeLastWeek.Enabled = true;
				rangeLastYear.Enabled = true;
				rangeThisMonth.Enabled = true;
				rangeThisWeek.Enabled = true;
				rangeToday.Enabled = true;
				rangeYesterday.Enabled = true;
				rangeYTD.Enabled = true;
				rangeAll.Enabled = true;
			}
			_checkEnableNext();
		}
		private void rangeToday_CheckedChanged(object sender, System.EventArgs e)
		{
			updateCheckBoxes(rangeToday);
		}

		private void rangeYesterday_CheckedChanged(object sender, System.EventArgs e)
		{
			updateCheckBoxes(rangeYesterday);
		}

		private void rangeThisWeek_CheckedChanged(object sender, System.EventArgs e)
		{
			updateCheckBoxes(rangeThisWeek);
		}

		private void rangeLastWeek_CheckedChanged(object sender, System.EventArgs e)
		{
			updateCheckBoxes(rangeLastWeek);
		}

		private void rangeThisMonth_CheckedChanged(object sender, System.EventArgs e)
		{
			updateCheckBoxes(rangeThisMonth);		
		}

		private void rangeLastMonth_CheckedChanged(object sender, System.EventArgs e)
		{
			updateCheckBoxes(rangeLastMonth);
		}

		private void rangeYTD_CheckedChanged(object sender, System.EventArgs e)
		{
			updateCheckBoxes(rangeYTD);
		}

		private void rangeLastYear_CheckedChanged(object sender, System.EventArgs e)
		{
			updateCheckBoxes(rangeLastYear);
		}

		/// <summary>
		/// Opening the start picker switches to a custom range: the checkboxes are cleared and the
		/// picker shows a real date.
		/// </summary>
		private void customStartDate_DropDown(object sender, System.EventArgs e)
		{
			_clearCheckBoxes(true);
			this.customStartDate.CustomFormat="MM/dd/yyyy";
			_checkEnableNext();
		}

		private void customEndDate_DropDown(object sender, System.EventArgs e)
		{
			_clearCheckBoxes(true);
			this.customEndDate.CustomFormat="MM/dd/yyyy";
			_checkEnableNext();
		}

		/// <summary>
		/// The first checked box is enough to count as a chosen period. With none checked, both
		/// pickers must have been opened, and the end date must be strictly later than the start,
		/// so equal values keep Submit disabled.
		/// </summary>
		private void _checkEnableNext() {
			bool periodChosen = false;
			if (rangeAll.Checked) periodChosen = true;
			else if (rangeLastMonth.Checked) periodChosen = true;
			else if (rangeLastWeek.Checked) periodChosen = true;
			else if (rangeLastYear.Checked) periodChosen = true;
			else if (rangeThisMonth.Checked) periodChosen = true;
			else if (rangeThisWeek.Checked) periodChosen = true;
			else if (rangeToday.Checked) periodChosen = true;
			else if (rangeYesterday.Checked) periodChosen = true;
			else if (rangeYTD.Checked) periodChosen = true;
			else {		
				if (this.customEndDate.CustomFormat != " " && this.customStartDate.CustomFormat != " ") {
					if (this.customEndDate.Value.CompareTo(this.customStartDate.Value)>0) {
						periodChosen = true;
					}
				}
			}
			// Because of MaxLength, a length of nine means the box is full.
			if (periodChosen && cusip.Text.Length==9) {
				submitBtn.Enabled = true;
			} else {
				submitBtn.Enabled = false;
			}
		}
		private void customStartDate_ValueChanged(object sender, System.EventArgs e)
		{
			_checkEnableNext();
		}

		private void customEndDate_ValueChanged(object sender, System.EventArgs e)
		{
			_checkEnableNext();
		}

		private void cusip_TextChanged(object sender, System.EventArgs e)
		{
			_checkEnableNext();
		}

		private void cusipSelectBtn_Click(object sender, System.EventArgs e)
		{
			// Hides this form while the selection window is open. The selection window gets this
			// form as its argument.
			this.Visible = false;
			if(bvTradeSelWin.IsDisposed){
				bvTradeSelWin = new TradeWizSelWin();
			}
			bvTradeSelWin.Display(this);
		}

		private void submitBtn_Click(object sender, System.EventArgs e)
		{
			string passedCusip = cusip.Text;
		    this.Close();
			
			Api api = new Api();
			BVRegistry bvr = new BVRegistry();
			string token = bvr.getValue("token", "");
			// Without a stored token the demo notice replaces the request.
			if (token == null || token == "") {
				//User is not logged in, popup a window
				if(bvDemoWin.IsDisposed){
					bvDemoWin = new DemoOnly();
				}			
				bvDemoWin.Show();
			} else {
				if(bvRefreshWin.IsDisposed){
					bvRefreshWin = new RefreshWin();
				}
				bvRefreshWin.Show();
				string url_params = "date_filter=";

				// Each period maps to one code. Since only one box can be checked, the list
				// normally holds a single code. For example, Last Month gives "date_filter=6,",
				// which is trimmed to "date_filter=6".
				if (this.rangeToday.Checked) url_params += "1,";
				if (this.rangeYesterday.Checked) url_params += "2,";
				if (this.rangeThisWeek.Checked) url_params += "3,";
				if (this.rangeLastWeek.Checked) url_params += "4,";
				if (this.rangeThisMonth.Checked) url_params += "5,";
				if (this.rangeLastMonth.Checked) url_params += "6,";
				if (this.rangeYTD.Checked) url_params += "7,";
				if (this.rangeLastYear.Checked) url_params += "8,";
				if (this.rangeAll.Checked) url_params += "9,";
				// An unchanged prefix means no box was checked, so the custom dates are sent
				// instead. They are formatted invariantly so month and day order does not depend
				// on the user's locale.
				if (url_params== "date_filter=") {
					url_params = "date_range_start="+this.customStartDate.Value.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture)+"&date_range_end="+this.customEndDate.Value.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
				} else {
					url_params = url_params.Substring(0,url_params.Length-1);
				}
				// Only the CUSIP is URL-encoded before it goes into the query.
				api.fetchXml(Constants.TradeApiUrl + "bonds/history", "access_token="+token+"&"+url_params+"&cusip="+System.Web.HttpUtility.UrlEncode(passedCusip) , new Api.processXml(processHistoryData));
			}
		}

		/// <summary>
		/// Callback for the history request: writes the trades into the active sheet right of the
		/// active cell, with a header row and a trade type legend when the header box was checked.
		/// </summary>
		private void processHistoryData(bool passFail, System.Xml.XmlDocument xml)
		{
			// The refresh window is closed first, so it goes away on the error and empty-result
			// paths too.
			bvRefreshWin.Close();
			// A failed request and a reply with no root element both lead to the same error
			// message.
			System.Xml.XmlElement root = passFail ? xml.DocumentElement : null;
			if (root == null) {
				MessageBox.Show("An error occurred while communicating with the server. Please try again later", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			// "//item" matches item elements at any depth, not just children of the root.
			System.Xml.XmlNodeList trades = root.SelectNodes("//item");
			if (trades.Count == 0) {
				MessageBox.Show("No trades were found for this CUSIP in the chosen period", "No Trades Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			Excel._Application app = AddinModule.CurrentInstance.ExcelApp;
			Excel._Worksheet sheet = app.ActiveSheet as Excel._Worksheet;
			int row = app.ActiveCell.Row;
			// Output starts one column right of the active cell. For example, with the active cell
			// at C5 the data fills D to I, the headers go in row 5 and the trades start in row 6.
			int column = app.ActiveCell.Column + 1;
			string[] fields = { "date", "time", "price", "yield", "amount", "type" };
			// This window is closed by now; the add-in keeps the header choice.
			bool header = AddinModule.CurrentInstance.tradeWizHeaderChecked;

			if (header) {
				string[] titles = { "Date", "Time", "Price", "Yield", "Amount", "Trade Type" };
				for (int i = 0; i < titles.Length; i++) {
					(sheet.Cells[row, column + i] as Excel.Range).Value = titles[i];
				}
				row++;
			}
			foreach (System.Xml.XmlNode trade in trades) {
				for (int i = 0; i < fields.Length; i++) {
					// A missing field writes an empty cell so the later columns stay aligned.
					System.Xml.XmlNode value = trade.SelectSingleNode(fields[i]);
					(sheet.Cells[row, column + i] as Excel.Range).Value = value == null ? "" : value.InnerText;
				}
				row++;
			}
			// The legend skips a row after the data. In the C5 example with three trades, the rows
			// run to 8, row ends at 9, and the legend lands in D10.
			if (header) {
				(sheet.Cells[row + 1, column] as Excel.Range).Value = "Trade Type: P = Customer Purchase, S = Customer Sell, D = Inter-Dealer";
			}
		}

		private void DisplayHeader_CheckedChanged(object sender, System.EventArgs e)
		{
			// The choice is stored on the add-in rather than this form, so it outlives the form:
			// the next wizard opens with it, and processHistoryData reads it after the form has
			// closed.
			AddinModule.CurrentInstance.tradeWizHeaderChecked = DisplayHeader.Checked;
		}

		#endregion
	}
}
