using System.Collections.Generic;

namespace ZenveNo.DatabaseInterface
{
    /// <summary>
    /// The database a suite or print wizard works on: its clients and the current one.
    /// </summary>
    public interface IDatabase
    {
        DatabaseType DatabaseType { get; }
        object DatabaseIdentifier { get; }
        string Platform { get; set; }
        string PlatformVersion { get; set; }
        IEnumerable<IClient> Clients { get; }
        IClient CurrentClient { get; }
        IClinic GetClinic();
        T GetInterface<T>() where T : class;
    }
}
