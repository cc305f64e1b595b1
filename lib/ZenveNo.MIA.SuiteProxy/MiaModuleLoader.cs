using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ZenveNo.Remoting;

namespace ZenveNo.MIA.SuiteProxy
{
    /// <summary>
    /// Runs a module written for the newer host in the older host: the derived class names the
    /// module's assembly and class (Load) and the folder it is installed in (ReadModulePath). The
    /// module is loaded when the host initializes the loader, and gets the older host's window and
    /// database through the adapters of the newer interfaces.
    /// </summary>
    public abstract class MiaModuleLoader : EternalMarshalByRefObject, ZenveNo.MIA.Shell.IModule
    {
        private string moduleName;
        private string assemblyName;
        private string typeName;
        private ZenveNo.MIA2.Shell.IModule module;
        private ZenveNo.MIA2.Adapter.Shell shell;

        protected MiaModuleLoader()
        {
        }

        /// <summary>
        /// Names the module: the assembly (its file name without ".dll") and the full name of its
        /// class.
        /// </summary>
        protected void Load(string moduleName, string assemblyName, string typeName)
        {
            this.moduleName = moduleName;
            this.assemblyName = assemblyName;
            this.typeName = typeName;
        }

        /// <summary>
        /// The folder that holds the module's assembly.
        /// </summary>
        protected abstract string ReadModulePath();

        public string ModuleName
        {
            get { return moduleName; }
        }

        /// <summary>
        /// The older host's window is its shell.
        /// </summary>
        public void Initialize(ZenveNo.MIA.Shell.IShell shell, ZenveNo.MIA.IMia database)
        {
            Assembly assembly = Assembly.LoadFrom(Path.Combine(ReadModulePath(), assemblyName + ".dll"));
            module = (ZenveNo.MIA2.Shell.IModule)assembly.CreateInstance(typeName);
            ZenveNo.MIA2.Adapter.Mia mia = new ZenveNo.MIA2.Adapter.Mia(database);
            this.shell = new ZenveNo.MIA2.Adapter.Shell((Form)shell, mia, shell);
            module.Initialize(this.shell, mia);
        }

        /// <summary>
        /// The host's window is hidden while the module is open; it shows again when the module
        /// closes.
        /// </summary>
        public void Activate()
        {
            shell.ModuleOpened();
            module.Activate();
        }

        public void Deactivate()
        {
            module.Deactivate();
        }

        public void Finalizer()
        {
            module.Finalizer();
        }
    }
}
