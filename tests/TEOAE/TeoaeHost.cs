using System;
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

namespace Tests.TEOAE
{
    /// <summary>
    /// The suite as the module sees it: a standalone database, the module list, the ear and
    /// password settings, the middle-ear pressure of the impedance module, print to file and the
    /// print wizard.
    /// </summary>
    internal sealed class TestSuite : HostSuite, IEarSettings, IPasswordProtection, IPressureData
    {
        private EarSide currentEarSide = EarSide.Right;

        public TestSuite(IDatabase database)
            : base(database, () => TeoaeHost.SettingsPath, Path.Combine(Path.GetDirectoryName(TeoaeHost.SettingsPath.TrimEnd('/')), "Print"))
        {
            DefaultEarSide = EarSide.Right;
            Pressure = double.NaN;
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

        public override T GetInterface<T>()
        {
            return base.GetInterface<T>() ?? this as T;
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
        /// <param name="tabLater">The module's tab is opened after the hardware was found, as when
        /// the user chooses it after the simulation.</param>
        public TeoaeHost(bool withHardware = true, Action<TeoaeHost> prepare = null, bool tabLater = false)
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
            Module = new TEMainUI(new HostConfiguration(ModuleId.TEOAE, () => SettingsPath));
            // The test manager lives as long as the process (the suite tests' TEOAE screens make it
            // too): the screens closed before are taken off its events, and this module reads the
            // fresh settings folder again and has no protocol loaded yet.
            Detach(TestManager);
            Detach(TestManager.SettingHolderObj);
            Detach(TestManager.DataManagerObj);
            TestManager.SettingHolderObj.LoadFromXML();
            typeof(ZALNERO.TEOAE.TETestData.SettingHolder).GetField("currentProtocol", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(TestManager.SettingHolderObj, new ZALNERO.TEOAE.TETestData.ProtocolSettings());
            // The mouse rests outside the window, which opens at a place of its own: a band bar of
            // the response view that comes to lie under a resting pointer shows its test info under
            // the pointer, which leaves the bar and hides it again, without end.
            Cursor.Position = Point.Empty;
            form = new Form { Size = new Size(1024, 740), StartPosition = FormStartPosition.Manual, Location = new Point(100, 100) };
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
            if (!tabLater)
            {
                module.Activate();
                UiPump.Pump(100);
            }
            // The suite hands the hardware to its modules once it has found the device (or the
            // simulation was chosen), after the module's tab is up or before the user opens it.
            if (withHardware)
            {
                Hardware = TitanHwCreator.CreateSimulatedHardware();
                Hardware.Connect(0);
                module.SetHardware(Hardware);
            }
            if (tabLater)
            {
                UiPump.Pump(100);
                module.Activate();
            }
            UiPump.Pump(300);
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
            foreach (string file in Directory.GetFiles(Repo.Path("data", "ZALNERO.TEOAE.TETestData")))
            {
                File.Copy(file, Path.Combine(module, Path.GetFileName(file)));
            }
            foreach (string file in Directory.GetFiles(Repo.Path("data", "ZALNERO.TEOAE.TELogic", "NormData")))
            {
                File.Copy(file, Path.Combine(module, "NormData", Path.GetFileName(file)));
            }
            return root;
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
            return UiPump.MenuItem(Find<MenuStrip>("menuStrip1"), path);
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
            // The packet worker ends with its host, so the next host's Activate starts one of its
            // own, whose completion reaches that host's thread.
            var worker = (ZenveNo.Components.STABackgroundWorker)typeof(ZALNERO.TEOAE.TELogic.TestManager).GetField("bulkBackgroundWorker", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(TestManager);
            for (int i = 0; i < 250 && worker.IsBusy; i++)
                Thread.Sleep(20);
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
