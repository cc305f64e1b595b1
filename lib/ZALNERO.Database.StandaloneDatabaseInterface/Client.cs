/*
 * Keeps one client of the standalone database as an XML file in a folder named by its unique id,
 * below the database's clients path, with its session files beside it. Save writes the fixed
 * fields and the free-form text properties, and Reload reads them back from the same file.
 * GetSessions reads the session files from disk on every call, filters them by module and sorts
 * them by creation date. Session.Save calls NotifySessionListUpdated, which raises
 * SessionListUpdated on this object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using ZenveNo.DatabaseInterface;

namespace ZALNERO.Database.StandaloneDatabaseInterface
{
    /// <summary>
    /// A client of the standalone database, stored in Client.xml in its own folder, with its
    /// sessions beside it. "Id" (the client's number) is always one of its properties; others are
    /// kept as text.
    /// </summary>
    public class Client : IClient
    {
        /// <summary>
        /// IsStored tests for this file, so a folder without it does not count as a stored client.
        /// </summary>
        internal const string ClientFileName = "Client.xml";
        /// <summary>
        /// Matches the names NewSessionFilePath builds, "Session_" plus a session id plus ".xml".
        /// </summary>
        private const string SessionFilePattern = "Session_*.xml";

        private readonly SAInterface database;
        /// <summary>
        /// Values are always text, because the indexer converts on set; keys are compared
        /// case-sensitively.
        /// </summary>
        private readonly Dictionary<string, string> properties = new Dictionary<string, string>();

        /// <summary>
        /// Leaves CreateDate, BirthDate and Gender at their defaults, because for a stored client
        /// Reload fills them in afterwards. The "Id" entry makes PropertyExists("Id") true from the
        /// start.
        /// </summary>
        internal Client(SAInterface database, Guid uniqueId)
        {
            this.database = database;
            UniqueId = uniqueId;
            FirstName = "";
            LastName = "";
            Address1 = "";
            Address2 = "";
            City = "";
            ZipCode = "";
            County = "";
            Telephone1 = "";
            Telephone2 = "";
            PersonNumber = "";
            properties["Id"] = "";
        }

        /// <summary>
        /// Used for a brand-new client, whose creation time is known only here.
        /// </summary>
        internal Client(SAInterface database, Guid uniqueId, DateTime createDate)
            : this(database, uniqueId)
        {
            CreateDate = createDate;
        }

        #region Client data

        public Guid UniqueId { get; private set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public DateTime BirthDate { get; set; }
        public Gender Gender { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string ZipCode { get; set; }
        public string County { get; set; }
        public string Telephone1 { get; set; }
        public string Telephone2 { get; set; }
        public string PersonNumber { get; set; }
        public DateTime CreateDate { get; private set; }

        #endregion

        internal string FolderPath
        {
            // The folder name is the id's hyphenated text, the form from which
            // SAInterface.GetClient parses the id back.
            get { return Path.Combine(database.ClientsPath, UniqueId.ToString()); }
        }

        internal bool IsStored
        {
            // Checked on disk on each call, so it follows deletions made by other instances.
            get { return File.Exists(Path.Combine(FolderPath, ClientFileName)); }
        }

        internal SAInterface Database
        {
            get { return database; }
        }

        /// <summary>
        /// Stores the client's data; a new client is then listed in the database's Clients.
        /// </summary>
        public void Save()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Client");
            doc.AppendChild(root);
            root.SetAttribute("UniqueId", UniqueId.ToString());
            AddElement(root, "FirstName", FirstName);
            AddElement(root, "LastName", LastName);
            // Unspecified mode writes no offset, so the birth date reads back as the same calendar
            // value in any time zone. CreateDate below is written with the local offset and
            // converted back to local time.
            AddElement(root, "BirthDate", XmlConvert.ToString(BirthDate, XmlDateTimeSerializationMode.Unspecified));
            AddElement(root, "Gender", Gender.ToString());
            AddElement(root, "Address1", Address1);
            AddElement(root, "Address2", Address2);
            AddElement(root, "City", City);
            AddElement(root, "ZipCode", ZipCode);
            AddElement(root, "County", County);
            AddElement(root, "Telephone1", Telephone1);
            AddElement(root, "Telephone2", Telephone2);
            AddElement(root, "PersonNumber", PersonNumber);
            AddElement(root, "CreateDate", XmlConvert.ToString(CreateDate, XmlDateTimeSerializationMode.Local));
            // A null value leaves the element empty, so it only holds the Property children.
            XmlElement propertiesElement = AddElement(root, "Properties", null);
            foreach (KeyValuePair<string, string> property in properties)
                AddElement(propertiesElement, "Property", property.Value).SetAttribute("Name", property.Key);

            // Needed before the first save of a new client, and does nothing when the folder
            // already exists.
            Directory.CreateDirectory(FolderPath);
            doc.Save(Path.Combine(FolderPath, ClientFileName));
        }

        /// <summary>
        /// Reads the client's data as it is stored.
        /// </summary>
        internal void Reload()
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, loading fetches no external DTDs or entities.
            doc.XmlResolver = null;
            doc.Load(Path.Combine(FolderPath, ClientFileName));
            XmlElement root = doc.DocumentElement;
            FirstName = ReadElement(root, "FirstName");
            LastName = ReadElement(root, "LastName");
            BirthDate = XmlConvert.ToDateTime(ReadElement(root, "BirthDate"), XmlDateTimeSerializationMode.Unspecified);
            // A file lacking the Gender or BirthDate element gives "", which makes the parse throw
            // and stops Reload.
            Gender = (Gender)Enum.Parse(typeof(Gender), ReadElement(root, "Gender"));
            Address1 = ReadElement(root, "Address1");
            Address2 = ReadElement(root, "Address2");
            City = ReadElement(root, "City");
            ZipCode = ReadElement(root, "ZipCode");
            County = ReadElement(root, "County");
            Telephone1 = ReadElement(root, "Telephone1");
            Telephone2 = ReadElement(root, "Telephone2");
            PersonNumber = ReadElement(root, "PersonNumber");
            CreateDate = XmlConvert.ToDateTime(ReadElement(root, "CreateDate"), XmlDateTimeSerializationMode.Local);
            // Clearing drops properties that are no longer in the file. "Id" is put back so that
            // it always exists, and a stored "Id" then overwrites it in the loop.
            properties.Clear();
            properties["Id"] = "";
            XmlElement propertiesElement = root["Properties"];
            if (propertiesElement != null)
                foreach (XmlElement property in propertiesElement.GetElementsByTagName("Property"))
                    properties[property.GetAttribute("Name")] = property.InnerText;
        }

        public override string ToString()
        {
            // Trimmed, so a client with only a last name has no leading space, and a new client
            // gives "".
            return (FirstName + " " + LastName).Trim();
        }

        #region Sessions

        /// <summary>
        /// The standalone database opens no session from outside, so there is no current session.
        /// </summary>
        public ISession CurrentSession
        {
            get { return null; }
        }

        /// <summary>
        /// The stored sessions of the module, oldest first; ModuleId.Invalid or All gives the
        /// sessions of every module.
        /// </summary>
        public IEnumerable<ISession> GetSessions(ModuleId module)
        {
            List<Session> sessions = new List<Session>();
            if (Directory.Exists(FolderPath))
            {
                // A missing folder (a client never saved) gives an empty list.
                foreach (string file in Directory.GetFiles(FolderPath, SessionFilePattern))
                {
                    Session session = Session.Read(this, file);
                    if (module == ModuleId.Invalid || module == ModuleId.All || session.Module == module)
                        sessions.Add(session);
                }
            }
            // Sorting puts the oldest first; the order of sessions with equal dates is not fixed.
            sessions.Sort((a, b) => a.CreateDate.CompareTo(b.CreateDate));
            return sessions.ConvertAll(s => (ISession)s);
        }

        /// <summary>
        /// A new session of this client. It is stored, and listed in GetSessions, once Save is
        /// called.
        /// </summary>
        public ISession NewSession(string sessionName, ModuleId module, DateTime createDate)
        {
            // The session only gets a file once its Save runs, so until then it is absent from
            // GetSessions.
            return new Session(this, sessionName, module, createDate, true);
        }

        /// <summary>
        /// A new session of this client, created now.
        /// </summary>
        public ISession NewSession(string sessionName, ModuleId module)
        {
            return NewSession(sessionName, module, DateTime.Now);
        }

        internal string NewSessionFilePath(Guid sessionId)
        {
            return Path.Combine(FolderPath, "Session_" + sessionId + ".xml");
        }

        public event SessionListUpdatedDelegate SessionListUpdated;

        internal void NotifySessionListUpdated()
        {
            // Handlers stay attached because SAInterface hands out one cached Client object per
            // id.
            if (SessionListUpdated != null)
                SessionListUpdated();
        }

        #endregion

        #region IProperties Members

        public bool PropertyExists(string propertyName)
        {
            return properties.ContainsKey(propertyName);
        }

        /// <summary>
        /// Values are kept as text; null for a property the client does not have.
        /// </summary>
        public object this[string propertyName]
        {
            get
            {
                string value;
                return properties.TryGetValue(propertyName, out value) ? value : null;
            }
            set
            {
                // Conversion uses the invariant culture, so 1.5 is kept as "1.5". The getter
                // returns that text and not the number, and null is stored as "".
                properties[propertyName] = value == null ? "" : Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        #endregion

        internal static XmlElement AddElement(XmlElement parent, string name, string value)
        {
            XmlElement element = parent.OwnerDocument.CreateElement(name);
            // Null and empty both give an element without text, which ReadElement reads back as
            // "".
            if (!string.IsNullOrEmpty(value))
                element.InnerText = value;
            parent.AppendChild(element);
            return element;
        }

        private static string ReadElement(XmlElement parent, string name)
        {
            // Takes the first child element of that name; a missing element reads as "".
            XmlElement element = parent[name];
            return element == null ? "" : element.InnerText;
        }
    }
}
