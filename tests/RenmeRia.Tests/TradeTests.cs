/*
 * Tests the Historical Trades wizard (TradeWizWin) against a data service that Host starts on a
 * folder of files. Before each test, the constructor copies Host.DataDir into a temp folder,
 * writes a trades.csv with three trades for 912828ABC (dated today, 40 days ago and 400 days ago),
 * and restarts the service on that folder. Dispose then points the service back at the original
 * data and resets the wizard's header choice. Each test puts a CUSIP in a cell, opens the wizard
 * from the ribbon with that cell selected, picks a period, and checks the cells written to the
 * right or the messages shown.
 */
using System;
using System.IO;
using System.Windows.Forms;
using AddinExpress.MSO;
using Xunit;

namespace RenmeRia.Tests
{
    public class TradeTests : IDisposable
    {
        /// <summary>
        /// Both dates use MM/dd/yyyy, the form written into trades.csv and expected back in the
        /// cells. monthAgo is 40 days back, so it falls inside the −45 to −30 day custom range used
        /// below.
        /// </summary>
        private static readonly string today = DateTime.Today.ToString("MM/dd/yyyy");
        private static readonly string monthAgo = DateTime.Today.AddDays(-40).ToString("MM/dd/yyyy");

        /// <summary>
        /// The service's data with trades dated from today, so each period holds known trades.
        /// </summary>
        public TradeTests()
        {
            Host.Reset();
            // The folder name is fixed and reused across runs; copying with overwrite set to true
            // replaces files left by an earlier run.
            string dataDir = Path.Combine(Path.GetTempPath(), "renmeria-trades");
            Directory.CreateDirectory(dataDir);
            foreach (string file in Directory.GetFiles(Host.DataDir))
            {
                File.Copy(file, Path.Combine(dataDir, Path.GetFileName(file)), true);
            }
            // Only the first trade falls in the "today" period and only the second in the custom
            // range. The 400-day-old trade falls in neither, which lets each period's output be
            // told apart.
            File.WriteAllText(Path.Combine(dataDir, "trades.csv"), "cusip,date,time,price,yield,amount,type\n"
                + "912828ABC," + today + ",10:15:00,101.500,4.100,25000,P\n"
                + "912828ABC," + monthAgo + ",11:00:00,100.250,4.200,50000,S\n"
                + "912828ABC," + DateTime.Today.AddDays(-400).ToString("MM/dd/yyyy") + ",09:30:00,99.000,4.500,10000,D\n");
            Host.Run(() => Host.StartService(dataDir));
        }

        public void Dispose()
        {
            // xUnit disposes the per-test instance after each test, so the service goes back to
            // the original data before the next test.
            Host.Run(() => Host.StartService(Host.DataDir));
            // The header choice carries over between wizard openings, and one test clears it, so
            // it is set back here.
            Host.Addin.tradeWizHeaderChecked = true;
        }

        /// <summary>
        /// The cell is selected before the click because the wizard reads its CUSIP from the active
        /// cell. The result is null when no wizard is shown, which the logged-out test relies on.
        /// </summary>
        private static TradeWizWin OpenWizard(string cusipCell)
        {
            Host.Cell(cusipCell).Select();
            Assert.True(ADXExcelHost.Click("Historical Trades"));
            return Host.Shown<TradeWizWin>();
        }

        [Fact]
        public void SubmitWritesTheTradesOfThePeriodRightOfTheActiveCell()
        {
            Host.LogIn(false);
            Host.Run(() =>
            {
                Host.Cell("A1").Value = "912828ABC";
                TradeWizWin wiz = OpenWizard("A1");
                Assert.Equal("912828ABC", Host.Field<TextBox>(wiz, "cusip").Text);
                Button submit = Host.Field<Button>(wiz, "submitBtn");
                // Submit stays disabled until a period is chosen.
                Assert.False(submit.Enabled);
                Host.Field<CheckBox>(wiz, "rangeToday").Checked = true;
                // Choosing rangeToday disables rangeAll, so only one period can be chosen.
                Assert.False(Host.Field<CheckBox>(wiz, "rangeAll").Enabled);
                Assert.True(submit.Enabled);
                submit.PerformClick();
                // Results are written asynchronously, so the test polls until the first data cell
                // fills.
                Host.WaitFor(() => Host.Cell("B2").Value != null);
                // With A1 active and the header on, the header goes on row 1 from column B to G,
                // and the trades start on row 2.
                Assert.Equal(new object[] { "Date", "Time", "Price", "Yield", "Amount", "Trade Type" }, Row(1));
                Assert.Equal(new object[] { today, "10:15:00", "101.500", "4.100", "25000", "P" }, Row(2));
                // Only today's trade is written. One blank row follows, then the trade-type legend
                // on row 4.
                Assert.Null(Host.Cell("B3").Value);
                Assert.StartsWith("Trade Type: P = ", (string)Host.Cell("B4").Value);

                // A custom range, without the header row and legend; the choice carries over. The
                // dates go out as MM/dd/yyyy whatever the user's date separator.
                Host.Cell("A10").Value = "912828ABC";
                wiz = OpenWizard("A10");
                // The header box is still checked from the first request.
                Assert.True(Host.Field<CheckBox>(wiz, "DisplayHeader").Checked);
                Host.Field<CheckBox>(wiz, "DisplayHeader").Checked = false;
                // The DropDown handler is invoked before the date is set, as the UI does when a
                // picker opens.
                Host.Call(wiz, "customStartDate_DropDown", null, EventArgs.Empty);
                Host.Field<DateTimePicker>(wiz, "customStartDate").Value = DateTime.Today.AddDays(-45);
                Host.Call(wiz, "customEndDate_DropDown", null, EventArgs.Empty);
                Host.Field<DateTimePicker>(wiz, "customEndDate").Value = DateTime.Today.AddDays(-30);
                // The click runs under German formatting (dots as date separators) to check that
                // the request dates still go out as MM/dd/yyyy.
                Host.InGerman(() => Host.Field<Button>(wiz, "submitBtn").PerformClick());
                Host.WaitFor(() => Host.Cell("B10").Value != null);
                // With no header, the single matching trade lands on the active cell's own row:
                // A10 gives B10.
                Assert.Equal(new object[] { monthAgo, "11:00:00", "100.250", "4.200", "50000", "S" }, Row(10));
                Assert.Null(Host.Cell("B11").Value);
                // No legend is written either, so the next two rows stay empty.
                Assert.Null(Host.Cell("B12").Value);
                // Reopening the wizard shows the unchecked header choice was kept.
                Assert.False(Host.Field<CheckBox>(OpenWizard("A10"), "DisplayHeader").Checked);
            });
        }

        [Fact]
        public void ThePickerFollowsClicksUntilItClosesAndBearsAClosedWorkbook()
        {
            Host.LogIn(false);
            Host.Run(() =>
            {
                Host.Cell("A1").Value = "912828ABC";
                Host.Cell("A2").Value = "100200AB1";
                TradeWizWin wiz = OpenWizard("A1");
                // The picker opens showing the CUSIP of the currently selected cell.
                Host.Field<Button>(wiz, "cusipSelectBtn").PerformClick();
                TradeWizSelWin picker = Host.Shown<TradeWizSelWin>();
                TextBox shown = Host.Field<TextBox>(picker, "currentCUSIP");
                Assert.Equal("912828ABC", shown.Text);
                Host.Cell("A2").Select();
                // Host.Release is called before checking, so the new selection reaches the picker.
                Host.Release();
                Assert.Equal("100200AB1", shown.Text);

                // Closed by other means than OK, it no longer follows clicks.
                picker.Close();
                Host.Cell("A1").Select();
                Host.Release();
                // After the picker closes without OK, later selections no longer change its text.
                Assert.Equal("100200AB1", shown.Text);

                // With no workbook open, the picker opens and takes clicks all the same.
                Host.App.ActiveWorkbook.Close();
                // The click handler is called by name, since the wizard's workbook has just been
                // closed.
                Host.Call(wiz, "cusipSelectBtn_Click", null, EventArgs.Empty);
                Host.Release();
                Host.Field<Button>(Host.Shown<TradeWizSelWin>(), "okBtn").PerformClick();
                Assert.True(wiz.Visible);
                // OK brings the wizard back with no error message shown.
                Assert.Empty(Host.Messages);
            });
        }

        /// <summary>
        /// Reads columns B to G of one row: "BCDEFG".Substring(i, 1) gives the letter for i = 0..5,
        /// so Row(2) reads B2 through G2.
        /// </summary>
        private static object[] Row(int row)
        {
            object[] values = new object[6];
            for (int i = 0; i < 6; i++)
            {
                values[i] = Host.Cell("BCDEFG".Substring(i, 1) + row).Value;
            }
            return values;
        }

        [Fact]
        public void NoTradesAndAnUnreachableServiceAreReported()
        {
            Host.LogIn(false);
            Host.Run(() =>
            {
                // 700800DF4 is absent from trades.csv, so even the "all" period finds nothing.
                Host.Cell("A1").Value = "700800DF4";
                TradeWizWin wiz = OpenWizard("A1");
                Host.Field<CheckBox>(wiz, "rangeAll").Checked = true;
                Host.Field<Button>(wiz, "submitBtn").PerformClick();
                Host.WaitFor(() => Host.Messages.Count > 0);
                Assert.Equal("No Trades Found", Host.Messages[0]);
                // Nothing is written to the sheet when no trades are found.
                Assert.Null(Host.Cell("B1").Value);

                // With the service stopped, the request fails with an "Error" message (the second
                // message), and no RefreshWin is left on screen.
                Host.Service.Stop();
                wiz = OpenWizard("A1");
                Host.Field<CheckBox>(wiz, "rangeAll").Checked = true;
                Host.Field<Button>(wiz, "submitBtn").PerformClick();
                Host.WaitFor(() => Host.Messages.Count > 1);
                Assert.Equal("Error", Host.Messages[1]);
                Assert.Null(Host.Shown<RefreshWin>());
            });
        }

        [Fact]
        public void LoggedOutTheDemoNoticeReplacesTheRequest()
        {
            Host.Run(() =>
            {
                Host.Cell("A1").Value = "912828ABC";
                // Without LogIn, the ribbon click shows the demo notice instead of the wizard, so
                // OpenWizard returns null.
                Assert.Null(OpenWizard("A1"));
                Assert.NotNull(Host.Shown<DemoOnly>());
                Host.Shown<DemoOnly>().Close();

                // A wizard left open past a logout sends nothing either.
                TradeWizWin wiz = new TradeWizWin();
                wiz.Show();
                Host.Field<CheckBox>(wiz, "rangeAll").Checked = true;
                Host.Field<Button>(wiz, "submitBtn").PerformClick();
                Assert.NotNull(Host.Shown<DemoOnly>());
                Assert.Null(Host.Shown<RefreshWin>());
            });
        }
    }
}
