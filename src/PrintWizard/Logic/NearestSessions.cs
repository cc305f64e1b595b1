using System;
using System.Collections.Generic;
using ZenveNo.DatabaseInterface;

namespace ZenveNo.PrintWizard.Logic
{
    /// <summary>
    /// The difference is absolute: the span between sessionDate and CreateDate. A session created
    /// before or after the requested date is compared by its distance alone, so "nearest" returns
    /// the closest session.
    /// </summary>
    public class NearestSessions : ISessionSort
    {
        #region ISessionSort Members

        public ISession GetSession(IEnumerable<ISession> sessions, ModuleId module, DateTime? sessionDate)
        {
            ISession nearestSession = null;
            
            if (module != ModuleId.None && sessionDate.HasValue && sessions != null)
            {
                // This starts at the largest possible span so that the first matching session is
                // always taken.
                TimeSpan tsBest = new TimeSpan(Int64.MaxValue);
                foreach (ISession session in sessions)
                {
                    if(session.Module==module)
                    {
                        TimeSpan ts = sessionDate.Value.Subtract(session.CreateDate).Duration();
                        if(ts.Ticks<tsBest.Ticks)
                        {
                            nearestSession = session;
                            tsBest = ts;
                        }
                    }
                }
            }
            return nearestSession;
        }

        #endregion
    }
}
