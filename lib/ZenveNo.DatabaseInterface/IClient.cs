/*
 * Declares the read-only client record that the database hands out. It holds fixed personal
 * fields, named extras through IProperties, and the client's sessions. Sessions can be listed per
 * module or created, and an event is raised when the session list changes.
 */
using System;
using System.Collections.Generic;

namespace ZenveNo.DatabaseInterface
{
    /// <summary>
    /// Raised when sessions are added to or removed from a client.
    /// </summary>
    public delegate void SessionListUpdatedDelegate();

    /// <summary>
    /// A client (patient) with its sessions.
    /// </summary>
    public interface IClient : IProperties
    {
        Guid UniqueId { get; }
        string FirstName { get; }
        string LastName { get; }
        DateTime BirthDate { get; }
        Gender Gender { get; }
        string Address1 { get; }
        string Address2 { get; }
        string City { get; }
        string ZipCode { get; }
        string County { get; }
        string Telephone1 { get; }
        string Telephone2 { get; }
        string PersonNumber { get; }
        DateTime CreateDate { get; }
        ISession CurrentSession { get; }
        IEnumerable<ISession> GetSessions(ModuleId module);
        /// <summary>
        /// The overload without a date leaves the creation date to the implementation.
        /// </summary>
        ISession NewSession(string sessionName, ModuleId module, DateTime createDate);
        ISession NewSession(string sessionName, ModuleId module);
        event SessionListUpdatedDelegate SessionListUpdated;
    }
}
