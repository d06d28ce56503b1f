/*
 * Drives the add-in through the Host harness to check three things: start-up installs the report
 * templates and fills the ribbon slots and toolbar combo, logged-out ribbon and toolbar clicks
 * open the expected windows, and a BV_LoadBond formula queues its calling cell in LoadBondPipe.
 * xUnit builds a new instance for each test, so the constructor resets Host before every test
 * method. Each test body runs inside Host.Run.
 */
using System.IO;
using AddinExpress.MSO;
using RenmeRia.Pipe;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace RenmeRia.Tests
{
    public class StartupTests
    {
        public StartupTests()
        {
            Host.Reset();
        }

        [Fact]
        public void StartupInstallsTemplatesAndFillsRibbonAndToolbar()
        {
            // ids and labels are parallel arrays: index i pairs a template id with its label and
            // with ribbon slot i+1.
            string[] ids = { "AllFields", "BasicFields", "EPRFields", "HEPRFields", "RatingFields" };
            string[] labels = { "All Fields Report", "Basic Fields Report", "Estimated Price Report", "Historical Estimated Price", "Ratings Report" };
            Host.Run(() =>
            {
                // Other tests log in and out: the ribbon's load step runs again with no token, as at start-up.
                Host.Addin.setLogoutBtnStatus(true);
                // The private ribbon-load handler is invoked by name with a null sender and null
                // arguments, re-running the load step.
                Host.Call(Host.Addin, "AddinModule_OnRibbonLoaded", null, null);
                // Labels are read back from the registry under the key Templates\<id>.
                BVRegistry reg = new BVRegistry();
                for (int i = 0; i < ids.Length; i++)
                {
                    Assert.True(File.Exists(Constants.TemplateDir + "\\" + ids[i] + ".txt"));
                    Assert.True(File.Exists(Constants.ImageDir + "\\" + ids[i] + ".png"));
                    Assert.Equal(labels[i], reg.getValue("Label", "Templates\\" + ids[i]));
                    // Slot field names are 1-based, so i = 0 checks bvRibbonReport_Spot1.
                    ADXRibbonButton slot = Host.Field<ADXRibbonButton>(Host.Addin, "bvRibbonReport_Spot" + (i + 1));
                    Assert.Equal(labels[i], slot.Caption);
                    Assert.True(slot.Enabled);
                }
                // The combo must hold the same labels in the same order as the ribbon slots.
                Assert.Equal(labels, Host.Field<ADXCommandBarComboBox>(Host.Addin, "bvCmdBarReport").Items);
                // Both logout controls end up disabled even though setLogoutBtnStatus(true) ran
                // first, which shows that the load step resets them when there is no token.
                Assert.False(Host.Field<ADXRibbonButton>(Host.Addin, "bvRibbonBtn_logout").Enabled);
                Assert.False(Host.Field<ADXCommandBarButton>(Host.Addin, "bvCmdBarBtn_LogoutBtn").Enabled);
            });
        }

        [Fact]
        public void RibbonAndToolbarClicksReachTheAddin()
        {
            Host.Run(() =>
            {
                Assert.True(ADXExcelHost.Click("About Us"));
                Assert.NotNull(Host.Shown<AboutUsWin>());
                Assert.True(ADXExcelHost.Click("Settings", true));
                Assert.NotNull(Host.Shown<Settings>());
                Assert.True(ADXExcelHost.Click("Help", true));
                Assert.NotNull(Host.Shown<HelpWin>());
                // Logged out, Insert Function shows the demo notice instead of the wizard.
                Assert.True(ADXExcelHost.Click("Insert Function"));
                // This notice is closed so the next check finds the one opened by the report
                // click, not a leftover.
                Host.Shown<DemoOnly>().Close();
                Assert.True(ADXExcelHost.Click("All Fields Report"));
                Assert.NotNull(Host.Shown<DemoOnly>());
                // A report button also shows the demo notice while logged out, and no wizard
                // opens.
                Assert.Null(Host.Shown<WizWin>());
                // With no workbook open, Historical Trades says one must be open.
                Host.App.ActiveWorkbook.Close();
                Assert.True(ADXExcelHost.Click("Historical Trades", true));
                // The notice is checked through Host.Messages rather than through a window.
                Assert.Contains("No Workbook Open", Host.Messages);
            });
        }

        [Fact]
        public void FormulaQueuesItsCallerCell()
        {
            Host.Run(() =>
            {
                // A new workbook is used with Sheet2 active, so the queued call must record this
                // book and sheet rather than the first sheet.
                Excel._Workbook book = Host.App.Workbooks.Add();
                ((Excel._Worksheet)book.Sheets["Sheet2"]).Activate();
                Excel.Range cell = Host.Cell("C5");
                // Logged out, the queued call stays in the pipe.
                cell.Value = "=BV_LoadBond(\"912828abc\",\"coupon,maturity\",\"\")";
                // While the call is queued, the cell shows the CUSIP text exactly as typed, still
                // in lower case.
                Assert.Equal("912828abc", cell.Value);
                LoadBondCall call = Assert.Single(LoadBondPipe.getCalls());
                Assert.Equal(book.Name, call.bookName);
                Assert.Equal("Sheet2", call.sheetName);
                // Positions are zero-based: C5 is recorded as row 4, column 2.
                Assert.Equal(4, call.position.RowFirst);
                Assert.Equal(2, call.position.ColumnFirst);
                // The comma-separated field argument is split into separate names.
                Assert.Equal(new[] { "coupon", "maturity" }, call.fieldnames);

                Host.Cell("C6").Value = "=BV_LoadBond(\"12345\",\"coupon\",\"\")";
                // The "12345" CUSIP gives #VALUE! and is not queued, so the count stays at 1.
                Assert.Equal("#VALUE!", Host.Cell("C6").Value);
                Assert.Equal(1, LoadBondPipe.callCount());
            });
        }
    }
}
