using System;
using System.Collections.Generic;
using System.IO;
using ZenveNo.DatabaseInterface;
using ZenveNo.MIA2;
using ZenveNo.PrintWizard;
using ZenveNo.Remoting;

namespace ZenveNo.MiaDatabase
{
    /// <summary>
    /// The host program's database as the suite's database: the suite sees the client the host
    /// has open, with its sessions stored in the host's records.
    /// </summary>
    public class MiaDatabaseAdapter : EternalMarshalByRefObject, IDatabase, IExportHelpers
    {
        private readonly IMia miaDatabase;
        private Client currentClient;

        public MiaDatabaseAdapter(IMia miaDatabase)
        {
            this.miaDatabase = miaDatabase;
            Platform = "";
            PlatformVersion = "";
        }

        public IMia MiaDatabase
        {
            get { return miaDatabase; }
        }

        #region IDatabase Members

        /// <summary>
        /// The host runs the suite as one of its modules.
        /// </summary>
        public DatabaseType DatabaseType
        {
            get { return DatabaseType.RemoteDatabase; }
        }

        /// <summary>
        /// This database itself, which the print wizard takes for the client it prints.
        /// </summary>
        public object DatabaseIdentifier
        {
            get { return this; }
        }

        /// <summary>
        /// The device the suite is connected to; new sessions are marked with it.
        /// </summary>
        public string Platform { get; set; }

        public string PlatformVersion { get; set; }

        /// <summary>
        /// The host hands the suite one client: the one it has open.
        /// </summary>
        public IEnumerable<IClient> Clients
        {
            get { return new IClient[] { CurrentClient }; }
        }

        /// <summary>
        /// The client the host has open, read anew when the host has opened another one.
        /// </summary>
        public IClient CurrentClient
        {
            get
            {
                int id = miaDatabase.CurrentClientId;
                if (currentClient == null || currentClient.Id != id)
                    currentClient = new Client(this, id);
                return currentClient;
            }
        }

        /// <summary>
        /// The host keeps no clinic; the print wizard then uses its own.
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

        #region IExportHelpers Members

        /// <summary>
        /// A new session of the current client, as the modules make one to print or export the
        /// data on screen; it goes into the host's records only if saved.
        /// </summary>
        public ZenveNo.DatabaseInterface.ISession NewSession(string sessionName, ModuleId module)
        {
            return CurrentClient.NewSession(sessionName, module);
        }

        /// <summary>
        /// The session written as the document the print wizard reads sessions from.
        /// </summary>
        public Stream ExportCurrentSession(ZenveNo.DatabaseInterface.ISession session)
        {
            MemoryStream stream = new MemoryStream();
            SessionConverter.Convert(session).Save(stream);
            stream.Position = 0;
            return stream;
        }

        #endregion
    }
}
