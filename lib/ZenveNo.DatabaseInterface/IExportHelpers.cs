using System.IO;

namespace ZenveNo.DatabaseInterface
{
    /// <summary>
    /// Sessions outside the client's list: made for printing or exporting the data on screen.
    /// </summary>
    public interface IExportHelpers
    {
        /// <summary>
        /// A new session of the current client that is not stored with the client.
        /// </summary>
        ISession NewSession(string sessionName, ModuleId module);

        /// <summary>
        /// The session written as one document.
        /// </summary>
        Stream ExportCurrentSession(ISession session);
    }
}
