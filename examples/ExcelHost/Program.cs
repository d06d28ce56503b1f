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
            Application.Run(window);
        }
    }
}
