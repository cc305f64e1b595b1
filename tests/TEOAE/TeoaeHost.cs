using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ZALNERO.Database.StandaloneDatabaseInterface;
using ZALNERO.TEOAE.TELogic;
using ZALNERO.TEOAE.TEMainUI;
using ZALNERO.Titan.Common.TitanHardware;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.GeneralSuiteAndModuleInterface.IMP;
using ZenveNo.ModuleControlInterface;
using ZenveNo.PrintWizard;

namespace Tests.TEOAE
{
    /// <summary>
    /// The suite's configuration as the TEOAE module reads it; its settings path is the test's own
    /// copy of the module data folder.
    /// </summary>
    internal sealed class TestConfiguration : Configuration.IConfiguration
    {
        private static readonly Image image = new Bitmap(16, 16);

        public IEnumerable<ModuleId> AvailableModuleIds { get { yield return ModuleId.TEOAE; } }
        public string InstallPath { get { return AppDomain.CurrentDomain.BaseDirectory; } }
        public string SettingsPath { get { return TeoaeHost.SettingsPath; } }
        public string SuiteName { get { return "Suite"; } }
        public Version SuiteVersion { get { return new Version(1, 0); } }
        public Version BuildVersion { get { return new Version(1, 0); } }
        public Configuration.DevelopmentState DevelopmentState { get { return default(Configuration.DevelopmentState); } }
        public bool UseLocalPrintWizard { get { return false; } }
        public Configuration.HardwareId HardwareID { get { return default(Configuration.HardwareId); } }
        public Configuration.SuiteType SuiteType { get { return default(Configuration.SuiteType); } }
        public bool HasOnlineMode { get { return true; } }
        public bool HasProtocolAccess { get { return true; } }
        public bool IsDemo { get { return false; } }
        public Image HardwareImageConnected { get { return image; } }
        public Image HardwareImageDisconnected { get { return image; } }
        public Image HardwareImageSimulation { get { return image; } }
        public string SessionDate(DateTime sessionTime) { return sessionTime.ToString("yyyy-MM-dd HH:mm:ss.fff"); }
    }

    /// <summary>
    /// The suite as the module sees it: a standalone database, the module list, the ear and
    /// password settings, the middle-ear pressure of the impedance module, print to file and the
    /// print wizard.
    /// </summary>
    internal sealed class TestSuite : ISuite, IEarSettings, IPasswordProtection, IPressureData
    {
        private IPrintWizard printWizard;
        private EarSide currentEarSide = EarSide.Right;

        public TestSuite(IDatabase database)
        {
            Database = database;
            Modules = new List<IModule>();
            DefaultEarSide = EarSide.Right;
            Pressure = double.NaN;
            PrintFilePath = Path.Combine(Path.GetDirectoryName(TeoaeHost.SettingsPath.TrimEnd('/')), "Print");
        }

        public IDatabase Database { get; private set; }
        public string SuiteDataPath { get { return TeoaeHost.SettingsPath; } }
        public string SuiteClientDataPath { get { return TeoaeHost.SettingsPath; } }
        public string Language { get; set; }
        public string Password { get { return ""; } }
        public bool IsBetaVersion { get { return false; } }
        public bool AllowHardwareControl { get { return true; } }
        public string PrintFilePath { get; set; }
        public bool PrintToFileEnable { get; set; }
        public bool PrintToFileOpenAfterCreation { get; set; }
        public IList<IModule> Modules { get; private set; }
        public bool ClientCountAllowed = true;
        public void SaveAndExit() { }
        public void AboutSuite() { }
        public void PasswordDialog() { }
        public void ShowInstructions(RegionCode region) { }
        public void ShowAdditionalInformation() { }
        public bool ClientCountOk() { return ClientCountAllowed; }
        public event SuiteLoadedDelegate SuiteLoaded;
        public event SuiteRequestClosingDelegate SuiteRequestClosing { add { } remove { } }

        /// <summary>
        /// The suite has loaded its modules and the client.
        /// </summary>
        public void Loaded()
        {
            if (SuiteLoaded != null)
            {
                SuiteLoaded(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The middle-ear pressure the impedance module measured (NaN: none).
        /// </summary>
        public double Pressure { get; set; }

        public double MiddleEarPressure(EarSide side) { return Pressure; }

        public EarSide DefaultEarSide { get; set; }

        public EarSide CurrentEarSide
        {
            get { return currentEarSide; }
            set
            {
                currentEarSide = value;
                if (CurrentEarSideChanged != null)
                {
                    CurrentEarSideChanged(value);
                }
            }
        }

        public void ToggleEarSide()
        {
            CurrentEarSide = currentEarSide == EarSide.Left ? EarSide.Right : EarSide.Left;
        }

        public event EarSideChangeDelegate CurrentEarSideChanged;

        public void ShowPasswordDialog() { }
        public void ShowUnlockDialog() { }
        public bool Locked { get { return false; } }
        public event LockedChangedDelegate LockedChanged { add { } remove { } }
        public event PasswordChangedDelegate PasswordChanged { add { } remove { } }

        public T GetInterface<T>() where T : class
        {
            if (typeof(T) == typeof(IPrintWizard))
            {
                if (printWizard == null)
                {
                    printWizard = PrintWizardFactory.Instance.GetPrintWizard(Database, false);
                    printWizard.SetDatabase((int)Database.DatabaseType, Database.DatabaseIdentifier);
                }
                return (T)printWizard;
            }
            return this as T;
        }
    }

    /// <summary>
    /// The TEOAE module as the suite's ModuleCreator creates it (new TEMainUI(config)), on its tab
    /// in a window, initialized with the suite, activated, and given the simulated hardware.
    /// </summary>
    internal sealed class TeoaeHost : IDisposable
    {
        private readonly string databaseFolder;
        private readonly ProgramData printNormData;
        private readonly Form form;

        /// <param name="withHardware">On simulated hardware, or with none.</param>
        /// <param name="prepare">Settings made before the module is initialized, gets its hardware
        /// and is activated; without, the user guide is not shown on activation.</param>
        public TeoaeHost(bool withHardware = true, Action<TeoaeHost> prepare = null)
        {
            // The suite runs its modules on the thread of Application.Run, whose synchronization
            // context is Windows Forms': the module's workers report back on it.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            SettingsPath = CopySettings();
            databaseFolder = Path.Combine(Path.GetTempPath(), "teoae-db-" + Guid.NewGuid());
            Database = new SAInterface(databaseFolder);
            Suite = new TestSuite(Database);

            // The main screen writes the norm data set for printing into the common data folder.
            printNormData = new ProgramData(Path.Combine("Evrovex", "Common", "TEOAENormData"));
            Module = new TEMainUI(new TestConfiguration());
            // The test manager lives as long as the process (the suite tests' TEOAE screens make it
            // too); this module reads the fresh settings folder again and has no protocol loaded yet.
            TestManager.SettingHolderObj.LoadFromXML();
            typeof(ZALNERO.TEOAE.TETestData.SettingHolder).GetField("currentProtocol", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(TestManager.SettingHolderObj, new ZALNERO.TEOAE.TETestData.ProtocolSettings());
            form = new Form { Size = new Size(1024, 740) };
            Control control = Module;
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();

            // The suite takes the module from the control's Tag.
            IModule module = (IModule)control.Tag;
            Suite.Modules.Add(module);
            if (prepare != null)
            {
                prepare(this);
            }
            else
            {
                TestManager.SettingHolderObj.UserGuideData.showGuidance = false;
            }
            module.Initialize(Suite);
            Suite.Loaded();
            module.Activate();
            Pump(100);
            // The suite hands the hardware to its modules once it has found the device (or the
            // simulation was chosen), after the module's tab is up.
            if (withHardware)
            {
                Hardware = TitanHwCreator.CreateSimulatedHardware();
                Hardware.Connect(0);
                module.SetHardware(Hardware);
            }
            Pump(300);
        }

        /// <summary>
        /// The test's own copy of the module data folder (the shipped factory and user settings,
        /// the report template and the norm data), fresh for each host.
        /// </summary>
        public static string SettingsPath { get; private set; }

        private static string CopySettings()
        {
            string root = Path.Combine(Path.GetTempPath(), "teoae-settings-" + Guid.NewGuid()) + "/";
            string module = Path.Combine(root, "TEOAE");
            Directory.CreateDirectory(Path.Combine(module, "NormData"));
            foreach (string file in Directory.GetFiles(Repo("035_ZALNEROTEOAETETestData", "data")))
            {
                File.Copy(file, Path.Combine(module, Path.GetFileName(file)));
            }
            foreach (string file in Directory.GetFiles(Repo("042_ZALNEROTEOAE", "data", "NormData")))
            {
                File.Copy(file, Path.Combine(module, "NormData", Path.GetFileName(file)));
            }
            return root;
        }

        public static string Repo(params string[] parts)
        {
            return Path.GetFullPath(Path.Combine(new[] { AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".." }.Concat(parts).ToArray()));
        }

        public SAInterface Database { get; private set; }
        public TestSuite Suite { get; private set; }
        public TEMainUI Module { get; private set; }
        public IGeneralHardware Hardware { get; private set; }

        public TestManager TestManager
        {
            get { return TestManager.Instance(); }
        }

        public T Find<T>(string name) where T : Control
        {
            return (T)Module.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// The menu item reached by the texts of the menu path.
        /// </summary>
        public ToolStripMenuItem MenuItem(params string[] path)
        {
            ToolStripItemCollection items = Find<MenuStrip>("menuStrip1").Items;
            ToolStripMenuItem item = null;
            foreach (string text in path)
            {
                item = items.OfType<ToolStripMenuItem>().Single(i => i.Text.Replace("&", "") == text);
                items = item.DropDownItems;
            }
            return item;
        }

        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Runs the window's messages until the condition holds or the time is up.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                if (condition())
                {
                    return true;
                }
                Thread.Sleep(20);
            }
            return condition();
        }

        /// <summary>
        /// Runs the action on the first shown form that matches, from inside the message loop of a
        /// modal dialog opened after this call.
        /// </summary>
        public static void WhenShown(Func<Form, bool> match, Action<Form> action)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open.Visible && match(open))
                    {
                        timer.Stop();
                        timer.Dispose();
                        action(open);
                        return;
                    }
                }
            };
            timer.Start();
        }

        public static void WhenShown<T>(Action<T> action) where T : Form
        {
            WhenShown(f => f is T, f => action((T)f));
        }

        /// <summary>
        /// Answers the next message box with the button of that text.
        /// </summary>
        public static void AnswerMessageBox(string buttonText)
        {
            WhenShown(f => f.GetType().Name.Contains("MessageBox"), f =>
            {
                foreach (Control c in f.Controls)
                {
                    if (c is Button && c.Text.Replace("&", "") == buttonText)
                    {
                        ((Button)c).PerformClick();
                        return;
                    }
                }
            });
        }

        public static void Click(Control control)
        {
            control.GetType().GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(control, new object[] { EventArgs.Empty });
        }

        private static void Detach(object source)
        {
            foreach (System.Reflection.FieldInfo field in source.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public))
            {
                Delegate handlers = field.GetValue(source) as Delegate;
                if (handlers == null)
                {
                    continue;
                }
                foreach (Delegate handler in handlers.GetInvocationList())
                {
                    Control target = handler.Target as Control;
                    if (target != null && target.IsDisposed)
                    {
                        handlers = Delegate.Remove(handlers, handler);
                    }
                }
                field.SetValue(source, handlers);
            }
        }

        public void Dispose()
        {
            // The suite closes its modules when it ends.
            IModule module = Module;
            module.RequestDeactivate();
            module.Close();
            form.Close();
            form.Dispose();
            if (Hardware != null)
            {
                Hardware.Disconnect();
            }
            printNormData.Dispose();
            // The suite keeps one module a process; the test manager outlives this one, so the
            // closed screen's handlers are taken off its events.
            Detach(TestManager);
            Detach(TestManager.SettingHolderObj);
            Detach(TestManager.DataManagerObj);
            // Nor does it stay on a session loaded from the history.
            TestManager.IsHistoric = false;
            if (Directory.Exists(databaseFolder))
            {
                Directory.Delete(databaseFolder, true);
            }
            Directory.Delete(SettingsPath, true);
        }
    }
}
