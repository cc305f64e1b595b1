/*
 * Pairs a module id with an XML setup element and holds a list of test setups added by id.
 * WriteSetup writes each test setup to a stream in the order they were added. Clone copies the
 * module id and a deep copy of the setup XML, and starts with an empty test setup list.
 */
using System;
using System.Collections.Generic;
using ZenveNo.GeneralHardware.DeviceSync;
using ModuleId = ZenveNo.DatabaseInterface.ModuleId;
using ZenveNo.XmlTools;
using System.Xml;
using ZenveNo.GeneralHardware;
using System.IO;

namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
	class Protocol : IProtocol, ICloneable
	{
		#region Member Variables

		private ModuleId moduleId;
		private XmlElement setup;
        private List<ITestSetup> testSetups = new List<ITestSetup>();

		#endregion

		#region Constructor

		public Protocol(ModuleId moduleId, XmlElement setupRoot)
		{
			this.moduleId = moduleId;
			this.setup = setupRoot;
		}

		#endregion

		/// <summary>
		/// Each entry is cast to TestSetup, so only TestSetup instances may be in the list.
		/// </summary>
		public void WriteSetup(DeviceSync device, Stream stream)
		{
			foreach (TestSetup testSetup in testSetups)
				testSetup.WriteSetup(device, stream);
		}

		#region IProtocol Members

		public ModuleId ModuleId
		{
			get { return moduleId; }
		}

		public XmlElement Setup
		{
			get { return setup; }
		}

        /// <summary>
        /// Creates the test setup, appends it and returns it so the caller can configure it.
        /// </summary>
        public ITestSetup AddTest(int id)
        {
            TestSetup testSetup = new TestSetup(id);
            testSetups.Add(testSetup);
            return testSetup;
        }

        public IList<ITestSetup> TestSetups
        {
            get
            {
                return testSetups;
            }
        }

		#endregion

        #region ICloneable Members

        public object Clone()
        {
            return new Protocol(moduleId, (XmlElement)setup.Clone());
        }

        #endregion
    }
}
