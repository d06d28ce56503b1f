// The start: does Excel's part and nothing more. Creates the Excel stand-in with one workbook, loads
// RenmeRia's COM add-in and XLL modules through the Add-in Express stand-in, and runs the window.
using System;
using System.Windows.Forms;
using AddinExpress.MSO;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Excel._Application app = new Excel._Application();
            app.Workbooks.Add();
            Excel.ExcelWindow window = new Excel.ExcelWindow(app);
            ADXExcelHost.LoadAddin(typeof(RenmeRia.AddinModule), app, window);
            ADXExcelHost.LoadXll(typeof(RenmeRia.BVXLL), app);
            // Like Excel, an exception in a window's event handler is reported, not the end of the host.
            Application.ThreadException += (s, e) =>
                MessageBox.Show(e.Exception.Message, "Add-in Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            Application.Run(window);
        }
    }
}
