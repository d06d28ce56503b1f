using System.Collections.Generic;
using AddinExpress.MSO;

namespace RenmeRia.Pipe
{
    /// <summary>
    /// One pending BV_LoadBond lookup and the cell that asked for it.
    /// </summary>
    class LoadBondCall
    {
        public string cusip;
        public string[] fieldnames;
        public string hepDate;
        public ADXExcelRef position;
        public string bookName;
        public string sheetName;
    }

    /// <summary>
    /// The queue of pending BV_LoadBond lookups, sent together on the next recalculation.
    /// </summary>
    static class LoadBondPipe
    {
        private static List<LoadBondCall> calls = new List<LoadBondCall>();

        public static void addCall(string cusip, string fieldnames, string hepDate, ADXExcelRef position, string bookName, string sheetName)
        {
            LoadBondCall call = new LoadBondCall();
            call.cusip = cusip;
            call.fieldnames = fieldnames.Split(',');
            call.hepDate = hepDate;
            call.position = position;
            call.bookName = bookName;
            call.sheetName = sheetName;
            calls.Add(call);
        }

        public static List<LoadBondCall> getCalls()
        {
            return calls;
        }

        public static int callCount()
        {
            return calls.Count;
        }

        public static void clearCalls()
        {
            calls.Clear();
        }
    }
}
