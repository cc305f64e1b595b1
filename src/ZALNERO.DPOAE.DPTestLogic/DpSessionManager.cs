using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.Logic.Tools;
using ISession = ZenveNo.DatabaseInterface.ISession;
using Session = ZALNERO.DPOAE.Data.DPTestData.Session;
using DPTestDataResources = ZALNERO.DPOAE.Data.DPTestData.Properties.Resources;

namespace ZALNERO.DPOAE.DPTestLogic
{
    /// <summary>
    /// The sessions of the current client that the module shows: the current session, into which
    /// the tests measure, and the client's stored sessions, loaded from the database when they
    /// are selected. Each test record holds the data of the left ear at index 0 and of the right
    /// ear at index 1. One shared instance per process, obtained through Instance().
    /// </summary>
    public class DpSessionManager
    {
        private static DpSessionManager instance;

        private readonly List<Session> sessionList = new List<Session>();

        /// <summary>
        /// Saving a session to the database failed.
        /// </summary>
        public event EventHandler SaveError;

        protected DpSessionManager()
        {
        }

        public static DpSessionManager Instance()
        {
            if (instance == null)
            {
                instance = new DpSessionManager();
            }
            return instance;
        }

        #region Properties

        /// <summary>
        /// The current session first, then the stored sessions.
        /// </summary>
        public List<Session> SessionList
        {
            get { return sessionList; }
        }

        public Session SelectedSession { get; private set; }

        /// <summary>
        /// The session the tests measure into; the selected one when the list holds none.
        /// </summary>
        private Session CurrentSession
        {
            get { return sessionList.Find(s => s.IsCurrent) ?? SelectedSession; }
        }

        #endregion

        #region Session list

        /// <summary>
        /// A stored session is loaded from the database the first time it is selected.
        /// </summary>
        public void SetSelectedSession(Session session)
        {
            if (!session.IsCurrent && !session.IsLoaded && session.GetISession != null)
            {
                session.LoadSession();
            }
            SelectedSession = session;
        }

        public bool IsSelectedCurrent()
        {
            return SelectedSession != null && SelectedSession.IsCurrent;
        }

        /// <summary>
        /// Adds the stored sessions of the client, in the order the database gives them.
        /// </summary>
        public void LoadSessions(IEnumerable<ISession> sessions)
        {
            foreach (ISession session in sessions)
            {
                sessionList.Add(new Session(session) { IsCurrent = false });
            }
        }

        public void ClearAll()
        {
            sessionList.Clear();
            SelectedSession = null;
        }

        /// <summary>
        /// Empties the current session: no tests, no report.
        /// </summary>
        public void ClearSession()
        {
            Session session = CurrentSession;
            if (session == null)
            {
                return;
            }
            session.Test.Clear();
            session.Settings.Clear();
            session.Settings.Add(new ProtocolSession());
        }

        /// <summary>
        /// Gives the current session one empty record per test of the test manager, with the
        /// settings of each ear's protocol, and the current protocol's name and a copy of its
        /// settings (marking the session temporary leaves the stored protocol as it is).
        /// </summary>
        public void CreateTestRecords()
        {
            Session session = CurrentSession;
            ProtocolSettings protocol = LogicManager.Instance().CurrentProtocol;
            if (session == null || protocol == null)
            {
                return;
            }

            session.ProtocolName = protocol.Name;
            session.Settings[0].Settings = protocol.Clone().GeneralProtocolSettings;

            session.Test.Clear();
            foreach (Test test in TestManager.Instance())
            {
                TestSettings settings = test.GetTestSettings();
                var record = new TestRecord { TestName = settings.TestName, Settings = settings.CommonSettings };
                record.Data.Add(CreateRecordedData(EarSide.Left, settings));
                record.Data.Add(CreateRecordedData(EarSide.Right, settings));
                session.Test.Add(record);
            }
        }

        /// <summary>
        /// The current session takes the current protocol's settings again, e.g. after the
        /// protocol became a temporary one.
        /// </summary>
        public void SetCurrentProtocolSettings()
        {
            Session session = CurrentSession;
            ProtocolSettings protocol = LogicManager.Instance().CurrentProtocol;
            if (session == null || protocol == null)
            {
                return;
            }
            session.ProtocolName = protocol.Name;
            session.Settings[0].Settings = protocol.Clone().GeneralProtocolSettings;
        }

        /// <summary>
        /// The records of the current session take the settings of the current protocol's tests,
        /// for the ear under test, after points were added to them.
        /// </summary>
        public void UpdateCurrentProtocolSettings()
        {
            SetCurrentProtocolSettings();
            Session session = CurrentSession;
            if (session == null)
            {
                return;
            }
            EarSide earSide = LogicManager.Instance().EarSide;
            foreach (Test test in TestManager.Instance())
            {
                TestSettings settings = test.GetTestSettings();
                TestRecord record = session.Test.Find(r => r.TestName == settings.TestName);
                if (record == null)
                {
                    continue;
                }
                record.Settings = settings.CommonSettings;
                RecordedData data = record.Data.Find(d => d.Measured.Earside == earSide);
                if (data != null)
                {
                    data.Settings = settings.CommonSettings;
                }
            }
        }

        private static RecordedData CreateRecordedData(EarSide earSide, TestSettings settings)
        {
            // The ear's own protocol may differ from the loaded one (for example a temporary
            // protocol of one ear); its test of the same name gives the settings.
            CommonSettings commonSettings = settings.CommonSettings;
            ProtocolSettings earProtocol = ProtocolSettingsCollection.Instance() != null
                ? ProtocolSettingsCollection.Instance().GetProtocolSettings(earSide)
                : null;
            if (earProtocol != null)
            {
                TestSettings earTest = earProtocol.Tests.Find(t => t.TestName == settings.TestName);
                if (earTest != null)
                {
                    commonSettings = earTest.CommonSettings;
                }
            }

            var data = new RecordedData { Settings = commonSettings };
            data.Measured.Earside = earSide;
            data.Measured.TestType = commonSettings.TestType;
            return data;
        }

        #endregion

        #region Data of the tests

        public TestRecord GetTestRecordByName(string testName)
        {
            if (SelectedSession == null)
            {
                return null;
            }
            return SelectedSession.Test.Find(r => r.TestName == testName);
        }

        /// <summary>
        /// Whether the selected session holds data of the named test for the ear.
        /// </summary>
        public bool HasData(string testName, EarSide earSide)
        {
            TestRecord record = GetTestRecordByName(testName);
            return record != null && record.HasData(earSide);
        }

        /// <summary>
        /// Whether any test of the current session has data.
        /// </summary>
        public bool AnyTestHasData()
        {
            Session session = CurrentSession;
            return session != null && session.HasData();
        }

        /// <summary>
        /// Whether the current test session (the session the tests measure into) has data.
        /// </summary>
        public bool CurrentTestHasData()
        {
            return AnyTestHasData();
        }

        /// <summary>
        /// Stores the measured lines of a test in the current session: each point (by its
        /// frequency or level guid) keeps its latest line. Level adjustment and rejected
        /// measurements are not stored.
        /// </summary>
        public void AddTestDataToSession(DPTestData testData)
        {
            if (testData.Calibrating || testData.Rejected)
            {
                return;
            }
            RecordedData data = GetRecordedData(testData.Settings, testData.EarSide);
            if (data == null)
            {
                return;
            }

            data.Settings = testData.Settings.CommonSettings;
            data.Measured.TestType = testData.TestType;
            data.Measured.PeakPressure = (int)LogicManager.Instance().PeakPressure;

            foreach (TestLine testLine in testData.DataSet)
            {
                var line = testLine as DPTestLine;
                if (line == null)
                {
                    continue;
                }
                int index = data.Measured.TestLines.IndexOf(line);
                if (index >= 0)
                {
                    data.Measured.TestLines[index] = line;
                }
                else
                {
                    data.Measured.TestLines.Add(line);
                }
            }

            if (testData.TestType == TestType.DPIO)
            {
                data.Measured.TestLines.Sort(new DPIOComparer());
            }
            else
            {
                data.Measured.TestLines.Sort(new DPGramComparer());
            }
        }

        public void SetStartTime(string testName, EarSide earSide)
        {
            RecordedData data = GetRecordedData(testName, earSide);
            if (data != null)
            {
                data.Measured.TimeStamp = DateTime.Now;
            }
        }

        public void SetResults(TestStatus testStatus, string testName, EarSide earSide)
        {
            RecordedData data = GetRecordedData(testName, earSide);
            if (data != null)
            {
                data.Measured.TestStatus = (int)testStatus;
            }
        }

        private RecordedData GetRecordedData(string testName, EarSide earSide)
        {
            Session session = CurrentSession;
            if (session == null)
            {
                return null;
            }
            TestRecord record = session.Test.Find(r => r.TestName == testName);
            if (record == null)
            {
                return null;
            }
            return record.Data.Find(d => d.Measured.Earside == earSide);
        }

        /// <summary>
        /// The record data of the test for the ear; a record missing in the current session (as
        /// when data comes from the device before records were made) is added.
        /// </summary>
        private RecordedData GetRecordedData(TestSettings settings, EarSide earSide)
        {
            Session session = CurrentSession;
            if (session == null)
            {
                return null;
            }
            TestRecord record = session.Test.Find(r => r.TestName == settings.TestName);
            if (record == null)
            {
                record = new TestRecord { TestName = settings.TestName, Settings = settings.CommonSettings };
                record.Data.Add(CreateRecordedData(EarSide.Left, settings));
                record.Data.Add(CreateRecordedData(EarSide.Right, settings));
                session.Test.Add(record);
            }
            return record.Data.Find(d => d.Measured.Earside == earSide);
        }

        #endregion

        #region Database

        /// <summary>
        /// Stores the current session with the suite's current client, created now; false when it
        /// could not be stored.
        /// </summary>
        public bool SaveSession()
        {
            return SaveSession(DateTime.Now, LogicManager.Instance().SuiteControl.Database.CurrentClient);
        }

        /// <summary>
        /// Stores the current session with the client under the given creation date; false when it
        /// could not be stored (SaveError is raised).
        /// </summary>
        public bool SaveSession(DateTime createDate, IClient client)
        {
            Session session = CurrentSession;
            try
            {
                ISession iSession = client.NewSession(DPTestDataResources.DPOAE + session.ProtocolName, ModuleId.DPOAE, createDate);
                SaveISession(session, iSession);
                iSession.Save();
            }
            catch (Exception)
            {
                if (SaveError != null)
                {
                    SaveError(this, EventArgs.Empty);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the selected session into the database session.
        /// </summary>
        public void SaveISession(ISession iSession)
        {
            SaveISession(SelectedSession, iSession);
        }

        /// <summary>
        /// Writes the session's settings and one test per record into the database session; it
        /// is not stored by this.
        /// </summary>
        public void SaveISession(Session session, ISession iSession)
        {
            WriteSettings(session, iSession);
            foreach (TestRecord record in session.Test)
            {
                ITest test = iSession.NewTest(record.TestName);
                Write(test.Data, Serializer<TestRecord>.GetXml(record, true));
            }
        }

        /// <summary>
        /// Stores the changed settings (e.g. the report) of a stored session.
        /// </summary>
        public void UpdateSession(Session session)
        {
            if (session.GetISession == null)
            {
                return;
            }
            WriteSettings(session, session.GetISession);
            session.GetISession.Save();
        }

        private static void WriteSettings(Session session, ISession iSession)
        {
            Write(iSession.Settings, Serializer<ProtocolSession>.GetXml(session.Settings[0], true));
        }

        private static void Write(Stream stream, string xml)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(xml);
            stream.SetLength(0);
            stream.Write(bytes, 0, bytes.Length);
            stream.Position = 0;
        }

        #endregion
    }
}
