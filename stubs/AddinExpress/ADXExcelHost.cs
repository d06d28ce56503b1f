// Stand-in for the part of Office and Add-in Express that loads an add-in into Excel: the host side
// that the example (and tests) call to load RenmeRia's modules into the Excel stand-in.
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.MSO
{
    public static class ADXExcelHost
    {
        private class RibbonUI : IRibbonUI { }

        /// <summary>
        /// Creates the COM add-in module, raises AddinInitialize and OnRibbonBeforeLoad, builds a view of
        /// each ribbon tab and command bar (added to window when there is one), raises OnRibbonLoaded and
        /// AddinStartupComplete, and connects each ADXExcelAppEvents to app.SheetCalculate.
        /// </summary>
        public static ADXAddinModule LoadAddin(Type moduleType, Excel._Application app, Excel.ExcelWindow window, int hostMajorVersion = 16)
        {
            ADXAddinModule module = (ADXAddinModule)Activator.CreateInstance(moduleType);
            module.HostApplication = app;
            module.HostMajorVersion = hostMajorVersion;
            IContainer container = module.GetContainer();

            module.RaiseAddinInitialize();
            module.RaiseRibbonBeforeLoad();
            // Ribbon tabs first: the window docks each bar under the ones added before it.
            foreach (IComponent c in container.Components)
                if (c is ADXRibbonTab tab) Show(new RibbonTabView(tab), window);
            foreach (IComponent c in container.Components)
                if (c is ADXCommandBar bar) Show(new CommandBarView(bar), window);
            module.RaiseRibbonLoaded(new RibbonUI());
            module.RaiseAddinStartupComplete();

            foreach (IComponent c in container.Components)
                if (c is ADXExcelAppEvents events) app.SheetCalculate += sheet => events.RaiseSheetCalculate(sheet);
            return module;
        }

        private static void Show(Control view, Excel.ExcelWindow window)
        {
            if (window != null) window.AddAddinBar(view);
        }

        /// <summary>
        /// Creates the XLL module and registers each function it describes with app; a call runs the static
        /// method of that name in the module's nested XLLContainer class.
        /// </summary>
        public static ADXXLLModule LoadXll(Type moduleType, Excel._Application app)
        {
            ADXXLLModule module = (ADXXLLModule)Activator.CreateInstance(moduleType);
            module.Host = app;
            Type functions = moduleType.GetNestedType("XLLContainer", BindingFlags.Public | BindingFlags.NonPublic);
            foreach (IComponent c in module.GetContainer().Components)
            {
                if (!(c is ADXExcelFunctionCategory category)) continue;
                foreach (ADXExcelFunctionDescriptor descriptor in category.FunctionDescriptors)
                {
                    MethodInfo method = functions.GetMethod(descriptor.FunctionName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                    app.RegisterFunction(descriptor.FunctionName, args => Call(method, args));
                }
            }
            return module;
        }

        /// <summary>Runs a worksheet function: missing trailing arguments become Missing.Value, and
        /// ADXExcelError.xlErrorValue (or too many arguments) shows as "#VALUE!".</summary>
        private static object Call(MethodInfo method, object[] args)
        {
            int count = method.GetParameters().Length;
            if (args.Length > count) return "#VALUE!";
            object[] all = new object[count];
            for (int i = 0; i < count; i++) all[i] = i < args.Length ? args[i] : Missing.Value;
            object result = method.Invoke(null, all);
            if (result is ADXExcelError error && error == ADXExcelError.xlErrorValue) return "#VALUE!";
            return result;
        }

        /// <summary>
        /// Clicks, as a user would, the ribbon button (or with toolbar, the command bar button) of the current
        /// add-in module whose view shows text (its caption, or with none its image's key name). A hidden or
        /// disabled button does nothing and gives false. Throws when no such button exists.
        /// </summary>
        public static bool Click(string caption, bool toolbar = false)
        {
            ADXAddinModule module = ADXAddinModule.CurrentInstance;
            if (module != null)
            {
                foreach (IComponent c in module.GetContainer().Components)
                {
                    IBarButton button = toolbar ? c as ADXCommandBarButton : (IBarButton)(c as ADXRibbonButton);
                    if (button == null || button.DisplayText != caption) continue;
                    if (!button.Enabled || !button.Visible) return false;
                    button.RaiseClick();
                    return true;
                }
            }
            throw new ArgumentException("No " + (toolbar ? "toolbar" : "ribbon") + " button shows \"" + caption + "\".");
        }
    }
}
