// Stand-in for Microsoft Excel's Range and its formula evaluation (Microsoft.Office.Interop.Excel), used because
// Excel is not available here. Formulas are `=NAME(arg, ...)` calls of registered worksheet functions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>A rectangle of cells on one sheet (rows r1..r2, columns c1..c2, 1-based).</summary>
    public class Range
    {
        internal const int MaxRows = 1048576, MaxColumns = 16384;
        internal readonly _Worksheet sheet;
        internal readonly int r1, c1, r2, c2;

        internal Range(_Worksheet sheet, int r1, int c1, int r2, int c2)
        {
            if (r1 < 1 || c1 < 1 || r2 > MaxRows || c2 > MaxColumns || r1 > r2 || c1 > c2)
                throw new ArgumentException("The range is outside the sheet.");
            this.sheet = sheet; this.r1 = r1; this.c1 = c1; this.r2 = r2; this.c2 = c2;
        }

        _Application App => sheet.book.app;
        bool Single => r1 == r2 && c1 == c2;

        /// <summary>One cell: its value (a formula's computed value). Several: a 1-based object[,].</summary>
        public object Value
        {
            get => Read(c => c?.Value);
            set => Write(value);
        }

        /// <summary>The formula text, or the value for a constant ("" for an empty cell). Set works like Value.</summary>
        public object Formula
        {
            // The getter gives a constant back as the object stored, so a cell holding the number
            // 5 yields a double here, unlike Excel, which returns formula text such as "5".
            get => Read(c => c == null ? "" : c.Formula ?? c.Value);
            set => Write(value);
        }

        /// <summary>One cell: its format. Several: the format they share, else null.</summary>
        public object NumberFormat
        {
            get
            {
                object first = null;
                for (int r = r1; r <= r2; r++)
                    for (int c = c1; c <= c2; c++)
                    {
                        object f = sheet.Get(r, c, false)?.NumberFormat ?? "General";
                        if (r == r1 && c == c1) first = f;
                        else if (!Equals(f, first)) return null;
                    }
                return first;
            }
            set
            {
                for (int r = r1; r <= r2; r++)
                    for (int c = c1; c <= c2; c++) sheet.Get(r, c, true).NumberFormat = value;
                App.RaiseCellsChanged(sheet, r1, c1, r2, c2);
            }
        }

        public int Count => checked((r2 - r1 + 1) * (c2 - c1 + 1));
        public int Row => r1;
        public int Column => c1;
        public _Worksheet Worksheet => sheet;
        public Range Cells => this;

        /// <summary>The single cell at 1-based (row, column) relative to the top-left; may lie outside this range.</summary>
        public object this[object row, object column] =>
            Cell(r1 + Convert.ToInt32(row) - 1, c1 + (column is string s ? ColumnNumber(s) : Convert.ToInt32(column)) - 1);

        public string Address => Single ? A1(r1, c1, true) : A1(r1, c1, true) + ":" + A1(r2, c2, true);

        /// <summary>Makes this range the Selection (its top-left the ActiveCell) and activates its sheet.</summary>
        public object Select()
        {
            sheet.selection = this;
            sheet.Activate();
            return true;
        }

        internal Range Cell(int row, int column) => new Range(sheet, row, column, row, column);

        object Read(Func<Cell, object> f)
        {
            if (Single) return f(sheet.Get(r1, c1, false));
            var a = (object[,])Array.CreateInstance(typeof(object), new[] { r2 - r1 + 1, c2 - c1 + 1 }, new[] { 1, 1 });
            for (int r = r1; r <= r2; r++)
                for (int c = c1; c <= c2; c++) a[r - r1 + 1, c - c1 + 1] = f(sheet.Get(r, c, false));
            return a;
        }

        // A string starting with "=" enters a formula (computed at once, then SheetCalculate); anything else is a
        // constant. An object[,] gives each cell its own element.
        void Write(object value)
        {
            bool formulas = false;
            var a = value as object[,];
            for (int r = r1; r <= r2; r++)
                for (int c = c1; c <= c2; c++)
                {
                    object v = a == null ? value : a[a.GetLowerBound(0) + r - r1, a.GetLowerBound(1) + c - c1];
                    Cell cell = sheet.Get(r, c, true);
                    if (v is string s && s.StartsWith("="))
                    {
                        cell.Formula = s;
                        App.Compute(sheet, r, c, cell);
                        formulas = true;
                    }
                    else { cell.Formula = null; cell.Value = v; }
                }
            App.RaiseCellsChanged(sheet, r1, c1, r2, c2);
            if (formulas) App.RaiseSheetCalculate(sheet);
        }

        internal static string ColumnName(int column)
        {
            var sb = new StringBuilder();
            for (; column > 0; column = (column - 1) / 26) sb.Insert(0, (char)('A' + (column - 1) % 26));
            return sb.ToString();
        }

        static int ColumnNumber(string letters)
        {
            int n = 0;
            foreach (char ch in letters.ToUpperInvariant()) n = n * 26 + ch - 'A' + 1;
            return n;
        }

        internal static string A1(int row, int column, bool absolute) =>
            absolute ? "$" + ColumnName(column) + "$" + row : ColumnName(column) + row;

        static readonly Regex CellRef = new Regex(@"^\$?([A-Za-z]{1,3})\$?(\d{1,7})$");

        /// <summary>"D2", "$D$2" or "A1:C3" on the given sheet.</summary>
        internal static Range Parse(_Worksheet sheet, string address)
        {
            string[] parts = (address ?? "").Trim().Split(':');
            var corners = new List<(int, int)>();
            foreach (string p in parts)
            {
                Match m = CellRef.Match(p);
                // Only one or two cell addresses are accepted here: whole columns such as "A:A",
                // whole rows or defined names throw ArgumentException, while Excel accepts them as
                // ranges.
                if (!m.Success || parts.Length > 2) throw new ArgumentException("Not a cell address: " + address);
                corners.Add((int.Parse(m.Groups[2].Value), ColumnNumber(m.Groups[1].Value)));
            }
            var (ra, ca) = corners[0];
            var (rb, cb) = corners[corners.Count - 1];
            return new Range(sheet, Math.Min(ra, rb), Math.Min(ca, cb), Math.Max(ra, rb), Math.Max(ca, cb));
        }
    }

    /// <summary>Evaluates `=expr`, where expr is "string" ("" escapes a quote), a number, an A1 reference (its value)
    /// or NAME(expr, ...) with omitted arguments passed as Missing.Value. Unknown names and bad text give "#NAME?".</summary>
    internal class Formula
    {
        static readonly Regex Name = new Regex(@"\G[A-Za-z_][\w.]*(?=\s*\()");
        static readonly Regex Number = new Regex(@"\G[+-]?(\d+\.?\d*|\.\d+)([eE][+-]?\d+)?");
        static readonly Regex Reference = new Regex(@"\G\$?[A-Za-z]{1,3}\$?\d+(:\$?[A-Za-z]{1,3}\$?\d+)?(?![\w(])");
        class NameError : Exception { }

        readonly _Application app;
        readonly _Worksheet sheet;
        readonly string text;
        int pos = 1;

        Formula(_Application app, _Worksheet sheet, string text) { this.app = app; this.sheet = sheet; this.text = text; }

        internal static object Evaluate(_Application app, _Worksheet sheet, string formula)
        {
            var f = new Formula(app, sheet, formula);
            try
            {
                object result = f.Expression();
                f.Skip();
                return f.pos == formula.Length ? result : "#NAME?";
            }
            catch (NameError) { return "#NAME?"; }
        }

        void Skip() { while (pos < text.Length && char.IsWhiteSpace(text[pos])) pos++; }
        char Peek() { Skip(); return pos < text.Length ? text[pos] : '\0'; }

        /// <summary>
        /// Only string literals, numbers, A1 references and function calls are parsed here, with no
        /// operators: "=1+2" reads the number 1, finds "+2" left over and gives "#NAME?", unlike
        /// Excel, which computes 3.
        /// </summary>
        object Expression()
        {
            Match m;
            if (Peek() == '"')
            {
                var sb = new StringBuilder();
                for (pos++; ; pos++)
                {
                    if (pos >= text.Length) throw new NameError();
                    if (text[pos] != '"') sb.Append(text[pos]);
                    else if (pos + 1 < text.Length && text[pos + 1] == '"') sb.Append(text[++pos]);
                    else { pos++; return sb.ToString(); }
                }
            }
            if ((m = Name.Match(text, pos)).Success)
            {
                pos += m.Length;
                Peek();
                pos++; // "("
                var args = new List<object>();
                if (Peek() == ')') pos++;
                else
                    while (true)
                    {
                        char ch = Peek();
                        args.Add(ch == ',' || ch == ')' ? Missing.Value : Expression());
                        ch = Peek();
                        pos++;
                        if (ch == ')') break;
                        if (ch != ',') throw new NameError();
                    }
                if (!app.functions.TryGetValue(m.Value, out var function)) throw new NameError();
                try { return function(args.ToArray()); }
                catch (Exception) { return "#VALUE!"; }
            }
            if ((m = Reference.Match(text, pos)).Success)
            {
                pos += m.Length;
                return sheet.get_Range(m.Value).Value;
            }
            if ((m = Number.Match(text, pos)).Success)
            {
                pos += m.Length;
                return double.Parse(m.Value, CultureInfo.InvariantCulture);
            }
            throw new NameError();
        }
    }
}
