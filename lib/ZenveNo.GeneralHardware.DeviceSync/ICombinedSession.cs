using System;
using System.Collections.Generic;
using System.IO;

namespace ZenveNo.GeneralHardware.DeviceSync
{
    /// <summary>
    /// A session stored on the device: the tests of one protocol run on one or both ears.
    /// </summary>
    public interface ICombinedSession
    {
        int LeftFileId { get; }

        int RightFileId { get; }

        Stream XmlStream { get; }

        string ProtocolName { get; }

        DateTime CreateDate { get; set; }

        Side Side { get; }

        IEnumerable<ISession> ReadSessions();

        void ProcessData(IDeviceSync device, Side side);
    }
}
