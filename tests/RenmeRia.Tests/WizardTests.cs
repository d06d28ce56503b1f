/*
 * Tests the function wizard WizWin, opened by Insert Function or by a report template, and the
 * ribbon's report slots. The helpers open the wizard on a selected range, read list box items as
 * strings, click Next, and read the add-in's private isCalculating flag. The tests cover several
 * behaviours: the three-page flow (CUSIPs, fields, target cell), writing the header and formulas,
 * and the cell picker. They also cover the 500-CUSIP cap, the premium-field restriction for free
 * users, and the 255-character field limit when the host version is 12. The last two tests check
 * report mode with template fields and paging twelve templates through five ribbon slots.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AddinExpress.MSO;
using Microsoft.Win32;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace RenmeRia.Tests
{
    public class WizardTests
    {
        public WizardTests()
        {
            Host.Reset();
        }

        private static string[] Items(WizWin wiz, string list)
        {
            // Items are converted with ToString so lists compare as plain string arrays.
            return Host.Field<ListBox>(wiz, list).Items.Cast<object>().Select(item => item.ToString()).ToArray();
        }

        private static WizWin OpenWizard(string cusips)
        {
            ((Excel._Worksheet)Host.App.ActiveSheet).get_Range(cusips).Select();
            Assert.True(ADXExcelHost.Click("Insert Function"));
            return Host.Shown<WizWin>();
        }

        private static void Next(WizWin wiz)
        {
            Host.Field<Button>(wiz, "nextBtn").PerformClick();
        }

        private static bool Calculating()
        {
            // Tests read this flag to tell when queued loads have been sent and finished.
            return Host.Field<bool>(Host.Addin, "isCalculating");
        }

        [Fact]
        public void FinishWritesTheHeaderAndOneFormulaPerCusipAndLoadsThem()
        {
            Host.LogIn(false);
            Host.Run(() =>
            {
                Host.Cell("A2").Value = "912828abc";
                Host.Cell("A3").Value = "100200AB1";
                Host.Cell("A4").Value = "100200AC9";
                WizWin wiz = OpenWizard("A2:A4");
                // CUSIPs are upper-cased in the list (912828abc becomes 912828ABC), and sheet
                // order is kept.
                Assert.Equal(new[] { "912828ABC", "100200AB1", "100200AC9" }, Items(wiz, "P1_selectedCusips"));
                Next(wiz);
                foreach (DataGridViewRow row in Host.Field<DataGridView>(wiz, "P2_availableFields").Rows)
                {
                    // Exactly the rows whose first cell is coupon or maturity end up selected;
                    // every other row is deselected.
                    row.Selected = (string)row.Cells[0].Value == "coupon" || (string)row.Cells[0].Value == "maturity";
                }
                Host.Field<Button>(wiz, "P2_forward").PerformClick();
                string[] fields = Items(wiz, "P2_selectedFields");
                // The order of the moved fields is not fixed, so it is sorted for this check.
                // Later checks use the order of fields as the wizard holds it.
                Assert.Equal(new[] { "coupon", "maturity" }, fields.OrderBy(f => f));
                Next(wiz);

                // The target cell is picked in the sheet through the cell selection window.
                Host.Cell("D2").Select();
                Host.Field<Button>(wiz, "cellSelectBtn").PerformClick();
                // The wizard hides while the cell picker is open and returns after OK, filled with
                // the active cell's absolute address.
                Assert.False(wiz.Visible);
                Host.Field<Button>(Host.Shown<WizCellSelWin>(), "okBtn").PerformClick();
                Assert.True(wiz.Visible);
                Assert.Equal("$D$2", Host.Field<TextBox>(wiz, "P3_cellLocation").Text);
                Next(wiz);

                // The header row starts at the target cell: "CUSIP", then the fields in selected
                // order. One formula per CUSIP follows below it, in D3 to D5.
                Assert.Equal(new object[] { "CUSIP", fields[0], fields[1] }, new[] { "D2", "E2", "F2" }.Select(a => Host.Cell(a).Value));
                Assert.Equal("=BV_LoadBond(\"912828ABC\",\"" + fields[0] + "," + fields[1] + "\",\"\")", Host.Cell("D3").Formula);
                Assert.Equal("=BV_LoadBond(\"100200AC9\",\"" + fields[0] + "," + fields[1] + "\",\"\")", Host.Cell("D5").Formula);
                // The inserted rows go out together once the insert releases them.
                Assert.True(Calculating());
                Host.WaitFor(() => !Calculating());
                int coupon = Array.IndexOf(fields, "coupon");
                // Which column holds which value depends on field order: coupon goes in E if it is
                // first, otherwise in F, and maturity takes the other column.
                Assert.Equal("5.000", Host.Cell(coupon == 0 ? "E3" : "F3").Value);
                Assert.Equal("06/15/2031", Host.Cell(coupon == 0 ? "F4" : "E4").Value);
                Assert.NotNull(Host.Cell("E5").Value);
            });
        }

        [Fact]
        public void CellPickerFollowsClicksUntilItClosesAndBearsAClosedWorkbook()
        {
            Host.LogIn(false);
            Host.Run(() =>
            {
                Host.Cell("A1").Value = "912828ABC";
                WizWin wiz = OpenWizard("A1");
                // The handler is called by name, and the picker's text box is then tracked across
                // selections.
                Host.Call(wiz, "cellSelectBtn_Click", null, EventArgs.Empty);
                TextBox shown = Host.Field<TextBox>(Host.Shown<WizCellSelWin>(), "currentCell");
                Host.Cell("C3").Select();
                Host.Release();
                Assert.Equal("$C$3", shown.Text);

                // Closed by other means than OK, it no longer follows clicks.
                Host.Shown<WizCellSelWin>().Close();
                Host.Cell("D4").Select();
                Host.Release();
                // Once closed without OK, the picker keeps its last address, $C$3.
                Assert.Equal("$C$3", shown.Text);

                // With no workbook open, it opens and takes clicks all the same.
                Host.App.ActiveWorkbook.Close();
                Host.Call(wiz, "cellSelectBtn_Click", null, EventArgs.Empty);
                Host.Release();
                Host.Field<Button>(Host.Shown<WizCellSelWin>(), "okBtn").PerformClick();
                Assert.True(wiz.Visible);
                // OK with no workbook open still returns to the wizard with no message.
                Assert.Empty(Host.Messages);
            });
        }

        [Fact]
        public void CusipListStopsAt500()
        {
            Host.LogIn(false);
            Host.Run(() =>
            {
                // Fills 501 cells with values 100000001 to 100000501, one past the limit.
                for (int row = 1; row <= 501; row++)
                {
                    Host.Cell("A" + row).Value = (100000000 + row).ToString();
                }
                WizWin wiz = OpenWizard("A1:A501");
                // Only the first 500 are listed, and a limit message is shown.
                Assert.Equal(500, Items(wiz, "P1_selectedCusips").Length);
                Assert.Contains("CUSIP Limit Reached", Host.Messages);
            });
        }

        [Fact]
        public void FreeUserCannotChoosePremiumFieldsEvenAfterASearch()
        {
            Host.LogIn(false);
            Host.Run(() =>
            {
                Host.Cell("A1").Value = "912828ABC";
                WizWin wiz = OpenWizard("A1");
                Next(wiz);
                Host.Field<TextBox>(wiz, "P2_searchBox").Text = "price";
                Host.Field<Button>(wiz, "P2_searchBtn").PerformClick();
                DataGridView grid = Host.Field<DataGridView>(wiz, "P2_availableFields");
                // Column 2 holds the premium flag as the string "True".
                List<DataGridViewRow> premium = grid.Rows.Cast<DataGridViewRow>().Where(row => (string)row.Cells[2].Value == "True").ToList();
                Assert.NotEmpty(premium);
                // Premium rows are shown in dark grey for a free user.
                Assert.All(premium, row => Assert.Equal(Color.DarkGray, row.DefaultCellStyle.ForeColor));

                // Forward-all moves only the non-premium fields, so afterwards the grid holds
                // exactly the premium rows.
                Host.Field<Button>(wiz, "P2_forwardAll").PerformClick();
                Assert.Contains("last_trade_sell_price", Items(wiz, "P2_selectedFields"));
                Assert.DoesNotContain("estimated_price", Items(wiz, "P2_selectedFields"));
                Assert.Equal(premium.Count, grid.Rows.Count);
            });
        }

        [Fact]
        public void BeforeExcel2010FieldsStopAt255Characters()
        {
            Host.LogIn(true);
            Host.Run(() =>
            {
                // HostMajorVersion is set through reflection to 12 to act as an older host. The
                // finally block puts it back to 16 even if an assert fails.
                typeof(ADXAddinModule).GetProperty("HostMajorVersion").SetValue(Host.Addin, 12);
                try
                {
                    Host.Cell("A1").Value = "912828ABC";
                    WizWin wiz = OpenWizard("A1");
                    Next(wiz);
                    Host.Field<Button>(wiz, "P2_forwardAll").PerformClick();
                    string selected = String.Join(",", Items(wiz, "P2_selectedFields"));
                    // The joined selection stops between 200 and 255 characters, and a warning is
                    // shown.
                    Assert.InRange(selected.Length, 200, 255);
                    Assert.Contains("Warning", Host.Messages);
                }
                finally
                {
                    typeof(ADXAddinModule).GetProperty("HostMajorVersion").SetValue(Host.Addin, 16);
                }
            });
        }

        [Fact]
        public void ReportsOpenTheWizardWithTheirTemplateFields()
        {
            Host.LogIn(true);
            Host.Run(() =>
            {
                Host.Cell("A2").Value = "912828ABC";
                Host.Cell("A2").Select();
                Assert.True(ADXExcelHost.Click("Historical Estimated Price"));
                WizWin wiz = Host.Shown<WizWin>();
                // A report button opens the wizard in report mode with the template's fields
                // already chosen; this template also shows the date group.
                Assert.True(wiz.inReportMode);
                Assert.Equal("security_description,renmeria_estimated_price,date,renmeria_estimated_price_type,coupon".Split(','), Items(wiz, "P2_selectedFields"));
                Assert.True(Host.Field<GroupBox>(wiz, "hepGroup").Visible);
                Host.Field<DateTimePicker>(wiz, "hepDate").Value = new DateTime(2026, 12, 1);
                Next(wiz);
                // The target cell is set directly instead of through the picker.
                wiz.setCell("$C$2");
                Host.InGerman(() => Next(wiz));
                // The chosen date goes into the third formula argument as 12/01/2026, even under
                // German formatting.
                Assert.Equal("=BV_LoadBond(\"912828ABC\",\"security_description,renmeria_estimated_price,date,renmeria_estimated_price_type,coupon\",\"12/01/2026\")", Host.Cell("C3").Formula);
                Host.WaitFor(() => !Calculating());
                // Column C holds the formula and the fields follow from D, so F3 holds the date
                // field's value.
                Assert.Equal("11/30/2026", Host.Cell("F3").Value);

                // The toolbar's combo and Create Report open the chosen template.
                Host.Field<ADXCommandBarComboBox>(Host.Addin, "bvCmdBarReport").Text = "Ratings Report";
                // Create Report opens the template whose label matches the combo's text.
                Assert.True(ADXExcelHost.Click("Create Report", true));
                Assert.Equal("security_description,estimated_price,coupon,current_yield,market_rating,ytm_yield,yield_rating,summary_rating,liquidity_rating,volatility_rating".Split(','), Items(Host.Shown<WizWin>(), "P2_selectedFields"));
                // Typed text that names no template opens nothing and leaves the open wizard be.
                WizWin open = Host.Shown<WizWin>();
                Host.Field<ADXCommandBarComboBox>(Host.Addin, "bvCmdBarReport").Text = "No Such Report";
                Assert.True(ADXExcelHost.Click("Create Report", true));
                // An unmatched name leaves the same wizard instance on screen.
                Assert.Same(open, Host.Shown<WizWin>());
            });
        }

        [Fact]
        public void ArrowsPageTwelveTemplatesThroughTheFiveSlots()
        {
            Host.LogIn(false);
            Host.Run(() =>
            {
                BVRegistry reg = new BVRegistry();
                // Seven extra templates are registered, each copying BasicFields' template and
                // image, which makes twelve with the five built-ins.
                for (int i = 1; i <= 7; i++)
                {
                    reg.setValue("Label", "Extra " + i, "Templates\\Extra" + i);
                    reg.setValue("Template", reg.getValue("Template", "Templates\\BasicFields"), "Templates\\Extra" + i);
                    reg.setValue("Image32", reg.getValue("Image32", "Templates\\BasicFields"), "Templates\\Extra" + i);
                }
                try
                {
                    // The slots are rebuilt, called with 0, so the new registry entries are picked
                    // up.
                    Host.Call(Host.Addin, "setupRibbonReports", 0);
                    string[] labels = Templates.getInstalledTemplates().Select(t => t.getLabel()).ToArray();
                    Assert.Equal(12, labels.Length);
                    Func<string, ADXRibbonButton> button = name => Host.Field<ADXRibbonButton>(Host.Addin, name);
                    Func<string[]> slots = () => Enumerable.Range(1, 5).Select(i => button("bvRibbonReport_Spot" + i).Caption).ToArray();
                    // Up is disabled on the first page.
                    Assert.False(button("bvRibbonBtn_Up").Enabled);

                    // Buttons are clicked by image name. The down arrow moves one page, to labels
                    // 5 to 9.
                    Assert.True(ADXExcelHost.Click("arrow-270.png"));
                    Assert.Equal(labels.Skip(5).Take(5), slots());
                    Assert.True(button("bvRibbonBtn_Up").Enabled);

                    Assert.True(ADXExcelHost.Click("arrow-skip-270.png"));
                    // The skip arrow jumps to the last page: labels 10 and 11, then three disabled
                    // "Empty Slot" entries. Down and Bottom are disabled there.
                    Assert.Equal(new[] { labels[10], labels[11], "Empty Slot", "Empty Slot", "Empty Slot" }, slots());
                    Assert.False(button("bvRibbonReport_Spot3").Enabled);
                    Assert.False(button("bvRibbonBtn_Down").Enabled);
                    Assert.False(button("bvRibbonBtn_Bottom").Enabled);
                    // A slot opens the template of its page.
                    Assert.True(ADXExcelHost.Click(labels[11]));
                    // The slot's caption is checked to be Ratings Report, and clicking it opens
                    // that template's fields.
                    Assert.Equal("Ratings Report", labels[11]);
                    Assert.Contains("yield_rating", Items(Host.Shown<WizWin>(), "P2_selectedFields"));

                    // The up arrow goes back one page, to labels 5 to 9.
                    Assert.True(ADXExcelHost.Click("arrow-090.png"));
                    Assert.Equal(labels.Skip(5).Take(5), slots());
                }
                finally
                {
                    for (int i = 1; i <= 7; i++)
                    {
                        // The extra registry keys are removed and the slots rebuilt, so later
                        // tests see only the five built-in templates.
                        Registry.CurrentUser.DeleteSubKeyTree("Software\\RenmeRia\\Templates\\Extra" + i);
                    }
                    Host.Call(Host.Addin, "setupRibbonReports", 0);
                }
            });
        }
    }
}
