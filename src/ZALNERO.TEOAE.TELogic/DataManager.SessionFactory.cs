/*
 * Holds two sessions for the TEOAE module, the live one that measurements write into and one read
 * back from the database, and moves both to and from the session XML. RestoreCurrentSession and
 * LoadSession read the SessionSetup element (ProtocolSettings, Settings, TestRestorePoints,
 * TestEarSides) and the Tests data, push the protocol into TestManager's SettingHolder and fill a
 * Session. SaveSession writes the same elements back and stores the object through the suite
 * database client. A platform change discards the live session and, unless the view is historic,
 * restores the last saved session into it. Loading ends with TestManager.OnSessionLoaded(false),
 * which switches the manager to historic view.
 */
using System;
using System.Xml;
using ZenveNo.XmlTools;
using ZenveNo.DatabaseInterface;
using System.Data.Common;
using System.Globalization;
using ZALNERO.TEOAE.TECommon;
using ZenveNo.GeneralSuiteAndModuleInterface;
using MiaDatabase;
using ZALNERO.TEOAE.TETestData;

using TEConfig;

namespace ZALNERO.TEOAE.TELogic
{
    public partial class DataManager
    {
        /// <summary>
        /// Live session written by measurements; replaced whenever the platform actually changes.
        /// </summary>
        Session currentSession;
        /// <summary>
        /// Session read from the database for review; each LoadSession call replaces it.
        /// </summary>
        Session loadedSession;
        /// <summary>
        /// Platform both sessions were created for; SetHardwareType compares against it, so an
        /// unchanged platform keeps the current data.
        /// </summary>
        Platform hardwareType;

        /// <summary>
        /// Both sessions start on the Generic platform until TestManager's Hardware setter reports
        /// the real one.
        /// </summary>
        public DataManager()
        {
            currentSession = ZALNERO.TEOAE.TETestData.TESessionFactory.CreateSession(Platform.Generic);
            hardwareType = Platform.Generic;

            loadedSession = ZALNERO.TEOAE.TETestData.TESessionFactory.CreateSession(Platform.Generic);
        }

        public Session CurrentSession
        {
            get { return currentSession; }
        }

        public Session LoadedSession
        {
            get { return loadedSession; }
        }

        public void SetHardwareType(Platform platform, bool isHistoric)
        {
            // Same platform: return without touching currentSession, so data already measured
            // survives repeated hardware assignments.
            if (platform == hardwareType) return;

            hardwareType = platform;
            currentSession = ZALNERO.TEOAE.TETestData.TESessionFactory.CreateSession(hardwareType);

            // A historic view keeps the fresh empty session; otherwise the last stored session's
            // protocol and restore points are restored into it at once.
            if (!isHistoric)
            {
                RestoreCurrentSession(true);
            }
        }

        public void RestoreCurrentSession(bool active)
        {
            // Fetches the module's most recent stored session as of now; a null result or one
            // without Setup skips straight to the CalcSettings refresh at the end.
            ISession session = TestManager.Instance().SuiteControl.Database.CurrentClient.LoadLastSession(ModuleId.TEOAE, DateTime.Now);
            if (session != null && session.Setup != null)
            {
                XmlElement sessionSetup = XmlHelper.SelectSingleNode(session.Setup, "SessionSetup");
                if (sessionSetup != null)
                {
                    XmlElement protocolSettings = XmlHelper.SelectSingleNode(sessionSetup, "ProtocolSettings");
                    XmlElement settings = XmlHelper.SelectSingleNode(sessionSetup, "Settings");
                    XmlElement restorePoints = XmlHelper.SelectSingleNode(sessionSetup, "TestRestorePoints");
                    XmlElement earsides = XmlHelper.SelectSingleNode(sessionSetup, "TestEarSides");

                    ProtocolSettings newProtocol = new ProtocolSettings();
                    // Loading into the shared SettingHolder replaces TestManager's current
                    // protocol, which the last line of this method reads back.
                    newProtocol.LoadFromXML(protocolSettings);
                    TestManager.Instance().SettingHolderObj.LoadProtocol(newProtocol);
                    
                    // true targets the live session, false the loaded one; SaveCurrentSession uses
                    // false in historic view.
                    if (active)
                    {
                        currentSession.SetTestRestorePoints(settings, restorePoints, earsides);
                    }
                    else
                    {
                        loadedSession.SetTestRestorePoints(settings, restorePoints, earsides);
                    }
                }
            }
            // Runs whether or not a stored session was found: CalcSettings becomes a copy of the
            // current protocol's test at TestManager's current index, so that index must be valid
            // for the protocol.
            TestManager.Instance().CalcSettings = TestManager.Instance().SettingHolderObj.CurrentProtocol.Tests[TestManager.Instance().CurrentTestIndex].Copy;
        }

        public bool LoadSession(ISession session)
        {
          
            // The previous loaded session is dropped before parsing; when the protocol cannot be
            // read, false is returned and loadedSession stays this new empty one.
            loadedSession = TESessionFactory.CreateSession (hardwareType);
            if (!SetProtocol(loadedSession, session)) return false;
            XmlElement sessionSetup = XmlHelper.SelectSingleNode(session.Setup, "SessionSetup");
            if (sessionSetup != null)
            {
                XmlElement settings = XmlHelper.SelectSingleNode(sessionSetup, "Settings");
                XmlElement restorePoints = XmlHelper.SelectSingleNode(sessionSetup, "TestRestorePoints");
                XmlElement earsides = XmlHelper.SelectSingleNode(sessionSetup, "TestEarSides");
                XmlElement dataNode = XmlHelper.SelectSingleNode(session.Data, "Data");
                // Tests may sit under Data/Tests or directly under the Data object's root, so both
                // layouts are read.
                XmlElement tests = dataNode != null ? XmlHelper.SelectSingleNode(dataNode, "Tests") : XmlHelper.SelectSingleNode(session.Data, "Tests");

                // Restore points are applied only when both Settings and TestRestorePoints exist;
                // a missing TestEarSides element is passed on as null.
                if (settings != null && restorePoints != null)
                {
                    loadedSession.SetTestRestorePoints(settings, restorePoints, earsides);
                }

                bool isNewXml = false;
                if (tests != null)
                {
                    XmlNodeList nodes = XmlHelper.SelectNodes(tests, "Test");
                    foreach (XmlElement element in nodes)
                    {
                        // Every Test element is loaded into the last test of the session, index
                        // Count - 1, whichever element it is.
                        loadedSession.Tests[loadedSession.Tests.Count - 1].LoadFromXml(element, hardwareType);

                        // isNewXml turns true once that test holds left-ear data after any
                        // element.
                        if (loadedSession.Tests[loadedSession.Tests.Count - 1].HasData(ZenveNo.GeneralSuiteAndModuleInterface.EarSide.LeftEar))
                        {
                            isNewXml = true;
                        }
                    }

                    // Each test with left-ear data is evaluated for both ears as a finished
                    // result; its bands are first recalculated from the session protocol only when
                    // isNewXml stayed false.
                    for (int i = 0; i < loadedSession.Tests.Count; i++)
                    {
                        if (loadedSession.Tests[i].HasData(ZenveNo.GeneralSuiteAndModuleInterface.EarSide.LeftEar))
                        {
                            if (!isNewXml)
                            {
                                loadedSession.Tests[i].RecalculateBands(loadedSession.ProtocolSettings.Tests[i], EarSide.BothEars);
                            }
                            loadedSession.Tests[i].Evaluate(EarSide.BothEars, TestStatus.OK, true);
                        }
                    }
                }
            }

            // Marks TestManager as historic and resets its test index to 0.
            TestManager.Instance().OnSessionLoaded(false);
            return true;
        }

        private bool SetProtocol(Session session, ISession s)
        {
            XmlElement sessionSetup = XmlHelper.SelectSingleNode(s.Setup, "SessionSetup");
            XmlElement protocolSettings = XmlHelper.SelectSingleNode(sessionSetup, "ProtocolSettings");

            ProtocolSettings newProtocol = new ProtocolSettings();
            // A parse failure returns false before the protocol reaches the SettingHolder or the
            // session.
            try
            {
                newProtocol.LoadFromXML(protocolSettings);
            }
            catch (Exception)
            {
                return false;
            }
            TestManager.Instance().SettingHolderObj.LoadProtocol(newProtocol);
            // The session gets its own copy of the protocol, applied to both ears with
            // TestManager's current bin spacing.
            session.SetProtocolSettings(newProtocol.Copy, EarSide.BothEars, TestManager.Instance().PinSpacing);
            return true;
        }

        /// <summary>
        /// Writes protocol, restore points, ear sides and test data into the database session
        /// object, then saves it. When persist is false the session is marked temporary and the
        /// tracking metadata is not written. Returns false when nothing was saved; a database error
        /// is reported.
        /// </summary>
        public bool SaveSession(ISession session, Session activeSession, bool persist, MiaDatabase.MetaData metaData)
        {
            GeneralSettings generalSetup = TestManager.Instance().SettingHolderObj.GeneralSettings;
            ProtocolSettings protocolSetup = TestManager.Instance().SettingHolderObj.CurrentProtocol;
            if (activeSession.Tests.Count <= 0)
            {
                return false;
            }

            if (activeSession != null && session != null)
            {
                // Setup receives SessionSetup with protocol, restore points, ear sides and
                // settings; Data receives Data/Tests, the layout LoadSession reads back.
                XmlElement SessionSetup = XmlHelper.AddElement(session.Setup, "SessionSetup");
                XmlElement TestSetup = XmlHelper.AddElement(session.Data, "Data");
                XmlElement pSettings = XmlHelper.AddElement(SessionSetup, "ProtocolSettings");
                XmlElement tests = XmlHelper.AddElement(TestSetup, "Tests");
                XmlElement restorePoints = XmlHelper.AddElement(SessionSetup, "TestRestorePoints");
                XmlElement testEarSides = XmlHelper.AddElement(SessionSetup, "TestEarSides");
                XmlElement settings = XmlHelper.AddElement(SessionSetup, "Settings");

                int index = 0;
                foreach (TETest test in activeSession.Tests)
                {
                    // Only tests with left-ear data are written, numbered consecutively: with data
                    // in tests 0 and 2 they are saved as 0 and 1, and their restore points and ear
                    // sides follow in the same order.
                    if (test.HasData(EarSide.LeftEar))
                    {
                        index++;

                        XmlElement element = XmlHelper.AddElement(tests, "Test");
                        test.SaveToXml(element, index - 1, hardwareType);

                        XmlElement point = XmlHelper.AddElement(restorePoints, "TestRestorePoint");
                        // Invariant culture keeps the stored number independent of the machine's
                        // regional format.
                        point.InnerText = test.RestorePoint.ToString(CultureInfo.InvariantCulture);

                        XmlElement side = XmlHelper.AddElement(testEarSides, "TestEarSide");
                        side.InnerText = test.RestoreSide.ToString();

                        // Only the first 24 saved tests also get their own TestSettings element
                        // under ProtocolSettings.
                        if (index <= 24)
                        {
                            XmlElement protocol = XmlHelper.AddElement(pSettings, "TestSettings");
                            test.ProtocolSettings.SaveToXml(protocol);
                        }
                    }
                }

                // The session's protocol goes into the same ProtocolSettings element as the
                // per-test settings, and the holder's current protocol into Settings.
                activeSession.ProtocolSettings.SaveToXML(pSettings);
                protocolSetup.SaveToXML(settings);
            }
            session.IsTemp = !persist;
            try
            {
                TestManager.Instance().SuiteControl.Database.CurrentClient.SaveObject(session);
                if (persist)
                {
                    TestManager.Instance().SuiteControl.Database.CurrentClient.SaveObject(metaData);
                }
            }
            catch (Exception err)
            {
                MessageHandler.Instance().Report(Properties.Resources.String_UnableToSave, err);
                return false;
            }
            return true;
        }
    }
}
