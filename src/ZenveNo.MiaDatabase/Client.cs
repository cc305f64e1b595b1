/*
 * Presents one client of the host database through the suite's client interface. The host record
 * is loaded once in the constructor: the birth date is parsed then, while the names are read from
 * the record on each access. GetSessions asks the record for session ids, builds a Session for
 * each, filters them by module and sorts them by creation date. NewSession makes sessions bound to
 * this client and the adapter, and NotifySessionListUpdated raises SessionListUpdated. Fields the
 * host does not provide return empty strings, DateTime.MinValue or the default value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ZenveNo.DatabaseInterface;
using ZenveNo.Remoting;

namespace ZenveNo.MiaDatabase
{
    /// <summary>
    /// A client of the host's database with its sessions. The host numbers its clients; the unique
    /// id is made from that number. Besides the names and the birth date the host gives no data.
    /// </summary>
    internal class Client : EternalMarshalByRefObject, IClient
    {
        private readonly MiaDatabaseAdapter mainDatabase;
        private readonly ZenveNo.MIA2.IClientRecord miaClient;
        private readonly DateTime birthDate;

        public Client(MiaDatabaseAdapter mainDatabase, int clientId)
        {
            this.mainDatabase = mainDatabase;
            miaClient = mainDatabase.MiaDatabase.GetClientObject;
            miaClient.Id = clientId;
            // Load has to follow the Id assignment, so that the names and birth date come from
            // that client's record.
            miaClient.Load();
            // The result of TryParse is ignored; when the text does not parse, birthDate is left
            // as DateTime.MinValue.
            DateTime.TryParse(miaClient.BirthDate, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out birthDate);
        }

        public int Id
        {
            get { return miaClient.Id; }
        }

        public override string ToString()
        {
            // Trim drops the joining space when one name is empty, so "Ann" and "" give "Ann", and
            // two empty names give "".
            return (FirstName + " " + LastName).Trim();
        }

        #region IClient Members

        public Guid UniqueId
        {
            // Only the first four bytes carry the Id, so Id 42 gives
            // 0000002a-0000-0000-0000-000000000000, and equal Ids give equal Guids.
            get { return new Guid(Id, 0, 0, new byte[8]); }
        }

        public string FirstName { get { return miaClient.FirstName; } }
        public string LastName { get { return miaClient.LastName; } }
        public DateTime BirthDate { get { return birthDate; } }
        public Gender Gender { get { return default(Gender); } }
        public string Address1 { get { return ""; } }
        public string Address2 { get { return ""; } }
        public string City { get { return ""; } }
        public string ZipCode { get { return ""; } }
        public string County { get { return ""; } }
        public string Telephone1 { get { return ""; } }
        public string Telephone2 { get { return ""; } }
        public string PersonNumber { get { return ""; } }
        public DateTime CreateDate { get { return DateTime.MinValue; } }

        /// <summary>
        /// The host opens no session of the suite's.
        /// </summary>
        public ZenveNo.DatabaseInterface.ISession CurrentSession
        {
            get { return null; }
        }

        /// <summary>
        /// The client's sessions of the module, oldest first; ModuleId.Invalid or All gives the
        /// sessions of every module.
        /// </summary>
        public IEnumerable<ZenveNo.DatabaseInterface.ISession> GetSessions(ModuleId module)
        {
            List<Session> sessions = new List<Session>();
            int[] ids = miaClient.GetSessionList();
            if (ids != null)
            {
                foreach (int id in ids)
                {
                    Session session = new Session(mainDatabase, this, id, true);
                    // Invalid and All skip the module test. Otherwise each session is built first,
                    // so its Module can be read.
                    if (module == ModuleId.Invalid || module == ModuleId.All || session.Module == module)
                        sessions.Add(session);
                }
            }
            // CreateDate ascending. List.Sort is not stable, so sessions with equal dates may come
            // in any order.
            sessions.Sort((a, b) => a.CreateDate.CompareTo(b.CreateDate));
            return sessions.ConvertAll(s => (ZenveNo.DatabaseInterface.ISession)s);
        }

        public ZenveNo.DatabaseInterface.ISession NewSession(string sessionName, ModuleId module, DateTime createDate)
        {
            return new Session(mainDatabase, this, module, createDate, sessionName);
        }

        public ZenveNo.DatabaseInterface.ISession NewSession(string sessionName, ModuleId module)
        {
            return NewSession(sessionName, module, DateTime.Now);
        }

        public event SessionListUpdatedDelegate SessionListUpdated;

        internal void NotifySessionListUpdated()
        {
            // With no handlers attached the event is null, so the call is made only when there is
            // at least one subscriber.
            if (SessionListUpdated != null)
                SessionListUpdated();
        }

        #endregion

        #region IProperties Members

        public bool PropertyExists(string propertyName)
        {
            // The host keeps no extra properties: the check is always false, the indexer reads
            // null and writes are discarded.
            return false;
        }

        public object this[string propertyName]
        {
            get { return null; }
            set { }
        }

        #endregion
    }
}
