/*
 * Runs a step-by-step Excel wizard that collects CUSIPs, bond field ids and a target cell, then
 * writes one BV_LoadBond formula per CUSIP into the active sheet. The load handler seeds the CUSIP
 * list from the current selection and fills the field grid from Constants.bondFields. The Next and
 * Previous handlers move the shared mode value between steps and swap which content panel is
 * visible. Fields move between the available grid and the selected list through add, remove and
 * search helpers, which call _checkMode2Next so Next stays enabled only while a field is chosen.
 * In report mode step 1 jumps straight to confirm, and the final Next calls doFunctionInsert and
 * closes the form.
 */
namespace RenmeRia {
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Data;
  using System.Drawing;
  using System.Web;
  using System.Windows.Forms;
  using System.Text.RegularExpressions;
  using Excel = Microsoft.Office.Interop.Excel;

  /// <summary>
  /// Wizard for selecting CUSIPs, fields and a target cell.
  /// </summary>
  public partial class WizWin : System.Windows.Forms.Form {
    private System.Windows.Forms.Panel headerPanel;
    private System.Windows.Forms.Label headerLbl;
    private System.Windows.Forms.PictureBox wizHelpBtn;
    private System.Windows.Forms.Panel step1Panel;
    private System.Windows.Forms.Label step1LBL;
    private System.Windows.Forms.Panel step2Panel;
    private System.Windows.Forms.Label step2Lbl;
    private System.Windows.Forms.Panel step3Panel;
    private System.Windows.Forms.Label step3LBL;
    private System.Windows.Forms.Panel footerPanel;
    private System.Windows.Forms.Button cancelBtn;
    private System.Windows.Forms.Button nextBtn;
    private System.Windows.Forms.Button prevBtn;
    private Panel contentP1;
    private RichTextBox P1_instructionBox;
    private ListBox P1_selectedCusips;
    private RichTextBox P1_errorBox;
    private Label P1_cusipLbl;
    private Panel P1_CUSIP_Highlight;
    private Panel contentP2;
    private DataGridView P2_availableFields;
    private TextBox P2_searchBox;
    private RichTextBox P2_InstructionsText;
    private Button P2_searchBtn;
    private Label P2_availFieldsLbl;
    private Button P2_forwardAll;
    private Button P2_backAll;
    private Button P2_forward;
    private Button P2_back;
    private ListBox P2_selectedFields;
    private Label P2_selectedFieldLbl;
    private Panel contentP3;
    private Button cellSelectBtn;
    private TextBox P3_cellLocation;
    private Label P3_instructionsLbl;
    private Label P3_selectedFieldsLbl;
    private ListBox P3_selectedFields;
    private Label P3_selectCusipsLBL;
    private ListBox P3_selectedCusips;
    private DataGridViewTextBoxColumn fieldId;
    private DataGridViewTextBoxColumn fieldDesc;
    private DataGridViewTextBoxColumn Premium;
    private CheckBox P1_DisplayHeader;
    private GroupBox hepGroup;
    private Label hepLabel;
    private DateTimePicker hepDate;
    private RichTextBox hepDescBox;

    /// <summary>
    /// Current step: 1 for CUSIPs, 2 for fields, 3 for confirm. The Next and Previous handlers read
    /// it to pick the transition and set it afterward; report mode moves only between 1 and 3.
    /// </summary>
    public int mode = 1;
    /// <summary>
    /// Cell picker window, created up front and replaced by a new instance in cellSelectBtn_Click
    /// once it has been disposed.
    /// </summary>
    public WizCellSelWin cellSelWin = new WizCellSelWin();
    /// <summary>
    /// Shown modally when field ids are skipped under the pre-2010 length limit, and recreated on
    /// demand if already disposed.
    /// </summary>
    public LimitWin bvLimitWin = new LimitWin();
    /// <summary>
    /// Set once in the constructor; it decides whether Next from step 1 goes to the field step or
    /// straight to confirm, and Previous mirrors that choice.
    /// </summary>
    public bool inReportMode = false;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="reportMode">Reporting mode, default false for function wizard mode</param>
    public WizWin(bool reportMode = false) {

      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      // Report mode hides the second step marker and stretches steps one and three to share the
      // header width; function mode restores three 187-pixel markers.
      inReportMode = reportMode;
      if (inReportMode) {
        // set title headings if in report mode
        this.headerLbl.Text = "RenmeRia Report Wizard";
        this.Text = "RenmeRia Report Wizard";
        // hide the fields step
        this.step2Panel.Visible = false;
        this.step1Panel.Size = new Size(282, 28);
        this.step3Panel.Size = new Size(281, 28);
        this.step3Panel.Location = new Point(277, 51);
        this.step3LBL.Text = "2. Confirm";
      } else {
        this.headerLbl.Text = "RenmeRia Function Wizard";
        this.Text = "RenmeRia Function Wizard";
        this.step2Panel.Visible = true;
        this.step1Panel.Size = new Size(187, 28);
        this.step3Panel.Size = new Size(187, 28);
        this.step3Panel.Location = new Point(371, 51);
        this.step3LBL.Text = "3. Confirm";
      }

      // Centres each step label in its panel using integer halves. A 282-pixel panel and a
      // 109-pixel label give x = 141 - 54 = 87; with 187 pixels it is 93 - 54 = 39. The step 2
      // label is not moved.
      this.step1LBL.Location = new Point(this.step1Panel.Width / 2 - this.step1LBL.Width / 2 , 6);
      this.step3LBL.Location = new Point(this.step3Panel.Width / 2 - this.step3LBL.Width / 2, 6);
    }

    /// <summary>
    /// Opens the help page for the function wizard
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void wizHelpBtn_Click(Object sender, EventArgs e) {
      // Passes the help page path to the add-in's help window.
      AddinModule.CurrentInstance.showHelpWin("topic?topic=functionwizard");
    }

    private void RTBGotFocus(Object sender, EventArgs e) {
      // Queues a Tab key press, so focus leaves the read-only rich text box as soon as it arrives.
      // The load handler hooks all four rich text boxes to this.
      System.Windows.Forms.SendKeys.Send("{tab}");
    }

    /// <summary>
    /// Do several necessary setup tasks on load
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void WizWin_Load(object sender, EventArgs e) {
      // set instruction text to black
      P1_instructionBox.SelectAll();
      P1_instructionBox.SelectionColor = Color.Black;
      P1_instructionBox.SelectionBackColor = Color.White;

      // A blank custom format makes the picker show no date. The format string also acts as a
      // flag: doFunctionInsert adds a date to the formulas only when it is "MM/dd/yyyy".
      hepDate.CustomFormat = " ";

      // map all richtextboxes to tab on focus (stop the highlighting of the text)
      this.P1_instructionBox.GotFocus += new System.EventHandler(this.RTBGotFocus);
      this.hepDescBox.GotFocus += new System.EventHandler(this.RTBGotFocus);
      this.P1_errorBox.GotFocus += new System.EventHandler(this.RTBGotFocus);
      this.P2_InstructionsText.GotFocus += new System.EventHandler(this.RTBGotFocus);
      // initialize CUSIP selection from current spreadsheet
      List<String> cusips = new List<String>();
      Excel._Application app = AddinModule.CurrentInstance.ExcelApp;
      Excel.Range selectedRange = app.Selection as Excel.Range;

      // For a multi-cell range, Value is a two-dimensional array that foreach walks element by
      // element; a single cell gives a scalar, hence the two branches. Only values exactly 9
      // characters long are kept, upper-cased, and collection stops at 500. Duplicates are kept.
      if (selectedRange.Count > 1) {
        System.Array values = selectedRange.Value as System.Array;
        foreach (object cell in values) {
          if (cell != null && cell.ToString().Length == 9 && cusips.Count < 500) {
            cusips.Add(cell.ToString().ToUpper());
          }
        }
      } else {
        object cellValue = selectedRange.Value;
        if (cellValue != null && cellValue.ToString().Length == 9 && cusips.Count < 500) {
          cusips.Add(cellValue.ToString().ToUpper());
        }
      }

      // if there isn't anything in the cusip list, show them the warning
      if (cusips.Count == 0) {
        // With no valid CUSIPs, Next stays disabled as the designer set it, until a paste adds
        // one.
        P1_errorBox.Text = "Note: You did not select any valid CUSIPs in the current "
          + "sheet before clicking the 'Insert Function' button. You may still paste them directly"
          + " in the box to the right.";
        P1_errorBox.SelectAll();
        P1_errorBox.SelectionColor = Color.Crimson;
        P1_errorBox.SelectionBackColor = Color.White;
      } else { // selected cells have CUSIPS, show them
        foreach (String cusip in cusips) {
          P1_selectedCusips.Items.Add(cusip);
        }
        // allow the user to go to the next step
        nextBtn.Enabled = true;
        // Reaching 500 means any further cells in the selection were dropped, and the message
        // tells the user the cap was hit.
        if (cusips.Count >= 500) {
          System.Windows.Forms.MessageBox.Show("You have reached the maximum number of CUSIPs ("
            + 500.ToString() + ") in a single request.", "CUSIP Limit Reached", MessageBoxButtons.OK,
            MessageBoxIcon.Information);
        }
      }

      // add all bond fields to the available fields grid
      int addIndex = 0;

      BVRegistry reg = new BVRegistry();
      // A registry value of "1" marks a premium user; any other value, including the empty
      // default, counts as non-premium.
      string isPremium = reg.getValue("premium", "");

      foreach (BondField field in Constants.bondFields) {
        addIndex = P2_availableFields.Rows.Add();
        P2_availableFields.Rows[addIndex].Cells[0].Value = field.Id;
        P2_availableFields.Rows[addIndex].Cells[1].Value = field.Description;
        P2_availableFields.Rows[addIndex].Cells[2].Value = field.Premium.ToString();

        // Premium fields stay listed for everyone but are greyed for non-premium users.
        // _addSelectedFields is what actually refuses to move them.
        if (field.Premium && isPremium != "1") {
          P2_availableFields.Rows[addIndex].DefaultCellStyle.ForeColor = Color.DarkGray;
        }
      }

      // Sorts by description, the visible second column. The hidden third column holds the premium
      // flag as the text "True" or "False".
      P2_availableFields.Sort(P2_availableFields.Columns[1], ListSortDirection.Ascending);
      // Restores the header choice stored on the add-in, so it carries over between wizard runs.
      P1_DisplayHeader.Checked = AddinModule.CurrentInstance.wizHeaderChecked;
    }

    #region Step1Controls
    /// <summary>
    /// Cancels the wizard window
    /// </summary>
    private void cancelBtn_Click(object sender, EventArgs e) {
      this.Close();
    }

    /// <summary>
    /// Handles the next button click
    /// </summary>
    private void nextBtn_Click(object sender, EventArgs e) {
      // Step 1 can only advance once a CUSIP exists, since Next is enabled only then. In function
      // mode, _checkMode2Next runs on entry because the selected fields survive a trip back to
      // step 1.
      if (mode == 1) {
        // hide panel 1
        contentP1.Visible = false;
        // if we're in report mode, skip to the cell selection step
        if (inReportMode) {
          // show the previous button on the next step
          this.prevBtn.Enabled = true;
          // show cell selection panel
          this.contentP3.Visible = true;
          // check for a cell selection
          if (P3_cellLocation.Text == "") {
            // Finish is enabled only if a target cell was already chosen, for example on an
            // earlier visit to this step.
            nextBtn.Enabled = false;
          } else {
            nextBtn.Enabled = true;
          }
          nextBtn.Text = "Finish";
          // update status panels
          step1Panel.BackColor = Color.ForestGreen;
          step3Panel.BackColor = Color.LightGreen;
          // display the selected items
          P3_selectedCusips.Items.Clear();
          // The confirm lists are rebuilt from the live selections on every entry, so edits made
          // after going back show up. In report mode the fields list holds whatever
          // P2_selectedFields already contains, such as fields from loadSelectedFieldsFromCSL.
          foreach (var item in P1_selectedCusips.Items) {
            P3_selectedCusips.Items.Add(item);
          }
          P3_selectedFields.Items.Clear();
          foreach (var item in P2_selectedFields.Items) {
            P3_selectedFields.Items.Add(item);
          }

          mode = 3; // use mode 3 for report mode as well
        } else {
          // show panel 2
          contentP2.Visible = true;
          // check to see if we have anything in the selected fields list
          this._checkMode2Next();
          this.prevBtn.Enabled = true;
          // change color of step1/2 panels
          step1Panel.BackColor = Color.ForestGreen;
          step2Panel.BackColor = Color.LightGreen;
          mode = 2;
        }
      } else if (mode == 2) {
        // hide panel 2
        contentP2.Visible = false;
        // show panel 3
        contentP3.Visible = true;
        // check the location of cell
        if (P3_cellLocation.Text == "") {
          nextBtn.Enabled = false;
        } else {
          nextBtn.Enabled = true;
        }
        nextBtn.Text = "Finish";
        // update the status panels
        step2Panel.BackColor = Color.ForestGreen;
        step3Panel.BackColor = Color.LightGreen;
        P3_selectedCusips.Items.Clear();
        foreach (var item in P1_selectedCusips.Items) {
          P3_selectedCusips.Items.Add(item);
        }
        P3_selectedFields.Items.Clear();
        foreach (var item in P2_selectedFields.Items) {
          P3_selectedFields.Items.Add(item);
        }
        mode = 3;
      } else if (mode == 3) {
        // once this done, close
        doFunctionInsert();
        // Close comes after the insert, because the insert reads this form's confirm lists and
        // date picker.
        Close();
      }
    }

    /// <summary>
    /// Goes back to the previous wizard panel
    /// depending on which step we're on
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void prevBtn_Click(object sender, EventArgs e) {
      // Going back never changes the selections; it only swaps panels, restores the Next label and
      // resets the step colours.
      if (mode == 2) {
        // show panel 1
        contentP1.Visible = true;
        // hide panel 2
        contentP2.Visible = false;
        // show the next button
        nextBtn.Enabled = true;
        // hide the prev button
        prevBtn.Enabled = false;
        // update step 1 and 2 to match move back
        step2Panel.BackColor = Color.WhiteSmoke;
        step1Panel.BackColor = Color.LightGreen;
        mode = 1;
      } else if (mode == 3) {
        // hide panel 3
        contentP3.Visible = false;
        // show the step 2 content if not in report mode
        if (inReportMode) {
          // Report mode returns from confirm straight to step 1, matching the forward jump.
          contentP1.Visible = true;
          this.nextBtn.Enabled = true;
          this.nextBtn.Text = "Next";
          this.prevBtn.Enabled = false;
          // update step columns
          step3Panel.BackColor = Color.WhiteSmoke;
          step1Panel.BackColor = Color.LightGreen;
          
          mode = 1;

        } else {
          contentP2.Visible = true;
          // show the next button again
          nextBtn.Enabled = true;
          nextBtn.Text = "Next";
          prevBtn.Enabled = true;
          // update step columns
          step3Panel.BackColor = Color.WhiteSmoke;
          step2Panel.BackColor = Color.LightGreen;
          mode = 2;
        }
      }
    }

    private void P1_selectedCusips_KeyDown(object sender, KeyEventArgs e) {
      if (e.Modifiers.HasFlag(Keys.Control)) {
        if (e.KeyCode == Keys.V) {
          // Clipboard text is split on spaces and line breaks only. Tabs are not separators, so a
          // copied row of several cells becomes one entry, kept only if it is exactly 9
          // characters. Empty entries from consecutive breaks fail the length test.
          string[] entries = Clipboard.GetText().Split( new string[] { " ", "\r\n", "\n", "\r" }, StringSplitOptions.None);

          foreach (string cell in entries) {
            // Applies the same 9-character and 500-item rules as the load step; duplicates of
            // existing items are not filtered.
            if (cell != null && cell.Length == 9 && P1_selectedCusips.Items.Count < 500) {
              P1_selectedCusips.Items.Add(cell.ToUpper());
            }
          }
          if (P1_selectedCusips.Items.Count > 0) {
            // Once any CUSIP is present, the selection warning box is hidden and Next is enabled.
            P1_errorBox.Visible = false;
            nextBtn.Enabled = true;
            if (P1_selectedCusips.Items.Count >= 500) {
              System.Windows.Forms.MessageBox.Show("You have reached the maximum number of CUSIPs ("
                + 500.ToString() + ") in a single request.", "CUSIP Limit Reached", MessageBoxButtons.OK,
                MessageBoxIcon.Information);
            }
          }
        }
      }
    }

    private void P1_selectedCusips_Enter(object sender, EventArgs e) {
      // The highlight panel sits just behind the list and is slightly larger, so colouring it
      // draws a frame around the focused list.
      this.P1_CUSIP_Highlight.BackColor = Color.LightBlue;
    }

    private void P1_selectedCusips_Leave(object sender, EventArgs e) {
      P1_CUSIP_Highlight.BackColor = Color.White;
    }
    #endregion

    #region Step2Controls

    /// <summary>
    /// Set RT box colors back to normal on show
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void contentP2_VisibleChanged(object sender, EventArgs e) {
      // set instruction text to black
      P2_InstructionsText.SelectAll();
      P2_InstructionsText.SelectionColor = Color.Black;
    }

    private void footerPanel_Paint(object sender, PaintEventArgs e) {
    }

    /// <summary>
    /// Restore the placeholder text on search box exit
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void P2_searchBox_Leave(object sender, EventArgs e) {
      // "Search Available Fields" works as placeholder text: it is restored in italics when the
      // box is left empty, cleared on entry, and treated as an empty search by _doFieldSearch.
      if (P2_searchBox.Text == "") {
        P2_searchBox.Text = "Search Available Fields";
        P2_searchBox.Font = new Font(P2_searchBox.Font, FontStyle.Italic);
      }
    }

    /// <summary>
    /// Initialize the search box on entry
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void P2_searchBox_Enter(object sender, EventArgs e) {
      if (P2_searchBox.Text == "Search Available Fields") {
        P2_searchBox.Text = "";
        P2_searchBox.Font = new Font(P2_searchBox.Font, FontStyle.Regular);
      }
    }

    /// <summary>
    /// Search through available Fields based on search text
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void P2_searchBtn_Click(object sender, EventArgs e) {
      this._doFieldSearch();
    }

    private void _doFieldSearch() {
      // The grid is rebuilt from Constants.bondFields each time, with the same dark grey premium
      // styling that the load step applies.
      P2_availableFields.Rows.Clear();
      int addIndex = 0;
      string isPremium = new BVRegistry().getValue("premium", "");

      foreach (BondField field in Constants.bondFields) {
        bool add = false;

        // check for base conditions
        if (P2_searchBox.Text == "" || P2_searchBox.Text == "Search Available Fields") {
          // An empty or placeholder search lists every bond field.
          add = true;
        } else {
          // The user text is escaped so characters such as '(' or '.' match literally. The
          // surrounding \S* parts do not narrow the match, so this is a case-insensitive substring
          // test on the id or the description; for example "yld" matches an id containing "YLD".
          string searchText = Regex.Escape(P2_searchBox.Text);
          Match descMatch = Regex.Match(field.Description,
            @"\S*("+searchText+@")\S*", RegexOptions.IgnoreCase);
          Match idMatch = Regex.Match(field.Id,
            @"\S*("+searchText+@")\S*", RegexOptions.IgnoreCase);

          if (descMatch.Success || idMatch.Success) {
            add = true;
          }
        }

        // Fields already in the selected list are left out, so each id appears in only one of the
        // two lists.
        if (add && !P2_selectedFields.Items.Contains(field.Id)) {
          addIndex = P2_availableFields.Rows.Add();
          P2_availableFields.Rows[addIndex].Cells[0].Value = field.Id;
          P2_availableFields.Rows[addIndex].Cells[1].Value = field.Description;
          P2_availableFields.Rows[addIndex].Cells[2].Value = field.Premium.ToString();
          if (field.Premium && isPremium != "1") {
            P2_availableFields.Rows[addIndex].DefaultCellStyle.ForeColor = Color.DarkGray;
          }
        }
      }
      P2_availableFields.Sort(P2_availableFields.Columns[1], ListSortDirection.Ascending);
    }

    private void P2_availableFields_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
      this._addSelectedFields();
    }

    private void _addSelectedFields() {
      // determine if we're going to go over the 255 character limit
      // if so, we pop an info box warning that we aren't adding all the fields
      bool fieldError = false;
      // Each selected row is checked on its own. Rows that fail the length check or the premium
      // check stay in the grid.
      foreach (DataGridViewRow row in P2_availableFields.SelectedRows) {
        // the 255 char limit only exists in pre excel2010
        if (AddinModule.CurrentInstance.HostMajorVersion < 14) {
          // Only hosts below major version 14 run this check. It adds the joined selected ids, the
          // new id and one comma: with 250 characters already joined and a 5-character id, 250 + 5
          // + 1 = 256 exceeds 255, so the row is skipped.
          string[] existingArr = new string[P2_selectedFields.Items.Count]; 
          P2_selectedFields.Items.CopyTo(existingArr, 0);

          if (String.Join(",", existingArr).Length + row.Cells[0].Value.ToString().Length + 1 > 255) {
            fieldError = true;
            continue;
          }
        }
        
        // do not allow non-premium users to add premium fields
        BVRegistry reg = new BVRegistry();
        string isPremium = reg.getValue("premium", "");
        // The hidden premium cell holds bool.ToString(), so "False" means a free field. Premium
        // fields move only for users whose registry flag is "1".
        if (row.Cells[2].Value.ToString() == "False" || isPremium == "1") {
          P2_selectedFields.Items.Add(row.Cells[0].Value);
          P2_availableFields.Rows.Remove(row);
        }
      }
      _checkMode2Next();

      // The limit window appears once, after the loop, however many rows were skipped.
      if (fieldError) {
        if (bvLimitWin.IsDisposed) {
          bvLimitWin = new LimitWin();
        }
        bvLimitWin.ShowDialog();
      }
    }

    private void P2_forward_Click(object sender, EventArgs e) {
      this._addSelectedFields();
    }

    private void P2_forwardAll_Click(object sender, EventArgs e) {
      // Adding everything reuses the per-row path by selecting every row first, so the length and
      // premium rules still apply; the selection is cleared afterward.
      P2_availableFields.SelectAll();
      _addSelectedFields();
      P2_availableFields.ClearSelection();
    }

    private void P2_selectedFields_DoubleClick(object sender, EventArgs e) {
      _removeSelectedItems();
    }

    private void _removeSelectedItems() {
      // Selected texts are copied out first, because the loop below removes items from the list
      // whose SelectedItems it would otherwise be reading.
      List<string> removeList = new List<string>();

      foreach (object rem in P2_selectedFields.SelectedItems) {
        removeList.Add(rem.ToString());
      }
      
      int addIndex = 0;
      // check for each field being removed against all known bond fields
      foreach (BondField field in Constants.bondFields) {
        // Walking Constants.bondFields rebuilds each row with its description and premium flag. A
        // selected text that matches no bond field id stays in the selected list. Restored rows
        // ignore any active search filter.
        if (removeList.Contains(field.Id)) {
          addIndex = P2_availableFields.Rows.Add();
          P2_availableFields.Rows[addIndex].Cells[0].Value = field.Id;
          P2_availableFields.Rows[addIndex].Cells[1].Value = field.Description;
          P2_availableFields.Rows[addIndex].Cells[2].Value = field.Premium.ToString();
          P2_selectedFields.Items.Remove(field.Id);
        }
      }
      P2_availableFields.Sort(P2_availableFields.Columns[1], ListSortDirection.Ascending);
      _checkMode2Next();
    }

    /// <summary>
    /// Checks all required elements for mode 2 to next step
    /// </summary>
    private void _checkMode2Next() {
      // Shared rule for the field step: Next is enabled exactly when at least one field is
      // selected.
      if (P2_selectedFields.Items.Count > 0) {
        nextBtn.Enabled = true;
      } else {
        nextBtn.Enabled = false;
      }
    }

    private void P2_back_Click(object sender, EventArgs e) {
      this._removeSelectedItems();
    }

    private void P2_backAll_Click(object sender, EventArgs e) {
      // The selected list uses MultiSimple selection, so each SelectedIndex assignment adds that
      // item to the selection. After the loop every item is selected, and the remove helper moves
      // them all back.
      for (int i = 0; i < P2_selectedFields.Items.Count; i++) {
        P2_selectedFields.SelectedIndex = i;
      }
      _removeSelectedItems();
    }
    #endregion

    #region Step3Controls

    private void cellSelectBtn_Click(object sender, EventArgs e) {
      // hide the current window
      this.Visible = false;
      // create new window if current one is already disposed
      if (cellSelWin.IsDisposed) {
        cellSelWin = new WizCellSelWin();
      }
      // The wizard stays hidden while the picker runs; Display receives this form so the picker
      // can hand control back.
      cellSelWin.Display(this);
    }

    public void setCell(String cell) {
      // Receives the picked address and enables Finish, since a target now exists.
      P3_cellLocation.Text = cell;
      nextBtn.Enabled = true;
    }

    /// <summary>
    /// Writes the header row (when checked) and one BV_LoadBond formula per selected CUSIP from the
    /// chosen cell down. Requests are held back while writing, then one recalculation sends every
    /// inserted CUSIP in a single request.
    /// </summary>
    private void doFunctionInsert() {
      Excel._Application app = AddinModule.CurrentInstance.ExcelApp;
      Excel._Worksheet sheet = app.ActiveSheet as Excel._Worksheet;
      // The address text is resolved on whichever sheet is active at insert time, and its row and
      // column anchor every write below.
      Excel.Range target = sheet.get_Range(P3_cellLocation.Text);
      int row = target.Row;
      // Field ids come from the confirm list. The date string built next uses invariant culture,
      // so its separators are always slashes regardless of the user's culture.
      string[] fields = new string[P3_selectedFields.Items.Count];
      P3_selectedFields.Items.CopyTo(fields, 0);
      // The date goes into the formulas only when the historical date group holds one.
      string date = hepDate.CustomFormat == "MM/dd/yyyy" ? hepDate.Value.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture) : "";

      AddinModule.CurrentInstance.setBulkAdd(true);
      // Layout example: with target C5 and fields a and b, C5 gets "CUSIP", D5 "a" and E5 "b", and
      // the formulas start at C6. When unchecked, the first formula goes in C5.
      if (P1_DisplayHeader.Checked) {
        (sheet.Cells[row, target.Column] as Excel.Range).Value = "CUSIP";
        for (int i = 0; i < fields.Length; i++) {
          (sheet.Cells[row, target.Column + i + 1] as Excel.Range).Value = fields[i];
        }
        row++;
      }
      // Each formula quotes the CUSIP, the comma-joined field ids and the date string, e.g.
      // =BV_LoadBond("X","a,b","") when no date is set. Formulas fill only the target column, one
      // row per CUSIP in list order.
      foreach (object cusip in P3_selectedCusips.Items) {
        (sheet.Cells[row, target.Column] as Excel.Range).Value = "=BV_LoadBond(\"" + cusip + "\",\""
          + String.Join(",", fields) + "\",\"" + date + "\")";
        row++;
      }
      // Bulk mode is switched off before Calculate; reversing the two would leave the add-in in
      // bulk mode during the recalculation.
      AddinModule.CurrentInstance.setBulkAdd(false);
      app.Calculate();
    }
    #endregion

    private void P2_searchBox_KeyPress(object sender, KeyPressEventArgs e) {
      // on enter key, do the seach
      if (e.KeyChar == (char)Keys.Enter) {
        // Enter runs the same search as the magnifier button.
        this._doFieldSearch();
      }
    }

    /// <summary>
    /// Takes a string of comma seperated RenmeRia Fields from 
    /// CSL save and loads them into the selected fields box
    /// </summary>
    /// <param name="fields"></param>
    public void loadSelectedFieldsFromCSL(string fields) {
      // Splits on commas with no trimming, so " a" keeps its leading space, and an empty string
      // yields one empty item.
      string[] fieldArr = fields.Split(',');
      
      // empty out existing selections
      P2_selectedFields.Items.Clear();
      // Only the list box is reset. The available grid is not rebuilt here, so loaded ids can
      // still appear there until the next search.
      foreach (string field in fieldArr) {
        // the 255 char restriction only exists in pre excel2010
        if (AddinModule.CurrentInstance.HostMajorVersion < 14) {
          // Applies the same pre-2010 length rule as _addSelectedFields, but ids that don't fit
          // are dropped silently, with no limit window.
          string[] existingArr = new string[P2_selectedFields.Items.Count];
          P2_selectedFields.Items.CopyTo(existingArr, 0);

          if (String.Join(",", existingArr).Length + field.Length + 1 > 255) {
            continue;
          }
        }

        P2_selectedFields.Items.Add(field);
        // In this file, loading the estimated price field is the only thing that reveals the
        // historical date group and sets the date format that doFunctionInsert tests. The date
        // starts at the current date.
        if (field == "renmeria_estimated_price") {
          this.hepDate.CustomFormat = "MM/dd/yyyy";
          this.hepDate.Value = DateTime.Now;
          this.hepGroup.Visible = true;
        }
      }
    }

    private void contentP1_Paint(object sender, PaintEventArgs e) {

    }

    private void P1_DisplayHeader_CheckedChanged(object sender, EventArgs e) {
      // Stored on the add-in so the next wizard's load handler can restore it.
      AddinModule.CurrentInstance.wizHeaderChecked = P1_DisplayHeader.Checked;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      // Standard designer cleanup of the component container before the base form disposes its
      // controls.
      if (disposing) {
        if (components != null) {
          components.Dispose();
        }
      }

      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizWin));
      this.headerPanel = new System.Windows.Forms.Panel();
      this.wizHelpBtn = new System.Windows.Forms.PictureBox();
      this.headerLbl = new System.Windows.Forms.Label();
      this.step1Panel = new System.Windows.Forms.Panel();
      this.step1LBL = new System.Windows.Forms.Label();
      this.step2Panel = new System.Windows.Forms.Panel();
      this.step2Lbl = new System.Windows.Forms.Label();
      this.step3Panel = new System.Windows.Forms.Panel();
      this.step3LBL = new System.Windows.Forms.Label();
      this.footerPanel = new System.Windows.Forms.Panel();
      this.prevBtn = new System.Windows.Forms.Button();
      this.nextBtn = new System.Windows.Forms.Button();
      this.cancelBtn = new System.Windows.Forms.Button();
      this.contentP1 = new System.Windows.Forms.Panel();
      this.hepGroup = new System.Windows.Forms.GroupBox();
      this.hepLabel = new System.Windows.Forms.Label();
      this.hepDate = new System.Windows.Forms.DateTimePicker();
      this.hepDescBox = new System.Windows.Forms.RichTextBox();
      this.P1_DisplayHeader = new System.Windows.Forms.CheckBox();
      this.P1_selectedCusips = new System.Windows.Forms.ListBox();
      this.P1_errorBox = new System.Windows.Forms.RichTextBox();
      this.P1_instructionBox = new System.Windows.Forms.RichTextBox();
      this.P1_CUSIP_Highlight = new System.Windows.Forms.Panel();
      this.P1_cusipLbl = new System.Windows.Forms.Label();
      this.contentP2 = new System.Windows.Forms.Panel();
      this.P2_selectedFields = new System.Windows.Forms.ListBox();
      this.P2_selectedFieldLbl = new System.Windows.Forms.Label();
      this.P2_availableFields = new System.Windows.Forms.DataGridView();
      this.fieldId = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.fieldDesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Premium = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.P2_back = new System.Windows.Forms.Button();
      this.P2_forward = new System.Windows.Forms.Button();
      this.P2_backAll = new System.Windows.Forms.Button();
      this.P2_forwardAll = new System.Windows.Forms.Button();
      this.P2_searchBtn = new System.Windows.Forms.Button();
      this.P2_searchBox = new System.Windows.Forms.TextBox();
      this.P2_InstructionsText = new System.Windows.Forms.RichTextBox();
      this.P2_availFieldsLbl = new System.Windows.Forms.Label();
      this.contentP3 = new System.Windows.Forms.Panel();
      this.cellSelectBtn = new System.Windows.Forms.Button();
      this.P3_cellLocation = new System.Windows.Forms.TextBox();
      this.P3_instructionsLbl = new System.Windows.Forms.Label();
      this.P3_selectedFieldsLbl = new System.Windows.Forms.Label();
      this.P3_selectedFields = new System.Windows.Forms.ListBox();
      this.P3_selectCusipsLBL = new System.Windows.Forms.Label();
      this.P3_selectedCusips = new System.Windows.Forms.ListBox();
      this.headerPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.wizHelpBtn)).BeginInit();
      this.step1Panel.SuspendLayout();
      this.step2Panel.SuspendLayout();
      this.step3Panel.SuspendLayout();
      this.footerPanel.SuspendLayout();
      this.contentP1.SuspendLayout();
      this.hepGroup.SuspendLayout();
      this.contentP2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.P2_availableFields)).BeginInit();
      this.contentP3.SuspendLayout();
      this.SuspendLayout();
      // 
      // headerPanel
      // 
      this.headerPanel.BackColor = SystemColors.ActiveCaption;
      this.headerPanel.Controls.Add(this.wizHelpBtn);
      this.headerPanel.Controls.Add(this.headerLbl);
      this.headerPanel.Location = new System.Drawing.Point(-9, -2);
      this.headerPanel.Name = "headerPanel";
      this.headerPanel.Size = new System.Drawing.Size(568, 53);
      this.headerPanel.TabIndex = 0;
      // 
      // wizHelpBtn
      // 
      this.wizHelpBtn.BackColor = System.Drawing.Color.Transparent;
      this.wizHelpBtn.Image = global::RenmeRia.Properties.Resources.help16;
      this.wizHelpBtn.Location = new System.Drawing.Point(538, 21);
      this.wizHelpBtn.Name = "wizHelpBtn";
      this.wizHelpBtn.Size = new System.Drawing.Size(16, 16);
      this.wizHelpBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
      this.wizHelpBtn.TabIndex = 2;
      this.wizHelpBtn.TabStop = false;
      this.wizHelpBtn.Click += new System.EventHandler(this.wizHelpBtn_Click);
      // 
      // headerLbl
      // 
      this.headerLbl.AutoSize = true;
      this.headerLbl.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.headerLbl.Location = new System.Drawing.Point(12, 15);
      this.headerLbl.Name = "headerLbl";
      this.headerLbl.Size = new System.Drawing.Size(270, 25);
      this.headerLbl.TabIndex = 0;
      this.headerLbl.Text = "RenmeRia Function Wizard";
      // 
      // step1Panel
      // 
      this.step1Panel.BackColor = System.Drawing.Color.LightGreen;
      this.step1Panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.step1Panel.Controls.Add(this.step1LBL);
      this.step1Panel.Location = new System.Drawing.Point(-1, 51);
      this.step1Panel.Name = "step1Panel";
      this.step1Panel.Size = new System.Drawing.Size(187, 28);
      this.step1Panel.TabIndex = 1;
      // 
      // step1LBL
      // 
      this.step1LBL.AutoSize = true;
      this.step1LBL.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.step1LBL.Location = new System.Drawing.Point(37, 6);
      this.step1LBL.Name = "step1LBL";
      this.step1LBL.Size = new System.Drawing.Size(109, 16);
      this.step1LBL.TabIndex = 0;
      this.step1LBL.Text = "1. Select CUSIPs";
      // 
      // step2Panel
      // 
      this.step2Panel.BackColor = System.Drawing.Color.WhiteSmoke;
      this.step2Panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.step2Panel.Controls.Add(this.step2Lbl);
      this.step2Panel.Location = new System.Drawing.Point(185, 51);
      this.step2Panel.Name = "step2Panel";
      this.step2Panel.Size = new System.Drawing.Size(187, 28);
      this.step2Panel.TabIndex = 2;
      // 
      // step2Lbl
      // 
      this.step2Lbl.AutoSize = true;
      this.step2Lbl.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.step2Lbl.Location = new System.Drawing.Point(43, 6);
      this.step2Lbl.Name = "step2Lbl";
      this.step2Lbl.Size = new System.Drawing.Size(99, 16);
      this.step2Lbl.TabIndex = 0;
      this.step2Lbl.Text = "2. Select Fields";
      // 
      // step3Panel
      // 
      this.step3Panel.BackColor = System.Drawing.Color.WhiteSmoke;
      this.step3Panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.step3Panel.Controls.Add(this.step3LBL);
      this.step3Panel.Location = new System.Drawing.Point(371, 51);
      this.step3Panel.Name = "step3Panel";
      this.step3Panel.Size = new System.Drawing.Size(187, 28);
      this.step3Panel.TabIndex = 3;
      // 
      // step3LBL
      // 
      this.step3LBL.AutoSize = true;
      this.step3LBL.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.step3LBL.Location = new System.Drawing.Point(57, 6);
      this.step3LBL.Name = "step3LBL";
      this.step3LBL.Size = new System.Drawing.Size(66, 16);
      this.step3LBL.TabIndex = 0;
      this.step3LBL.Text = "3. Confirm";
      // 
      // footerPanel
      // 
      this.footerPanel.BackColor = SystemColors.ButtonFace;
      this.footerPanel.Controls.Add(this.prevBtn);
      this.footerPanel.Controls.Add(this.nextBtn);
      this.footerPanel.Controls.Add(this.cancelBtn);
      this.footerPanel.Location = new System.Drawing.Point(-9, 325);
      this.footerPanel.Name = "footerPanel";
      this.footerPanel.Size = new System.Drawing.Size(568, 47);
      this.footerPanel.TabIndex = 5;
      this.footerPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.footerPanel_Paint);
      // 
      // prevBtn
      // 
      this.prevBtn.Enabled = false;
      this.prevBtn.Location = new System.Drawing.Point(400, 13);
      this.prevBtn.Name = "prevBtn";
      this.prevBtn.Size = new System.Drawing.Size(75, 23);
      this.prevBtn.TabIndex = 2;
      this.prevBtn.Text = "Previous";
      this.prevBtn.UseVisualStyleBackColor = true;
      this.prevBtn.Click += new System.EventHandler(this.prevBtn_Click);
      // 
      // nextBtn
      // 
      this.nextBtn.Enabled = false;
      this.nextBtn.Location = new System.Drawing.Point(481, 13);
      this.nextBtn.Name = "nextBtn";
      this.nextBtn.Size = new System.Drawing.Size(75, 23);
      this.nextBtn.TabIndex = 1;
      this.nextBtn.Text = "Next";
      this.nextBtn.UseVisualStyleBackColor = true;
      this.nextBtn.Click += new System.EventHandler(this.nextBtn_Click);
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
      // contentP1
      // 
      this.contentP1.Controls.Add(this.hepGroup);
      this.contentP1.Controls.Add(this.P1_DisplayHeader);
      this.contentP1.Controls.Add(this.P1_selectedCusips);
      this.contentP1.Controls.Add(this.P1_errorBox);
      this.contentP1.Controls.Add(this.P1_instructionBox);
      this.contentP1.Controls.Add(this.P1_CUSIP_Highlight);
      this.contentP1.Controls.Add(this.P1_cusipLbl);
      this.contentP1.Location = new System.Drawing.Point(-1, 79);
      this.contentP1.Name = "contentP1";
      this.contentP1.Size = new System.Drawing.Size(560, 246);
      this.contentP1.TabIndex = 6;
      this.contentP1.Paint += new System.Windows.Forms.PaintEventHandler(this.contentP1_Paint);
      // 
      // hepGroup
      // 
      this.hepGroup.Controls.Add(this.hepLabel);
      this.hepGroup.Controls.Add(this.hepDate);
      this.hepGroup.Controls.Add(this.hepDescBox);
      this.hepGroup.Location = new System.Drawing.Point(6, 123);
      this.hepGroup.Name = "hepGroup";
      this.hepGroup.Size = new System.Drawing.Size(339, 81);
      this.hepGroup.TabIndex = 13;
      this.hepGroup.TabStop = false;
      this.hepGroup.Text = "Historical Estimated Price";
      this.hepGroup.Visible = false;
      // 
      // hepLabel
      // 
      this.hepLabel.AutoSize = true;
      this.hepLabel.Location = new System.Drawing.Point(4, 51);
      this.hepLabel.Name = "hepLabel";
      this.hepLabel.Size = new System.Drawing.Size(155, 13);
      this.hepLabel.TabIndex = 18;
      this.hepLabel.Text = "Historical Estimated Price Date:";
      // 
      // hepDate
      // 
      this.hepDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.hepDate.Location = new System.Drawing.Point(161, 48);
      this.hepDate.MinDate = new DateTime(1990, 1, 1, 0, 0, 0, 0);
      this.hepDate.Name = "hepDate";
      this.hepDate.Size = new System.Drawing.Size(100, 20);
      this.hepDate.TabIndex = 17;
      // 
      // hepDescBox
      // 
      this.hepDescBox.BackColor = System.Drawing.Color.White;
      this.hepDescBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.hepDescBox.Location = new System.Drawing.Point(6, 17);
      this.hepDescBox.Name = "hepDescBox";
      this.hepDescBox.ReadOnly = true;
      this.hepDescBox.Size = new System.Drawing.Size(325, 30);
      this.hepDescBox.TabIndex = 16;
      this.hepDescBox.Text = "Select a date below to include the historical estimated price for the selected CU" +
    "SIPs";
      // 
      // P1_DisplayHeader
      // 
      this.P1_DisplayHeader.AutoSize = true;
      this.P1_DisplayHeader.Checked = true;
      this.P1_DisplayHeader.CheckState = System.Windows.Forms.CheckState.Checked;
      this.P1_DisplayHeader.Location = new System.Drawing.Point(6, 219);
      this.P1_DisplayHeader.Name = "P1_DisplayHeader";
      this.P1_DisplayHeader.Size = new System.Drawing.Size(205, 17);
      this.P1_DisplayHeader.TabIndex = 12;
      this.P1_DisplayHeader.Text = "Display column headers in the first line";
      this.P1_DisplayHeader.UseVisualStyleBackColor = true;
      this.P1_DisplayHeader.CheckedChanged += new System.EventHandler(this.P1_DisplayHeader_CheckedChanged);
      // 
      // P1_selectedCusips
      // 
      this.P1_selectedCusips.FormattingEnabled = true;
      this.P1_selectedCusips.Location = new System.Drawing.Point(377, 24);
      this.P1_selectedCusips.Name = "P1_selectedCusips";
      this.P1_selectedCusips.SelectionMode = System.Windows.Forms.SelectionMode.None;
      this.P1_selectedCusips.Size = new System.Drawing.Size(171, 212);
      this.P1_selectedCusips.TabIndex = 7;
      this.P1_selectedCusips.Enter += new System.EventHandler(this.P1_selectedCusips_Enter);
      this.P1_selectedCusips.KeyDown += new System.Windows.Forms.KeyEventHandler(this.P1_selectedCusips_KeyDown);
      this.P1_selectedCusips.Leave += new System.EventHandler(this.P1_selectedCusips_Leave);
      // 
      // P1_errorBox
      // 
      this.P1_errorBox.BackColor = System.Drawing.Color.White;
      this.P1_errorBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.P1_errorBox.Location = new System.Drawing.Point(3, 68);
      this.P1_errorBox.Name = "P1_errorBox";
      this.P1_errorBox.ReadOnly = true;
      this.P1_errorBox.Size = new System.Drawing.Size(342, 49);
      this.P1_errorBox.TabIndex = 8;
      this.P1_errorBox.Text = "";
      // 
      // P1_instructionBox
      // 
      this.P1_instructionBox.BackColor = System.Drawing.Color.White;
      this.P1_instructionBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.P1_instructionBox.Location = new System.Drawing.Point(5, 10);
      this.P1_instructionBox.Name = "P1_instructionBox";
      this.P1_instructionBox.ReadOnly = true;
      this.P1_instructionBox.Size = new System.Drawing.Size(345, 55);
      this.P1_instructionBox.TabIndex = 5;
      this.P1_instructionBox.Text = resources.GetString("P1_instructionBox.Text");
      // 
      // P1_CUSIP_Highlight
      // 
      this.P1_CUSIP_Highlight.Location = new System.Drawing.Point(373, 20);
      this.P1_CUSIP_Highlight.Name = "P1_CUSIP_Highlight";
      this.P1_CUSIP_Highlight.Size = new System.Drawing.Size(179, 220);
      this.P1_CUSIP_Highlight.TabIndex = 10;
      // 
      // P1_cusipLbl
      // 
      this.P1_cusipLbl.AutoSize = true;
      this.P1_cusipLbl.Location = new System.Drawing.Point(374, 5);
      this.P1_cusipLbl.Name = "P1_cusipLbl";
      this.P1_cusipLbl.Size = new System.Drawing.Size(91, 13);
      this.P1_cusipLbl.TabIndex = 11;
      this.P1_cusipLbl.Text = "Selected CUSIPS";
      // 
      // contentP2
      // 
      this.contentP2.BackColor = System.Drawing.Color.White;
      this.contentP2.Controls.Add(this.P2_selectedFields);
      this.contentP2.Controls.Add(this.P2_selectedFieldLbl);
      this.contentP2.Controls.Add(this.P2_availableFields);
      this.contentP2.Controls.Add(this.P2_back);
      this.contentP2.Controls.Add(this.P2_forward);
      this.contentP2.Controls.Add(this.P2_backAll);
      this.contentP2.Controls.Add(this.P2_forwardAll);
      this.contentP2.Controls.Add(this.P2_searchBtn);
      this.contentP2.Controls.Add(this.P2_searchBox);
      this.contentP2.Controls.Add(this.P2_InstructionsText);
      this.contentP2.Controls.Add(this.P2_availFieldsLbl);
      this.contentP2.Location = new System.Drawing.Point(-4, 79);
      this.contentP2.Name = "contentP2";
      this.contentP2.Size = new System.Drawing.Size(560, 246);
      this.contentP2.TabIndex = 1;
      this.contentP2.Visible = false;
      // 
      // P2_selectedFields
      // 
      this.P2_selectedFields.FormattingEnabled = true;
      this.P2_selectedFields.Location = new System.Drawing.Point(336, 89);
      this.P2_selectedFields.Name = "P2_selectedFields";
      this.P2_selectedFields.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
      this.P2_selectedFields.Size = new System.Drawing.Size(215, 147);
      this.P2_selectedFields.TabIndex = 9;
      this.P2_selectedFields.DoubleClick += new System.EventHandler(this.P2_selectedFields_DoubleClick);
      // 
      // P2_selectedFieldLbl
      // 
      this.P2_selectedFieldLbl.AutoSize = true;
      this.P2_selectedFieldLbl.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.P2_selectedFieldLbl.Location = new System.Drawing.Point(333, 66);
      this.P2_selectedFieldLbl.Name = "P2_selectedFieldLbl";
      this.P2_selectedFieldLbl.Size = new System.Drawing.Size(118, 20);
      this.P2_selectedFieldLbl.TabIndex = 10;
      this.P2_selectedFieldLbl.Text = "Selected Fields";
      // 
      // P2_availableFields
      // 
      this.P2_availableFields.AllowUserToAddRows = false;
      this.P2_availableFields.AllowUserToDeleteRows = false;
      this.P2_availableFields.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
      this.P2_availableFields.BackgroundColor = System.Drawing.Color.White;
      this.P2_availableFields.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.P2_availableFields.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
      this.P2_availableFields.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.P2_availableFields.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.fieldId,
            this.fieldDesc,
            this.Premium});
      this.P2_availableFields.Location = new System.Drawing.Point(12, 89);
      this.P2_availableFields.Name = "P2_availableFields";
      this.P2_availableFields.ReadOnly = true;
      this.P2_availableFields.RowHeadersVisible = false;
      this.P2_availableFields.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.P2_availableFields.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.P2_availableFields.Size = new System.Drawing.Size(288, 147);
      this.P2_availableFields.TabIndex = 2;
      this.P2_availableFields.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.P2_availableFields_CellDoubleClick);
      // 
      // fieldId
      // 
      this.fieldId.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.fieldId.HeaderText = "Data Field";
      this.fieldId.Name = "fieldId";
      this.fieldId.ReadOnly = true;
      // 
      // fieldDesc
      // 
      this.fieldDesc.HeaderText = "Description";
      this.fieldDesc.Name = "fieldDesc";
      this.fieldDesc.ReadOnly = true;
      // 
      // Premium
      // 
      this.Premium.HeaderText = "Premium";
      this.Premium.Name = "Premium";
      this.Premium.ReadOnly = true;
      this.Premium.Visible = false;
      // 
      // P2_back
      // 
      this.P2_back.Image = global::RenmeRia.Properties.Resources.back;
      this.P2_back.Location = new System.Drawing.Point(306, 166);
      this.P2_back.Name = "P2_back";
      this.P2_back.Size = new System.Drawing.Size(24, 24);
      this.P2_back.TabIndex = 8;
      this.P2_back.UseVisualStyleBackColor = true;
      this.P2_back.Click += new System.EventHandler(this.P2_back_Click);
      // 
      // P2_forward
      // 
      this.P2_forward.Image = global::RenmeRia.Properties.Resources.forward;
      this.P2_forward.Location = new System.Drawing.Point(306, 136);
      this.P2_forward.Name = "P2_forward";
      this.P2_forward.Size = new System.Drawing.Size(24, 24);
      this.P2_forward.TabIndex = 7;
      this.P2_forward.UseVisualStyleBackColor = true;
      this.P2_forward.Click += new System.EventHandler(this.P2_forward_Click);
      // 
      // P2_backAll
      // 
      this.P2_backAll.Image = global::RenmeRia.Properties.Resources.backall;
      this.P2_backAll.Location = new System.Drawing.Point(306, 213);
      this.P2_backAll.Name = "P2_backAll";
      this.P2_backAll.Size = new System.Drawing.Size(24, 24);
      this.P2_backAll.TabIndex = 6;
      this.P2_backAll.UseVisualStyleBackColor = true;
      this.P2_backAll.Click += new System.EventHandler(this.P2_backAll_Click);
      // 
      // P2_forwardAll
      // 
      this.P2_forwardAll.Image = global::RenmeRia.Properties.Resources.forwardall;
      this.P2_forwardAll.Location = new System.Drawing.Point(306, 88);
      this.P2_forwardAll.Name = "P2_forwardAll";
      this.P2_forwardAll.Size = new System.Drawing.Size(24, 24);
      this.P2_forwardAll.TabIndex = 5;
      this.P2_forwardAll.UseVisualStyleBackColor = true;
      this.P2_forwardAll.Click += new System.EventHandler(this.P2_forwardAll_Click);
      // 
      // P2_searchBtn
      // 
      this.P2_searchBtn.Image = global::RenmeRia.Properties.Resources.magnifier;
      this.P2_searchBtn.Location = new System.Drawing.Point(275, 37);
      this.P2_searchBtn.Name = "P2_searchBtn";
      this.P2_searchBtn.Size = new System.Drawing.Size(25, 23);
      this.P2_searchBtn.TabIndex = 4;
      this.P2_searchBtn.UseVisualStyleBackColor = true;
      this.P2_searchBtn.Click += new System.EventHandler(this.P2_searchBtn_Click);
      // 
      // P2_searchBox
      // 
      this.P2_searchBox.BackColor = System.Drawing.Color.WhiteSmoke;
      this.P2_searchBox.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
      this.P2_searchBox.Location = new System.Drawing.Point(13, 38);
      this.P2_searchBox.Name = "P2_searchBox";
      this.P2_searchBox.Size = new System.Drawing.Size(256, 20);
      this.P2_searchBox.TabIndex = 10;
      this.P2_searchBox.Text = "Search Available Fields";
      this.P2_searchBox.Enter += new System.EventHandler(this.P2_searchBox_Enter);
      this.P2_searchBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.P2_searchBox_KeyPress);
      this.P2_searchBox.Leave += new System.EventHandler(this.P2_searchBox_Leave);
      // 
      // P2_InstructionsText
      // 
      this.P2_InstructionsText.BackColor = System.Drawing.Color.White;
      this.P2_InstructionsText.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.P2_InstructionsText.Location = new System.Drawing.Point(13, 3);
      this.P2_InstructionsText.Name = "P2_InstructionsText";
      this.P2_InstructionsText.ReadOnly = true;
      this.P2_InstructionsText.Size = new System.Drawing.Size(534, 28);
      this.P2_InstructionsText.TabIndex = 0;
      this.P2_InstructionsText.Text = "Lorem ipsum dolor sit amet, consectetur adipiscing elit. Integer libero neque, fr" +
    "ingilla euismod interdum a, sagittis in sem. ";
      // 
      // P2_availFieldsLbl
      // 
      this.P2_availFieldsLbl.AutoSize = true;
      this.P2_availFieldsLbl.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.P2_availFieldsLbl.Location = new System.Drawing.Point(10, 68);
      this.P2_availFieldsLbl.Name = "P2_availFieldsLbl";
      this.P2_availFieldsLbl.Size = new System.Drawing.Size(118, 20);
      this.P2_availFieldsLbl.TabIndex = 3;
      this.P2_availFieldsLbl.Text = "Available Fields";
      // 
      // contentP3
      // 
      this.contentP3.Controls.Add(this.cellSelectBtn);
      this.contentP3.Controls.Add(this.P3_cellLocation);
      this.contentP3.Controls.Add(this.P3_instructionsLbl);
      this.contentP3.Controls.Add(this.P3_selectedFieldsLbl);
      this.contentP3.Controls.Add(this.P3_selectedFields);
      this.contentP3.Controls.Add(this.P3_selectCusipsLBL);
      this.contentP3.Controls.Add(this.P3_selectedCusips);
      this.contentP3.Location = new System.Drawing.Point(-3, 79);
      this.contentP3.Name = "contentP3";
      this.contentP3.Size = new System.Drawing.Size(560, 245);
      this.contentP3.TabIndex = 11;
      this.contentP3.Visible = false;
      // 
      // cellSelectBtn
      // 
      this.cellSelectBtn.BackColor = System.Drawing.Color.White;
      this.cellSelectBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.cellSelectBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.cellSelectBtn.ForeColor = System.Drawing.Color.WhiteSmoke;
      this.cellSelectBtn.Image = global::RenmeRia.Properties.Resources.grid;
      this.cellSelectBtn.Location = new System.Drawing.Point(496, 57);
      this.cellSelectBtn.Name = "cellSelectBtn";
      this.cellSelectBtn.Size = new System.Drawing.Size(24, 21);
      this.cellSelectBtn.TabIndex = 6;
      this.cellSelectBtn.UseVisualStyleBackColor = false;
      this.cellSelectBtn.Click += new System.EventHandler(this.cellSelectBtn_Click);
      // 
      // P3_cellLocation
      // 
      this.P3_cellLocation.Location = new System.Drawing.Point(306, 58);
      this.P3_cellLocation.Name = "P3_cellLocation";
      this.P3_cellLocation.ReadOnly = true;
      this.P3_cellLocation.Size = new System.Drawing.Size(190, 20);
      this.P3_cellLocation.TabIndex = 5;
      // 
      // P3_instructionsLbl
      // 
      this.P3_instructionsLbl.AutoSize = true;
      this.P3_instructionsLbl.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.P3_instructionsLbl.Location = new System.Drawing.Point(303, 38);
      this.P3_instructionsLbl.Name = "P3_instructionsLbl";
      this.P3_instructionsLbl.Size = new System.Drawing.Size(216, 16);
      this.P3_instructionsLbl.TabIndex = 4;
      this.P3_instructionsLbl.Text = "Select location for bond information";
      // 
      // P3_selectedFieldsLbl
      // 
      this.P3_selectedFieldsLbl.AutoSize = true;
      this.P3_selectedFieldsLbl.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
      this.P3_selectedFieldsLbl.Location = new System.Drawing.Point(150, 18);
      this.P3_selectedFieldsLbl.Name = "P3_selectedFieldsLbl";
      this.P3_selectedFieldsLbl.Size = new System.Drawing.Size(106, 15);
      this.P3_selectedFieldsLbl.TabIndex = 3;
      this.P3_selectedFieldsLbl.Text = "Selected Fields";
      // 
      // P3_selectedFields
      // 
      this.P3_selectedFields.FormattingEnabled = true;
      this.P3_selectedFields.Location = new System.Drawing.Point(153, 38);
      this.P3_selectedFields.Name = "P3_selectedFields";
      this.P3_selectedFields.Size = new System.Drawing.Size(139, 199);
      this.P3_selectedFields.TabIndex = 2;
      // 
      // P3_selectCusipsLBL
      // 
      this.P3_selectCusipsLBL.AutoSize = true;
      this.P3_selectCusipsLBL.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
      this.P3_selectCusipsLBL.Location = new System.Drawing.Point(5, 18);
      this.P3_selectCusipsLBL.Name = "P3_selectCusipsLBL";
      this.P3_selectCusipsLBL.Size = new System.Drawing.Size(115, 15);
      this.P3_selectCusipsLBL.TabIndex = 1;
      this.P3_selectCusipsLBL.Text = "Selected CUSIPs";
      // 
      // P3_selectedCusips
      // 
      this.P3_selectedCusips.FormattingEnabled = true;
      this.P3_selectedCusips.Location = new System.Drawing.Point(8, 38);
      this.P3_selectedCusips.Name = "P3_selectedCusips";
      this.P3_selectedCusips.Size = new System.Drawing.Size(139, 199);
      this.P3_selectedCusips.TabIndex = 0;
      // 
      // WizWin
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.ClientSize = new System.Drawing.Size(555, 371);
      this.Controls.Add(this.footerPanel);
      this.Controls.Add(this.step3Panel);
      this.Controls.Add(this.step2Panel);
      this.Controls.Add(this.step1Panel);
      this.Controls.Add(this.headerPanel);
      this.Controls.Add(this.contentP1);
      this.Controls.Add(this.contentP3);
      this.Controls.Add(this.contentP2);
      this.Cursor = System.Windows.Forms.Cursors.Hand;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "WizWin";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "RenmeRia Function Wizard";
      this.TopMost = true;
      this.Load += new System.EventHandler(this.WizWin_Load);
      this.headerPanel.ResumeLayout(false);
      this.headerPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.wizHelpBtn)).EndInit();
      this.step1Panel.ResumeLayout(false);
      this.step1Panel.PerformLayout();
      this.step2Panel.ResumeLayout(false);
      this.step2Panel.PerformLayout();
      this.step3Panel.ResumeLayout(false);
      this.step3Panel.PerformLayout();
      this.footerPanel.ResumeLayout(false);
      this.contentP1.ResumeLayout(false);
      this.contentP1.PerformLayout();
      this.hepGroup.ResumeLayout(false);
      this.hepGroup.PerformLayout();
      this.contentP2.ResumeLayout(false);
      this.contentP2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.P2_availableFields)).EndInit();
      this.contentP3.ResumeLayout(false);
      this.contentP3.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion
  }
}
