using System.Drawing;

namespace ZenveNo.MIA2
{
    /// <summary>
    /// The database of the host program that runs the modules: new record objects of each kind,
    /// the client and examiner the host has open, and the modules it lists.
    /// </summary>
    public interface IMia
    {
        ISession GetSessionObject { get; }
        ITest GetTestObject { get; }
        IClientRecord GetClientObject { get; }
        int CurrentClientId { get; }
        int CurrentExaminerId { get; }
        /// <summary>
        /// Lists a module in the host, under its hardware.
        /// </summary>
        void RegisterModule(string hardwareName, string moduleName, string description, Bitmap icon);
        /// <summary>
        /// Tells the host that a module has closed its sessions, so it shows them anew.
        /// </summary>
        void SessionFinalized();
    }
}
