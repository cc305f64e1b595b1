/*
 * Among the sessions of the requested module, picks the one created most recently, measuring each
 * session's age from the current local time. sessionDate plays no part. Returns null for a null
 * list, ModuleId.None or no match.
 */
using System;
using System.Collections.Generic;
using ZenveNo.DatabaseInterface;

namespace ZenveNo.PrintWizard.Logic
{
    public class NewestSessions:ISessionSort
    {
        #region ISessionSort Members

        public ISession GetSession(IEnumerable<ISession> sessions, ModuleId module, DateTime? sessionDate)
        {
            if (sessions == null || module == ModuleId.None)
                return null;
            TimeSpan shortestAge = TimeSpan.MaxValue;
            DateTime now = DateTime.Now;
            ISession nearest = null;
            foreach (ISession session in sessions)
            {
                if(session.Module==module)
                {
                    TimeSpan age = now.Subtract(session.CreateDate);
                    // The strict comparison keeps the earlier session on ties. A CreateDate later
                    // than now gives a negative age and wins: an age of -1 hour beats an age of 5
                    // minutes.
                    if (age.Ticks < shortestAge.Ticks)
                    {
                        nearest = session;
                        shortestAge = age;
                    }
                } 
            }
            return nearest;
        }

        #endregion
    }
}
