using System;
using System.Collections.Generic;
using ZenveNo.DatabaseInterface;

namespace ZenveNo.PrintWizard.Logic
{
    /// <summary>
    /// Provides methods for sorting a collection of ISessions.
    /// </summary>
    public interface ISessionSort
    {
        /// <summary>
        /// Get a session following this sort method's logic.
        /// </summary>
        /// <param name="sessions">A collection of sessions</param>
        /// <param name="module">The type of sessions to sort.</param>
        /// <param name="sessionDate">The session date to use during the sort, or null if any date will do.</param>
        ISession GetSession(IEnumerable<ISession> sessions, ModuleId module, DateTime? sessionDate);
    }
}
