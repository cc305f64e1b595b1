using System;

namespace ZenveNo.DatabaseInterface
{
    /// <summary>
    /// A session could not be saved because the storage is full.
    /// </summary>
    public class NoAvailableSpaceException : Exception
    {
        public NoAvailableSpaceException(string message)
            : base(message)
        {
        }
    }
}
