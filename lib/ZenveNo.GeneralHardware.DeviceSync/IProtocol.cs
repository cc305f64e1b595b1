using System.Collections.Generic;
using System.Xml;

namespace ZenveNo.GeneralHardware.DeviceSync
{
    /// <summary>
    /// One module's part of a protocol on the device.
    /// </summary>
    public interface IProtocol
    {
        ZenveNo.DatabaseInterface.ModuleId ModuleId { get; }

        XmlElement Setup { get; }

        ITestSetup AddTest(int id);

        IList<ITestSetup> TestSetups { get; }
    }
}
