// Stand-in for Microsoft Excel's main window, used because Excel is not available here: a File menu, the add-ins'
// bars, a name box and formula bar, a grid of the active sheet (A..Z, rows 1..200) and sheet tabs.
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.Office.Interop.Excel
{
    public class ExcelWindow : Form
    {
        const int Rows = 200, Columns = 26;
        readonly _Application app;
        readonly Panel addinHost = new Panel { Dock = DockStyle.Top, Height = 0 };
        readonly TextBox nameBox = new TextBox { ReadOnly = true, Dock = DockStyle.Left, Width = 80 };
        readonly TextBox formulaBar = new TextBox { ReadOnly = true, Dock = DockStyle.Fill };
        readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
            AllowUserToResizeRows = false, SelectionMode = DataGridViewSelectionMode.CellSelect, RowHeadersWidth = 50,
        };
        readonly ToolStrip tabs = new ToolStrip { Dock = DockStyle.Bottom, GripStyle = ToolStripGripStyle.Hidden };
        _Worksheet shown;       // the sheet the grid shows
        bool syncing;           // the grid selection is being set from the model, or the model from the grid
        string editStart;       // the text a cell edit began with
        (int, int)? dragFrom;   // the grid cell where a mouse drag began

        public ExcelWindow(_Application app)
        {
            this.app = app;
            Text = "Excel";
            Size = new Size(1240, 720); // wide enough for the whole RenmeRia ribbon tab and toolbar (Help, About Us, Logout)

            var menu = new MenuStrip();
            var file = new ToolStripMenuItem("File");
            file.DropDownItems.Add("New Workbook", null, (s, e) => app.Workbooks.Add());
            file.DropDownItems.Add("Close Workbook", null, (s, e) => app.ActiveWorkbook?.Close());
            menu.Items.Add(file);
            MainMenuStrip = menu;

            var cellBar = new Panel { Dock = DockStyle.Top, Height = nameBox.PreferredHeight };
            cellBar.Controls.Add(formulaBar);
            cellBar.Controls.Add(nameBox);

            for (int c = 1; c <= Columns; c++)
                grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = Range.ColumnName(c), SortMode = DataGridViewColumnSortMode.NotSortable, Width = 80 });
            grid.RowCount = Rows;
            for (int r = 0; r < Rows; r++) grid.Rows[r].HeaderCell.Value = "   " + (r + 1); // clear of the current-row arrow
            grid.SelectionChanged += (s, e) => GridSelectionChanged();
            grid.CellBeginEdit += (s, e) =>
            {
                editStart = FormulaText(shown.Get(e.RowIndex + 1, e.ColumnIndex + 1, false));
                grid[e.ColumnIndex, e.RowIndex].Value = editStart;
            };
            grid.CellEndEdit += (s, e) => CommitEdit(e.RowIndex, e.ColumnIndex);
            // Mono: Escape ends the edit without CellEndEdit and leaves the grid without focus; a click does not focus it.
            grid.EditingControlShowing += (s, e) => { e.Control.PreviewKeyDown -= EditKey; e.Control.PreviewKeyDown += EditKey; };
            grid.CellMouseDown += (s, e) =>
            {
                if (!grid.Focused && !grid.IsCurrentCellInEditMode) grid.Focus();
                dragFrom = e.Button == MouseButtons.Left && e.RowIndex >= 0 && e.ColumnIndex >= 0 && ModifierKeys == Keys.None
                    ? (e.RowIndex, e.ColumnIndex) : ((int, int)?)null;
            };
            // Mono: dragging does not extend the selection, so it is done here.
            grid.CellMouseEnter += (s, e) =>
            {
                if (dragFrom == null || MouseButtons != MouseButtons.Left || e.RowIndex < 0 || e.ColumnIndex < 0) return;
                var (r, c) = dragFrom.Value;
                SelectInGrid(Math.Min(r, e.RowIndex) + 1, Math.Min(c, e.ColumnIndex) + 1, Math.Max(r, e.RowIndex) + 1, Math.Max(c, e.ColumnIndex) + 1, false);
                GridSelectionChanged();
            };

            // Docked in reverse order of adding: the menu is outermost, then the add-in bars, then the cell bar.
            Controls.Add(grid);
            Controls.Add(tabs);
            Controls.Add(cellBar);
            Controls.Add(addinHost);
            Controls.Add(menu);

            Action changed = () => OnUi(RefreshAll);
            Action<_Worksheet, int, int, int, int> cellsChanged = (sh, r1, c1, r2, c2) => OnUi(() => RefreshCells(sh, r1, c1, r2, c2));
            app.Changed += changed;
            app.CellsChanged += cellsChanged;
            FormClosed += (s, e) => { app.Changed -= changed; app.CellsChanged -= cellsChanged; };
            VisibleChanged += (s, e) => LayoutAddins();
            RefreshAll();
        }

        /// <summary>Docks an add-in's ribbon tab or toolbar at the top, under the menu and earlier bars.</summary>
        public void AddAddinBar(Control bar)
        {
            bar.Dock = DockStyle.Top;
            addinHost.Controls.Add(bar);
            addinHost.Controls.SetChildIndex(bar, 0);
            bar.SizeChanged += (s, e) => LayoutAddins();
            bar.VisibleChanged += (s, e) => LayoutAddins();
            LayoutAddins();
        }

        void LayoutAddins() =>
            addinHost.Height = addinHost.Controls.Cast<Control>().Where(c => c.Visible || !Visible).Sum(c => c.Height);

        void OnUi(Action action)
        {
            if (IsDisposed) return;
            if (InvokeRequired) BeginInvoke(action);
            else action();
        }

        void RefreshAll()
        {
            var book = app.ActiveWorkbook;
            var sheet = app.ActiveSheet as _Worksheet;
            if (sheet != shown)
            {
                if (grid.IsCurrentCellInEditMode) grid.EndEdit(); // commits to the sheet it was typed on
                shown = sheet;
                Text = book == null ? "Excel" : book.Name + " - Excel";
                tabs.Items.Clear();
                foreach (_Worksheet s in book?.sheets ?? Enumerable.Empty<_Worksheet>())
                {
                    var tab = new ToolStripButton(s.Name) { Checked = s == sheet };
                    tab.Click += (o, e) => s.Activate();
                    tabs.Items.Add(tab);
                }
                RefreshCells(sheet, 1, 1, Rows, Columns);
            }
            grid.Enabled = sheet != null;
            if (sheet == null) { syncing = true; grid.ClearSelection(); syncing = false; }
            if (sheet != null && !syncing && !GridRect().Equals(SelectionRect(sheet.selection)))
                SelectInGrid(sheet.selection.r1, sheet.selection.c1, sheet.selection.r2, sheet.selection.c2, true);
            RefreshCellBar();
        }

        // Shows a selection in the grid without handing it back to the model.
        void SelectInGrid(int r1, int c1, int r2, int c2, bool setCurrent)
        {
            syncing = true;
            grid.ClearSelection();
            if (setCurrent && r1 <= Rows && c1 <= Columns) grid.CurrentCell = grid[c1 - 1, r1 - 1];
            for (int r = r1; r <= Math.Min(r2, Rows); r++)
                for (int c = c1; c <= Math.Min(c2, Columns); c++) grid[c - 1, r - 1].Selected = true;
            syncing = false;
        }

        void EditKey(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode != Keys.Escape) return;
            var cell = grid.CurrentCell;
            BeginInvoke((Action)(() =>
            {
                grid.Focus();
                if (cell != null && !cell.IsInEditMode) RefreshCells(shown, cell.RowIndex + 1, cell.ColumnIndex + 1, cell.RowIndex + 1, cell.ColumnIndex + 1);
            }));
        }

        void RefreshCells(_Worksheet sheet, int r1, int c1, int r2, int c2)
        {
            if (sheet != shown && sheet != null) return;
            for (int r = r1; r <= Math.Min(r2, Rows); r++)
                for (int c = c1; c <= Math.Min(c2, Columns); c++)
                {
                    var gridCell = grid[c - 1, r - 1];
                    if (gridCell.IsInEditMode) continue;
                    Cell cell = shown?.Get(r, c, false);
                    gridCell.Value = cell == null ? "" : Display(cell.Value, cell.NumberFormat);
                }
            RefreshCellBar();
        }

        void RefreshCellBar()
        {
            var active = app.ActiveCell;
            nameBox.Text = active == null ? "" : Range.A1(active.r1, active.c1, false);
            formulaBar.Text = active == null ? "" : FormulaText(active.sheet.Get(active.r1, active.c1, false));
        }

        // The grid's selected rectangle (bounding box of the selected cells) becomes the model's selection.
        void GridSelectionChanged()
        {
            if (syncing || shown == null) return;
            var rect = GridRect();
            if (rect == null) return;
            var (r1, c1, r2, c2) = rect.Value;
            syncing = true;
            try { new Range(shown, r1, c1, r2, c2).Select(); }
            finally { syncing = false; }
        }

        (int, int, int, int)? GridRect()
        {
            var cells = grid.SelectedCells.Cast<DataGridViewCell>().ToList();
            if (cells.Count == 0) return null;
            return (cells.Min(c => c.RowIndex) + 1, cells.Min(c => c.ColumnIndex) + 1, cells.Max(c => c.RowIndex) + 1, cells.Max(c => c.ColumnIndex) + 1);
        }

        static (int, int, int, int)? SelectionRect(Range r) => (r.r1, r.c1, Math.Min(r.r2, Rows), Math.Min(r.c2, Columns));

        // Typed text: empty clears the cell, a number is stored as double, anything else (including "=...") as given.
        void CommitEdit(int row, int column)
        {
            string text = Convert.ToString(grid[column, row].Value);
            if (shown == null) return;
            if (text != editStart)
            {
                object value = text;
                if (text == "") value = null;
                else if (double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out double d)) value = d;
                ((Range)shown.Cells[row + 1, column + 1]).Value = value;
            }
            RefreshCells(shown, row + 1, column + 1, row + 1, column + 1);
        }

        static string FormulaText(Cell cell) => cell == null ? "" : cell.Formula ?? Convert.ToString(cell.Value, CultureInfo.CurrentCulture);

        static string Display(object value, object numberFormat)
        {
            if (value is bool b) return b ? "TRUE" : "FALSE";
            string format = numberFormat as string;
            if (value is double d && !string.IsNullOrEmpty(format) && format != "General")
            {
                try
                {
                    bool date = format.IndexOfAny(new[] { 'd', 'y' }) >= 0 && format.IndexOf('0') < 0;
                    return date ? DateTime.FromOADate(d).ToString(format.Replace('m', 'M')) : d.ToString(format);
                }
                catch (Exception) { }
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }
}
