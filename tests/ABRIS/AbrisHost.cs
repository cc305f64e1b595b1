using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ZALNERO.ABRIS.ABRISLogic;
using ZALNERO.ABRIS.MainUI;
using ZALNERO.Database.StandaloneDatabaseInterface;
using ZALNERO.Titan.Common.TitanHardware;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.ModuleControlInterface;
using ZenveNo.PrintWizard;

namespace Tests.ABRIS
{
    /// <summary>
    /// The suite's configuration as the ABRIS module reads it; its settings path is the test's own
    /// copy of the module data folder.
    /// </summary>
    internal sealed class TestConfiguration : Configuration.IConfiguration
    {
        private static readonly Image image = new Bitmap(16, 16);

        public IEnumerable<ModuleId> AvailableModuleIds { get { yield return ModuleId.ABRIS; } }
        public string InstallPath { get { return AppDomain.CurrentDomain.BaseDirectory; } }
        public string SettingsPath { get { return AbrisHost.SettingsPath; } }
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
    /// The suite as the module sees it: a standalone database, the module list, print to file,
    /// and the print wizard.
    /// </summary>
    internal sealed class TestSuite : ISuite
    {
        private IPrintWizard printWizard;

        public TestSuite(IDatabase database)
        {
            Database = database;
            Modules = new List<IModule>();
            PrintFilePath = Path.Combine(Path.GetDirectoryName(AbrisHost.SettingsPath.TrimEnd('/')), "Print");
        }

        public IDatabase Database { get; private set; }
        public string SuiteDataPath { get { return AbrisHost.SettingsPath; } }
        public string SuiteClientDataPath { get { return AbrisHost.SettingsPath; } }
        public string Language { get; set; }
        public string Password { get { return ""; } }
        public bool IsBetaVersion { get { return false; } }
        public bool AllowHardwareControl { get { return true; } }
        public string PrintFilePath { get; set; }
        public bool PrintToFileEnable { get; set; }
        public bool PrintToFileOpenAfterCreation { get; set; }
        public IList<IModule> Modules { get; private set; }
        public void SaveAndExit() { }
        public void AboutSuite() { }
        public void PasswordDialog() { }
        public void ShowInstructions(RegionCode region) { }
        public void ShowAdditionalInformation() { }
        public bool ClientCountOk() { return true; }
        public event SuiteLoadedDelegate SuiteLoaded { add { } remove { } }
        public event SuiteRequestClosingDelegate SuiteRequestClosing { add { } remove { } }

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
            return null;
        }
    }

    /// <summary>
    /// The ABRIS module as the suite's ModuleCreator creates it (new ABRISMainUI(config)), on its
    /// tab in a window, initialized with the suite, on simulated hardware, and activated.
    /// </summary>
    internal sealed class AbrisHost : IDisposable
    {
        private static string settingsPath;
        private static bool settingsLoaded;
        private readonly string databaseFolder;
        private readonly Form form;

        /// <param name="withHardware">On simulated hardware, or with none.</param>
        /// <param name="prepare">Settings made before the module gets its hardware and is activated.</param>
        public AbrisHost(bool withHardware = true, Action<TestManager> prepare = null)
        {
            databaseFolder = Path.Combine(Path.GetTempPath(), "abris-db-" + Guid.NewGuid());
            Database = new SAInterface(databaseFolder);
            Suite = new TestSuite(Database);

            Module = new ABRISMainUI(new TestConfiguration());
            if (!settingsLoaded)
            {
                // The first settings load puts the intro pictures into the common images folder.
                using (new ProgramData(Path.Combine("Evrovex", "Common", "Images")))
                {
                    TestManager.SettingHolderObj.GetVisibleProtocols();
                }
                settingsLoaded = true;
            }
            form = new Form { Size = new Size(1024, 740) };
            Control control = Module;
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();

            // The suite takes the module from the control's Tag.
            IModule module = (IModule)control.Tag;
            Suite.Modules.Add(module);
            TestManager.NewSession();
            if (prepare != null)
            {
                prepare(TestManager);
            }
            module.Initialize(Suite);
            if (withHardware)
            {
                Hardware = TitanHwCreator.CreateSimulatedHardware();
                Hardware.Connect(0);
            }
            module.SetHardware(Hardware);
            module.Activate();
            Pump(200);
        }

        /// <summary>
        /// The test's copy of the module data folder (the shipped factory protocols, schema,
        /// electrode positions and report template), made once a test run: the module's settings
        /// are process-wide.
        /// </summary>
        public static string SettingsPath
        {
            get
            {
                if (settingsPath == null)
                {
                    string root = Path.Combine(Path.GetTempPath(), "abris-settings-" + Guid.NewGuid()) + "/";
                    string data = Path.Combine(Repo("027_ZALNEROABRISABRISTestData", "data"));
                    Directory.CreateDirectory(Path.Combine(root, "ABRIS"));
                    foreach (string file in Directory.GetFiles(data))
                    {
                        File.Copy(file, Path.Combine(root, "ABRIS", Path.GetFileName(file)));
                    }
                    settingsPath = root;
                }
                return settingsPath;
            }
        }

        public static string Repo(params string[] parts)
        {
            return Path.GetFullPath(Path.Combine(new[] { AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".." }.Concat(parts).ToArray()));
        }

        public SAInterface Database { get; private set; }
        public TestSuite Suite { get; private set; }
        public ABRISMainUI Module { get; private set; }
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
                item = items.OfType<ToolStripMenuItem>().Single(i => i.Text == text);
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

        public void Dispose()
        {
            ((IModule)Module).RequestDeactivate();
            TestManager.CloseTest();
            TestManager.Hardware = null;
            form.Close();
            form.Dispose();
            if (Hardware != null)
            {
                Hardware.Disconnect();
            }
            if (Directory.Exists(databaseFolder))
            {
                Directory.Delete(databaseFolder, true);
            }
        }
    }
}
