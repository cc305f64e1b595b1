using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ZenveNo.DatabaseInterface;

namespace ZALNERO.Database.StandaloneDatabaseInterface
{
    /// <summary>
    /// A session of a standalone client, stored as one XML file in the client's folder: its
    /// description, the module's settings stream and each test's data stream (as base64). A session
    /// made for export or printing (not stored) keeps its data in memory only.
    /// </summary>
    internal class Session : ISession
    {
        private readonly Client client;
        private readonly bool stored;
        private readonly string filePath;
        private string name;
        private ModuleId module;
        private string moduleVersion;
        private string platform;
        private string firmwareVersion;
        private DateTime createDate;
        private DateTime lastModifiedDate;
        private MemoryStream settingsStream = new MemoryStream();
        private readonly List<ITest> tests = new List<ITest>();

        /// <summary>
        /// A new session; a stored one is written to the client's folder by Save.
        /// </summary>
        public Session(Client client, string sessionName, ModuleId moduleId, DateTime createDate, bool stored)
        {
            this.client = client;
            this.stored = stored;
            filePath = stored ? client.NewSessionFilePath(Guid.NewGuid()) : null;
            name = sessionName;
            module = moduleId;
            moduleVersion = typeof(Session).Assembly.GetName().Version.ToString();
            platform = client.Database.Platform;
            firmwareVersion = client.Database.PlatformVersion;
            this.createDate = createDate;
            lastModifiedDate = createDate;
        }

        private Session(Client client, string filePath)
        {
            this.client = client;
            stored = true;
            this.filePath = filePath;
        }

        /// <summary>
        /// Reads a stored session from its file.
        /// </summary>
        public static Session Read(Client client, string filePath)
        {
            Session session = new Session(client, filePath);
            session.Load();
            return session;
        }

        public override string ToString()
        {
            return createDate.ToString();
        }

        #region ISession Members

        public string Name { get { return name; } }
        public ModuleId Module { get { return module; } }
        public string ModuleVersion { get { return moduleVersion; } }
        public string Platform { get { return platform; } }
        public string FirmwareVersion { get { return firmwareVersion; } }
        public DateTime CreateDate { get { return createDate; } }
        public DateTime LastModifiedDate { get { return lastModifiedDate; } }
        public Stream Settings { get { return settingsStream; } }
        public IEnumerable<ITest> Tests { get { return tests; } }
        public ITest NewTest(string testName)
        {
            ITest test = new Test(testName);
            tests.Add(test);
            return test;
        }

        /// <summary>
        /// Reads the session as it is stored, dropping changes not saved. A session not yet saved
        /// is left as it is.
        /// </summary>
        public void Load()
        {
            if (!stored || !File.Exists(filePath))
                return;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(filePath);
            XmlElement root = doc.DocumentElement;

            name = root["Name"].InnerText;
            XmlElement moduleElement = root["Module"];
            // A module name this program does not know leaves the session without a module.
            module = Enum.IsDefined(typeof(ModuleId), moduleElement.InnerText)
                ? (ModuleId)Enum.Parse(typeof(ModuleId), moduleElement.InnerText)
                : ModuleId.None;
            moduleVersion = moduleElement.GetAttribute("Version");
            XmlElement platformElement = root["Platform"];
            platform = platformElement.InnerText;
            firmwareVersion = platformElement.GetAttribute("FirmwareVersion");
            createDate = XmlConvert.ToDateTime(root["Created"].InnerText, XmlDateTimeSerializationMode.Local);
            lastModifiedDate = XmlConvert.ToDateTime(root["Changed"].InnerText, XmlDateTimeSerializationMode.Local);
            byte[] settings = Convert.FromBase64String(root["Settings"].InnerText);
            settingsStream = new MemoryStream();
            settingsStream.Write(settings, 0, settings.Length);
            settingsStream.Position = 0;

            tests.Clear();
            foreach (XmlElement testElement in root.GetElementsByTagName("Test"))
                tests.Add(new Test(testElement.GetAttribute("Name"), Convert.FromBase64String(testElement.InnerText)));
        }

        /// <summary>
        /// Writes the session and its tests to the client's folder and tells the client's
        /// listeners. A session made for export or printing stays in memory.
        /// </summary>
        public void Save()
        {
            if (!stored)
                return;

            lastModifiedDate = DateTime.Now;
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            CreateDocument(this).Save(filePath);
            client.NotifySessionListUpdated();
        }

        #endregion

        /// <summary>
        /// The document a session is stored and exported as.
        /// </summary>
        public static XmlDocument CreateDocument(ISession session)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Session");
            doc.AppendChild(root);
            Client.AddElement(root, "Name", session.Name);
            Client.AddElement(root, "Module", session.Module.ToString()).SetAttribute("Version", session.ModuleVersion);
            Client.AddElement(root, "Platform", session.Platform).SetAttribute("FirmwareVersion", session.FirmwareVersion);
            Client.AddElement(root, "Created", XmlConvert.ToString(session.CreateDate, XmlDateTimeSerializationMode.Local));
            Client.AddElement(root, "Changed", XmlConvert.ToString(session.LastModifiedDate, XmlDateTimeSerializationMode.Local));
            Client.AddElement(root, "Settings", Convert.ToBase64String(ReadAll(session.Settings)));
            foreach (ITest test in session.Tests)
                Client.AddElement(root, "Test", Convert.ToBase64String(ReadAll(test.Data))).SetAttribute("Name", test.Name);
            return doc;
        }

        /// <summary>
        /// The whole stream's content, whatever its position.
        /// </summary>
        private static byte[] ReadAll(Stream stream)
        {
            MemoryStream memory = stream as MemoryStream;
            if (memory != null)
                return memory.ToArray();
            MemoryStream copy = new MemoryStream();
            long position = stream.Position;
            stream.Position = 0;
            stream.CopyTo(copy);
            stream.Position = position;
            return copy.ToArray();
        }

        #region IProperties Members

        public bool PropertyExists(string propertyName)
        {
            return false;
        }

        /// <summary>
        /// Sessions of this database have no properties.
        /// </summary>
        public object this[string propertyName]
        {
            get { throw new NotSupportedException("The property is not supported."); }
            set { throw new NotSupportedException("The property is not supported."); }
        }

        #endregion

        public void Dispose()
        {
        }
    }
}
