using System;
using System.Collections;
using System.Collections.Generic;
using ZALNERO.VO.SettingsData;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using System.Xml;
using System.IO;

namespace ZALNERO.VO.Data
{
	/// <summary>
	/// Main data needed to be available for the different modules.
	/// </summary>
	public class MainData
	{		
        private SessionData actualSession = null;
		private bool readOnly;
		
		private string applicationDataPath;

		private List<SessionData> listHistoricalSessionData = new List<SessionData>();

        private GeneralSettings generalSettings = new GeneralSettings();

        #region Constructor

        private MainData(string installPath) {

            // Builds the data path under installPath with a backslash, which assumes a Windows
            // path.
            applicationDataPath = installPath + "\\VO";
            // load settings..
            this.generalSettings.LoadSettings(installPath);

            // readOnly is always false at this point, so a new session is always created.
            if (!this.readOnly && this.actualSession == null)
                this.actualSession = new SessionData();
		}

        public GeneralSettings GeneralSettingsData {
            get { return this.generalSettings; }
            set { this.generalSettings = value; }
        }

        
		/// <summary>
		/// Singleton pattern to instaniate this class
		/// </summary>
        private static MainData mainDataInstance = null;
        private static readonly object objLock = new Object();

		/// <summary>
		/// Only the first call's installPath is used; the ReadOnly argument is ignored.
		/// </summary>
		public static MainData Instance(bool ReadOnly, string installPath) {			
	        // The lock makes sure only one instance is built when threads race on the first call.
	        lock ( objLock ) // as we run multi threaded...
            {
                if (mainDataInstance == null) {

                    mainDataInstance = new MainData(installPath);
                }
                return (mainDataInstance);
            }
        }
        #endregion

        /// <summary>
        /// Gets or sets the actual session
        /// </summary>
        public SessionData ActualSession
        {
            get { return this.actualSession; }
            set { this.actualSession = value; }
        }

        // The historic sessions read by ReadSessions
        public IList<SessionData> HistoricalSessions {
			get { return this.listHistoricalSessionData; }
		}

		/// <summary>
		/// Reads all the sessions that are passed
		/// </summary>		
        public void ReadSessions(IEnumerable<ZenveNo.DatabaseInterface.ISession> iSessions) {

            // Clears the list first, so the history holds only the sessions passed in.
            this.listHistoricalSessionData.Clear();
            
            foreach (ZenveNo.DatabaseInterface.ISession iSession in iSessions) 
            {
                SessionData data = new SessionData(null);
                // Only the dates are loaded for historical sessions, not their full content.
                data.LoadSessionDatesOnly( iSession );
                listHistoricalSessionData.Add(data);
            }
        }
        #region Save session methods - ISession interface
        /// <summary>
        /// Save/add a new session to the database. We must either call Save or SaveSession to make the data persistant.
        /// </summary>		
        public bool SaveSession(SessionData session, ZenveNo.DatabaseInterface.ISession theSession) {

            XmlDocument doc = XmlHelper.CreateDocument("Session");
            // Save writes into theSession; the document is just a scratch container.
            session.Save(doc, theSession);
            // After a save, the history is dropped and a new empty actual session replaces the
            // saved one.
            this.listHistoricalSessionData.Clear();
            this.actualSession = new SessionData(); // a new one - as this is a brand new...
            return (true);
        }

        /// <summary>
        /// Saves the session into the supplied ISession for export.
        /// </summary>
        public bool ExportSession(SessionData session, ZenveNo.DatabaseInterface.ISession theSession)
        {
            XmlDocument doc = XmlHelper.CreateDocument("Session");
            session.Save(doc, theSession);
            return true;
        }

        public void GetISessions(IList<SessionData> sessionList, IList<ZenveNo.DatabaseInterface.ISession> iSessionList)
        {
            // The two lists are paired by index, so their counts must match.
            if (sessionList.Count == iSessionList.Count)
            {
                int i = 0;
                foreach (SessionData session in sessionList)
                {
                    XmlDocument doc = XmlHelper.CreateDocument("Session");
				    session.Save(doc, iSessionList[i]);
                    i++;
                }
            }
            else
            {
                throw new InvalidDataException("The amount of sessions supplied must be the same as the amount og ISessions");
            }
        }

        public void GetISession(SessionData session, ZenveNo.DatabaseInterface.ISession iSession)
        {
            XmlDocument doc = XmlHelper.CreateDocument("Session");
            session.Save(doc, iSession);
        }
        #endregion

        public void ReInitialize() {

            // Resets to the same state as after a save, with no history and a new session.
            listHistoricalSessionData.Clear();
            this.actualSession = new SessionData(); // a new one - as this is a brand new...
        }
    }
}
