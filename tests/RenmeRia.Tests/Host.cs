using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AddinExpress.MSO;
using RenmeRia.Pipe;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenmeRia.Tests
{
    /// <summary>
    /// The add-in loaded once into the Excel stand-in, as the example host loads it, with the service
    /// stand-in in-process. All UI work runs on one thread with a message loop.
    /// </summary>
    static class Host
    {
        public const string Url = "http://127.0.0.1:8766/";
        public static Excel._Application App;
        public static AddinModule Addin;
        public static RenmeRiaService.Service Service;
        // Captions of the message boxes and limit warnings shown, each closed at once.
        public static readonly List<string> Messages = new List<string>();
        public static readonly string DataDir = Path.Combine(Path.GetDirectoryName(new Uri(typeof(Host).Assembly.CodeBase).LocalPath), "data");
        private static Form pump;
        private static readonly object started = new object();

        private static void Start()
        {
            // HOME points here (test.runsettings): start each run from an empty registry and folders.
            string home = Environment.GetEnvironmentVariable("HOME");
            if (home == "/tmp/renmeria-tests" && Directory.Exists(home))
            {
                Directory.Delete(home, true);
            }
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread ui = new Thread(() =>
            {
                pump = new Form();
                IntPtr handle = pump.Handle;
                // As in the Excel host, an exception in a window's event handler is reported, here
                // among the messages, and does not stop the message loop.
                Application.ThreadException += (s, e) => Messages.Add("Add-in Error");
                ready.Set();
                Application.Run();
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            ready.WaitOne();
            RunOnUi(() =>
            {
                StartService(DataDir);
                Constants.ApiUrl = Url + "api/";
                Constants.TradeApiUrl = Url + "api/";
                App = new Excel._Application();
                App.Workbooks.Add();
                Addin = (AddinModule)ADXExcelHost.LoadAddin(typeof(AddinModule), App, null);
                ADXExcelHost.LoadXll(typeof(BVXLL), App);
                System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer();
                closer.Interval = 50;
                closer.Tick += delegate { CloseMessageBoxes(); };
                closer.Start();
            });
        }

        public static void StartService(string dataDir)
        {
            if (Service != null)
            {
                Service.Stop();
            }
            Service = new RenmeRiaService.Service(Url, dataDir);
            Service.Start();
        }

        /// <summary>
        /// Runs the action on the UI thread and rethrows what it throws.
        /// </summary>
        public static void Run(Action action)
        {
            lock (started)
            {
                if (pump == null)
                {
                    Start();
                }
            }
            RunOnUi(action);
        }

        private static void RunOnUi(Action action)
        {
            Exception error = null;
            pump.Invoke((MethodInvoker)delegate
            {
                try { action(); }
                catch (Exception e) { error = e; }
            });
            if (error != null)
            {
                throw new Exception(error.Message, error);
            }
        }

        /// <summary>
        /// Pumps messages until the condition holds (on the UI thread, inside Run).
        /// </summary>
        public static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private static void CloseMessageBoxes()
        {
            foreach (Form form in OpenForms())
            {
                if ((form.GetType().Name == "MessageBoxForm" || form is LimitWin) && form.Visible)
                {
                    Messages.Add(form.Text);
                    form.Close();
                }
            }
        }

        public static List<Form> OpenForms()
        {
            List<Form> forms = new List<Form>();
            foreach (Form form in Application.OpenForms)
            {
                forms.Add(form);
            }
            return forms;
        }

        public static T Shown<T>() where T : Form
        {
            foreach (Form form in OpenForms())
            {
                if (form is T && form.Visible)
                {
                    return (T)form;
                }
            }
            return null;
        }

        /// <summary>
        /// A fresh state for each test: logged out, one new workbook, no windows, nothing queued.
        /// </summary>
        public static void Reset()
        {
            Run(() =>
            {
                WaitFor(() => !Field<bool>(Addin, "isCalculating"));
                foreach (Form form in OpenForms())
                {
                    if (form != pump)
                    {
                        form.Close();
                    }
                }
                BVRegistry reg = new BVRegistry();
                reg.setValue("token", "", "");
                reg.setValue("premium", "0", "");
                LoadBondPipe.clearCalls();
                while (App.ActiveWorkbook != null)
                {
                    App.ActiveWorkbook.Close();
                }
                App.Workbooks.Add();
                Messages.Clear();
            });
        }

        /// <summary>
        /// Logs in through the service as the add-in's Settings window does, and stores what it stores.
        /// </summary>
        public static void LogIn(bool premium)
        {
            // "analyst" is made premium in the service, "demo" stays a free user.
            Service.MarkPremium("analyst");
            Run(() =>
            {
                Settings settings = new Settings();
                settings.Show();
                Field<TextBox>(settings, "usernameField").Text = premium ? "analyst" : "demo";
                Field<TextBox>(settings, "passwordField").Text = premium ? "bonds2026" : "demo123";
                Field<Button>(settings, "loginBtn").PerformClick();
                WaitFor(() => settings.IsDisposed);
            });
        }

        /// <summary>
        /// Runs the action with German regional settings, whose date separator is ".".
        /// </summary>
        public static void InGerman(Action action)
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                action();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// A mouse button release, as the global mouse hook sees it.
        /// </summary>
        public static void Release()
        {
            Message up = Message.Create(IntPtr.Zero, 0x0202, IntPtr.Zero, IntPtr.Zero);
            Application.FilterMessage(ref up);
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(owner, args);
        }

        public static Excel.Range Cell(string address)
        {
            return ((Excel._Worksheet)App.ActiveSheet).get_Range(address);
        }
    }
}
