/*
 * Read-only contract for a session: creation time, Guid, and whether it is current.
 */
using System;

    namespace ZenveNo.Data
    {    
    public interface ISession
    {
        DateTime CreateDateTime { get; }
        Guid Guid { get; }
        bool CurrentSession { get; }

    }
}
