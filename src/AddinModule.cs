/*
 * Connects an Excel add-in built on Add-in Express to a bond data service. It builds a ribbon tab
 * and a command bar with matching buttons, and each pair of handlers calls one shared private
 * helper. The main path starts when a sheet recalculates: BVExcelEvents_SheetCalculate collects
 * the pending LoadBondPipe calls and joins their cusips, dates and distinct field names into one
 * form-encoded request. Api.fetchXml then passes the reply to processBondInfo, which writes each
 * value beside its call's position and clears the queue. A token read through BVRegistry decides
 * whether wizards open or the demo window appears, and reportOffset records which page of five
 * installed templates the ribbon report slots show.
 */
using System;
using System.Runtime.InteropServices;
using Xml = System.Xml;
using Excel = Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using AddinExpress.MSO;
using System.Windows.Forms;
using RenmeRia.Pipe;

namespace RenmeRia
{
    /// <summary>
    /// The class is exposed to COM under this fixed ProgId and Guid, and AddinRegister registers it
    /// under them. Changing either one registers it as a different COM class.
    /// </summary>
    [ProgId("RenmeRia.AddinModule")]
	[Guid("FC81732C-A48A-4306-AD50-65C6A9E3CD2F")]
    public class AddinModule : ADXAddinModule
    {
        /// <summary>
        /// Most ribbon buttons have a command bar twin for the same action. Both handlers call the
        /// same private helper, so the two toolbars behave alike.
        /// </summary>
        private ADXRibbonTab bvRibbonTab;
        private ADXRibbonGroup bvRibbonActionGroup;
        private ADXCommandBar bvCommandBar;
        private ADXRibbonButton bvRibbonBtn_Insert;
        private ADXRibbonButton bvRibbonBtn_Trades;
        private ADXRibbonButton bvRibbonBtn_Refresh;
        private ADXRibbonGroup bvRibbonReportGroup;
        private ADXRibbonButton bvRibbonReport_Spot1;
        private ADXRibbonButton bvRibbonReport_Spot2;
        private ADXRibbonButton bvRibbonReport_Spot3;
        private ADXRibbonButton bvRibbonBtn_Up;
        private ADXRibbonButton bvRibbonBtn_Down;
        private ADXRibbonButton bvRibbonBtn_Bottom;
        private ADXRibbonGroup bvRibbonUtilityGroup;
        private ADXRibbonButton bvRibbonBtn_Settings;
        private ADXRibbonButton bvRibbonBtn_Templates;
        private ADXRibbonButton bvRibbonBtn_Help;
        /// <summary>
        /// Buttons pick their icons by position in these lists through the Image indexes set in
        /// InitializeComponent. Reordering the key names there changes which icon each button
        /// shows.
        /// </summary>
        private ImageList bvSysImages32;
        private ImageList bvSysImages16;
        private ADXCommandBarButton bvCmdBarBtn_Insert;
        private ADXCommandBarButton bvCmdBarBtn_Trades;
        private ADXCommandBarButton bvCmdBarBtn_Refresh;
        private ADXCommandBarComboBox bvCmdBarReport;
        private ADXCommandBarButton bvCmdBarBtn_RunReport;
        private ADXCommandBarButton bvCmdBarBtn_Settings;
        private ADXCommandBarButton bvCmdBarBtn_Templates;
        private ADXCommandBarButton bvCmdBarBtn_Help;
        private ADXCommandBarButton bvCmdBarBtn_AboutUs;
        private ADXRibbonButton bvRibbonBtn_AboutUs;
        /// <summary>
        /// Only command bar buttons use this list. White counts as transparent in these bitmaps.
        /// </summary>
        private ImageList bvSysImagesBMP16;
        private ADXExcelAppEvents BVExcelEvents;
        /// <summary>
        /// Each window is created once here. Its show helper replaces it with a new instance once
        /// IsDisposed is true, because a WinForms form shown with Show is disposed when closed and
        /// cannot be shown again.
        /// </summary>
        private AboutUsWin bvAboutWin = new AboutUsWin();
        private HelpWin bvHelpWin = new HelpWin();
        private Settings bvSettingsWin = new Settings();
        private RefreshWin bvRefreshWin = new RefreshWin();
        /// <summary>
        /// True from the moment SheetCalculate sends a request until processBondInfo finishes. Any
        /// recalculation in that span returns at once, so no second request overlaps the first.
        /// </summary>
        private bool isCalculating = false;
        /// <summary>
        /// Set only through setBulkAdd. While it is true, SheetCalculate sends nothing and leaves
        /// the queued LoadBondPipe calls in place.
        /// </summary>
        private bool bulkAdd = false;
        private DemoOnly bvDemoWin = new DemoOnly();
        private ImageList bvCustomReportImages;
        private ADXRibbonButton bvRibbonReport_Spot4;
        private ADXRibbonButton bvRibbonReport_Spot5;
        /// <summary>
        /// The default wizard is built with false. launchReport and bvCmdBarBtn_RunReport_Click
        /// dispose it and build a new one with true before loading a template into it.
        /// </summary>
        private WizWin bvWizWin = new WizWin(false);
        private TradeWizWin bvTradeWin = new TradeWizWin();
        private TemplateManagerWin bvTemplateWin = new TemplateManagerWin();
        private ADXRibbonButton bvRibbonBtn_logout;
        private ADXCommandBarButton bvCmdBarBtn_LogoutBtn;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Index in the installed-template list of the template shown in ribbon slot 1. Only
        /// setupRibbonReports sets it, at its end, so offset 5 means slots 1 to 5 show templates 5
        /// to 9.
        /// </summary>
        private int reportOffset = 0;

        public bool wizHeaderChecked = true;
        public bool tradeWizHeaderChecked = true;

        /// <summary>
        /// Visual styles are turned on before any control is built, so the windows this module
        /// creates draw with themed controls.
        /// </summary>
        public AddinModule()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            InitializeComponent();
        }

		/// <summary>
		/// Creates every ribbon, command bar, image list and event component inside the components
		/// container, so they are disposed with it. It then configures each one and attaches its
		/// handler. The ribbon Ids and command bar tags identify the controls to Office, so they
		/// must stay unique and stable.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
            this.bvRibbonTab = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.bvRibbonActionGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.bvRibbonBtn_Insert = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.bvSysImages32 = new System.Windows.Forms.ImageList(this.components);
            this.bvRibbonBtn_Trades = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.bvRibbonBtn_Refresh = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.bvRibbonReportGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.bvRibbonReport_Spot1 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.bvCustomReportImages = new System.Windows.Forms.ImageList(this.components);
            this.bvRibbonReport_Spot2 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.bvRibbonReport_Spot3 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.bvRibbonReport_Spot4 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.bvRibbonReport_Spot5 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.bvRibbonBtn_Up = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.bvSysImages16 = new System.Windows.Forms.ImageList(this.components);
            this.bvRibbonBtn_Down = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.bvRibbonBtn_Bottom = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.bvRibbonUtilityGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.bvRibbonBtn_Settings = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.bvRibbonBtn_Templates = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.bvRibbonBtn_Help = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.bvRibbonBtn_AboutUs = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.bvCommandBar = new AddinExpress.MSO.ADXCommandBar(this.components);
            this.bvCmdBarBtn_Insert = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.bvSysImagesBMP16 = new System.Windows.Forms.ImageList(this.components);
            this.bvCmdBarBtn_Trades = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.bvCmdBarBtn_Refresh = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.bvCmdBarReport = new AddinExpress.MSO.ADXCommandBarComboBox(this.components);
            this.bvCmdBarBtn_RunReport = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.bvCmdBarBtn_Settings = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.bvCmdBarBtn_Templates = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.bvCmdBarBtn_Help = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.bvCmdBarBtn_AboutUs = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.BVExcelEvents = new AddinExpress.MSO.ADXExcelAppEvents(this.components);
            this.bvRibbonBtn_logout = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.bvCmdBarBtn_LogoutBtn = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            // 
            // bvRibbonTab
            // 
            this.bvRibbonTab.Caption = "RenmeRia";
            this.bvRibbonTab.Controls.Add(this.bvRibbonActionGroup);
            this.bvRibbonTab.Controls.Add(this.bvRibbonReportGroup);
            this.bvRibbonTab.Controls.Add(this.bvRibbonUtilityGroup);
            this.bvRibbonTab.Id = "adxRibbonTab_16a711eb4a5245178e3bc2a26c115d5f";
            this.bvRibbonTab.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // bvRibbonActionGroup
            // 
            this.bvRibbonActionGroup.Caption = "Actions";
            this.bvRibbonActionGroup.Controls.Add(this.bvRibbonBtn_Insert);
            this.bvRibbonActionGroup.Controls.Add(this.bvRibbonBtn_Trades);
            this.bvRibbonActionGroup.Controls.Add(this.bvRibbonBtn_Refresh);
            this.bvRibbonActionGroup.Id = "adxRibbonGroup_5f773b5fb62746a3888fc6594368493e";
            this.bvRibbonActionGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.bvRibbonActionGroup.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // bvRibbonBtn_Insert
            // 
            this.bvRibbonBtn_Insert.Caption = "Insert Function";
            this.bvRibbonBtn_Insert.Id = "adxRibbonButton_fcddf81f135e4b058abe58cc4de22bd1";
            this.bvRibbonBtn_Insert.Image = 5;
            this.bvRibbonBtn_Insert.ImageList = this.bvSysImages32;
            this.bvRibbonBtn_Insert.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.bvRibbonBtn_Insert.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.bvRibbonBtn_Insert.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.bvRibbonBtn_Insert.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.bvRibbonBtn_Insert_OnClick);
            // 
            // bvSysImages32
            // 
            this.bvSysImages32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("bvSysImages32.ImageStream")));
            this.bvSysImages32.TransparentColor = System.Drawing.Color.Transparent;
            this.bvSysImages32.Images.SetKeyName(0, "settings.png");
            this.bvSysImages32.Images.SetKeyName(1, "refresh.png");
            this.bvSysImages32.Images.SetKeyName(2, "chart_line.png");
            this.bvSysImages32.Images.SetKeyName(3, "help.png");
            this.bvSysImages32.Images.SetKeyName(4, "column_four.png");
            this.bvSysImages32.Images.SetKeyName(5, "B.png");
            this.bvSysImages32.Images.SetKeyName(6, "vcard.png");
            this.bvSysImages32.Images.SetKeyName(7, "empty.png");
            this.bvSysImages32.Images.SetKeyName(8, "logout.png");
            // 
            // bvRibbonBtn_Trades
            // 
            this.bvRibbonBtn_Trades.Caption = "Historical Trades";
            this.bvRibbonBtn_Trades.Id = "adxRibbonButton_b6f9e25313fe4cf28a0d33a03a6a775d";
            this.bvRibbonBtn_Trades.Image = 2;
            this.bvRibbonBtn_Trades.ImageList = this.bvSysImages32;
            this.bvRibbonBtn_Trades.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.bvRibbonBtn_Trades.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.bvRibbonBtn_Trades.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.bvRibbonBtn_Trades.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.bvRibbonBtn_Trades_OnClick);
            // 
            // bvRibbonBtn_Refresh
            // 
            this.bvRibbonBtn_Refresh.Caption = "Refresh Workbooks";
            this.bvRibbonBtn_Refresh.Id = "adxRibbonButton_c446b24e740d49fb95982b7da99242cd";
            this.bvRibbonBtn_Refresh.Image = 1;
            this.bvRibbonBtn_Refresh.ImageList = this.bvSysImages32;
            this.bvRibbonBtn_Refresh.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.bvRibbonBtn_Refresh.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.bvRibbonBtn_Refresh.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.bvRibbonBtn_Refresh.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.bvRibbonBtn_Refresh_OnClick);
            // 
            // bvRibbonReportGroup
            // 
            this.bvRibbonReportGroup.Caption = "Choose Report";
            this.bvRibbonReportGroup.Controls.Add(this.bvRibbonReport_Spot1);
            this.bvRibbonReportGroup.Controls.Add(this.bvRibbonReport_Spot2);
            this.bvRibbonReportGroup.Controls.Add(this.bvRibbonReport_Spot3);
            this.bvRibbonReportGroup.Controls.Add(this.bvRibbonReport_Spot4);
            this.bvRibbonReportGroup.Controls.Add(this.bvRibbonReport_Spot5);
            this.bvRibbonReportGroup.Controls.Add(this.bvRibbonBtn_Up);
            this.bvRibbonReportGroup.Controls.Add(this.bvRibbonBtn_Down);
            this.bvRibbonReportGroup.Controls.Add(this.bvRibbonBtn_Bottom);
            this.bvRibbonReportGroup.Id = "adxRibbonGroup_8b608a0ef32d4bcfac7dabf1d855fe0e";
            this.bvRibbonReportGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.bvRibbonReportGroup.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // bvRibbonReport_Spot1
            // 
            this.bvRibbonReport_Spot1.Caption = "Empty Slot";
            this.bvRibbonReport_Spot1.Enabled = false;
            this.bvRibbonReport_Spot1.Id = "adxRibbonButton_c4ba36d2d19c4cbb995c3ae8e2a63418";
            this.bvRibbonReport_Spot1.Image = 0;
            this.bvRibbonReport_Spot1.ImageList = this.bvCustomReportImages;
            this.bvRibbonReport_Spot1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.bvRibbonReport_Spot1.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.bvRibbonReport_Spot1.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.bvRibbonReport_Spot1.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.bvRibbonReport_Spot1_OnClick);
            // 
            // bvCustomReportImages
            // 
            this.bvCustomReportImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("bvCustomReportImages.ImageStream")));
            this.bvCustomReportImages.TransparentColor = System.Drawing.Color.Transparent;
            this.bvCustomReportImages.Images.SetKeyName(0, "empty.png");
            // 
            // bvRibbonReport_Spot2
            // 
            this.bvRibbonReport_Spot2.Caption = "Empty Slot";
            this.bvRibbonReport_Spot2.Enabled = false;
            this.bvRibbonReport_Spot2.Id = "adxRibbonButton_2effb880ae81412aaab9977406d824e5";
            this.bvRibbonReport_Spot2.Image = 0;
            this.bvRibbonReport_Spot2.ImageList = this.bvCustomReportImages;
            this.bvRibbonReport_Spot2.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.bvRibbonReport_Spot2.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.bvRibbonReport_Spot2.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.bvRibbonReport_Spot2.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.bvRibbonReport_Spot2_OnClick);
            // 
            // bvRibbonReport_Spot3
            // 
            this.bvRibbonReport_Spot3.Caption = "Empty Slot";
            this.bvRibbonReport_Spot3.Enabled = false;
            this.bvRibbonReport_Spot3.Id = "adxRibbonButton_a3bfa83d42a84414bce03b2461ed36ab";
            this.bvRibbonReport_Spot3.Image = 0;
            this.bvRibbonReport_Spot3.ImageList = this.bvCustomReportImages;
            this.bvRibbonReport_Spot3.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.bvRibbonReport_Spot3.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.bvRibbonReport_Spot3.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.bvRibbonReport_Spot3.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.bvRibbonReport_Spot3_OnClick);
            // 
            // bvRibbonReport_Spot4
            // 
            this.bvRibbonReport_Spot4.Caption = "Empty Slot";
            this.bvRibbonReport_Spot4.Enabled = false;
            this.bvRibbonReport_Spot4.Id = "adxRibbonButton_44de1a4792124627a582553baa40554d";
            this.bvRibbonReport_Spot4.Image = 0;
            this.bvRibbonReport_Spot4.ImageList = this.bvCustomReportImages;
            this.bvRibbonReport_Spot4.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.bvRibbonReport_Spot4.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.bvRibbonReport_Spot4.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.bvRibbonReport_Spot4.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.bvRibbonReport_Spot4_OnClick);
            // 
            // bvRibbonReport_Spot5
            // 
            this.bvRibbonReport_Spot5.Caption = "Empty Slot";
            this.bvRibbonReport_Spot5.Enabled = false;
            this.bvRibbonReport_Spot5.Id = "adxRibbonButton_7af323723df24de580cbecc4b0897004";
            this.bvRibbonReport_Spot5.Image = 0;
            this.bvRibbonReport_Spot5.ImageList = this.bvCustomReportImages;
            this.bvRibbonReport_Spot5.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.bvRibbonReport_Spot5.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.bvRibbonReport_Spot5.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.bvRibbonReport_Spot5.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.bvRibbonReport_Spot5_OnClick);
            // 
            // bvRibbonBtn_Up
            // 
            this.bvRibbonBtn_Up.Enabled = false;
            this.bvRibbonBtn_Up.Id = "adxRibbonButton_fc2f3ddaaf7e4116a3a390c09fcdba62";
            this.bvRibbonBtn_Up.Image = 0;
            this.bvRibbonBtn_Up.ImageList = this.bvSysImages16;
            this.bvRibbonBtn_Up.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.bvRibbonBtn_Up.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.bvRibbonBtn_Up.ShowCaption = false;
            this.bvRibbonBtn_Up.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.bvRibbonBtn_Up_OnClick);
            // 
            // bvSysImages16
            // 
            this.bvSysImages16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("bvSysImages16.ImageStream")));
            this.bvSysImages16.TransparentColor = System.Drawing.Color.Transparent;
            this.bvSysImages16.Images.SetKeyName(0, "arrow-090.png");
            this.bvSysImages16.Images.SetKeyName(1, "arrow-270.png");
            this.bvSysImages16.Images.SetKeyName(2, "arrow-skip-270.png");
            this.bvSysImages16.Images.SetKeyName(3, "chart_line16.png");
            this.bvSysImages16.Images.SetKeyName(4, "column_four16.png");
            this.bvSysImages16.Images.SetKeyName(5, "help16.png");
            this.bvSysImages16.Images.SetKeyName(6, "refresh16.png");
            this.bvSysImages16.Images.SetKeyName(7, "settings16.png");
            this.bvSysImages16.Images.SetKeyName(8, "b16.png");
            this.bvSysImages16.Images.SetKeyName(9, "report-excel.png");
            this.bvSysImages16.Images.SetKeyName(10, "vcard16.png");
            // 
            // bvRibbonBtn_Down
            // 
            this.bvRibbonBtn_Down.Enabled = false;
            this.bvRibbonBtn_Down.Id = "adxRibbonButton_3e6a76211f30496bb265317be89b3d30";
            this.bvRibbonBtn_Down.Image = 1;
            this.bvRibbonBtn_Down.ImageList = this.bvSysImages16;
            this.bvRibbonBtn_Down.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.bvRibbonBtn_Down.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.bvRibbonBtn_Down.ShowCaption = false;
            this.bvRibbonBtn_Down.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.bvRibbonBtn_Down_OnClick);
            // 
            // bvRibbonBtn_Bottom
            // 
            this.bvRibbonBtn_Bottom.Enabled = false;
            this.bvRibbonBtn_Bottom.Id = "adxRibbonButton_247ad369deeb4c2ea7e3272b71ee88d0";
            this.bvRibbonBtn_Bottom.Image = 2;
            this.bvRibbonBtn_Bottom.ImageList = this.bvSysImages16;
            this.bvRibbonBtn_Bottom.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.bvRibbonBtn_Bottom.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.bvRibbonBtn_Bottom.ShowCaption = false;
            this.bvRibbonBtn_Bottom.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.bvRibbonBtn_Bottom_OnClick);
            // 
            // bvRibbonUtilityGroup
            // 
            this.bvRibbonUtilityGroup.Caption = "Utilities";
            this.bvRibbonUtilityGroup.Controls.Add(this.bvRibbonBtn_Settings);
            this.bvRibbonUtilityGroup.Controls.Add(this.bvRibbonBtn_Templates);
            this.bvRibbonUtilityGroup.Controls.Add(this.bvRibbonBtn_Help);
            this.bvRibbonUtilityGroup.Controls.Add(this.bvRibbonBtn_AboutUs);
            this.bvRibbonUtilityGroup.Controls.Add(this.bvRibbonBtn_logout);
            this.bvRibbonUtilityGroup.Id = "adxRibbonGroup_00e936a6c88b4c21a828b441b263fd7a";
            this.bvRibbonUtilityGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.bvRibbonUtilityGroup.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            // 
            // bvRibbonBtn_Settings
            // 
            this.bvRibbonBtn_Settings.Caption = "Settings";
            this.bvRibbonBtn_Settings.Id = "adxRibbonButton_4919c34af30f43f789737a3383eeeab5";
            this.bvRibbonBtn_Settings.Image = 0;
            this.bvRibbonBtn_Settings.ImageList = this.bvSysImages32;
            this.bvRibbonBtn_Settings.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.bvRibbonBtn_Settings.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.bvRibbonBtn_Settings.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.bvRibbonBtn_Settings.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.bvRibbonBtn_Settings_OnClick);
            // 
            // bvRibbonBtn_Templates
            // 
            this.bvRibbonBtn_Templates.Caption = "Templates";
            this.bvRibbonBtn_Templates.Id = "adxRibbonButton_2235e160913e4cc09f0dec6c6ba9a956";
            this.bvRibbonBtn_Templates.Image = 4;
            this.bvRibbonBtn_Templates.ImageList = this.bvSysImages32;
            this.bvRibbonBtn_Templates.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.bvRibbonBtn_Templates.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.bvRibbonBtn_Templates.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.bvRibbonBtn_Templates.Visible = false;
            this.bvRibbonBtn_Templates.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.bvRibbonBtn_Templates_OnClick);
            // 
            // bvRibbonBtn_Help
            // 
            this.bvRibbonBtn_Help.Caption = "Help";
            this.bvRibbonBtn_Help.Id = "adxRibbonButton_f7f4dd2b1e2f4454ac364141c29fd4e9";
            this.bvRibbonBtn_Help.Image = 3;
            this.bvRibbonBtn_Help.ImageList = this.bvSysImages32;
            this.bvRibbonBtn_Help.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.bvRibbonBtn_Help.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.bvRibbonBtn_Help.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.bvRibbonBtn_Help.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.bvRibbonBtn_Help_OnClick);
            // 
            // bvRibbonBtn_AboutUs
            // 
            this.bvRibbonBtn_AboutUs.Caption = "About Us";
            this.bvRibbonBtn_AboutUs.Id = "adxRibbonButton_ad1b53a3d320409793245e0e345889ce";
            this.bvRibbonBtn_AboutUs.Image = 6;
            this.bvRibbonBtn_AboutUs.ImageList = this.bvSysImages32;
            this.bvRibbonBtn_AboutUs.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.bvRibbonBtn_AboutUs.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.bvRibbonBtn_AboutUs.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.bvRibbonBtn_AboutUs.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.bvRibbonBtn_AboutUs_OnClick);
            // 
            // bvCommandBar
            // 
            this.bvCommandBar.CommandBarName = "RenmeRia";
            this.bvCommandBar.CommandBarTag = "97eda787-4496-4045-a474-4f28f85fb02f";
            this.bvCommandBar.Controls.Add(this.bvCmdBarBtn_Insert);
            this.bvCommandBar.Controls.Add(this.bvCmdBarBtn_Trades);
            this.bvCommandBar.Controls.Add(this.bvCmdBarBtn_Refresh);
            this.bvCommandBar.Controls.Add(this.bvCmdBarReport);
            this.bvCommandBar.Controls.Add(this.bvCmdBarBtn_RunReport);
            this.bvCommandBar.Controls.Add(this.bvCmdBarBtn_Settings);
            this.bvCommandBar.Controls.Add(this.bvCmdBarBtn_Templates);
            this.bvCommandBar.Controls.Add(this.bvCmdBarBtn_Help);
            this.bvCommandBar.Controls.Add(this.bvCmdBarBtn_AboutUs);
            this.bvCommandBar.Controls.Add(this.bvCmdBarBtn_LogoutBtn);
            this.bvCommandBar.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
            this.bvCommandBar.UpdateCounter = 25;
            // 
            // bvCmdBarBtn_Insert
            // 
            this.bvCmdBarBtn_Insert.Caption = "Insert Function";
            this.bvCmdBarBtn_Insert.ControlTag = "9d31749e-d33c-4790-bdf7-8a8d324f43d0";
            this.bvCmdBarBtn_Insert.Image = 0;
            this.bvCmdBarBtn_Insert.ImageList = this.bvSysImagesBMP16;
            this.bvCmdBarBtn_Insert.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.bvCmdBarBtn_Insert.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.bvCmdBarBtn_Insert.UpdateCounter = 13;
            this.bvCmdBarBtn_Insert.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.bvCmdBarBtn_Insert_Click);
            // 
            // bvSysImagesBMP16
            // 
            this.bvSysImagesBMP16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("bvSysImagesBMP16.ImageStream")));
            this.bvSysImagesBMP16.TransparentColor = System.Drawing.Color.White;
            this.bvSysImagesBMP16.Images.SetKeyName(0, "b16_bmp.bmp");
            this.bvSysImagesBMP16.Images.SetKeyName(1, "chart_line16_bmp.bmp");
            this.bvSysImagesBMP16.Images.SetKeyName(2, "column_four16_bmp.bmp");
            this.bvSysImagesBMP16.Images.SetKeyName(3, "help16_bmp.bmp");
            this.bvSysImagesBMP16.Images.SetKeyName(4, "refresh16_bmp.bmp");
            this.bvSysImagesBMP16.Images.SetKeyName(5, "report-excel_bmp.bmp");
            this.bvSysImagesBMP16.Images.SetKeyName(6, "settings16_bmp.bmp");
            this.bvSysImagesBMP16.Images.SetKeyName(7, "vcard16_bmp.bmp");
            this.bvSysImagesBMP16.Images.SetKeyName(8, "logout_16_bmp.bmp");
            // 
            // bvCmdBarBtn_Trades
            // 
            this.bvCmdBarBtn_Trades.Caption = "Historical Trades";
            this.bvCmdBarBtn_Trades.ControlTag = "6230e793-b4ee-4e90-9f14-37f34baf8ba4";
            this.bvCmdBarBtn_Trades.Image = 1;
            this.bvCmdBarBtn_Trades.ImageList = this.bvSysImagesBMP16;
            this.bvCmdBarBtn_Trades.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.bvCmdBarBtn_Trades.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.bvCmdBarBtn_Trades.UpdateCounter = 9;
            this.bvCmdBarBtn_Trades.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.bvCmdBarBtn_Trades_Click);
            // 
            // bvCmdBarBtn_Refresh
            // 
            this.bvCmdBarBtn_Refresh.Caption = "Refresh";
            this.bvCmdBarBtn_Refresh.ControlTag = "763793e3-3c8b-4cf3-97d0-341606f64359";
            this.bvCmdBarBtn_Refresh.Image = 4;
            this.bvCmdBarBtn_Refresh.ImageList = this.bvSysImagesBMP16;
            this.bvCmdBarBtn_Refresh.ImageTransparentColor = System.Drawing.Color.White;
            this.bvCmdBarBtn_Refresh.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.bvCmdBarBtn_Refresh.UpdateCounter = 14;
            this.bvCmdBarBtn_Refresh.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.bvCmdBarBtn_Refresh_Click);
            // 
            // bvCmdBarReport
            // 
            this.bvCmdBarReport.BeginGroup = true;
            this.bvCmdBarReport.Caption = "Choose Report";
            this.bvCmdBarReport.ControlTag = "52311bc7-bc8f-4831-95ae-5eeff136c7ec";
            this.bvCmdBarReport.Style = AddinExpress.MSO.ADXMsoComboStyle.adxMsoComboLabel;
            this.bvCmdBarReport.UpdateCounter = 4;
            // 
            // bvCmdBarBtn_RunReport
            // 
            this.bvCmdBarBtn_RunReport.Caption = "Create Report";
            this.bvCmdBarBtn_RunReport.ControlTag = "2fc5ff29-cc14-4bb8-ab93-2a6f178e7634";
            this.bvCmdBarBtn_RunReport.Image = 5;
            this.bvCmdBarBtn_RunReport.ImageList = this.bvSysImagesBMP16;
            this.bvCmdBarBtn_RunReport.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.bvCmdBarBtn_RunReport.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.bvCmdBarBtn_RunReport.UpdateCounter = 10;
            this.bvCmdBarBtn_RunReport.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.bvCmdBarBtn_RunReport_Click);
            // 
            // bvCmdBarBtn_Settings
            // 
            this.bvCmdBarBtn_Settings.BeginGroup = true;
            this.bvCmdBarBtn_Settings.Caption = "Settings";
            this.bvCmdBarBtn_Settings.ControlTag = "36fe145a-66b4-4ae1-b26d-fa57baaf6e5b";
            this.bvCmdBarBtn_Settings.Image = 6;
            this.bvCmdBarBtn_Settings.ImageList = this.bvSysImagesBMP16;
            this.bvCmdBarBtn_Settings.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.bvCmdBarBtn_Settings.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.bvCmdBarBtn_Settings.UpdateCounter = 10;
            this.bvCmdBarBtn_Settings.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.bvCmdBarBtn_Settings_Click);
            // 
            // bvCmdBarBtn_Templates
            // 
            this.bvCmdBarBtn_Templates.Caption = "Templates";
            this.bvCmdBarBtn_Templates.ControlTag = "a4d56bba-5d66-4d8e-88e4-a1f2150571d4";
            this.bvCmdBarBtn_Templates.Image = 2;
            this.bvCmdBarBtn_Templates.ImageList = this.bvSysImagesBMP16;
            this.bvCmdBarBtn_Templates.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.bvCmdBarBtn_Templates.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.bvCmdBarBtn_Templates.UpdateCounter = 10;
            this.bvCmdBarBtn_Templates.Visible = false;
            this.bvCmdBarBtn_Templates.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.bvCmdBarBtn_Templates_Click);
            // 
            // bvCmdBarBtn_Help
            // 
            this.bvCmdBarBtn_Help.Caption = "Help";
            this.bvCmdBarBtn_Help.ControlTag = "b886ff7b-a844-4126-a81f-89949e8e8b2f";
            this.bvCmdBarBtn_Help.Image = 3;
            this.bvCmdBarBtn_Help.ImageList = this.bvSysImagesBMP16;
            this.bvCmdBarBtn_Help.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.bvCmdBarBtn_Help.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.bvCmdBarBtn_Help.UpdateCounter = 9;
            this.bvCmdBarBtn_Help.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.bvCmdBarBtn_Help_Click);
            // 
            // bvCmdBarBtn_AboutUs
            // 
            this.bvCmdBarBtn_AboutUs.Caption = "About Us";
            this.bvCmdBarBtn_AboutUs.ControlTag = "cb774542-3ae6-4052-a92c-233df34d8cb6";
            this.bvCmdBarBtn_AboutUs.Image = 7;
            this.bvCmdBarBtn_AboutUs.ImageList = this.bvSysImagesBMP16;
            this.bvCmdBarBtn_AboutUs.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.bvCmdBarBtn_AboutUs.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.bvCmdBarBtn_AboutUs.UpdateCounter = 9;
            this.bvCmdBarBtn_AboutUs.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.bvCmdBarBtn_AboutUs_Click);
            // 
            // BVExcelEvents
            // 
            this.BVExcelEvents.SheetCalculate += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.BVExcelEvents_SheetCalculate);
            // 
            // bvRibbonBtn_logout
            // 
            this.bvRibbonBtn_logout.Caption = "Logout";
            this.bvRibbonBtn_logout.Enabled = false;
            this.bvRibbonBtn_logout.Id = "adxRibbonButton_9a228d96a737452995e19d2bdc79f766";
            this.bvRibbonBtn_logout.Image = 8;
            this.bvRibbonBtn_logout.ImageList = this.bvSysImages32;
            this.bvRibbonBtn_logout.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.bvRibbonBtn_logout.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
            this.bvRibbonBtn_logout.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.bvRibbonBtn_logout.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.bvRibbonBtn_logout_OnClick);
            // 
            // bvCmdBarBtn_LogoutBtn
            // 
            this.bvCmdBarBtn_LogoutBtn.Caption = "Logout";
            this.bvCmdBarBtn_LogoutBtn.ControlTag = "db4943f8-e8bb-4d30-add2-d02b12adbb48";
            this.bvCmdBarBtn_LogoutBtn.Enabled = false;
            this.bvCmdBarBtn_LogoutBtn.Image = 8;
            this.bvCmdBarBtn_LogoutBtn.ImageList = this.bvSysImagesBMP16;
            this.bvCmdBarBtn_LogoutBtn.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.bvCmdBarBtn_LogoutBtn.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            this.bvCmdBarBtn_LogoutBtn.UpdateCounter = 10;
            this.bvCmdBarBtn_LogoutBtn.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.bvCmdBarBtn_LogoutBtn_Click);
            // 
            // AddinModule
            // 
            this.AddinName = "RenmeRia";
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
            this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
            this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
            this.OnRibbonBeforeLoad += new AddinExpress.MSO.ADXRibbonBeforeLoad_EventHandler(this.AddinModule_OnRibbonBeforeLoad);
            this.OnRibbonLoaded += new AddinExpress.MSO.ADXRibbonLoaded_EventHandler(this.AddinModule_OnRibbonLoaded);
        }

        /// <summary>
        /// Creates the container on demand if InitializeComponent has not run yet, so the base
        /// class never receives null.
        /// </summary>
        public override System.ComponentModel.IContainer GetContainer() { if (components == null) components = new System.ComponentModel.Container(); return components; }
        #region ADD-IN EXPRESS COM INTEGRATION. DO NOT CALL THE FOLLOWING METHODS DIRECTLY!
		/// <summary>
		/// COM registration calls these static methods when the assembly is registered or
		/// unregistered. They pass the type to the base class, which does the add-in registration.
		/// </summary>
		[System.Runtime.InteropServices.ComRegisterFunction]
        public static void AddinRegister(System.Type t) { ADXAddinModule.ADXRegister(t); }
		[System.Runtime.InteropServices.ComUnregisterFunction]
        public static void AddinUnregister(System.Type t) { ADXAddinModule.ADXUnregister(t); }
		public override void UninstallControls() {base.UninstallControls();}
        #endregion

        /// <summary>
        /// Hides the base property and casts the running instance. It returns null if that instance
        /// is not an AddinModule. Other classes can use it to reach setBulkAdd, setLogoutBtnStatus
        /// and showHelpWin.
        /// </summary>
        public static new AddinModule CurrentInstance
        {
            get { return ADXAddinModule.CurrentInstance as AddinModule; }
        }

        /// <summary>
        /// The host application cast to the Excel interop interface. It is null when the host is
        /// not Excel, but SupportedApps limits the add-in to Excel.
        /// </summary>
        public Excel._Application ExcelApp
        {
            get { return (HostApplication as Excel._Application); }
        }


        private void bvRibbonBtn_AboutUs_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            this._showAboutUsWindow();
        }

        private void bvCmdBarBtn_AboutUs_Click(object sender)
        {
            this._showAboutUsWindow();
        }

        private void _showAboutUsWindow()
        {
            if (bvAboutWin.IsDisposed)
            {
                bvAboutWin = new AboutUsWin();
            }

            bvAboutWin.Show();
        }

        private void bvRibbonBtn_Help_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            this.showHelpWin();
        }

        private void bvCmdBarBtn_Help_Click(object sender)
        {
            this.showHelpWin();
        }

        /// <summary>
        /// urlAppend is added unencoded as the last path part of the help address, and the index
        /// page is used by default. The window is shown first, then told to load the page.
        /// </summary>
        public void showHelpWin(string urlAppend = "index")
        {
            if (bvHelpWin.IsDisposed)
            {
                bvHelpWin = new HelpWin();
            }

            bvHelpWin.Show();
            bvHelpWin.loadHelpUrl("http://www.renmeria.example/api/help/" + urlAppend);
        }

        private void _showSettingsForm()
        {
            if (bvSettingsWin.IsDisposed) 
            {
                bvSettingsWin = new Settings();
            }

            bvSettingsWin.Show();
        }

        private void bvRibbonBtn_Settings_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            this._showSettingsForm();
        }

        private void bvCmdBarBtn_Settings_Click(object sender)
        {
            this._showSettingsForm();
        }

        /// <summary>
        /// Nothing in this class resets the flag, so a caller that sets it to true must set it back
        /// to false before queued calls are fetched again.
        /// </summary>
        public void setBulkAdd(bool yesNo)
        {
            this.bulkAdd = yesNo;
        }

        /// <summary>
        /// Keeps the ribbon and command bar logout buttons in the same state. _logOut disables both
        /// buttons through this method, and OnRibbonLoaded sets both directly.
        /// </summary>
        public void setLogoutBtnStatus(bool status)
        {
            bvCmdBarBtn_LogoutBtn.Enabled = status;
            bvRibbonBtn_logout.Enabled = status;
        }

        /// <summary>
        /// Excel raises this after any sheet recalculates. All pending calls are sent as one
        /// request rather than one per formula.
        /// </summary>
        private void BVExcelEvents_SheetCalculate(object sender, object hostObj)
        {

            // A request already in flight, or a bulk insert in progress, suppresses this
            // recalculation completely, and the queue is left untouched.
            if (isCalculating || bulkAdd)
            {
                return;
            }

            Api bvApi = new Api();
            BVRegistry bvReg = new BVRegistry();
            string bonds = "";
            string fields = "";
            string hepDates = "";
            // Distinct field names in first-seen order. For example, calls for [price, yield] and
            // [yield, date] give price, yield, date.
            List<string> allUniqueFieldNames = new List<string>();


            // With no token and calls pending, the demo window opens and the queue is kept. With
            // no token and no calls, execution falls through to the empty-bonds check below.
            string token = bvReg.getValue("token");
            if ((token == null || token == "") && LoadBondPipe.callCount() > 0)
            {
                this._showDemoWin();
                return;
            }

            // Recreated here because a closed progress window was disposed by its Close.
            if (bvRefreshWin.IsDisposed)
            {
                bvRefreshWin = new RefreshWin();
            }

            // Cusips and dates are appended in the same call order with a trailing comma, so the
            // nth date lines up with the nth cusip. Two undated calls C1 and C2 give "C1,C2," and
            // ",,".
            foreach (LoadBondCall call in LoadBondPipe.getCalls())
            {
                bonds += call.cusip + ",";
                hepDates += call.hepDate + ",";
                foreach (string field in call.fieldnames)
                {
                    if (!allUniqueFieldNames.Contains(field))
                    {
                        allUniqueFieldNames.Add(field);
                    }
                }
            }

            // With nothing to send, the queue is still cleared, and no progress window or flag is
            // involved.
            if (bonds.Length == 0)
            {
                LoadBondPipe.clearCalls();
                return;
            }

            // Drops the trailing comma: "C1,C2," becomes "C1,C2" and ",," becomes ",".
            bonds = bonds.Substring(0, bonds.Length - 1);
            hepDates = hepDates.Substring(0, hepDates.Length - 1);

            // Every call's fields go in one list, so each bond is asked for the union of all
            // requested fields.
            fields = String.Join(",", allUniqueFieldNames.ToArray());

            // The flag is set before the request goes out, so any recalculation triggered while
            // waiting is ignored.
            bvRefreshWin.Show();
            isCalculating = true;

            //default string
            string info = "access_token=" + token + "&cusip=" + System.Web.HttpUtility.UrlEncode(bonds) + "&fields=" + System.Web.HttpUtility.UrlEncode(fields);

            //do not pass blank dates
            if (hepDates.Replace(",", "") != "")
            {
                // Blank entries keep their positions. For two calls where only the second has date
                // d2, the value sent is ",d2".
                info += "&renmeria_estimated_price=" + System.Web.HttpUtility.UrlEncode(hepDates);
            }

            // fetchXml passes its success flag and the parsed reply to processBondInfo. That
            // callback clears isCalculating and the queue.
            bvApi.fetchXml(Constants.ApiUrl + "bonds/details", info, this.processBondInfo);
        }

        /// <summary>
        /// On success it writes each returned field into the row of its call, then writes an
        /// upgrade notice for non-premium users. On failure it shows an error. In both branches it
        /// then clears the flag, the queue and the progress window.
        /// </summary>
        private void processBondInfo(bool passFail, Xml.XmlDocument xml)
        {

            // A failed request hands over no document.
            Xml.XmlElement root = passFail ? xml.DocumentElement : null;
            // A local copy of the field table, used only to find the number format of each written
            // field.
            var allFields = new List<BondField>(Constants.bondFields);
            BondField bondFieldObject;
            string strFormat = "";
            // Ends up as the matched call with the largest RowFirst. On ties the earlier call in
            // the queue is kept. Calls with no matching item never become it.
            LoadBondCall firstCall = null;

            // A successful request whose document has no root element takes this path and writes
            // nothing, but still clears the queue below.
            if (passFail && root != null)
            {
                foreach (LoadBondCall call in LoadBondPipe.getCalls())
                {
                    Excel._Workbook bond_book;
                    Excel._Worksheet bond_sheet = null;
                    try
                    {
                        // Books are found by name. A call without a sheet name writes to whatever
                        // sheet is active in its book when the reply arrives.
                        bond_book = ExcelApp.Workbooks[call.bookName];
                        if (call.sheetName != null)
                        {
                            bond_sheet = bond_book.Sheets[call.sheetName] as Excel._Worksheet;
                        }
                        else
                        {
                            bond_sheet = bond_book.ActiveSheet as Excel._Worksheet;
                        }
                    }
                    catch (COMException)
                    {
                        // The workbook or sheet was closed or renamed while the request ran; the
                        // call has nowhere to write.
                        continue;
                    }

                    Excel.Range sheetCells = bond_sheet.Cells;

                    // Column bookkeeping: fieldCounter is stepped before each field is written, so
                    // the first field lands two columns after ColumnFirst. With ColumnFirst 2,
                    // fieldCounter starts at 3 and the first value goes to column 4 of row
                    // RowFirst+1.
                    int fieldCounter = call.position.ColumnFirst + 1;

                    // Finds the first item anywhere in the reply whose cusip child exactly equals
                    // the uppercased cusip. A reply with lowercase cusips would match nothing.
                    Xml.XmlNode currBond =root.SelectSingleNode("//item[cusip=\"" + call.cusip.ToUpper() + "\"]");

                    // An unknown cusip writes a single #ERROR! in the first field's column and
                    // leaves the call's other cells as they were.
                    if (currBond == null)
                    {
                        Excel.Range errorCell = sheetCells[call.position.RowFirst + 1, fieldCounter + 1] as Excel.Range;
                        errorCell.Value = "#ERROR!";
                        if (Marshal.IsComObject(bond_book)) Marshal.ReleaseComObject(bond_book);
                        if (Marshal.IsComObject(bond_sheet)) Marshal.ReleaseComObject(bond_sheet);
                        continue;
                    }
                    // Only calls that found their bond reach this comparison.
                    if (firstCall == null || call.position.RowFirst > firstCall.position.RowFirst)
                    {
                        firstCall = call;
                    }

                    foreach (string field in call.fieldnames)
                    {
                        fieldCounter += 1;
                        // An empty field name still advances the column, leaving its cell alone so
                        // that later fields keep their places.
                        if (field == null || field.Length == 0)
                        {
                            continue;
                        }

                        Excel.Range currCell = sheetCells[call.position.RowFirst + 1, fieldCounter] as Excel.Range;
                        Xml.XmlNode currNode = null;
                        try
                        {
                            // The field name is lowercased and used as an XPath relative to the
                            // item. A name that is not valid XPath throws, the exception is
                            // ignored, and the cell gets #ERROR! just as it would for a missing
                            // node.
                            currNode = currBond.SelectSingleNode(field.ToLower());
                        }
                        catch (Xml.XPath.XPathException)
                        {
                        }
                        
                        if (currNode == null)
                        {
                            currCell.Value = "#ERROR!";
                            continue;
                        }
                        currCell.Value = currNode.InnerText;
                        // "date" gets a fixed format. Other fields use the Format of the
                        // bondFields entry whose Id equals the field name exactly, although the
                        // XPath above used the lowercased name.
                        if (field == "date")
                        {
                            strFormat = "mm/dd/yyyy";
                        }
                        else
                        {
                            bondFieldObject = allFields.Find(item => item.Id == field);
                            strFormat = bondFieldObject.Format;
                        }
                        // The format is applied after the text value is written.
                        currCell.NumberFormat = strFormat;
                    }

                    
                    // Frees the interop references taken for this call before moving to the next
                    // one; only real COM objects can be released.
                    if (Marshal.IsComObject(bond_book)) Marshal.ReleaseComObject(bond_book);
                    if (Marshal.IsComObject(bond_sheet)) Marshal.ReleaseComObject(bond_sheet);
                }


                // Any stored value other than "1", including a missing one, counts as non-premium.
                BVRegistry bvReg = new BVRegistry();
                string isPremium = bvReg.getValue("premium");

                if (firstCall != null && isPremium != "1")
                {
                    Excel._Workbook bond_book = ExcelApp.Workbooks[firstCall.bookName];
                    Excel._Worksheet bond_sheet = null;
                    if (firstCall.sheetName != null)
                    {
                        bond_sheet = bond_book.Sheets[firstCall.sheetName] as Excel._Worksheet;
                    }
                    else
                    {
                        bond_sheet = bond_book.ActiveSheet as Excel._Worksheet;
                    }
                    // Two rows below the data row, one column left of the first field. With
                    // RowFirst 4 and ColumnFirst 2, data goes in row 5 starting at column 4, and
                    // the notice goes in row 7, column 3.
                    Excel.Range noticeCell = bond_sheet.Cells[
                        firstCall.position.RowFirst + 3, firstCall.position.ColumnFirst + 1
                    ] as Excel.Range;
                    noticeCell.Value = "Upgrade to renmeria Pro to see premium information like estimated price, stress testing and historical data.";
                    if (Marshal.IsComObject(bond_book)) Marshal.ReleaseComObject(bond_book);
                    if (Marshal.IsComObject(bond_sheet)) Marshal.ReleaseComObject(bond_sheet);
                }
            }
            else
            {
                // On failure nothing is written, and the queued calls are still dropped below.
                bvRefreshWin.Close();
                MessageBox.Show("An error occurred while communicating with the server. Please try again later or reduce the number of CUSIPs selected", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            // The flag is cleared before the queue, and the progress window closes last.
            isCalculating = false;
            LoadBondPipe.clearCalls();
            bvRefreshWin.Close();
        }

        private void bvRibbonBtn_Refresh_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            this._refreshAll();
        }

        private void bvCmdBarBtn_Refresh_Click(object sender)
        {
            this._refreshAll();
        }

        /// <summary>
        /// CalculateFull recalculates every formula in the open workbooks. That raises
        /// SheetCalculate, which fetches data for whatever calls it queues.
        /// </summary>
        private void _refreshAll()
        {
            ExcelApp.CalculateFull();
        }

        /// <summary>
        /// Both insert handlers check the token the same way and show the demo window when it is
        /// missing or empty.
        /// </summary>
        private void bvRibbonBtn_Insert_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            BVRegistry bvReg = new BVRegistry();
            string token = bvReg.getValue("token");
            if (token == null || token == "")
            {
                this._showDemoWin();
                return;
            }
            this._showWiz();
        }

        private void bvCmdBarBtn_Insert_Click(object sender)
        {
            BVRegistry bvReg = new BVRegistry();
            string token = bvReg.getValue("token");
            if (token == null || token == "")
            {
                this._showDemoWin();
                return;
            }
            this._showWiz();
        }

        /// <summary>
        /// The wizard needs an active workbook. Without one, only a message is shown.
        /// </summary>
        private void _showWiz()
        {
            if (ExcelApp.ActiveWorkbook == null)
            {
                MessageBox.Show("You must have a workbook opened before using this wizard", "No Workbook Open", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (bvWizWin.IsDisposed)
            {
                bvWizWin = new WizWin(false);
            }

            bvWizWin.Show();
        }

        private void bvCmdBarBtn_Trades_Click(object sender)
        {
            this._showTradeWiz();
        }

        /// <summary>
        /// This method checks for a workbook before the token. The ribbon handler checks the token
        /// first, so with neither a workbook nor a token, the ribbon shows the demo window while
        /// the command bar shows the workbook message.
        /// </summary>
        private void _showTradeWiz()
        {
            if (ExcelApp.ActiveWorkbook == null)
            {
                MessageBox.Show("You must have a workbook opened before using this wizard", "No Workbook Open", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            BVRegistry bvReg = new BVRegistry();
            if (bvReg.getValue("token") == null || bvReg.getValue("token") == "")
            {
                this._showDemoWin();
                return;
            }
            if (bvTradeWin.IsDisposed)
            {
                bvTradeWin = new TradeWizWin();
            }

            bvTradeWin.Show();
        }

        private void bvRibbonBtn_Trades_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            BVRegistry bvReg = new BVRegistry();
            string token = bvReg.getValue("token");
            if (token == null || token == "")
            {
                this._showDemoWin();
                return;
            }
            this._showTradeWiz();
        }

        private void bvRibbonBtn_Templates_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            this._showTemplateMgr();
        }

        private void _showTemplateMgr()
        {
            if (bvTemplateWin.IsDisposed)
            {
                bvTemplateWin = new TemplateManagerWin();
            }
            bvTemplateWin.Show();
        }

        private void bvCmdBarBtn_Templates_Click(object sender)
        {
            this._showTemplateMgr();
        }

        /// <summary>
        /// OnRibbonBeforeLoad also calls this, so the template list is initialized before
        /// OnRibbonLoaded pages through it.
        /// </summary>
        private void AddinModule_AddinInitialize(object sender, EventArgs e)
        {
            Templates.InitializeTemplates();
        }

        /// <summary>
        /// Shows the first page of report slots and matches both logout buttons to whether a token
        /// is stored.
        /// </summary>
        private void AddinModule_OnRibbonLoaded(object sender, AddinExpress.MSO.IRibbonUI ribbon)
        {
            setupRibbonReports(0);
            BVRegistry bvReg = new BVRegistry();
            string token = bvReg.getValue("token");
            if (token != null && token != "")
            {
                this.bvRibbonBtn_logout.Enabled = true;
                this.bvCmdBarBtn_LogoutBtn.Enabled = true;
            } else
            {
                this.bvRibbonBtn_logout.Enabled = false;
                this.bvCmdBarBtn_LogoutBtn.Enabled = false;
            }
        }

        /// <summary>
        /// Fills the five slot buttons with up to five installed templates starting at offset, and
        /// sets the paging arrows. With 12 templates, offset 0 shows templates 0 to 4 and enables
        /// Down and Bottom. Offset 10 shows templates 10 and 11 in slots 1 and 2, empties slots 3
        /// to 5, and disables Down and Bottom.
        /// </summary>
        private void setupRibbonReports(int offset)
        {
            List<Template> installedTemplates = Templates.getInstalledTemplates();
            // With no templates, the slots keep their current state and reportOffset is not
            // changed.
            if (installedTemplates.Count == 0)
            {
                return;
            }

            // Offsets 1 to 4 leave the Up button as it was. Paging moves only in steps of five.
            if (offset == 0)
            {
                bvRibbonBtn_Up.Enabled = false;
            }
            else if (offset >= 5)
            {
                bvRibbonBtn_Up.Enabled = true;
            }

            if ((offset + 5) < installedTemplates.Count)
            {
                bvRibbonBtn_Down.Enabled = true;
                bvRibbonBtn_Bottom.Enabled = true;
            }
            else
            {
                bvRibbonBtn_Down.Enabled = false;
                bvRibbonBtn_Bottom.Enabled = false;
            }

            int templateCount = 0;
            // Takes whatever remains when the page would run past the last index. With 10
            // templates and offset 5, 10 > 9, so templateCount is 10 - 5 = 5.
            if ((offset + 5) > (installedTemplates.Count - 1))
            {
                templateCount = installedTemplates.Count - offset;
            }
            else
            {
                templateCount = 5;
            }

            installedTemplates = installedTemplates.GetRange(offset, templateCount);

            int count = 1;
            ADXRibbonButton tempRibButton = null;


            // Keeps the empty-slot image at index 0 and rebuilds the rest, so image n belongs to
            // slot n on the current page.
            System.Drawing.Image emptyRep = bvCustomReportImages.Images[0];
            bvCustomReportImages.Images.Clear();
            bvCustomReportImages.Images.Add(emptyRep);

            foreach (Template temp in installedTemplates)
            {
                if (count == 1)
                    tempRibButton = bvRibbonReport_Spot1;
                else if (count == 2)
                    tempRibButton = bvRibbonReport_Spot2;
                else if (count == 3)
                    tempRibButton = bvRibbonReport_Spot3;
                else if (count == 4)
                    tempRibButton = bvRibbonReport_Spot4;
                else if (count == 5)
                    tempRibButton = bvRibbonReport_Spot5;

                // A copy goes into the list, so the file is released at once.
                using (System.Drawing.Image image = System.Drawing.Image.FromFile(temp.getImage(32)))
                    bvCustomReportImages.Images.Add(new System.Drawing.Bitmap(image));
                tempRibButton.ImageList = bvCustomReportImages;
                // Points at the image just added for this slot. Image 0 stays the empty icon.
                tempRibButton.Image = count;
                tempRibButton.Caption = temp.getLabel();
                tempRibButton.Enabled = true;
                count += 1;
            }

            // Slots left unfilled on the page go back to the empty icon and caption and are
            // disabled.
            for (; count < 6; count++)
            {
                if (count == 1)
                    tempRibButton = bvRibbonReport_Spot1;
                else if (count == 2)
                    tempRibButton = bvRibbonReport_Spot2;
                else if (count == 3)
                    tempRibButton = bvRibbonReport_Spot3;
                else if (count == 4)
                    tempRibButton = bvRibbonReport_Spot4;
                else if (count == 5)
                    tempRibButton = bvRibbonReport_Spot5;

                tempRibButton.Image = 0;
                tempRibButton.Caption = "Empty Slot";
                tempRibButton.Enabled = false;
            }
            reportOffset = offset;
        }

        /// <summary>
        /// Setting the Down button's enabled state in setupRibbonReports is what keeps this step
        /// within the list.
        /// </summary>
        private void bvRibbonBtn_Down_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            this.setupRibbonReports(this.reportOffset + 5);
        }

        private void bvRibbonBtn_Up_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            this.setupRibbonReports(this.reportOffset - 5);
        }

        /// <summary>
        /// Jumps to the start of the last page, which is the largest multiple of five below the
        /// count. With 12 templates, 11 - 11 % 5 = 10; with 10 templates, 9 - 4 = 5.
        /// </summary>
        private void bvRibbonBtn_Bottom_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            List<Template> installedTemplates = Templates.getInstalledTemplates();
            this.setupRibbonReports((installedTemplates.Count - 1) - ((installedTemplates.Count - 1) % 5));
        }

        private void AddinModule_OnRibbonBeforeLoad(object sender, AddinExpress.MSO.ADXRibbonBeforeLoadEventArgs e)
        {
            Templates.InitializeTemplates();
        }

        /// <summary>
        /// The command bar combo is filled once with every installed label. Nothing in this class
        /// refreshes it afterwards.
        /// </summary>
        private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
        {
            foreach (Template temp in Templates.getInstalledTemplates())
            {
                bvCmdBarReport.Items.Add(temp.getLabel());
            }
        }

        /// <summary>
        /// Turns a slot number from 1 to 5 into an index in the full list through reportOffset.
        /// Slot 2 on the page at offset 5 gives 2 + 5 - 1 = 6. The wizard is rebuilt and shown
        /// before the template is read, and only the template file's first line is passed to
        /// loadSelectedFieldsFromCSL.
        /// </summary>
        private void launchReport(int reportSlotNum)
        {
            if (ExcelApp.ActiveWorkbook == null)
            {
                MessageBox.Show("You must have a workbook opened before using this wizard", "No Workbook Open", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            BVRegistry bvReg = new BVRegistry();
            string token = bvReg.getValue("token");
            if (token == null || token == "")
            {
                this._showDemoWin();
                return;
            }

            if (!bvWizWin.IsDisposed)
            {
                bvWizWin.Dispose();
            }
            bvWizWin = new WizWin(true);
            bvWizWin.Show();

            List<Template> installedTemplates = Templates.getInstalledTemplates();
            Template foundTemp = installedTemplates[reportSlotNum + this.reportOffset - 1];

            System.IO.TextReader readFile = new System.IO.StreamReader(foundTemp.getTemplateFile());
            string csl = readFile.ReadLine();
            readFile.Close();

            bvWizWin.loadSelectedFieldsFromCSL(csl);
        }

        private void bvRibbonReport_Spot1_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            this.launchReport(1);
        }

        private void bvRibbonReport_Spot2_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            this.launchReport(2);
        }

        private void bvRibbonReport_Spot3_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            this.launchReport(3);
        }

        private void bvRibbonReport_Spot4_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            this.launchReport(4);
        }

        private void bvRibbonReport_Spot5_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            this.launchReport(5);
        }

        /// <summary>
        /// Does the same as launchReport but finds the template by the combo box text instead of by
        /// slot. Empty text does nothing.
        /// </summary>
        private void bvCmdBarBtn_RunReport_Click(object sender)
        {
            if (ExcelApp.ActiveWorkbook == null)
            {
                MessageBox.Show("You must have a workbook opened before using this wizard", "No Workbook Open", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            string reportText = bvCmdBarReport.Text;
            if (reportText == "")
            {
                return;
            }

            BVRegistry bvReg = new BVRegistry();
            string token = bvReg.getValue("token");
            if (token == null || token == "")
            {
                this._showDemoWin();
                return;
            }

            List<Template> installedTemplates = Templates.getInstalledTemplates();
            // Matches on the label shown in the combo box, and takes the first template with that
            // label. Text that names no template opens nothing.
            Template foundTemp = installedTemplates.Find(item => item.getLabel() == reportText);
            if (foundTemp == null)
            {
                return;
            }

            if (!bvWizWin.IsDisposed)
            {
                bvWizWin.Dispose();
            }
            bvWizWin = new WizWin(true);
            bvWizWin.Show();

            // Only the first line of the template file is read.
            System.IO.TextReader readFile = new System.IO.StreamReader(foundTemp.getTemplateFile());
            string csl = readFile.ReadLine();
            readFile.Close();

            bvWizWin.loadSelectedFieldsFromCSL(csl);
        }

        private void _showDemoWin()
        {
            if (bvDemoWin.IsDisposed)
            {
                bvDemoWin = new DemoOnly();
            }

            bvDemoWin.Show();
        }

        private void bvRibbonBtn_logout_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            this._logOut();
        }

        private void bvCmdBarBtn_LogoutBtn_Click(object sender)
        {
            this._logOut();
        }

        /// <summary>
        /// Writes an empty token. Every token check in this class treats empty the same as missing,
        /// so after logging out, the wizards and report buttons show the demo window.
        /// </summary>
        private void _logOut()
        {
            BVRegistry bvReg = new BVRegistry();
            bvReg.setValue("token", "", "");
            this.setLogoutBtnStatus(false);
            MessageBox.Show("You have been logged out of RenmeRia", "Logged Out", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
