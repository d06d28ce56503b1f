using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using AddinExpress.MSO;
using RenmeRia.Pipe;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace RenmeRia.Tests
{
    public class BondDataTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this reset runs before each one.
        /// </summary>
        public BondDataTests()
        {
            Host.Reset();
        }

        /// <summary>
        /// Read by reflection from a private field of the add-in. The tests take true to mean a
        /// request is out and false to mean it is safe to check cells.
        /// </summary>
        private static bool Calculating()
        {
            return Host.Field<bool>(Host.Addin, "isCalculating");
        }

        /// <summary>
        /// Addresses a named sheet, where Host.Cell only reaches the active one.
        /// </summary>
        private static Excel.Range Cell(Excel._Worksheet sheet, string address)
        {
            return sheet.get_Range(address);
        }

        [Fact]
        public void RefreshLoadsEveryFormulaOfEveryWorkbookInOneRequest()
        {
            Host.LogIn(true);
            Host.Run(() =>
            {
                Excel._Workbook book = Host.App.ActiveWorkbook;
                Excel._Worksheet first = (Excel._Worksheet)book.Sheets["Sheet1"];
                Excel._Worksheet second = (Excel._Worksheet)book.Sheets["Sheet2"];
                // The formulas are entered between the two setBulkAdd calls, and clearCalls
                // follows. The count checked after the click therefore counts only what the
                // refresh queued.
                Host.Addin.setBulkAdd(true);
                Cell(first, "B2").Value = "=BV_LoadBond(\"912828ABC\",\"coupon,maturity,nosuchfield\",\"\")";
                Cell(first, "B3").Value = "=BV_LoadBond(\"999999999\",\"coupon\",\"\")";
                Cell(second, "A5").Value = "=BV_LoadBond(\"500600CE3\",\"renmeria_estimated_price,date\",\"12/01/2026\")";
                Host.Addin.setBulkAdd(false);
                LoadBondPipe.clearCalls();

                Assert.True(ADXExcelHost.Click("Refresh Workbooks"));
                // Every formula was queued before the one request went out.
                Assert.True(Calculating());
                // Three formulas are queued: two on Sheet1 and one on Sheet2.
                Assert.Equal(3, LoadBondPipe.callCount());
                Host.WaitFor(() => !Calculating());

                // The coupon comes back as text with a three-decimal format, and the maturity as
                // text with a date format.
                Assert.Equal("5.000", Cell(first, "C2").Value);
                Assert.Equal("0.000", Cell(first, "C2").NumberFormat);
                Assert.Equal("08/01/2035", Cell(first, "D2").Value);
                Assert.Equal("mm/dd/yyyy", Cell(first, "D2").NumberFormat);
                // A field the service does not return (nosuchfield) and a CUSIP the service does
                // not know (999999999) both give "#ERROR!".
                Assert.Equal("#ERROR!", Cell(first, "E2").Value);
                Assert.Equal("#ERROR!", Cell(first, "C3").Value);
                // The history entry on or before the asked date.
                Assert.Equal("11/30/2026", Cell(second, "C5").Value);
                // B5 holds the estimate itself, and C5 holds that entry's date.
                Assert.NotEqual("", Cell(second, "B5").Value);
                // Once the answer is applied, nothing is left queued.
                Assert.Equal(0, LoadBondPipe.callCount());
                // Premium users get no upgrade notice.
                Assert.Null(Cell(first, "B5").Value);
            });
        }

        [Fact]
        public void FreeUserGetsPremiumFieldsEmptyAndTheUpgradeNotice()
        {
            // "demo" is never marked premium, so the service blanks estimated_price, which is one
            // of its PremiumFields.
            Host.LogIn(false);
            Host.Run(() =>
            {
                Host.Cell("B2").Value = "=BV_LoadBond(\"912828ABC\",\"coupon,estimated_price\",\"\")";
                // Each formula is awaited on its own, so two separate requests go out.
                Host.WaitFor(() => !Calculating());
                Host.Cell("B3").Value = "=BV_LoadBond(\"100200AB1\",\"coupon,estimated_price\",\"\")";
                Host.WaitFor(() => !Calculating());

                Assert.Equal("5.000", Host.Cell("C2").Value);
                // The field is present in the answer but empty for a free user.
                Assert.Equal("", Host.Cell("D2").Value);
                Assert.Equal("", Host.Cell("D3").Value);
                Assert.StartsWith("Upgrade to renmeria Pro", (string)Host.Cell("B5").Value);
            });
        }

        [Fact]
        public void LoggedOutRecalculationShowsTheDemoNoticeUntilLogin()
        {
            Host.Run(() =>
            {
                // Without a login, the formula is queued (the count is 1), but no request is sent
                // and the cell stays empty.
                Host.Cell("B2").Value = "=BV_LoadBond(\"912828ABC\",\"coupon\",\"\")";
                Assert.NotNull(Host.Shown<DemoOnly>());
                Assert.False(Calculating());
                Assert.Equal(1, LoadBondPipe.callCount());
                Assert.Null(Host.Cell("C2").Value);
            });
            Host.LogIn(false);
            Host.Run(() =>
            {
                // After login, Refresh sends the queued formula.
                Assert.True(ADXExcelHost.Click("Refresh", true));
                Host.WaitFor(() => !Calculating());
                Assert.Equal("5.000", Host.Cell("C2").Value);
            });
        }

        [Fact]
        public void FailedRequestIsReportedAndTheNextOneGoesOut()
        {
            Host.LogIn(false);
            Host.Run(() =>
            {
                // With the listener closed, both the direct fetch and the formula's request fail
                // to connect.
                Host.Service.Stop();
                List<Thread> called = new List<Thread>();
                new Api().fetchXml(Host.Url + "api/bonds/details", "", (passFail, xml) => called.Add(Thread.CurrentThread));
                Host.Cell("B2").Value = "=BV_LoadBond(\"912828ABC\",\"coupon\",\"\")";
                Host.WaitFor(() => !Calculating() && called.Count > 0);
                // The failure reaches its callback once, on the thread that asked, like success.
                Assert.Equal(new[] { Thread.CurrentThread }, called);
                // The "Error" caption is captured by Host's closing timer when the message box
                // appears.
                Assert.Contains("Error", Host.Messages);
                Assert.Null(Host.Shown<RefreshWin>());
                // The failed formula does not remain queued.
                Assert.Equal(0, LoadBondPipe.callCount());

                // An answer that is not XML fails the request too.
                HttpListener page = new HttpListener();
                page.Prefixes.Add("http://127.0.0.1:8767/");
                page.Start();
                // Answers one request with an HTML fragment and then closes the response.
                page.BeginGetContext(result =>
                {
                    HttpListenerResponse response = page.EndGetContext(result).Response;
                    byte[] body = Encoding.ASCII.GetBytes("<html><body>Service Unavailable");
                    response.OutputStream.Write(body, 0, body.Length);
                    response.Close();
                }, null);
                List<bool> passed = new List<bool>();
                new Api().fetchXml("http://127.0.0.1:8767/", "", (passFail, xml) => passed.Add(passFail));
                Host.WaitFor(() => passed.Count > 0);
                page.Close();
                Assert.Equal(new[] { false }, passed);
            });
            // The new service starts without a token file, so the tokens from the earlier login
            // are lost. That is why the test logs in again.
            Host.Run(() => Host.StartService(Host.DataDir));
            Host.LogIn(false);
            Host.Run(() =>
            {
                // A workbook closed before its answer arrives is passed over, and the next request
                // still goes out.
                Host.App.Workbooks.Add();
                Host.Cell("B2").Value = "=BV_LoadBond(\"912828ABC\",\"coupon\",\"\")";
                Assert.True(Calculating());
                // The workbook closes while its request is still out.
                Host.App.ActiveWorkbook.Close();
                Host.WaitFor(() => !Calculating());
                // This goes into the workbook that is active after the close.
                Host.Cell("B3").Value = "=BV_LoadBond(\"912828ABC\",\"coupon\",\"\")";
                Host.WaitFor(() => !Calculating());
                Assert.Equal("5.000", Host.Cell("C3").Value);
            });
        }
    }
}
