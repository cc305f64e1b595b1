using System.Drawing;
using ZenveNo.MIA2;

namespace ZenveNo.MIA2.Shell
{
    /// <summary>
    /// A module of the host program: the host initializes it with its shell and database once,
    /// activates it when the user opens it, deactivates it, and finalizes it when the host closes.
    /// </summary>
    public interface IModule
    {
        bool ModuleEnabled { get; }
        string HardwareName { get; }
        string ModuleName { get; }
        Bitmap Icon { get; }
        void Initialize(IShell shell, IMia database);
        void Activate();
        void Deactivate();
        void Finalizer();
    }
}
