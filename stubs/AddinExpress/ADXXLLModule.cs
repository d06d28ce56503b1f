// Stand-in for Add-in Express's XLL side: ADXXLLModule and the worksheet function descriptors.
// ADXExcelHost.LoadXll registers each described function with the Excel stand-in.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Excel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.MSO
{
    public class ADXXLLModule : Component
    {
        public ADXXLLModule()
        {
            CurrentInstance = this;
        }

        /// <summary>The module created last.</summary>
        public static ADXXLLModule CurrentInstance { get; private set; }

        public string AddinName { get; set; }

        /// <summary>There is no Insert Function dialog here, so a function never runs inside it.</summary>
        public bool IsInFunctionWizard { get { return false; } }

        internal Excel._Application Host { get; set; }

        public virtual IContainer GetContainer()
        {
            return null;
        }

        /// <summary>Caller: the cell whose formula is being computed, as an ADXExcelRef (null outside a computation).</summary>
        public object CallWorksheetFunction(ADXExcelWorksheetFunction function)
        {
            Excel.Range cell = Host == null ? null : Host.Caller;
            if (cell == null) return null;
            Excel._Worksheet sheet = cell.Worksheet;
            string sheetId = "[" + ((Excel._Workbook)sheet.Parent).Name + "]" + sheet.Name;
            return new ADXExcelRef(cell.Row - 1, cell.Row - 1, cell.Column - 1, cell.Column - 1, sheetId, true);
        }

        /// <summary>XLL registration: there is no COM registry here, so nothing is written.</summary>
        public static void RegisterXLLInternal(Type t) { }

        /// <summary>XLL unregistration: nothing was registered, so nothing is removed.</summary>
        public static void UnregisterXLLInternal(Type t) { }
    }

    public class ADXExcelFunctionCategory : Component
    {
        public ADXExcelFunctionCategory(IContainer container) { container.Add(this); }

        public string CategoryName { get; set; }
        public List<ADXExcelFunctionDescriptor> FunctionDescriptors { get; } = new List<ADXExcelFunctionDescriptor>();
    }

    public class ADXExcelFunctionDescriptor : Component
    {
        public ADXExcelFunctionDescriptor(IContainer container) { container.Add(this); }

        /// <summary>The worksheet name of the function, and the name of its static method in XLLContainer.</summary>
        public string FunctionName { get; set; }
        public string Description { get; set; }
        public List<ADXExcelParameterDescriptor> ParameterDescriptors { get; } = new List<ADXExcelParameterDescriptor>();
    }

    public class ADXExcelParameterDescriptor : Component
    {
        public ADXExcelParameterDescriptor(IContainer container) { container.Add(this); }

        public string ParameterName { get; set; }
        public string Description { get; set; }
        public bool AcceptAsArray { get; set; }
    }

    /// <summary>A rectangle of cells on one sheet: 0-based rows and columns, and a SheetId naming the
    /// sheet as "[Book]Sheet".</summary>
    public class ADXExcelRef
    {
        /// <summary>The sixth argument is taken as BVXLL passes it; the stand-in gives it no meaning.</summary>
        public ADXExcelRef(int rowFirst, int rowLast, int columnFirst, int columnLast, string sheetId, bool flag)
        {
            RowFirst = rowFirst;
            RowLast = rowLast;
            ColumnFirst = columnFirst;
            ColumnLast = columnLast;
            SheetId = sheetId;
        }

        public int RowFirst { get; private set; }
        public int RowLast { get; private set; }
        public int ColumnFirst { get; private set; }
        public int ColumnLast { get; private set; }
        public string SheetId { get; private set; }

        /// <summary>Excel's external form: "[Book1]Sheet1!$B$3", quoted as "'[My Book]Sheet 1'!$B$3"
        /// when the name holds anything but letters, digits, '_' and '.'.</summary>
        public string ConvertToA1Style()
        {
            string address = Cell(RowFirst, ColumnFirst);
            if (RowLast != RowFirst || ColumnLast != ColumnFirst)
                address += ":" + Cell(RowLast, ColumnLast);
            string name = SheetId;
            foreach (char c in name.Substring(1).Replace("]", ""))
            {
                if (!char.IsLetterOrDigit(c) && c != '_' && c != '.')
                {
                    name = "'" + name.Replace("'", "''") + "'";
                    break;
                }
            }
            return name + "!" + address;
        }

        private static string Cell(int row, int column)
        {
            string letters = "";
            for (int n = column + 1; n > 0; n = (n - 1) / 26)
                letters = (char)('A' + (n - 1) % 26) + letters;
            return "$" + letters + "$" + (row + 1);
        }
    }
}
