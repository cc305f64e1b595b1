/*
 * Hosts the DPOAE module screen for tests as one shared fixture, on a temporary standalone
 * database and simulated hardware. The constructor works in a fixed order: install the data files,
 * create the database and suite, start a UI thread whose message loop owns the form and module,
 * wait for the form to show, then connect the hardware and hand it to the module on that thread.
 * Tests reach the screen only through Ui (blocking Invoke), Field (reflection on DPMainUI) and
 * Click (posted), while a timer on the UI thread answers message boxes. Dispose undoes the steps
 * in reverse.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Configuration;
using Xunit;
using ZALNERO.Database.StandaloneDatabaseInterface;
using ZALNERO.DPOAE.DPMainUI;
using ZALNERO.Titan.Common.TitanHardware;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.ModuleControlInterface;
using ZenveNo.PrintWizard;

namespace Tests.DPOAE
{
    /// <summary>
    /// Every test class marked with this collection name shares one DpoaeModule instance, created
    /// before the first of them runs and disposed after the last.
    /// </summary>
    [CollectionDefinition("DPOAE module")]
    public class DpoaeModuleCollection : ICollectionFixture<DpoaeModule>
    {
    }

    /// <summary>
    /// The DPOAE module as the suite runs it: created as ModuleCreator creates it (new DPMainUI with
    /// the suite's configuration), initialized with a suite on a standalone database, given the
    /// connected simulated hardware and activated, on a UI thread of its own. The module's data
    /// folder (the suite's settings path + DPOAE) is emptied and filled as install.sh fills it, with
    /// the factory protocols' test time shortened to 25 s. Message boxes the module shows are
    /// answered No where offered (keep nothing; or the Answer set), else OK, and kept in Messages.
    /// </summary>
    public sealed class DpoaeModule : IDisposable
    {
        /// <summary>
        /// In seconds; Install writes it into the factory settings, and the tests wait MaxTestTime
        /// + 40 seconds for a test to end (25 + 40 = 65 s).
        /// </summary>
        public const int MaxTestTime = 25;

        private readonly ProgramData moduleData;
        private readonly ProgramData simulatorData;
        /// <summary>
        /// A fresh folder per fixture through the Guid; Dispose deletes it recursively if the
        /// database created it.
        /// </summary>
        private readonly string databaseFolder = Path.Combine(Path.GetTempPath(), "dpoae-" + Guid.NewGuid());
        private readonly Thread uiThread;
        private readonly IGeneralHardware hardware;
        /// <summary>
        /// Assigned on the UI thread; other threads use it only after the ready event, so Invoke
        /// always finds a created window handle.
        /// </summary>
        private Form form;

        public DpoaeModule()
        {
            moduleData = new ProgramData(Path.Combine("Evrovex", "Titan Suite", "DPOAE"));
            simulatorData = new ProgramData(Tests.Device.Simulation.DataFolder);
            Install(moduleData.Folder);

            Database = new SAInterface(databaseFolder);
            Suite = new TestSuite(Database);

            var ready = new ManualResetEvent(false);
            uiThread = new Thread(() =>
            {
                // Unhandled exceptions on the UI thread are recorded in Messages instead of going
                // to the default handling, so tests can read them.
                Application.ThreadException += (sender, e) => Messages.Add(e.Exception.ToString());
                form = new Form { Size = new Size(1260, 880) };
                NewProcess.Start();
                Module = new DPMainUI(new TestConfiguration()) { Dock = DockStyle.Fill };
                form.Controls.Add(Module);
                // The module joins the suite's module list before Initialize is called with that
                // suite.
                Suite.Modules.Add(Module);
                Module.Initialize(Suite);
                // A Windows Forms timer ticks on the thread running the message loop, so
                // AnswerMessageBoxes runs on the UI thread, also while a modal box runs its own
                // nested loop.
                var answer = new System.Windows.Forms.Timer { Interval = 200 };
                answer.Tick += delegate { AnswerMessageBoxes(); };
                answer.Start();
                form.Shown += delegate { ready.Set(); };
                Application.Run(form);
            });
            // Windows Forms controls need a single-threaded apartment; the background flag keeps a
            // hung UI thread from holding the test process open.
            uiThread.SetApartmentState(ApartmentState.STA);
            uiThread.IsBackground = true;
            uiThread.Start();
            Assert.True(ready.WaitOne(60000), "the module's screen did not open");

            // Connected from the test thread only after the screen exists; then Loaded,
            // SetHardware and Activate run on the UI thread in that order.
            hardware = TitanHwCreator.CreateSimulatedHardware();
            hardware.Connect(0);
            Ui(() =>
            {
                Suite.Loaded();
                Module.SetHardware(hardware);
                Module.Activate();
            });
        }

        public DPMainUI Module { get; private set; }

        public IGeneralHardware Hardware { get { return hardware; } }

        public TestSuite Suite { get; private set; }

        public SAInterface Database { get; private set; }

        public List<string> Messages { get; } = new List<string>();

        /// <summary>
        /// The answer given to a message box that offers it (else OK).
        /// </summary>
        public string Answer { get; set; } = "No";

        /// <summary>
        /// Four levels up from the output folder: a base directory of /r/tests/bin/Debug/net472/
        /// resolves to /r, then the parts are appended.
        /// </summary>
        private static string Repo(params string[] parts)
        {
            return Path.GetFullPath(Path.Combine(new[] { AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".." }.Concat(parts).ToArray()));
        }

        /// <summary>
        /// The module's data files, as install.sh copies them; the simulated DPOAE measurement's
        /// noise recording lies in the same folder (DPOAE\Simulation).
        /// </summary>
        private static void Install(string folder)
        {
            // Only the exact text <MaxTestTime>80</MaxTestTime> is replaced, every occurrence of
            // it; a file with another value is written unchanged.
            string settings = Repo("data", "ZALNERO.DPOAE.Data.DPSettings");
            File.WriteAllText(Path.Combine(folder, "FactorySettings.xml"),
                File.ReadAllText(Path.Combine(settings, "FactorySettings.xml")).Replace("<MaxTestTime>80</MaxTestTime>", "<MaxTestTime>" + MaxTestTime + "</MaxTestTime>"));
            // File.Copy without overwrite throws when the target exists, so Install needs a folder
            // that does not yet hold these files.
            File.Copy(Path.Combine(settings, "UserSettings.xml"), Path.Combine(folder, "UserSettings.xml"));
            File.Copy(Path.Combine(settings, "DPOAESettings.xsd"), Path.Combine(folder, "DPOAESettings.xsd"));
            Copy(Repo("data", "ZALNERO.DPOAE.Data.DPNormData", "NormData"), Path.Combine(folder, "NormData"));
            Copy(Repo("data", "ZALNERO.DPOAE.DPUserGuide", "GuideData"), Path.Combine(folder, "GuideData"));
            Copy(Repo("data", "ZALNERO.Titan.Common", "DPOAE", "Simulation"), Path.Combine(folder, "Simulation"));
        }

        /// <summary>
        /// Copies only the top-level files of the source; subfolders are not followed.
        /// </summary>
        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
        }

        /// <summary>
        /// Invoke blocks until the action has run on the UI thread and rethrows its exception to
        /// the caller.
        /// </summary>
        public void Ui(Action action)
        {
            form.Invoke(action);
        }

        public T Ui<T>(Func<T> function)
        {
            return (T)form.Invoke(function);
        }

        /// <summary>
        /// One of the screen's controls or fields.
        /// </summary>
        public T Field<T>(string name)
        {
            // Looks only at non-public instance fields declared by DPMainUI and reads them on the
            // calling thread; an unknown name gives null from GetField and so a
            // NullReferenceException here.
            return (T)typeof(DPMainUI).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Module);
        }

        /// <summary>
        /// Clicks a control or menu item of the screen as the user does. The click is posted, so a
        /// dialog it opens does not hold the caller.
        /// </summary>
        public void Click(string name)
        {
            object control = Field<object>(name);
            // BeginInvoke returns at once; an exception in the click surfaces through
            // ThreadException into Messages, not in the caller.
            form.BeginInvoke((Action)(() =>
            {
                // Menu items are clicked through PerformClick; other controls get their protected
                // OnClick called directly, which raises their Click event.
                if (control is ToolStripItem)
                    ((ToolStripItem)control).PerformClick();
                else
                    control.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(EventArgs) }, null)
                        .Invoke(control, new object[] { EventArgs.Empty });
            }));
        }

        /// <summary>
        /// Polls every 200 ms on the calling thread and fails once the deadline has passed; with 10
        /// seconds that is about 50 checks.
        /// </summary>
        public static void WaitFor(Func<bool> condition, int seconds, string what)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out waiting until " + what);
                Thread.Sleep(200);
            }
        }

        private void AnswerMessageBoxes()
        {
            // Works on a copy of the open forms, since clicking a button closes a form and changes
            // the collection while it is walked.
            foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!open.GetType().FullName.Contains("MessageBox") || !open.Visible)
                    continue;
                var buttons = Controls(open).OfType<ButtonBase>().ToList();
                // Where the box form has a msgbox_text field its value is recorded; otherwise the
                // texts of all its labels, joined by spaces.
                FieldInfo text = open.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                Messages.Add(open.Text + ": " + (text != null ? text.GetValue(open) : string.Join(" ", Controls(open).OfType<Label>().Select(l => l.Text))));
                // Answer first, then OK, then the first button; mnemonic ampersands are stripped,
                // so "&No" matches "No". With no buttons the form is closed.
                ButtonBase answer = buttons.FirstOrDefault(b => b.Text.Replace("&", "") == Answer)
                    ?? buttons.FirstOrDefault(b => b.Text.Replace("&", "") == "OK") ?? buttons.FirstOrDefault();
                if (answer is Button)
                    ((Button)answer).PerformClick();
                else
                    open.Close();
            }
        }

        /// <summary>
        /// Depth first: each control comes before its own children, so nested buttons and labels
        /// are found too.
        /// </summary>
        private static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in Controls(child))
                    yield return grandChild;
            }
        }

        /// <summary>
        /// Closing runs on the UI thread so the message loop ends; Join waits at most 10 s, then
        /// the hardware is disconnected and the folders removed, the later-created data folder
        /// first.
        /// </summary>
        public void Dispose()
        {
            Ui(() =>
            {
                Module.Close();
                form.Close();
            });
            uiThread.Join(10000);
            NewProcess.Start();
            hardware.Disconnect();
            simulatorData.Dispose();
            moduleData.Dispose();
            if (Directory.Exists(databaseFolder))
                Directory.Delete(databaseFolder, true);
        }

        /// <summary>
        /// The suite's configuration as TitanConfiguration gives it to the modules.
        /// </summary>
        private sealed class TestConfiguration : IConfiguration
        {
            public IEnumerable<ModuleId> AvailableModuleIds { get { yield return ModuleId.DPOAE; } }
            public string InstallPath { get { return AppDomain.CurrentDomain.BaseDirectory; } }
            public string SettingsPath { get { return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\" + @"Evrovex\Titan Suite\"; } }
            public string SuiteName { get { return "Titan Suite"; } }
            public Version SuiteVersion { get { return new Version(3, 3, 0, 0); } }
            public Version BuildVersion { get { return new Version(3, 3, 0, 0); } }
            public DevelopmentState DevelopmentState { get { return default(DevelopmentState); } }
            public bool UseLocalPrintWizard { get { return false; } }
            public bool IsDemo { get { return false; } }
            public HardwareId HardwareID { get { return default(HardwareId); } }
            public SuiteType SuiteType { get { return SuiteType.Titan; } }
            public bool HasOnlineMode { get { return true; } }
            public bool HasProtocolAccess { get { return true; } }
            public Image HardwareImageConnected { get { return new Bitmap(200, 100); } }
            public Image HardwareImageDisconnected { get { return new Bitmap(200, 100); } }
            public Image HardwareImageSimulation { get { return new Bitmap(200, 100); } }
            public string SessionDate(DateTime time) { return time.ToString("g"); }
        }
    }

    /// <summary>
    /// The suite as the modules reach it (see HostSuite), with the ear choice and the password lock.
    /// </summary>
    public sealed class TestSuite : HostSuite, IEarSettings, IPasswordProtection
    {
        private EarSide currentEarSide = EarSide.Right;

        public TestSuite(IDatabase database)
            : base(database, Path.GetTempPath, null)
        {
            Language = "en";
        }

        public override T GetInterface<T>()
        {
            // The base host's interface where it has one, else this suite when it implements T
            // (ear settings, password lock), else null.
            return base.GetInterface<T>() ?? this as T;
        }

        public EarSide DefaultEarSide { get; set; } = EarSide.Right;

        public EarSide CurrentEarSide
        {
            get { return currentEarSide; }
            // Raises the event on every set, even when the value is unchanged.
            set
            {
                currentEarSide = value;
                if (CurrentEarSideChanged != null)
                    CurrentEarSideChanged(value);
            }
        }

        public void ToggleEarSide()
        {
            // Left becomes Right; any other side, Both included, becomes Left.
            CurrentEarSide = currentEarSide == EarSide.Left ? EarSide.Right : EarSide.Left;
        }

        public event EarSideChangeDelegate CurrentEarSideChanged;

        /// <summary>
        /// The dialogs do nothing here; tests change the lock through Lock.
        /// </summary>
        public void ShowPasswordDialog() { }
        public void ShowUnlockDialog() { }
        public bool Locked { get; private set; }
        public event LockedChangedDelegate LockedChanged;
        public event PasswordChangedDelegate PasswordChanged;

        /// <summary>
        /// Raises LockedChanged with the new value on each call, whether or not it changed.
        /// </summary>
        public void Lock(bool locked)
        {
            Locked = locked;
            if (LockedChanged != null)
                LockedChanged(locked);
        }
    }
}
