using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ZenveNo.DatabaseInterface;

namespace ZALNERO.Database.StandaloneDatabaseInterface
{
    /// <summary>
    /// The standalone database: clients, their sessions and the sessions' tests, kept as XML files
    /// in a folder below the data path the program hands it. Each client has a folder named by its
    /// unique id, holding Client.xml and one file per session; CurrentClient.xml names the current
    /// client. Everything is read from disk when asked for, so several instances on the same path
    /// (the suite and its print wizard) see the same data.
    /// </summary>
    public class SAInterface : IDatabase, IExportHelpers
    {
        internal const string ClientsFolderName = "Clients";
        private const string CurrentClientFileName = "CurrentClient.xml";

        private readonly string dataPath;
        private readonly string clientsPath;
        private readonly Dictionary<Guid, Client> clientCache = new Dictionary<Guid, Client>();

        /// <summary>
        /// Opens the database below dataPath, creating its folder when missing. An empty database
        /// gets one client, which becomes the current client, so modules always have a client to
        /// save to.
        /// </summary>
        public SAInterface(string dataPath)
        {
            this.dataPath = dataPath;
            // The program's paths are written with backslashes; they are turned into this system's
            // separator, so the folders can also be listed where the separator is another one.
            clientsPath = Path.Combine(dataPath.Replace('\\', Path.DirectorySeparatorChar), ClientsFolderName);
            Directory.CreateDirectory(clientsPath);
            Platform = "";
            PlatformVersion = "";

            if (CurrentClient == null)
            {
                IClient first = null;
                foreach (IClient client in Clients)
                {
                    if (first == null || client.CreateDate < first.CreateDate)
                        first = client;
                }
                if (first == null)
                {
                    Client client = NewClient();
                    client.Save();
                    first = client;
                }
                SetNewClient(first);
            }
        }

        #region IDatabase Members

        public DatabaseType DatabaseType
        {
            get { return DatabaseType.DiskDatabase; }
        }

        /// <summary>
        /// The data path, from which another SAInterface opens the same database.
        /// </summary>
        public object DatabaseIdentifier
        {
            get { return dataPath; }
        }

        /// <summary>
        /// The device the suite is connected to; new sessions are marked with it.
        /// </summary>
        public string Platform { get; set; }

        public string PlatformVersion { get; set; }

        public IEnumerable<IClient> Clients
        {
            get
            {
                foreach (string folder in Directory.GetDirectories(clientsPath))
                {
                    Client client = GetClient(Path.GetFileName(folder));
                    if (client != null)
                        yield return client;
                }
            }
        }

        /// <summary>
        /// The client named in CurrentClient.xml, or null when that client does not exist.
        /// </summary>
        public IClient CurrentClient
        {
            get
            {
                string file = Path.Combine(clientsPath, CurrentClientFileName);
                if (!File.Exists(file))
                    return null;
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(file);
                return GetClient(doc.DocumentElement.InnerText);
            }
        }

        /// <summary>
        /// The standalone database keeps no clinic; the print wizard then uses its own.
        /// </summary>
        public IClinic GetClinic()
        {
            return null;
        }

        public T GetInterface<T>() where T : class
        {
            return this as T;
        }

        #endregion

        /// <summary>
        /// A new client with a new unique id. It is stored, and listed in Clients, once Save is
        /// called.
        /// </summary>
        public Client NewClient()
        {
            Client client = new Client(this, Guid.NewGuid(), DateTime.Now);
            clientCache[client.UniqueId] = client;
            return client;
        }

        /// <summary>
        /// Makes the client the current client.
        /// </summary>
        public void SetNewClient(IClient client)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateElement("CurrentClient")).InnerText = client.UniqueId.ToString();
            doc.Save(Path.Combine(clientsPath, CurrentClientFileName));
        }

        #region IExportHelpers Members

        /// <summary>
        /// A session of the current client that is kept out of its session list: Save leaves it in
        /// memory.
        /// </summary>
        public ISession NewSession(string sessionName, ModuleId module)
        {
            return new Session((Client)CurrentClient, sessionName, module, DateTime.Now, false);
        }

        /// <summary>
        /// The session written as the same document the database stores it in.
        /// </summary>
        public Stream ExportCurrentSession(ISession session)
        {
            MemoryStream stream = new MemoryStream();
            Session.CreateDocument(session).Save(stream);
            stream.Position = 0;
            return stream;
        }

        #endregion

        internal string ClientsPath
        {
            get { return clientsPath; }
        }

        /// <summary>
        /// The one Client object of a stored client, so that handlers on its events stay with it.
        /// </summary>
        private Client GetClient(string folderName)
        {
            Guid id;
            try
            {
                id = new Guid(folderName);
            }
            catch (FormatException)
            {
                return null;
            }

            Client client;
            if (clientCache.TryGetValue(id, out client))
            {
                if (client.IsStored)
                    client.Reload();
                return client.IsStored ? client : null;
            }
            client = new Client(this, id);
            if (!client.IsStored)
                return null;
            client.Reload();
            clientCache[id] = client;
            return client;
        }
    }
}
