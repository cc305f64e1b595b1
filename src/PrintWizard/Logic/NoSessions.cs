/*
 * Session-selection strategy that chooses nothing: GetSession ignores every argument and returns
 * null for any input.
 */
using System;
using System.Collections.Generic;
using ZenveNo.DatabaseInterface;

namespace ZenveNo.PrintWizard.Logic
{
    class NoSessions : ISessionSort
    {
        #region ISessionSort Members

        public ISession GetSession(IEnumerable<ISession> sessions, ModuleId module, DateTime? sessionDate)
        {
            return null;
        }

        #endregion
    }
}
