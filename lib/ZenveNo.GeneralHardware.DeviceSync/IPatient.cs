using System;
using System.Collections.Generic;

namespace ZenveNo.GeneralHardware.DeviceSync
{
    /// <summary>
    /// A client stored on the device.
    /// </summary>
    public interface IPatient
    {
        Guid UniqueId { get; }

        string FirstName { get; }

        string LastName { get; }

        string Address { get; }

        string Zip { get; }

        DateTime BirthDate { get; }

        string Telephone { get; }

        string Id { get; }

        bool HasData { get; }

        IList<ICombinedSession> CombinedSessions { get; }

        void RemoveCombinedSessions(IEnumerable<ICombinedSession> combinedSessions);

        bool ChangesSaved { get; }

        /// <summary>
        /// Reads the client's data from its file on the device; the device's list holds only its
        /// name.
        /// </summary>
        void LoadInfo();
    }
}
