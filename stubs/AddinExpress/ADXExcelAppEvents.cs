// Stand-in for Add-in Express's ADXExcelAppEvents: passes Excel's SheetCalculate event on to the
// add-in. ADXExcelHost.LoadAddin connects it to the Excel stand-in's SheetCalculate.
using System.ComponentModel;

namespace AddinExpress.MSO
{
    public class ADXExcelAppEvents : Component
    {
        public ADXExcelAppEvents(IContainer container) { container.Add(this); }

        /// <summary>Raised after a sheet is calculated; hostObj is that worksheet.</summary>
        public event ADXHostActiveObject_EventHandler SheetCalculate;

        internal void RaiseSheetCalculate(object sheet) { SheetCalculate?.Invoke(this, sheet); }
    }
}
