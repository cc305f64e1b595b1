using System.Collections.Generic;
using System.Xml;

namespace ZenveNo.GeneralHardware.DeviceSync
{
    /// <summary>
    /// A protocol stored on the device: the tests of one or more modules.
    /// </summary>
    public interface ICombinedProtocol
    {
        string Name { get; set; }

        bool ChangesSaved { get; }

        IProtocol AddProtocol(ZenveNo.DatabaseInterface.ModuleId moduleId);

        IList<IProtocol> Protocols { get; }

        void Delete();

        int FileId { get; set; }

        byte[] MetaData { get; set; }

        bool OnHardware { get; set; }

        XmlDocument XmlDocument { get; }

        void AddTest(ITestSetup testSetup, int idx);

        int FileID { get; }
    }
}
