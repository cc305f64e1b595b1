/*
 * Holds one protocol of a combined session: its module id, its setup XML, the sides it covers, and
 * the tests that CreateSession in the patient strategy adds through TestData. ProcessHardwareData
 * passes one shared data reader to every test in list order.
 */
using System.Collections.Generic;
using System.IO;
using ZenveNo.GeneralHardware.DeviceSync;
using ModuleId = ZenveNo.DatabaseInterface.ModuleId;
using System.Xml;

namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
    internal class SyncSession : ISession
    {
        private XmlElement sessionXml;
        private ModuleId moduleId;
        List<ITestData> testList = new List<ITestData>();
        private Side side;

        public SyncSession(IProtocol protocol, Side side)
        {
            moduleId = protocol.ModuleId;
            sessionXml = protocol.Setup;
            this.side = side;
        }

        public void ProcessHardwareData(DeviceSync device, BinaryReader reader)
        {
            // A null reader means this side has no data file, because LoadSessionData returns null
            // for file id 0.
            if (reader == null) return;

            foreach (SyncTest test in testList)
            {
                test.ProcessHardwareData(device, reader);
            }
        }

        #region ISession Members

        public ModuleId ModuleId
        {
            get { return moduleId; }
        }

        public Side Side
        {
            get { return side; }
        }

        public XmlElement Setup { get { return sessionXml; } }

        public IList<ITestData> TestData
        {
            get { return testList; }
        }


        #endregion
    }
}
