using System.Collections.Generic;

namespace ZenveNo.MIA.Shell
{
    /// <summary>
    /// The older host program's main window as its modules see it (the window itself implements
    /// it): the modules it runs.
    /// </summary>
    public interface IShell
    {
        IEnumerable<IModule> Modules { get; }
    }
}
