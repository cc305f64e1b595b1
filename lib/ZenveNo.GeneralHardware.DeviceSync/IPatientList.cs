/*
 * The device's list of clients. It is loaded, read by index, enumerated, added to, removed from,
 * reordered and saved.
 */
using System;
using System.Collections.Generic;

namespace ZenveNo.GeneralHardware.DeviceSync
{
    /// <summary>
    /// The clients stored on the device.
    /// </summary>
    public interface IPatientList
    {
        void Load();

        /// <summary>
        /// The parameters match the properties that IPatient exposes.
        /// </summary>
        IPatient NewPatient(Guid guid, string firstName, string lastName, string address, string zip, DateTime birthDate, string phone, string id);

        void RemovePatient(IPatient patient);

        void Swap(int patient1Index, int patient2Index);

        IPatient this[int index] { get; }

        void Save();

        /// <summary>
        /// This flag can be set as well as read.
        /// </summary>
        bool ListChanged { get; set; }

        IEnumerable<IPatient> Clients { get; }
    }
}
