/*
 * Wraps a client record of the older host and builds the client's session list by scanning session
 * groups. Name, birth date and Id pass straight through to the wrapped record. GetSessionList
 * lists every group, loads each one to keep only the groups whose client id equals this Id, then
 * lists and concatenates the session ids of the kept groups. Id must be set before GetSessionList
 * is called, since it is the filter.
 */
namespace ZenveNo.MIA2.Adapter
{
    using global::System.Collections.Generic;
    using ZenveNo.MIA.SuiteProxy.Common;

    /// <summary>
    /// A client of the older host: its sessions are those of the session groups (days) that
    /// belong to it.
    /// </summary>
    class Client : AdapterObject<ZenveNo.MIA.IClient>, IClientRecord
    {
        /// <summary>
        /// Kept so that fresh group and session query objects can be made; the base class holds
        /// only the client object.
        /// </summary>
        readonly ZenveNo.MIA.IMia mia;

        public Client(ZenveNo.MIA.IMia mia1) : base(mia1.GetClientObject) { mia = mia1; }

        public int Id
        {
            get { return mia1Object.Id; }
            set { mia1Object.Id = value; }
        }
        public string FirstName { get { return mia1Object.FirstName; } }
        public string LastName { get { return mia1Object.LastName; } }
        public string BirthDate { get { return mia1Object.BirthDate; } }
        public void Load() { mia1Object.Load(); }

        public int[] GetSessionList()
        {
            List<int> sessionIds = new List<int>();

            // Id 0 with the other fields nulled lists every session group.
            ZenveNo.MIA.ISessionGroup group = mia.GetSessionGroupObject;
            group.Id = 0;
            group.Description = null;
            group.CreateDate = null;
            group.UpdateDate = null;
            int[] groupIds = DataExtractor.GetRow(group.List());
            if (groupIds == null)
                return sessionIds.ToArray();

            // Each group has to be loaded to learn its client, so this costs one load per group
            // across all clients.
            foreach (int groupId in groupIds)
            {
                ZenveNo.MIA.ISessionGroup sessionGroup = mia.GetSessionGroupObject;
                sessionGroup.Id = groupId;
                sessionGroup.Load();
                if (sessionGroup.GetClientId() != Id)
                    continue;

                // Id 0 with only the group set lists the sessions of that group.
                ZenveNo.MIA.ISession session = mia.GetSessionObject;
                session.Id = 0;
                session.CreateDate = null;
                session.UpdateDate = null;
                session.SessionName = null;
                session.SessionSettings = null;
                session.SessionDescription = null;
                session.SessionGroupId = groupId;
                int[] ids = DataExtractor.GetRow(session.List());
                // A null row means the group has no sessions, and it adds nothing.
                if (ids != null)
                    sessionIds.AddRange(ids);
            }
            // Ids come in group listing order, then session order within each group; with no
            // groups the array is empty.
            return sessionIds.ToArray();
        }
    }
}
