using System;
using System.Collections.Generic;
using ZALNERO.TEOAE.TETestData;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using ZALNERO.TEOAE.TECommon;
using ZenveNo.Logic.Tools;
using ZALNERO.TEOAE.TELogic.Properties;
using System.Xml;
using System.Globalization;
using System.IO;
using System.Linq;




using MiaDatabase;

namespace ZALNERO.TEOAE.TELogic
{
    /// <summary>
    /// Class operate with collection of the session of together.
    /// </summary>
    public class DataManager
    {
        #region Variables

        /// <summary>
        /// List of all sessions.
        /// </summary>
        private List<TESession> sessions;

        /// <summary>
        /// Session where the posible historic data can be stored.
        /// </summary>
        private TESession loadedSession;

        /// <summary>
        /// Copy of the current session kept while historic data is shown
        /// </summary>
        private TESession tmpCurrentSession;

        /// <summary>
        /// Curent session used for all data loaded during the run time.
        /// </summary>
        private TESession currentSession;

        /// <summary>
        /// Copy of the current session kept during synchronization with the device
        /// </summary>
        private TESession tmpCurrentSyncSession;

        /// <summary>
        /// GUID of the protocol settings of the stored session
        /// </summary>
        private string tmpProtocolSettingGUID;

        #endregion Variables

        /// <summary>
        /// Class constructor, initializing all variables
        /// </summary>
        public DataManager()
        {
            this.sessions = new List<TESession>();
            this.loadedSession = new TESession();
            this.tmpCurrentSession = null;
            this.currentSession = new TESession();
            this.tmpCurrentSyncSession = null;
            this.tmpProtocolSettingGUID = "";
        }




        /// <summary>
        /// Get or Set the actual test settings
        /// </summary>
        public TestSettings teslineData { get; set; }

        /// <summary>
        /// Get or set the actual test session data
        /// </summary>
        public TETest testSessionData { get; set; }

        /// <summary>
        /// Ger or set the FFT size
        /// </summary>
        public int FFTSize { get; set; }

        /// <summary>
        /// Get or set the sample rate
        /// </summary>
        public int SampleRate { get; set; }

        /// <summary>
        /// List of all test sessions
        /// </summary>
        public List<TESession> SessionList
        {
            get { return this.sessions; }
        }

        /// <summary>
        /// Settyng the type of HW on the current Session
        /// </summary>
        /// <param name="type">Hardware type gettting from the device</param>
        /// <param name="isHistoric">Boolean variable to indicate if we are in history or not</param>
        public void SetHardwareType(Platform type, bool isHistoric)
        {
            // In historic mode the stored copy gets the type, so StoreCurrentSession must have run
            // first or tmpCurrentSession is null.
            if (isHistoric)
            {
                this.tmpCurrentSession.HardwareType = type;
                return;
            }
            this.currentSession.HardwareType = type;
        }
        /// <summary>
        /// Store and creates a copy of the current session
        /// </summary>
        /// <param name="sync"></param>
        public void StoreCurrentSession(bool sync)
        {
            if (sync)
            {
                // A sync store only moves the session aside when it holds data; otherwise the
                // current session is kept and the stored GUID is cleared.
                if (this.currentSession.HasData(EarSide.Both))
                {
                    this.tmpProtocolSettingGUID = this.currentSession.GetProtocolSettings() != null ? this.currentSession.GetProtocolSettings().GUID : "";
                    this.tmpCurrentSyncSession = this.currentSession.Copy();
                    this.currentSession = new TESession();
                }
                else
                    this.tmpProtocolSettingGUID = "";
            }
            else
            {
                // A session without protocol settings keeps whatever GUID was stored before.
                if (this.currentSession.GetProtocolSettings() != null)
                {
                    this.tmpProtocolSettingGUID = currentSession.GetProtocolSettings().GUID;
                }
                this.tmpCurrentSession = this.currentSession.Copy();
            }
        }

        /// <summary>
        /// Restore the current session
        /// </summary>
        /// <param name="sync"></param>
        public string RestoreCurrentSession(bool sync)
        {
            // Check if coppy exist
            if (!sync && tmpCurrentSession == null) return "";
            // If yes restore the data in current session
            if (sync)
            {
                // An empty or missing sync copy clears the current session instead of restoring
                // it.
                if (tmpCurrentSyncSession != null && tmpCurrentSyncSession.HasData(EarSide.Both))
                {
                    this.currentSession = this.tmpCurrentSyncSession;
                    // The sync copy is replaced by an empty session rather than null, so a second
                    // restore clears the current session.
                    this.tmpCurrentSyncSession = new TESession();
                }
                else
                    this.currentSession.Clear(EarSide.Both);


            }
            else
            {
                // The restore uses a copy, and the stored copy is then dropped, so a second
                // non-sync restore returns an empty string.
                this.currentSession = this.tmpCurrentSession.Copy();
                this.tmpCurrentSession = null;
            }
            
            // The GUID is returned in both modes so the caller can reselect the protocol that
            // matched the restored session.
            return this.tmpProtocolSettingGUID;
        }

        /// <summary>
        /// Check if there is data in the session
        /// </summary>
        /// <returns></returns>
        public bool CurrentSessionHasDataInHistoric()
        {
            if (tmpCurrentSession == null) return false;
            return tmpCurrentSession.HasData(EarSide.Both);
        }

        /// <summary>
        /// Check if the current session has tests in history
        /// </summary>
        /// <param name="oTest"></param>
        /// <returns></returns>
        public bool CurrentSessionHasOverlayableTestsInHistoric(TETest oTest)
        {
            // Calling this outside historic mode fails, because tmpCurrentSession is null until
            // the session is stored.
            return tmpCurrentSession.HasOverlayableTests(oTest);
        }
        
        /// <summary>
        /// Get or set the current session in the histoy
        /// </summary>
        public TESession CurrentSessionInHistoric
        {
            get
            {
                return this.tmpCurrentSession;
            }
        }

        /// <summary>
        /// Ger or set the current session
        /// </summary>
        public TESession CurrentSession
        {
            get { return this.currentSession; }
            set { currentSession = value; }
        }

        /// <summary>
        /// Get the loaded session of history
        /// </summary>
        public TESession LoadedSession
        {
            get { return this.loadedSession; }
        }

        internal MetaData GetTracking()
        {
            MetaData tracking = new MetaData();

            // Every result in the same tracking block gets device number 1.
            int screeningCount = 1;

            foreach (TETest test in CurrentSession.Tests)
            {
                EarSide side = EarSide.Left;
                // Each test is checked for the left ear first and then the right, so a test with
                // both ears adds two results in that order.
                for (int j = 0; j < 2; j++)
                {
                    if (j == 1)
                        side = EarSide.Right;
                    if (test.HasData(side))
                    {
                        TestSettings settings = test.Settings;
                        Result result = new Result();
                        result.DeviceNumber = screeningCount.ToString(CultureInfo.InvariantCulture);
                        result.DeviceName = TestManager.Instance().Hardware.ProductName;
                        result.ScreeningMethod = Result.ScreeningType.OAE;
                        result.ReferStage = Result.ReferStages.Before;
                        // Without pass/refer enabled the screening result keeps its default value.
                        if (settings.PassReferEnable) result.ScreeningResult = GetTrackingResult(test.GetScreenerResult(side));
                        if (side == EarSide.Left)
                        {
                            result.EarSide = Result.EarSideType.Left;
                            // Running time is cut down to whole seconds; for example 12.9 becomes
                            // a duration of 12 seconds.
                            result.Duration = new TimeSpan(0, 0, (int)test.LeftRunningData.time);
                            result.Quality = test.LeftRunningData.waverepro;
                        }
                        else
                            if (side == EarSide.Right)
                            {
                                result.EarSide = Result.EarSideType.Right;
                                result.Duration = new TimeSpan(0, 0, (int)test.RightRunningData.time);
                                result.Quality = test.RightRunningData.waverepro;
                            }
                        tracking.Tracking.Results.Add(result);
                    }
                }
            }

            return tracking;
        }

        private Result.PassReferType GetTrackingResult(ScreenerStatus ss)
        {
            switch (ss)
            {
                // A screener Refer is reported to tracking as Refer.
                case ScreenerStatus.Refer:
                    return Result.PassReferType.Refer;
                case ScreenerStatus.Incomplete:
                    return Result.PassReferType.Abort;
                case ScreenerStatus.Pass:
                    return Result.PassReferType.Pass;
                case ScreenerStatus.Unknown:
                    return Result.PassReferType.Undefined;
                default:
                    // Any status not listed maps to Invalid, which is separate from Undefined for Unknown.
                    return Result.PassReferType.Invalid;
            }
        }

        /// <summary>
        /// Save session
        /// </summary>
        /// <param name="isession"><see cref="ZenveNo.DatabaseInterface.ISession"/></param>
        /// <param name="tesession"><see cref="IA.TEOAE.TETestData.TESession"/></param>
        /// <param name="persist"></param>
        public void SaveSession(ISession isession, TESession tesession, bool persist)
        {
            // Saving without tracking still writes an empty tracking block.
            SaveSession(isession, tesession, persist, new MetaData());
        }

        /// <summary>
        /// Save session
        /// </summary>
        /// <param name="isession"><see cref="ZenveNo.DatabaseInterface.ISession"/></param>
        /// <param name="tesession"><see cref="IA.TEOAE.TETestData.TESession"/></param>
        /// <param name="persist"></param>
        /// <returns>false when the session could not be saved (the failure is reported)</returns>
        public bool SaveSession(ISession isession, TESession tesession, bool persist, MetaData tracking)
        {
            try
            {
                //save settings (filled report order)
                XmlDocument doc = XmlHelper.CreateDocument("Settings");
                XmlElement report = XmlHelper.AddElement(doc.DocumentElement, "Report");
                // The report, GUID, pin spacing and protocol always come from the current session,
                // even though the tests come from the tesession argument.
                if (this.currentSession.Report != null)
                {
                    report.InnerText = XmlHelper.base64Encode(this.currentSession.Report);
                }

                XmlHelper.AddElement(doc.DocumentElement, "Guid", this.currentSession.GUID);
                string pinSpacing = this.currentSession.PinSpacing.ToString(CultureInfo.InvariantCulture);
                XmlHelper.AddElement(doc.DocumentElement, "PinSpacing", this.currentSession.PinSpacing.ToString(CultureInfo.InvariantCulture));

                XmlElement profile = XmlHelper.AddElement(doc.DocumentElement, "Settings");
                ProtocolSettings ps = this.currentSession.ProtocolSettings;
                // Without protocol settings on the session, a copy of the active protocol is
                // written instead.
                if (ps == null)
                    ps = TestManager.Instance().SettingHolderObj.CurrentProtocol.Copy;

                // The flag is lowercased so it is written as "true" or "false".
                XmlHelper.AddElement(profile, "ReadOnly", ps.isReadOnly.ToString(CultureInfo.InvariantCulture).ToLower());
                XmlHelper.AddElement(profile, "PrintTemplateID", ps.printTemplateID);

                
                // The settings are written at the stream's current position; this method does not
                // truncate the stream first, unlike UpdateHistoricSession.
                doc.Save(isession.Settings);

                String trackingString = Serializer<MetaData>.GetXml(tracking, true);

                //save the tests
                tesession.SaveToXML(isession, trackingString, false);

                // Without persist the data is only written into the ISession streams and not
                // saved.
                if (persist)
                {
                    isession.Save();
                }
                return true;
            }
            catch (Exception err)
            {
                //presenation: inform about problem
                MessageHandler.Instance().Report(Resources.String_UnableToSave, err);
                return false;
            }
        }

        public void UpdateHistoricSession(ISession isession)
        {
            try
            {
                //save settings (filled report order)
                XmlDocument doc = XmlHelper.CreateDocument("Settings");
                XmlElement report = XmlHelper.AddElement(doc.DocumentElement, "Report");
                // The report comes from the loaded session in historic mode and from the current
                // session otherwise; the other fields still come from the current session.
                if (!TestManager.Instance().IsHistoric && this.currentSession.Report != null)
                {
                    report.InnerText = XmlHelper.base64Encode(this.currentSession.Report);
                }
                else
                    if (TestManager.Instance().IsHistoric && this.loadedSession.Report != null)
                {
                    report.InnerText = XmlHelper.base64Encode(this.loadedSession.Report);
                }

                XmlHelper.AddElement(doc.DocumentElement, "Guid", this.currentSession.GUID);
                string pinSpacing = this.currentSession.PinSpacing.ToString(CultureInfo.InvariantCulture);
                XmlHelper.AddElement(doc.DocumentElement, "PinSpacing", this.currentSession.PinSpacing.ToString(CultureInfo.InvariantCulture));

                XmlElement profile = XmlHelper.AddElement(doc.DocumentElement, "Settings");
                ProtocolSettings ps = this.currentSession.ProtocolSettings;
                if (ps == null)
                    ps = TestManager.Instance().SettingHolderObj.CurrentProtocol.Copy;

                XmlHelper.AddElement(profile, "ReadOnly", ps.isReadOnly.ToString(CultureInfo.InvariantCulture).ToLower());
                XmlHelper.AddElement(profile, "PrintTemplateID", ps.printTemplateID);

                Stream sStream = isession.Settings;
                // The existing settings are truncated and rewound so the new document fully
                // replaces them instead of being appended.
                sStream.SetLength(0);
                isession.Settings.Position = 0;
                doc.Save(sStream);
                // This always persists, unlike SaveSession.
                isession.Save();
            }
            catch (Exception err)
            {
                //presenation: inform about problem
                MessageHandler.Instance().Report(Resources.String_UnableToSave, err);
            }
        }

        /// <summary>
        /// Load previous session from the history
        /// </summary>
        /// <param name="index"></param>
        public void LoadSession(int index)
        {
            // An out-of-range index, or an empty list, is ignored without any notification.
            if (this.sessions == null || this.sessions.Count == 0 || index > this.sessions.Count - 1 || index < -1)
                return;

            // Index -1 means no historic session, and the manager is notified without changing the
            // loaded session.
            if (index == -1)
            {
                TestManager.Instance().OnSessionLoaded(true);
                return;
            }

            // The selected session is wrapped in a new TESession, and the list entry itself is not
            // assigned.
            this.loadedSession = new TESession(this.sessions[index], true);
            TestManager.Instance().OnSessionLoaded(false);
        }

        /// <summary>
        /// Create new empty Session for the loaded session
        /// </summary>
        public void ResetLoadedSession()
        {
            this.loadedSession = new TESession();
        }

        /// <summary>
        /// Get all sessions from the device and multiple it to the format of the test session
        /// </summary>
        /// <param name="isessionTE"></param>
        /// <returns></returns>
        public bool SetSessions(IEnumerable<ISession> isessionTE)
        {
            if (isessionTE == null)
                return false;

            List<ISession> notAdded = new List<ISession>();

            bool added;
            foreach (ISession isession in isessionTE)
            {
                
                added = false;
                foreach (TESession tess in this.sessions)
                {
                    // Sessions count as the same when their ToString texts match, so that text
                    // must identify a session.
                    if (tess.ISession.ToString() != isession.ToString()) continue;
                    added = true;
                    break;
                }
                if (!added)
                {
                    notAdded.Add(isession);
                }
            }

            foreach (ISession isession in notAdded)
            {
                try
                {
                    // Sessions that fail to convert are skipped silently and will be tried again
                    // on the next call.
                    this.sessions.Add(new TESession(isession));
                }
                catch (Exception)
                {
                    // Unexpected data
                }
            }

            // The list is re-sorted after each call, so indexes passed to LoadSession refer to the
            // sorted order.
            this.sessions.Sort();

            // True means at least one new session was found, even if it then failed to convert.
            return notAdded.Count > 0;
        }
    }
}
