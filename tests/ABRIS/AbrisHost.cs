using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.ABRIS.ABRISLogic;
using ZALNERO.ABRIS.MainUI;
using ZALNERO.Database.StandaloneDatabaseInterface;
using ZALNERO.Titan.Common.TitanHardware;
using ZALNERO.Titan.TitanMiaDatabase.Example;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralHardware;
using ZenveNo.MiaDatabase;
using ZenveNo.ModuleControlInterface;

namespace Tests.ABRIS
{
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
        /// <param name="database">The suite's database; the standalone database when none is given.</param>
        public AbrisHost(bool withHardware = true, Action<TestManager> prepare = null, IDatabase database = null)
        {
            databaseFolder = Path.Combine(Path.GetTempPath(), "abris-db-" + Guid.NewGuid());
            Database = database ?? new SAInterface(databaseFolder);
            Suite = new HostSuite(Database, () => SettingsPath, Path.Combine(Path.GetDirectoryName(SettingsPath.TrimEnd('/')), "Print"));

            Module = new ABRISMainUI(new HostConfiguration(ModuleId.ABRIS, () => SettingsPath));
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
            UiPump.Pump(200);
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
                    string data = Path.Combine(Repo.Path("data", "ZALNERO.ABRIS.ABRISTestData"));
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

        /// <summary>
        /// The host example's database with its one client, as the module adapter hands it to the
        /// suite (the suite as a module of an outside database host).
        /// </summary>
        public static IDatabase HostDatabase()
        {
            return new MiaDatabaseAdapter(new Host(new ClientRecord { Id = 1, FirstName = "Ada", LastName = "Example", BirthDate = "05/17/1990" }));
        }

        public IDatabase Database { get; private set; }
        public HostSuite Suite { get; private set; }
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
            return UiPump.MenuItem(Find<MenuStrip>("menuStrip1"), path);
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
