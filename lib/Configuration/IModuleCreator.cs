using ZenveNo.DatabaseInterface;

namespace Configuration
{
    /// <summary>
    /// Creates the module of a configured id.
    /// </summary>
    public interface IModuleCreator
    {
        ZenveNo.ModuleControlInterface.IModule CreateModule(ModuleId moduleId, IConfiguration config);
    }
}
