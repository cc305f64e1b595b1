/*
 * The device's list of stored protocols. It is loaded, read by index, searched by name, extended,
 * shrunk, reordered and saved.
 */
using System.Collections.Generic;

namespace ZenveNo.GeneralHardware.DeviceSync
{
    /// <summary>
    /// The protocols stored on the device.
    /// </summary>
    public interface ICombinedProtocolList
    {
        int Count { get; }

        void Load();

        bool Contains(string name);

        ICombinedProtocol NewCombinedProtocol(string name, ZenveNo.DatabaseInterface.ModuleId module);

        void RemoveCombinedProtocol(int index);

        /// <summary>
        /// Exchanges the positions of the two protocols at the given indexes.
        /// </summary>
        void Swap(int combinedProtocol1Index, int combinedProtocol2Index);

        ICombinedProtocol this[int index] { get; }

        void Save();

        IEnumerable<ICombinedProtocol> Protocols { get; }
    }
}
