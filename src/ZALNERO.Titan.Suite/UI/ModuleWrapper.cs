/*
 * Pairs a module's UI control with the module itself so the pair can sit in a list whose label
 * comes from ToString, which defaults to the module's ModuleId text.
 */
using System.Windows.Forms;

using ZenveNo.ModuleControlInterface;

namespace ZALNERO.Titan.Suite.UI
{
    public class ModuleWrapper
    {
        public readonly Control Ui;
        public readonly IModule Module;
        private readonly string name;

        /// <summary>
        /// module.ModuleId is read before the constructor body runs, so a null module throws here.
        /// </summary>
        public ModuleWrapper(Control moduleUi, IModule module) : this(moduleUi, module, module.ModuleId.ToString()) { }


        public ModuleWrapper(Control moduleUi, IModule module, string name)
        {
            Ui = moduleUi;
            Module = module;
            this.name = name;
        }


        public override string ToString()
        {
            return name;
        }


    }
}
