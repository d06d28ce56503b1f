// Stand-in for Add-in Express (AddinExpress.MSO): the enums, delegates and small interfaces that
// RenmeRia's AddinModule and BVXLL name. Only the values they use are declared.
using System;

namespace AddinExpress.MSO
{
    public enum ADXRibbons { msrExcelWorkbook }

    public enum ADXRibbonXControlSize { Regular, Large }

    public enum ADXOfficeHostApp { ohaExcel }

    public enum ADXMsoButtonStyle { adxMsoButtonIconAndCaption }

    public enum ADXMsoComboStyle { adxMsoComboLabel }

    public enum ADXExcelError { xlErrorValue }

    public enum ADXExcelWorksheetFunction { Caller }

    /// <summary>The ribbon control handed to a click handler (the clicked button itself).</summary>
    public interface IRibbonControl
    {
        string Id { get; }
    }

    /// <summary>The loaded ribbon handed to OnRibbonLoaded.</summary>
    public interface IRibbonUI
    {
    }

    public class ADXRibbonBeforeLoadEventArgs : EventArgs
    {
    }

    public delegate void ADXEvents_EventHandler(object sender, EventArgs e);
    public delegate void ADXRibbonBeforeLoad_EventHandler(object sender, ADXRibbonBeforeLoadEventArgs e);
    public delegate void ADXRibbonLoaded_EventHandler(object sender, IRibbonUI ribbon);
    public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);
    public delegate void ADXClick_EventHandler(object sender);
    public delegate void ADXHostActiveObject_EventHandler(object sender, object hostObj);
}
