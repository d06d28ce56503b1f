// Stand-in for Add-in Express's ADXAddinModule (a COM add-in module). ADXExcelHost.LoadAddin
// creates it, sets the host and raises its events; there is no COM registration here.
using System;
using System.ComponentModel;

namespace AddinExpress.MSO
{
    public class ADXAddinModule : Component
    {
        public ADXAddinModule()
        {
            CurrentInstance = this;
        }

        /// <summary>The module created last.</summary>
        public static ADXAddinModule CurrentInstance { get; private set; }

        public string AddinName { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }
        public object HostApplication { get; internal set; }
        public int HostMajorVersion { get; internal set; }

        public event ADXEvents_EventHandler AddinInitialize;
        public event ADXEvents_EventHandler AddinStartupComplete;
        public event ADXRibbonBeforeLoad_EventHandler OnRibbonBeforeLoad;
        public event ADXRibbonLoaded_EventHandler OnRibbonLoaded;

        /// <summary>The container holding the module's ribbon, command bar and event components.</summary>
        public virtual IContainer GetContainer()
        {
            return null;
        }

        /// <summary>Removes the module's command bars from the window.</summary>
        public virtual void UninstallControls()
        {
            IContainer container = GetContainer();
            if (container == null) return;
            foreach (IComponent c in container.Components)
            {
                ADXCommandBar bar = c as ADXCommandBar;
                if (bar != null && bar.View != null && bar.View.Parent != null)
                    bar.View.Parent.Controls.Remove(bar.View);
            }
        }

        /// <summary>COM registration: there is no COM registry here, so nothing is written.</summary>
        public static void ADXRegister(Type t) { }

        /// <summary>COM unregistration: nothing was registered, so nothing is removed.</summary>
        public static void ADXUnregister(Type t) { }

        internal void RaiseAddinInitialize() { AddinInitialize?.Invoke(this, EventArgs.Empty); }
        internal void RaiseAddinStartupComplete() { AddinStartupComplete?.Invoke(this, EventArgs.Empty); }
        internal void RaiseRibbonBeforeLoad() { OnRibbonBeforeLoad?.Invoke(this, new ADXRibbonBeforeLoadEventArgs()); }
        internal void RaiseRibbonLoaded(IRibbonUI ribbon) { OnRibbonLoaded?.Invoke(this, ribbon); }
    }
}
