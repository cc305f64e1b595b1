using System;
using System.Drawing;
using ZenveNo.DatabaseInterface.Shell;
using ZenveNo.MIA2;
using ZenveNo.MIA2.Shell;
using ZenveNo.MiaDatabase;
using ZenveNo.Remoting;

namespace ZenveNo.DatabaseInterface.Mts
{
    /// <summary>
    /// Runs a program window (an IDatabaseModule) as a module of the host program: the window gets
    /// the host's database and is set up, and the host is told when the window closes.
    /// </summary>
    public class ModuleAdapter : EternalMarshalByRefObject, IModule
    {
        private readonly IDatabaseModule databaseModule;
        private IShell shell;

        public ModuleAdapter(IDatabaseModule databaseModule)
        {
            this.databaseModule = databaseModule;
        }

        public bool ModuleEnabled
        {
            get { return true; }
        }

        public string HardwareName
        {
            get { return ""; }
        }

        public string ModuleName
        {
            get { return databaseModule.Name; }
        }

        public Bitmap Icon
        {
            get { return null; }
        }

        public void Initialize(IShell shell, IMia database)
        {
            this.shell = shell;
            databaseModule.Database = new MiaDatabaseAdapter(database);
            databaseModule.FormClosing = ModuleClosed;
            // As the program's own start: the window is set up once it has its database.
            databaseModule.Initialize();
        }

        public void Activate()
        {
            databaseModule.Activate();
        }

        public void Deactivate()
        {
            databaseModule.Deactivate();
        }

        public void Finalizer()
        {
            databaseModule.Finalizer();
        }

        private void ModuleClosed()
        {
            shell.ModuleClosed(this);
        }
    }
}
