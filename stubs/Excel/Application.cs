// Stand-in for Microsoft Excel's object model (Microsoft.Office.Interop.Excel), used because Excel is not
// available here: in-memory workbooks, sheets and cells under the interop names, plus the host-side
// function registry and SheetCalculate event that the Add-in Express stand-in connects to.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public class _Application
    {
        internal readonly Dictionary<string, Func<object[], object>> functions =
            new Dictionary<string, Func<object[], object>>(StringComparer.OrdinalIgnoreCase);
        internal _Workbook active;
        internal int booksMade;

        public _Application() { Workbooks = new Workbooks(this); }

        public Workbooks Workbooks { get; }
        public _Workbook ActiveWorkbook => active;
        public object ActiveSheet => active?.ActiveSheet;
        public Range ActiveCell { get { var s = ActiveSheet as _Worksheet; return s == null ? null : s.selection.Cell(s.selection.Row, s.selection.Column); } }
        public object Selection => (ActiveSheet as _Worksheet)?.selection;

        /// <summary>The cell whose formula is being computed right now, else null.</summary>
        public Range Caller { get; private set; }

        /// <summary>Raised with the _Worksheet after its formulas were (re)computed.</summary>
        public event Action<object> SheetCalculate;

        /// <summary>Host side: adds a worksheet function, looked up case-insensitively by formulas.</summary>
        public void RegisterFunction(string name, Func<object[], object> function) { functions[name] = function; }

        /// <summary>Computes nothing; raises SheetCalculate for each sheet that holds formulas.</summary>
        public void Calculate()
        {
            foreach (var sheet in SheetsWithFormulas()) SheetCalculate?.Invoke(sheet);
        }

        /// <summary>Computes every formula in every open workbook, then raises SheetCalculate per sheet with formulas.</summary>
        public void CalculateFull()
        {
            var sheets = SheetsWithFormulas();
            foreach (var sheet in sheets)
            {
                foreach (var kv in sheet.cells.Where(kv => kv.Value.Formula != null).ToList())
                    Compute(sheet, kv.Key.Item1, kv.Key.Item2, kv.Value);
                RaiseCellsChanged(sheet, 1, 1, Range.MaxRows, Range.MaxColumns);
            }
            foreach (var sheet in sheets) SheetCalculate?.Invoke(sheet);
        }

        List<_Worksheet> SheetsWithFormulas() =>
            Workbooks.books.SelectMany(b => b.sheets).Where(s => s.cells.Values.Any(c => c.Formula != null)).ToList();

        internal void Compute(_Worksheet sheet, int row, int column, Cell cell)
        {
            Range before = Caller;
            Caller = new Range(sheet, row, column, row, column);
            try { cell.Value = Formula.Evaluate(this, sheet, cell.Formula); }
            finally { Caller = before; }
        }

        internal void RaiseSheetCalculate(_Worksheet sheet) => SheetCalculate?.Invoke(sheet);

        // Window side: Changed = workbooks, active sheet or selection changed; CellsChanged = cell contents in a rectangle.
        internal event Action Changed;
        internal event Action<_Worksheet, int, int, int, int> CellsChanged;
        internal void RaiseChanged() => Changed?.Invoke();
        internal void RaiseCellsChanged(_Worksheet s, int r1, int c1, int r2, int c2) => CellsChanged?.Invoke(s, r1, c1, r2, c2);
    }

    public class Workbooks : IEnumerable
    {
        readonly _Application app;
        internal readonly List<_Workbook> books = new List<_Workbook>();
        internal Workbooks(_Application app) { this.app = app; }

        /// <summary>A new "BookN" with Sheet1..Sheet3; it becomes the active workbook.</summary>
        public _Workbook Add()
        {
            var book = new _Workbook(app, "Book" + (++app.booksMade));
            books.Add(book);
            book.Activate();
            return book;
        }

        /// <summary>By name (case-insensitive) or 1-based number.</summary>
        public _Workbook this[object index] => Find(books, index, b => b.Name);
        public int Count => books.Count;
        public IEnumerator GetEnumerator() => books.ToList().GetEnumerator();

        internal static T Find<T>(List<T> list, object index, Func<T, string> name)
        {
            T found = index is string s ? list.FirstOrDefault(x => string.Equals(name(x), s, StringComparison.OrdinalIgnoreCase))
                : Convert.ToInt32(index) >= 1 && Convert.ToInt32(index) <= list.Count ? list[Convert.ToInt32(index) - 1] : default(T);
            if (found == null) throw new System.Runtime.InteropServices.COMException("Invalid index.", unchecked((int)0x8002000B)); // DISP_E_BADINDEX, as Excel
            return found;
        }
    }

    public class _Workbook
    {
        internal readonly _Application app;
        internal readonly List<_Worksheet> sheets = new List<_Worksheet>();
        internal _Worksheet activeSheet;

        internal _Workbook(_Application app, string name)
        {
            this.app = app;
            Name = name;
            for (int i = 1; i <= 3; i++) sheets.Add(new _Worksheet(this, "Sheet" + i));
            activeSheet = sheets[0];
            Sheets = new Sheets(sheets);
        }

        public string Name { get; }
        public Sheets Sheets { get; }
        public Sheets Worksheets => Sheets;
        public object ActiveSheet => activeSheet;
        public void Activate() { app.active = this; app.RaiseChanged(); }

        /// <summary>Closes without saving; another open workbook (or none) becomes active.</summary>
        public void Close()
        {
            app.Workbooks.books.Remove(this);
            if (app.active == this) app.active = app.Workbooks.books.LastOrDefault();
            app.RaiseChanged();
        }
    }

    public class Sheets : IEnumerable
    {
        readonly List<_Worksheet> sheets;
        internal Sheets(List<_Worksheet> sheets) { this.sheets = sheets; }

        /// <summary>By name (case-insensitive) or 1-based number.</summary>
        public object this[object index] => Workbooks.Find(sheets, index, s => s.Name);
        public int Count => sheets.Count;
        public IEnumerator GetEnumerator() => sheets.ToList().GetEnumerator();
    }

    public class _Worksheet
    {
        internal readonly _Workbook book;
        internal readonly Dictionary<(int, int), Cell> cells = new Dictionary<(int, int), Cell>();
        internal Range selection;

        internal _Worksheet(_Workbook book, string name)
        {
            this.book = book;
            Name = name;
            selection = new Range(this, 1, 1, 1, 1);
        }

        public string Name { get; }
        public object Parent => book;
        public Range Cells => new Range(this, 1, 1, Range.MaxRows, Range.MaxColumns);

        /// <summary>"D2", "$D$2", "A1:C3"; with Cell2, the rectangle spanning both.</summary>
        public Range get_Range(object Cell1, object Cell2 = null)
        {
            Range a = Cell1 as Range ?? Range.Parse(this, Convert.ToString(Cell1));
            if (Cell2 == null) return a;
            Range b = Cell2 as Range ?? Range.Parse(this, Convert.ToString(Cell2));
            return new Range(this, Math.Min(a.r1, b.r1), Math.Min(a.c1, b.c1), Math.Max(a.r2, b.r2), Math.Max(a.c2, b.c2));
        }

        public void Activate()
        {
            book.activeSheet = this;
            book.Activate();
        }

        internal Cell Get(int row, int column, bool create)
        {
            if (!cells.TryGetValue((row, column), out Cell cell) && create) cells[(row, column)] = cell = new Cell();
            return cell;
        }
    }

    internal class Cell
    {
        public object Value;      // a constant, or the computed value of Formula
        public string Formula;    // "=..." or null
        public object NumberFormat = "General";
    }
}
