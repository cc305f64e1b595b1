/*
 * Pairs one database client with the matching device patient and keeps that patient's sessions
 * sorted newest first. ReadDatabaseSessionDates refills the set of session creation dates from the
 * database each time AllSessionsInDatabase or RemovedExistingSessions runs. SessionExists only
 * answers from the last fill, so it returns false for every date until one of those two members
 * has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralHardware.DeviceSync;
using ZenveNo.CommonTools.CollectionTools;

namespace ZALNERO.Titan.Suite.Logic
{
    public class ClientHolder
    {
        readonly SimpleSortedList<DateTime> sessionDates = new SimpleSortedList<DateTime>();
        readonly List<ICombinedSession> sessions = new List<ICombinedSession>();

        public ClientHolder(IClient databaseClient, IPatient hardwareClient, IEnumerable<ICombinedSession> sessions)
        {
            DatabaseClient = databaseClient;
            HardwareClient = hardwareClient;

            // Copied in descending CreateDate order, and RemovedExistingSessions keeps that order
            // when it drops items.
            this.sessions.AddRange(sessions.OrderByDescending(session => session.CreateDate));
        }

        public IClient DatabaseClient { get; private set; }

        public IPatient HardwareClient { get; private set; }

        public IEnumerable<ICombinedSession> Sessions { get { return sessions; } }

        public bool SessionExists(DateTime createDate)
        {
            return sessionDates.Contains(createDate);
        }

        /// <summary>
        /// False whenever there is no database client. Otherwise true only if every device
        /// session's CreateDate is among the database's session dates, which are read fresh on each
        /// get.
        /// </summary>
        public bool AllSessionsInDatabase
        {
            get
            {
                if (DatabaseClient == null)
                    return false;

                ReadDatabaseSessionDates();

                return HardwareClient.CombinedSessions.All(session => sessionDates.Contains(session.CreateDate));
            }
        }

        public void RemovedExistingSessions()
        {
            ReadDatabaseSessionDates();
            sessions.RemoveAll(item => SessionExists(item.CreateDate));
        }

        /// <summary>
        /// Read session Dates from database
        /// </summary>
        void ReadDatabaseSessionDates()
        {
            sessionDates.Clear();

            if (DatabaseClient == null)
                return;

            foreach (var session in DatabaseClient.GetSessions(ModuleId.Invalid))
                sessionDates.Add(session.CreateDate);
        }
    }
}
