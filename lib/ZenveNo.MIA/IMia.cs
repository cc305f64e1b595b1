namespace ZenveNo.MIA
{
    /// <summary>
    /// The database of the older host program: new record objects of each kind and the client
    /// and examiner the host has open.
    /// </summary>
    public interface IMia
    {
        ISession GetSessionObject { get; }
        ITest GetTestObject { get; }
        IClient GetClientObject { get; }
        ISessionGroup GetSessionGroupObject { get; }
        IHardwareGroup GetHardwareGroupObject { get; }
        IHardware GetHardwareObject { get; }
        int CurrentClientId { get; }
        int CurrentExaminerId { get; }
        /// <summary>
        /// Tells the host that a module has closed its sessions, so it shows them anew.
        /// </summary>
        void SessionFinalized();
    }
}
