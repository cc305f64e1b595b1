using System.Collections.Generic;
using System.Xml;

namespace ZenveNo.GeneralHardware.DeviceSync
{
    /// <summary>
    /// One module's part of a session on the device.
    /// </summary>
    public interface ISession
    {
        ZenveNo.DatabaseInterface.ModuleId ModuleId { get; }

        Side Side { get; }

        XmlElement Setup { get; }

        IList<ITestData> TestData { get; }
    }
}
