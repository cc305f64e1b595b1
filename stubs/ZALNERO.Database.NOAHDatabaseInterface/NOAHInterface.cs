// Stand-in for the outside database server's database interface (a host program that is not part of this project): it holds no data.
using System;
using System.Collections.Generic;
using ZenveNo.DatabaseInterface;

namespace ZALNERO.Database.NOAHDatabaseInterface
{
    /// <summary>
    /// The outside database server's clients and sessions. The server is not here, so nothing can
    /// be read from it.
    /// </summary>
    public class NOAHInterface : IDatabase
    {
        public NOAHInterface(RemoteServerControl server, string schemaPath)
        {
            throw new NotSupportedException("The outside database server is not available.");
        }

        public DatabaseType DatabaseType
        {
            get { return DatabaseType.ServerDatabase; }
        }

        public object DatabaseIdentifier
        {
            get { throw new NotSupportedException(); }
        }

        public string Platform { get; set; }

        public string PlatformVersion { get; set; }

        public IEnumerable<IClient> Clients
        {
            get { throw new NotSupportedException(); }
        }

        public IClient CurrentClient
        {
            get { throw new NotSupportedException(); }
        }

        public IClinic GetClinic()
        {
            throw new NotSupportedException();
        }

        public T GetInterface<T>() where T : class
        {
            return null;
        }
    }
}
