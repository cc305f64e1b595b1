namespace ZenveNo.MIA.Shell
{
    /// <summary>
    /// A module of the older host program: initialized with the host's window and database once,
    /// activated when the user opens it, deactivated, and finalized when the host closes.
    /// </summary>
    public interface IModule
    {
        void Initialize(IShell shell, IMia database);
        void Activate();
        void Deactivate();
        void Finalizer();
    }
}
