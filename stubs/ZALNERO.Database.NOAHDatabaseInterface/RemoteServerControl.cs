// Stand-in for the outside database server's connection (a host program that is not part of this project): it connects to nothing.
using System;

namespace ZALNERO.Database.NOAHDatabaseInterface
{
    /// <summary>
    /// The connection to the outside database server through its window handle. The server is not
    /// here, so connecting always fails.
    /// </summary>
    public class RemoteServerControl
    {
        public RemoteServerControl(IntPtr serverHandle)
        {
            throw new NotSupportedException("The outside database server is not available.");
        }
    }
}
