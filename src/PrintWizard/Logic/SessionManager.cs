using System.Collections;
using System.Collections.Generic;
using ZenveNo.DatabaseInterface;
using System;

namespace ZenveNo.PrintWizard.Logic
{
	/// <summary>
	/// This Object provides advanced sorting capabilities for a collection of sessions.
	/// </summary>
	public class SessionManager
	{
		/// <summary>
		/// Sorting strategy.
		/// </summary>
		private ISessionSort sessionSort;
		/// <summary>
		/// Strategy getter and setter.
		/// </summary>
		public ISessionSort SortStrategy
		{
			// Must be set before GetSessions is called when the single-argument constructor was
			// used.
			get { return sessionSort; }
			set { sessionSort = value; }
		}

		/// <summary>
		/// Collection of sessions.
		/// </summary>
		private IEnumerable<ISession> sessions;
		/// <summary>
		/// Collection of sessions getter and setter.
		/// </summary>
		public IEnumerable<ISession> Sessions
		{
			get { return sessions; }
			set { sessions = value; }
		}

		/// <summary>
		/// The current session date to filter by (if no sort strategy has been provided)
		/// </summary>
		private DateTime sessionDate;
		/// <summary>
		/// The current session date to filter by (if no sort strategy has been provided)
		/// </summary>
		public DateTime SessionDate
		{
			get { return sessionDate; }
			set
			{
				sessionDate = value;
			}
		}

		/// <summary>
		/// Constructor. Takes a collection of sessions to be managed.
		/// </summary>
		/// <param name="sessionsToSort">
		/// The collection of sessions to sort and retreieve.
		/// </param>
		public SessionManager(IEnumerable<ISession> sessionsToSort)
		{
			this.sessions = sessionsToSort;
		}

		/// <summary>
		/// Constructor. Takes a session sorting strategy and the sessions to be sorted.
		/// </summary>
		/// <param name="sortStrategy">
		/// The strategy to use when sorting a collection of sessions.
		/// </param>
		/// <param name="sessionsToSort">
		/// The collection of sessions to sort and retreieve.
		/// </param>
		public SessionManager(ISessionSort sortStrategy, IEnumerable<ISession> sessionsToSort)
			: this(sessionsToSort)
		{
			sessionSort = sortStrategy;
		}

		/// <summary>
		/// Sorts the sessions collection given the modules, session date, and sorting strategy and returns the result.
		/// </summary>
		/// <param name="modules">
		/// The modules to retreive most recent sessions for.
		/// </param>
		/// <returns>
		/// A collection of sessions sorted based on the given modules.
		/// </returns>
		public IEnumerable<ISession> GetSessions(ModuleId[] modules)
		{
			// Sessions are returned in the order of the given modules, not in any order of the
			// collection; a module with no matching session is skipped, so the result can be
			// shorter than the modules array.
			foreach (ModuleId m in modules)
			{
				// Throws NullReferenceException if the manager was built without a sort strategy
				// and SortStrategy was never set; SessionDate is only passed through to the
				// strategy here.
				ISession s = sessionSort.GetSession(sessions, m, sessionDate);
				if (s != null)
				{
					//load the session, since it hasn't been loaded yet
					s.Load();
					yield return s;
				}
			}
		}

		/// <summary>
		/// Gets the modules present in the collection of sessions provided.
		/// </summary>
		/// <param name="sessions">
		/// A collection of sessions to base the return value on.
		/// </param>
		/// <param name="inverse">
		/// Returns the inverse of a given collection. Meaning return all modules not in the provided collection.
		/// </param>
		/// <returns>
		/// A <see cref="ModuleId"/> collection. Either containing the modules present in the provided collection of
		/// sessions, or the inverse of the collection.
		/// </returns>
		public static ModuleId[] GetModules(ISession[] sessions, bool inverse)
		{
			// Duplicates and null entries are dropped, so each module appears at most once, in the
			// order it is first seen.
			List<ModuleId> module = new List<ModuleId>();
			if (sessions != null)
			{
				foreach (ISession s in sessions)
				{
					if ((s != null) && (!(module.Contains(s.Module))))
					{
						module.Add(s.Module);
					}
				}
			}

			// A null sessions array gives an empty list, so the inverse then returns every module
			// except Invalid and All.
			if (!inverse)
			{
				return module.ToArray();
			}
			else
			{
				List<ModuleId> invertedModules = new List<ModuleId>();
				ArrayList modules = new ArrayList(Enum.GetValues(typeof(ModuleId)));
				foreach (ModuleId m in modules)
				{
					// Invalid and All are not real modules and are never part of the inverse
					// result.
					if ((m != ModuleId.Invalid) && (m != ModuleId.All) && (!(module.Contains(m))))
					{
						invertedModules.Add(m);
					}
				}

				return invertedModules.ToArray();
			}
		}
	}	
}
