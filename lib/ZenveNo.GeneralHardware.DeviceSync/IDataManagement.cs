using System.Collections.Generic;
using System.IO;

namespace ZenveNo.GeneralHardware.DeviceSync
{
    /// <summary>
    /// The files on the device's data card.
    /// </summary>
    public interface IDataManagement
    {
        void FormatDataCard();

        void RestoreData(string sourceDirectory);

        Stream ReadFile(int fileId);

        void WriteFile(Stream data, int fileId);

        string GetFileName(int fileId);

        IEnumerable<int> FileIds { get; }
    }
}
