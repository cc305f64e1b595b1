/*
 * Builds the UI module for a module id, passing the same configuration object to whichever of the
 * four module classes matches; each call creates a new instance.
 */
using ZenveNo.DatabaseInterface;
using Configuration;
using ZALNERO.Titan.Suite.Impedance.Main;
using ZALNERO.DPOAE.DPMainUI;
using ZALNERO.TEOAE.TEMainUI;
using ZALNERO.ABRIS.MainUI;

namespace TitanConfiguration
{
    public class ModuleCreator: IModuleCreator
    {
        public ZenveNo.ModuleControlInterface.IModule CreateModule(ModuleId moduleId, IConfiguration config)
        {
            switch(moduleId)
	        {
                case ModuleId.IMP: return new MainImpControl(config);
                case ModuleId.ABRIS: return new ABRISMainUI(config);
                case ModuleId.DPOAE: return new DPMainUI(config);
                case ModuleId.TEOAE: return new TEMainUI(config);
                // An id outside the four cases throws ArgumentException with the id in the
                // message.
                default: throw new System.ArgumentException(moduleId + " is unknown module");
	        }
        }
    }
}
