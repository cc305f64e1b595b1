/*
 * Returns the first session, in enumeration order, whose CreateDate equals the requested date
 * exactly, to the tick, and whose Module matches. Returns null when sessions or the date is null,
 * or when nothing matches.
 */
using System;
using System.Collections.Generic;
using ZenveNo.DatabaseInterface;

namespace ZenveNo.PrintWizard.Logic
{
    public class ExactSessions:ISessionSort
    {
        #region ISessionSort Members

        public ISession GetSession(IEnumerable<ISession> sessions, ModuleId module, DateTime? sessionDate)
        {
            if (sessions != null && sessionDate != null)
                foreach (ISession session in sessions)
                {
                    DateTime sesDate = session.CreateDate;
                    if (sessionDate != null && sesDate == (DateTime) sessionDate && session.Module == module)
                        return session;
                }
            return null;
        }

        #endregion
    }
}
