using System;
using System.Windows.Forms;

using Excel = Microsoft.Office.Interop.Excel;
using MouseKeyboardLibrary;

namespace RenmeRia {
    public partial class TradeWizSelWin : Form {
        private TradeWizWin myParent;
        public MouseHook mouseHook;

        public TradeWizSelWin() {
            InitializeComponent();
        }

        private void TradeWizSelWin_Load(object sender, EventArgs e) {
            Location = new System.Drawing.Point(10, 10);
            // A Tab keystroke moves focus off these read-only boxes.
            instructionsTxt.GotFocus += new EventHandler(RTBGotFocus);
            currentCUSIP.GotFocus += new EventHandler(RTBGotFocus);

            // Obtain and set the active cell.
            Excel._Application app = AddinModule.CurrentInstance.ExcelApp;
            // With no workbook open there is no active cell.
            object value = app.ActiveCell == null ? null : app.ActiveCell.Value;
            // Only text exactly nine characters long replaces the shown value. Empty cells or
            // other lengths keep the earlier pick.
            if (value != null && value.ToString().Length == 9)
                currentCUSIP.Text = value.ToString();

            // Start the global mouse hook.
            mouseHook = new MouseHook();
            // The hook sees mouse releases anywhere, so every click into Excel re-reads the active
            // cell.
            mouseHook.MouseUp += mouseHook_MouseUp;
            mouseHook.Start();
            // However the window closes, the hook stops with it.
            FormClosed += delegate { mouseHook.Stop(); };
        }

        private void RTBGotFocus(object sender, EventArgs e) {
            System.Windows.Forms.SendKeys.Send("{tab}");
        }

        /// <summary>
        /// Use this rather than Show alone, because endSelection reads myParent.
        /// </summary>
        public void Display(TradeWizWin myParent) {
            this.myParent = myParent;
            Show();
        }

        private void mouseHook_MouseUp(object sender, MouseEventArgs e) {
            // Listen for global mouse clicks so we know when they are pointing to a new cell in Excel.
            Excel._Application app = AddinModule.CurrentInstance.ExcelApp;
            object value = app.ActiveCell == null ? null : app.ActiveCell.Value;
            if (value != null && value.ToString().Length == 9)
                currentCUSIP.Text = value.ToString();
        }

        private void okBtn_Click(object sender, EventArgs e) {
            // Ending this selection.
            endSelection();
        }

        /// <summary>
        /// The OK button and the grid icon both end here. The hook started in Load is stopped, and
        /// the parent gets the text, which may be empty.
        /// </summary>
        private void endSelection() {
            // Stop Global hook.
            mouseHook.Stop();

            //Save the selected CUSIP
            this.myParent.Visible = true;
            this.myParent.setCUSIP(currentCUSIP.Text);
            this.Close();
        }

        private void selectCellBtn_Click(object sender, EventArgs e) {
            endSelection();
        }
    }
}
