namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using ZenveNo.GeneralHardware.DeviceSync;
    using ModuleId = ZenveNo.DatabaseInterface.ModuleId;
    using ZenveNo.XmlTools;

    /// <summary>
    /// Holds a combined protocol (several protocols)
    /// </summary>
    internal partial class CombinedProtocol : ICombinedProtocol
    {
        /// <summary>The name of the combined protocol.</summary>
        private string name;
        
        /// <summary>Used to know if it is saved on hardware already.</summary>
        private bool onHardware;

        /// <summary>The file identification number.</summary>
        private int fileId;

        /// <summary>Metadata of the protocol file.</summary>
        private byte[] metaData;

        /// <summary>List of protocols that belong to this combined protocol.</summary>
        private List<IProtocol> protocols = new List<IProtocol>();

        /// <summary>List of protocol test setups that belong to this combined protocol.</summary>
        private Dictionary<int, ITestSetup> testSetups = new Dictionary<int, ITestSetup>();

        /// <summary>XmlDocument that will be assigned to the protocol setup elements.</summary>
        private XmlDocument xmlDocument = XmlHelper.CreateDocument("CombinedProtocol");

        /// <summary>
        /// Initializes a new instance of the <see cref="CombinedProtocol"/> class.
        /// </summary>
        /// <param name="name">Name of the combined protocol.</param>
        public CombinedProtocol(string name)
        {
            this.name = name;
            this.fileId = 0;
            // A new, unsaved protocol starts with file ID 0 and an empty 28-byte metadata block.
            this.metaData = new byte[28];
            this.onHardware = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CombinedProtocol"/> class.
        /// </summary>
        /// <param name="name">Name of the combined protocol.</param>
        /// <param name="fileId">File Id of the combined protocol in the
        /// unit.</param>
        /// <param name="metaData">Additional MetaData for the combined protocol.</param>
        public CombinedProtocol(string name, int fileId, byte[] metaData)
        {
            this.name = name;
            this.fileId = fileId;
            this.metaData = metaData;
            // This constructor is for protocols read back from the device, so they count as
            // already saved.
            this.onHardware = true;
        }

        /// <summary>
        /// Gets or sets the name for the combined protocol.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the changes were saved or if
        /// they are just in memory.
        /// </summary>
        public bool ChangesSaved
        {
            get
            {
                return this.onHardware;
            }
        }

        /// <summary>
        /// Adds a new protocol to this combined protocol.
        /// </summary>
        public IProtocol AddProtocol(ModuleId moduleId)
        {
            // All setup elements come from this protocol's own document, so they can be added to
            // it without importing.
            Protocol setup = new Protocol(moduleId, xmlDocument.CreateElement("Setup", "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab"));
            this.protocols.Add(setup);
            return setup;
        }

        /// <summary>
        /// Writes a combined protocol setup to the titan device.
        /// </summary>
        /// <param name="device">Titan device to write this combined
        /// protocol to.</param>
        /// <param name="stream">Stream where the protocol setup is to be stored.</param>
        public void WriteSetup(DeviceSync device, Stream stream)
        {
            // Keys are assumed to run from 0 to Count-1; a gap in the indices passed to AddTest
            // throws KeyNotFoundException here.
            for (int i = 0; i < this.testSetups.Count; i++)
            {
                ((TestSetup)this.testSetups[i]).WriteSetup(device, stream);
            }
        }

        /// <summary>
        /// Gets a list of setups which belong to this combined protocol.
        /// </summary>
        public IList<IProtocol> Protocols
        {
            get
            {
                return this.protocols;
            }
        }

        /// <summary>
        /// Deletes this combined protocol and all its setups.
        /// </summary>
        public void Delete()
        {
        }

        /// <summary>
        /// Returns this protocol's name.
        /// </summary>
        public override string ToString()
        {
            return this.name;
        }

        /// <summary>
        /// Gets the ID of the combined protocol in the hardware.
        /// </summary>
        public int FileID
        {
            get
            {
                return this.fileId;
            }
        }

        /// <summary>
        /// Gets or sets the ID of the combined protocol in the hardware.
        /// </summary>
        public int FileId
        {
            get
            {
                return this.fileId;
            }

            set
            {
                this.fileId = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the additional metadata of the combined protocol.
        /// </summary>
        public byte[] MetaData
        {
            get
            {
                return this.metaData;
            }

            set
            {
                this.metaData = value;
            }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether it is saved in the Titan device.
        /// </summary>
        public bool OnHardware
        {
            get 
            {
                return this.onHardware;
            }
            
            set
            {
                this.onHardware = value;
            }
        }

        /// <summary>
        /// Gets the XmlDocument to generate the XmlSetup needed for the combined protocol.
        /// </summary>
        public XmlDocument XmlDocument
        {
            get { return xmlDocument; }
        }

        /// <summary>
        /// Compares two combined protocols and check if they are the same one
        /// </summary>
        /// <param name="a">Combined Protocol to compare</param>
        /// <param name="b">Combined Protocol to compare</param>
        /// <returns>True if both are equal, false if they are different</returns>
        public static bool operator ==(CombinedProtocol a, CombinedProtocol b)
        {
            if (object.ReferenceEquals(a, b))
            {
                return true;
            }
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }
            // Equality is by name only; file ID, metadata and contents are ignored.
            if (a.name == b.name)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Compares two combined protocols and check if they are different
        /// </summary>
        /// <param name="a">Combined Protocol to compare</param>
        /// <param name="b">Combined Protocol to compare</param>
        /// <returns>True if both are different, False if they are equal</returns>
        public static bool operator !=(CombinedProtocol a, CombinedProtocol b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Compares this object with other one to see if there is equal
        /// </summary>
        /// <param name="obj">Object to compare with</param>
        /// <returns>True if objects are equal, False in other case</returns>
        public override bool Equals(object obj)
        {
            // An exact type match is required, so subclasses never compare equal.
            if (obj == null || obj.GetType() != typeof(CombinedProtocol))
            {
                return false;
            }
            return this == (CombinedProtocol)obj;
        }

        /// <summary>
        /// Calculates de Hash Code of the Combined Protocol object
        /// </summary>
        /// <returns>Hash Code</returns>
        public override int GetHashCode()
        {
            // The hash also mixes in fileId while equality does not, so two equal protocols with
            // different IDs can hash differently; a null name throws here.
            return this.name.GetHashCode() ^ this.fileId;
        }

        /// <summary>
        /// Generates the xml elements that will be stored in the header for this
        /// combined protocol.
        /// </summary>
        /// <param name="parent">Definition node for this combined protocol.</param>
        internal void GenerateXmlHeader(XmlElement parent)
        {
            parent.SetAttribute("Name", this.name);

            foreach (var test in this.protocols)
            {
                var testDef = XmlHelper.AddElement(parent, "Protocol");
                // The setup element is moved, not copied, into the header; AppendChild takes it
                // from its previous parent.
                testDef.AppendChild(test.Setup);
                testDef.SetAttribute("ModuleId", test.ModuleId.ToString());
                foreach (TestSetup testSetup in test.TestSetups)
                {
                    var setupDef = XmlHelper.AddElement(testDef, "Test");
                    setupDef.SetAttribute("TestId", testSetup.Id.ToString());
                    XmlHelper.AddElement(
                        setupDef, 
                        "Measurements", 
                        testSetup.MeasurementsCount.ToString());
                }
            }
        }

        /// <summary>
        /// Add a test to the combined protocol
        /// </summary>
        /// <param name="testSetup">The test setup object</param>
        /// <param name="idx">index of the object</param>
        public void AddTest(ITestSetup testSetup, int idx)
        {
            // Dictionary.Add throws if the index is already used.
            this.testSetups.Add(idx, testSetup);
        }
    }
}
