namespace ZenveNo.MIA2.Shell
{
    /// <summary>
    /// The host program's window as its modules see it.
    /// </summary>
    public interface IShell
    {
        /// <summary>
        /// Tells the host that the module's window has closed.
        /// </summary>
        void ModuleClosed(IModule module);
        /// <summary>
        /// A service the host offers, or null.
        /// </summary>
        T GetInterface<T>() where T : class;
    }
}
