using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TitanConfiguration;
using ZALNERO.Database.StandaloneDatabaseInterface;
using ZALNERO.Titan.Suite.Logic;
using ZALNERO.Titan.Suite.UI;
using ZALNERO.Titan.Suite.UI.RegionalSettings;
using ZenveNo.ModuleControlInterface;

namespace Tests.Suite
{
    /// <summary>
    /// The suite as Program.Main starts it: its configuration, module creator and hardware creator,
    /// the standalone database on the client data path, Initialize, and the first idle moment, where
    /// it looks for the device. None answers, so the user takes the simulation in the connect dialog
    /// (and, at this first start, a region in the regional settings dialog). The window is a plain
    /// form holding the suite's main control, as TitanMainForm does; the main form's crash reporting
    /// stays out of the test process. The suite's data folder is the test's copy of the installed
    /// one. The suite's data class is set up once a process, so one suite serves every test.
    /// </summary>
    public sealed class SuiteHost : IDisposable
    {
        private readonly ProgramData data;

        public SuiteHost()
        {
            data = new ProgramData(Path.Combine("Evrovex", "Titan Suite"));
            CopyInstalledData(data.Folder + ".saved-by-test", data.Folder);
            // The impedance module's factory protocols as its part ships them, where no install
            // step has put them.
            string impedance = Path.Combine(data.Folder, "Impedance");
            if (!File.Exists(Path.Combine(impedance, "ImpFactorySettings.xml")))
            {
                Directory.CreateDirectory(impedance);
                File.Copy(Repo.Path("data", "ZALNERO.Titan.Suite.Impedance", "ImpFactorySettings.xml"), Path.Combine(impedance, "ImpFactorySettings.xml"));
            }

            // The mouse rests outside the window, as for the TEOAE module's own tests (see TeoaeHost).
            Cursor.Position = Point.Empty;
            Form = new Form { Size = new Size(1040, 800), StartPosition = FormStartPosition.Manual, Location = new Point(100, 100) };
            UiPump.WhenShown<RegionalSettingsDialog>(dialog => dialog.AcceptButton.PerformClick());
            NewProcess.Start();
            Control = new SuiteMainControl(new TitanConfiguration.TitanConfiguration(), new ModuleCreator(), new HardwareCreator());
            Control.Dock = DockStyle.Fill;
            Form.Controls.Add(Control);
            Control.Database = new SAInterface(Logic.SuiteClientDataPath);
            Control.Initialize();
            Form.Show();

            UiPump.WhenShown<ConnectHardwareDialog>(dialog => dialog.AcceptButton.PerformClick());
            Control.ForceApplicationIdle();
            UiPump.Pump(500);
        }

        public Form Form { get; private set; }

        public SuiteMainControl Control { get; private set; }

        public MainLogic Logic
        {
            get { return (MainLogic)Control.Suite; }
        }

        public string DataFolder
        {
            get { return data.Folder; }
        }

        public IModule Module(ZenveNo.DatabaseInterface.ModuleId id)
        {
            return Logic.Modules.Single(module => module.ModuleId == id);
        }

        public T Find<T>(string name) where T : System.Windows.Forms.Control
        {
            return (T)Control.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// The installed module data (protocols, schemas, norm data ...), without the installation's
        /// device, clients and suite settings.
        /// </summary>
        private static void CopyInstalledData(string from, string to)
        {
            if (!Directory.Exists(from))
                return;
            foreach (string directory in Directory.GetDirectories(from))
            {
                string name = Path.GetFileName(directory);
                if (name == "Clients" || name == "SimulatedHardwareData")
                    continue;
                CopyDirectory(directory, Path.Combine(to, name));
            }
            foreach (string file in Directory.GetFiles(from))
            {
                string name = Path.GetFileName(file);
                if (name != "SuiteSettings.xml" && name != "RegionalSettings.xml")
                    File.Copy(file, Path.Combine(to, name));
            }
        }

        private static void CopyDirectory(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string directory in Directory.GetDirectories(from))
                CopyDirectory(directory, Path.Combine(to, Path.GetFileName(directory)));
        }

        public static T Find<T>(Form form, string name) where T : System.Windows.Forms.Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        public void Dispose()
        {
            // The suite leaves as its window does when it closes: the modules close, the device disconnects.
            Control.Deinitialize();
            Form.Dispose();
            data.Dispose();
        }
    }
}
