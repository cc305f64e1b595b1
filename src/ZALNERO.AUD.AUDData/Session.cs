/*
 * Holds one test session of audiogram data. It is either the current, editable session built from
 * a tester name, or a stored session wrapped around a database ISession whose report, tester,
 * protocol and measured data are read only when first needed. Every data-bearing property calls
 * EnsureLoaded, which runs the private Load once. Load parses the settings XML stream and then
 * each test stream into the TestDataSet, choosing the loader by test name. SaveToISession does the
 * reverse: a Session document with base64 report, guid, module, optional settings and tester goes
 * to the settings stream, and each non-empty data set becomes its own named test. After Save the
 * object becomes a stored, non-current session bound to the session it was saved into.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Globalization;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using ZALNERO.AUD.SettingsData;

namespace ZALNERO.AUD.AUDData
{
    /// <summary>
    /// This constructor has support for loading sessions without data, in this case the data has to be loaded when the data is requested, hence a call to load data has to be implemented.
    /// </summary>
    public class Session
    {
        /// <summary>
        /// Produce a new, unteste session (use this to initiate the first session in a test)
        /// </summary>
        /// <param name="iTester"></param>
        /// <param name="emptyTester">True if the session should contain an empty tester name, false otherwise</param>
        public Session(string iTester, bool emptyTester)
        {
            // The session starts as current with its data marked initialized, so EnsureLoaded
            // never tries to load it from a database session.
            tester = iTester;
            isCurrent = true;
            // Local time. ToString shows the current-session resource text instead of this value
            // while isCurrent is true.
            createTime = System.DateTime.Now;
            guid = Guid.NewGuid();
            dataInitalized = true;
        }

        /// <summary>
        /// Lazy load a session
        /// </summary>
        /// <param name="session"></param>
        public Session(ZenveNo.DatabaseInterface.ISession session)
        {
            // dataInitalized stays false here, so the first property that goes through
            // EnsureLoaded pulls the report, tester, protocol and test data from the stored
            // session.
            if (session == null) return;

            isCurrent = false;
            dbSession = session;
            createTime = session.CreateDate;
            this.report = "";

            // A fresh Guid is set here. Load replaces it with the stored Guid element when that
            // element exists.
            this.guid = Guid.NewGuid();
            return;
        }

        /// <summary>
        /// Set through the Protocol property on the current session, or by Load for a stored one.
        /// </summary>
        Protocol protocol;
        DateTime createTime;
        int alienModuleId;

        bool isCurrent;

        /// <summary>
        /// Handlers fire after every Report assignment, even when the new text equals the old.
        /// ResetEvents drops them all.
        /// </summary>
        public event DataChangedDelegate ReportHasChanged
        {
            add { reportChangedHandlers += value; }
            remove { reportChangedHandlers -= value; }
        }

        private DataChangedDelegate reportChangedHandlers;

        public int AlienModuleID
        {
            get
            {
                // Load sets this property itself. That causes no recursion because Load marks the
                // data initialized before reading.
                EnsureLoaded();
                return alienModuleId;
            }
            set
            {
                EnsureLoaded();
                alienModuleId = value;
            }
        }

        public DateTime CreateDateTime
        {
            // Does not call EnsureLoaded. The value comes from the constructor or from Save, and
            // Load reassigns the same session date.
            get { return createTime; }
        }

        /// <summary>
        /// Defaults to Transparent. None of the save methods here write it.
        /// </summary>
        private System.Drawing.Color overrideColor = System.Drawing.Color.Transparent;

        public System.Drawing.Color OverrideColor
        {
            get { return overrideColor; }
            set { overrideColor = value; }
        }
       

        /// <summary>
        /// Starts empty. Load adds the stored measurements into this instance rather than replacing
        /// it.
        /// </summary>
        private TestDataSet testDataSet = new TestDataSet();
        private System.Guid guid = Guid.Empty;
        private string report = String.Empty;
        private string tester = String.Empty;
        private bool dataInitalized;

        #region Properties
        public Guid Guid
        {
            // Does not call EnsureLoaded, so before the first load a stored session returns the
            // constructor's new Guid, not the saved one.
            get { return guid; }
            set { guid = value; }
        }
        public string Tester
        {
            get { EnsureLoaded(); return tester; }
            set { EnsureLoaded(); tester = value; }
        }

        public Protocol Protocol
        {
            get { EnsureLoaded(); return protocol; }
            set
            {
                EnsureLoaded();

                // Stored sessions throw here. On the current session the protocol's Fletcher
                // frequencies are copied into the tone and Hughson-Westlake data sets so both
                // follow the new setup.
                if (isCurrent == false)
                    throw new InvalidOperationException("Only the actual session can change the setup.");
                else
                {
                    protocol = value;
                    testDataSet.ToneDataSet.SetFletcherFrequencies = protocol.ToneSettings.FletcherFrequencies;
                    testDataSet.HughsonWestlakeDataSet.SetFletcherFrequencies = protocol.ToneSettings.FletcherFrequencies;
                }
            }
        }

        /// <summary>
        /// Report goes through EnsureLoaded, so this property can trigger the lazy load.
        /// TestDataSet also goes through EnsureLoaded, so the load happens before it is checked.
        /// </summary>
        public bool HasData
        {
            get
            {
                // A session with no measurements but a non-empty written report still counts as
                // having data.
                bool data = false;
                if (TestDataSet.ContainData)
                    data = true;
                if (Report != "")
                    data = true;
                return data;
            }
        }

        public TestDataSet TestDataSet
        {
            get
            {
                EnsureLoaded();
                return testDataSet;
            }
            set
            {
                EnsureLoaded();
                testDataSet = value;
            }
        }

        public string Report
        {
            get { EnsureLoaded(); return report; }
            // Handlers run synchronously after the field is set.
            set { EnsureLoaded(); report = value;  if (reportChangedHandlers != null) reportChangedHandlers(); }
        }

        public bool IsCurrentSession
        {
            get
            {
                return isCurrent;
            }
            set
            {
                // Load refuses to run while this flag is true. Setting it on a stored session
                // before its first load therefore makes every later EnsureLoaded call throw.
                isCurrent = value;
            }

        }

        private ZenveNo.DatabaseInterface.ISession dbSession;
        public ZenveNo.DatabaseInterface.ISession DbSession 
        {
            get
            {
                return dbSession;
            }
        }
        #endregion

        #region Methods
        public void Save(ZenveNo.DatabaseInterface.ISession session)
        {
            // Loads first so a stored session being re-saved carries its full data. Then settings
            // and tests are written with the protocol included and no override.
            EnsureLoaded();
            SaveToISession(session, true, null);
            // From here on this object is a stored session bound to the target, with that
            // session's creation date. Its data stays in memory because dataInitalized is already
            // true.
            isCurrent = false;
            dbSession = session;
            createTime = session.CreateDate;
        }




        public void SaveToStream(Stream s)
        {
            // Writes the same header elements as SaveToISession but leaves out Settings and all
            // measured test data.
            EnsureLoaded();

            XmlDocument doc = ZenveNo.XmlTools.XmlHelper.CreateDocument("Session");

            XmlElement docroot = doc.DocumentElement;
            XmlElement el;

            XmlElement repEl = XmlHelper.AddElement(docroot, "Report");
            // The report is base64-encoded so any text survives as element content. Load decodes
            // it with Base64Decode.
            repEl.InnerText = ZenveNo.XmlTools.XmlHelper.base64Encode(this.Report);

            XmlElement guidEl = XmlHelper.AddElement(docroot, "Guid");
            guidEl.InnerText = Guid.ToString();

            el = XmlHelper.AddElement(docroot, "Module");
            if (el != null)
            {
                el.SetAttribute("Version", "1.0.0");
                // Written as an attribute here. Load takes AlienModuleID from the session
                // property, not from this element.
                el.SetAttribute("AlienModuleID", Convert.ToString(AlienModuleID));
            }

            XmlElement tEl = XmlHelper.AddElement(docroot, "Tester");
            tEl.InnerText = tester;

            doc.Save(s);
        }

        /// <summary>
        /// Saves the session data to an ISession object
        /// </summary>
        public void SaveToISession(ZenveNo.DatabaseInterface.ISession session, bool saveSettings, Protocol overrideProtocol)
        {
            EnsureLoaded();

            XmlDocument doc = ZenveNo.XmlTools.XmlHelper.CreateDocument("Session");

            XmlElement docroot = doc.DocumentElement;
            XmlElement el;

            XmlElement repEl = XmlHelper.AddElement(docroot, "Report");
            repEl.InnerText = ZenveNo.XmlTools.XmlHelper.base64Encode(this.Report);

            XmlElement guidEl = XmlHelper.AddElement(docroot, "Guid");
            guidEl.InnerText = Guid.ToString();

            el = XmlHelper.AddElement(docroot, "Module");
            if (el != null)
            {
                el.SetAttribute("Version", "1.0.0");
                el.SetAttribute("AlienModuleID", Convert.ToString(AlienModuleID));
            }

            // With saveSettings false no Settings element is written. Otherwise the protocol
            // writes itself and is given overrideProtocol.
            if (saveSettings)
            {
                el = XmlHelper.AddElement(docroot, "Settings");
                protocol.GetSettingsAsXml(el, false, overrideProtocol);
            }

            XmlElement tEl = XmlHelper.AddElement(docroot, "Tester");
            tEl.InnerText = tester;

            // The settings document is written to the session's settings stream at that stream's
            // current position.
            Stream stream = session.Settings;
            doc.Save(stream);

            // the testDataSet objects return an XmlDocument containing only
            // the measured data and can be saved/processed elsewhere
            doc.DocumentElement.RemoveAll();
            // A new document with a Test root is reused for every test below. Each later block
            // clears the root before writing, so each test stream gets only its own data.
            doc = ZenveNo.XmlTools.XmlHelper.CreateDocument("Test");

            // process the tone data
            if (testDataSet.ToneDataSet.Count > 0)
            {
                // Tone is written first into the fresh document, so this block does not clear it.
                testDataSet.SaveToneData(doc);
                // The test is named by the TestType name. Load matches these names in its switch
                // to route the data back.
                ZenveNo.DatabaseInterface.ITest test = session.NewTest(ZenveNo.AudiogramSuiteAndModuleInterface.TestType.Tone.ToString());
                Stream testStream = test.Data;
                doc.Save(testStream);
            }
            
            // process the speech data
            if (testDataSet.SpeechDataSet.Count > 0)
            {
                doc.DocumentElement.RemoveAll();
                testDataSet.SaveSpeechData(doc);
                ZenveNo.DatabaseInterface.ITest test = session.NewTest(ZenveNo.AudiogramSuiteAndModuleInterface.TestType.Speech.ToString());
                Stream testStream = test.Data;
                doc.Save(testStream);
            }

            // process the MLD data
            if (testDataSet.MLDDataSet.Count > 0)
            {
                doc.DocumentElement.RemoveAll();
                testDataSet.SaveMLDData(doc);
                ZenveNo.DatabaseInterface.ITest test = session.NewTest(ZenveNo.AudiogramSuiteAndModuleInterface.TestType.MLD.ToString());
                Stream testStream = test.Data;
                doc.Save(testStream);
            }

            // process the SISI data
            if (testDataSet.SisiDataSet.Count > 0)
            {
                doc.DocumentElement.RemoveAll();
                testDataSet.SaveSISIData(doc);
                ZenveNo.DatabaseInterface.ITest test = session.NewTest(ZenveNo.AudiogramSuiteAndModuleInterface.TestType.SISI.ToString());
                Stream testStream = test.Data;
                doc.Save(testStream);
            }

            // process the Weber data
            if (testDataSet.WeberDataSet.Count > 0)
            {
                doc.DocumentElement.RemoveAll();
                testDataSet.SaveWeberData(doc);
                ZenveNo.DatabaseInterface.ITest test = session.NewTest(ZenveNo.AudiogramSuiteAndModuleInterface.TestType.Weber.ToString());
                Stream testStream = test.Data;
                doc.Save(testStream);
            }

            // process the Quick SIN data
            if (testDataSet.QuickSinDataList.Count > 0)
            {
                doc.DocumentElement.RemoveAll();
                testDataSet.SaveQuickSinData(doc);
                // Stored under the TestType.QuickSIN name. Load accepts both "QuickSin" and
                // "QuickSIN".
                ZenveNo.DatabaseInterface.ITest test = session.NewTest(ZenveNo.AudiogramSuiteAndModuleInterface.TestType.QuickSIN.ToString());
                Stream testStream = test.Data;
                doc.Save(testStream);
            }

            if (testDataSet.HoertechOldenburgerDataSet.DataSet.Count > 0)
            {
                doc.DocumentElement.RemoveAll();
                testDataSet.SaveHoertechOldenburgerData(doc);
                ZenveNo.DatabaseInterface.ITest test = session.NewTest(ZenveNo.AudiogramSuiteAndModuleInterface.TestType.HoertechOldenburger.ToString());
                Stream testStream = test.Data;
                doc.Save(testStream);
            }

            // process the HW and Bekesy data
            if (testDataSet.HughsonWestlakeDataSet.Count > 0)
            {
                // save a copy of the data in XML and save it to the DB
                testDataSet.SaveHughsonWestlakeAndBekesy(doc);
                // Hughson-Westlake and Bekesy data share one test named AutoData, which Load
                // routes to LoadHughsonWestlakeAndBekesy.
                ZenveNo.DatabaseInterface.ITest test = session.NewTest("AutoData");
                Stream testStream = test.Data;
                doc.Save(testStream);
            }
        }

        public void Load(ZenveNo.GeneralHardware.DeviceSync.IXmlSession xmlSession)
        {

        }

        public override string ToString()
        {
            // A stored session shows its creation date and time in the short formats of the
            // current culture.
            if (isCurrent == false)
                return CreateDateTime.ToShortDateString() + " " + CreateDateTime.ToShortTimeString();
            else
                return ZALNERO.AUD.AUDCommon.Resource.textCurrentSession;
        }

        private void EnsureLoaded()
        {
            // Runs Load at most once, because Load sets dataInitalized before doing any reading.
            if (dataInitalized == false)
                Load(this.dbSession);
        }

        private void Load(ZenveNo.DatabaseInterface.ISession session)
        {
            if (isCurrent)
                throw new InvalidOperationException("Cannot load data to an actual session");
            if (dataInitalized)
                throw new InvalidOperationException("Data already loaded");
            // Because the flag is set before any parsing, a failure while reading leaves it set,
            // and later property calls do not retry the load.
            dataInitalized = true;

            session.Load();
            XmlDocument settingsDoc = new XmlDocument();
            StreamReader sr = new StreamReader(session.Settings);
            // The position is reset before ReadToEnd so the whole settings stream is read, even if
            // it was left at its end by an earlier write.
            session.Settings.Position = 0;
            string settingsString = sr.ReadToEnd();
            settingsDoc.LoadXml(settingsString);
            XmlElement settingsDocRoot = settingsDoc.DocumentElement;

            this.createTime = session.CreateDate;

            if (session.PropertyExists("AlienModuleID"))
            {
                // A property that exists but holds null becomes 0. The setter is safe to call here
                // since the data is already marked initialized.
                this.AlienModuleID = session["AlienModuleID"] != null ? (int)session["AlienModuleID"] : 0;
            }

            List<ZenveNo.DatabaseInterface.ITest> testList = new List<ZenveNo.DatabaseInterface.ITest>(session.Tests);

            protocol = new Protocol();
            // The protocol is taken from LoadSettings's return value, not from the instance
            // created on the line before.
            protocol = protocol.LoadSettings(session);  

            this.isCurrent = false;

            // The Report element must be present. Tester and Guid are optional, and the current
            // field values are kept when either is missing.
            string reportString = ZenveNo.XmlTools.XmlHelper.SelectSingleNode(settingsDocRoot, "Report").InnerText;

            if (ZenveNo.XmlTools.XmlHelper.SelectSingleNode(settingsDocRoot, "Tester") != null)
                tester = ZenveNo.XmlTools.XmlHelper.SelectSingleNode(settingsDocRoot, "Tester").InnerText;

            if (ZenveNo.XmlTools.XmlHelper.SelectSingleNode(settingsDocRoot, "Guid") != null)
                guid = new Guid(ZenveNo.XmlTools.XmlHelper.SelectSingleNode(settingsDocRoot, "Guid").InnerText);

            // An empty report element keeps the empty string set by the lazy constructor.
            if (reportString != String.Empty)
                this.report = ZenveNo.XmlTools.XmlHelper.Base64Decode(reportString);

            foreach (ZenveNo.DatabaseInterface.ITest test in testList)
            {
                XmlDocument doc = new XmlDocument();

                // Rewound before parsing because the stream may still be positioned where the last
                // write ended.
                test.Data.Position = 0;
                doc.Load(test.Data);

                XmlElement docRoot = doc.DocumentElement;
                // Measurements are expected in a RecordedData child of the root's last child.
                // Tests without it, or with a null name, are skipped, and names not in the switch
                // are ignored.
                XmlNode recordedDataNode = docRoot.LastChild;

                string testName = test.Name;
                XmlElement measuredNode = XmlHelper.SelectSingleNode((XmlElement)recordedDataNode, "RecordedData");

                if ((measuredNode != null) && (testName != null))
                {
                    switch (testName)
                    {
                        case "Tone":
                            this.testDataSet.LoadToneData(measuredNode);
                            break;
                        case "Speech":
                            this.testDataSet.LoadSpeechData(measuredNode);
                            break;
                        case "MLD":
                            this.testDataSet.LoadMLDData(measuredNode);
                            break;
                        case "SISI":
                            this.testDataSet.LoadSISIData(measuredNode);
                            break;
                        case "Weber":
                            this.testDataSet.LoadWeberData(measuredNode);
                            break;
                        case "QuickSin":
                        case "QuickSIN":
                            this.testDataSet.LoadQuickSinData(measuredNode);
                            break;
                        case "HoertechOldenburger":
                            this.testDataSet.LoadHoertechOldenburgerData(measuredNode);
                            break;
                        case "AutoData":
                            testDataSet.LoadHughsonWestlakeAndBekesy(measuredNode);
                            break;
                    }
                }
            }
        }

        public void ResetEvents()
        {
            // Does not call EnsureLoaded, so on an unloaded stored session only the initial empty
            // data set has its handlers cleared.
            reportChangedHandlers = null;
            this.testDataSet.ResetEvets();
        }
        #endregion

        public void Update(XmlDocument temporaryXmlDoc, ZenveNo.DatabaseInterface.ISession destinationISession)
        {
            // Forwards to the private Save, which writes into the caller's document and overwrites
            // the destination settings stream.
            Save(temporaryXmlDoc, destinationISession);
        }

        /// <summary>
        /// Saves session data to an open session stream
        /// </summary>
        /// <param name="temporaryXmlDoc"></param>
        /// <param name="destinationISession"></param>
        private void Save(XmlDocument temporaryXmlDoc, ZenveNo.DatabaseInterface.ISession destinationISession)
        {
            XmlElement docRoot = null;
            try
            {
                // Report, Guid and Settings are appended to whatever the caller's document already
                // holds. The protocol is passed as both source and override.
                docRoot = temporaryXmlDoc.DocumentElement;
                CultureInfo ci = new CultureInfo("en-us");

                XmlElement repEl = XmlHelper.AddElement(docRoot, "Report");

                repEl.InnerText = ZenveNo.XmlTools.XmlHelper.base64Encode(this.Report);

                XmlElement guidEl = XmlHelper.AddElement(docRoot, "Guid");
                guidEl.InnerText = Guid.ToString();

                XmlElement mainSettEl = XmlHelper.AddElement(docRoot, "Settings");
                protocol.GetSettingsAsXml(mainSettEl, false, protocol);

                System.IO.Stream destinationStream = destinationISession.Settings;
                // Truncating first ensures no bytes of older, longer settings content remain after
                // the new document.
                destinationStream.SetLength(0);
                temporaryXmlDoc.Save(destinationStream);
            }
            catch (Exception)
            {
                throw;
            }
        }

    }
}
