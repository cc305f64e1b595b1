using System;

namespace ZenveNo.DatabaseInterface.Shell
{
    /// <summary>
    /// A program window that a database host runs as one of its modules: the host hands it the
    /// database, shows and hides it, and is told when it closes.
    /// </summary>
    public interface IDatabaseModule
    {
        string Name { get; }
        IDatabase Database { set; }
        CrossAppDomainDelegate FormClosing { set; }
        /// <summary>
        /// Sets the window up once it has its database, before it is shown.
        /// </summary>
        void Initialize();
        void Activate();
        void Deactivate();
        void Finalizer();
    }
}
