/*
 * Holds one test session: its protocol setup, one TestDataSet per protocol test, a report text,
 * and whether it is the current session or a backup read from a database. Setting Settings on the
 * current session rebuilds empty data sets from the protocol's tests. Load rebuilds protocol,
 * report and data sets from an ISession's settings XML and its per-test data streams, and Save
 * writes the same structure back as one database test per data set. Data sets and protocol tests
 * are matched purely by position, so both lists must stay the same length and order. Clone copies
 * report and recorded data between sessions whose protocols have matching test types.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Schema;
using ZALNERO.HIT.HITCommon;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.HIT.SettingsData;
using ZALNERO.HIT.HITCommon.Properties;
using ZenveNo.XmlTools;
using ZenveNo.DatabaseInterface;

namespace ZALNERO.HIT.TestData
{
    /// <summary>
    /// Saves an test session with settings, test sets and recorded data.
    /// </summary>
    public class SessionData
    {
        #region private

        /// <summary>
        /// Set to local time at construction. Load overwrites it with the database session's
        /// creation date, and ToString shows it for backup sessions.
        /// </summary>
        private DateTime createTime;
        private ProtocolSetup protocol;
        /// <summary>
        /// Starts empty rather than null, so HasAnyData, GetTestDataSet and Save work before any
        /// protocol is set. Index i lines up with protocol.Tests[i] everywhere in this class.
        /// </summary>
        private TestDataSet[] testSets = new TestDataSet[0];
        private string report;

        #endregion

        /// <summary>
        /// Guid has to be set manually if handling with guids
        /// </summary>
        private Guid guid = Guid.Empty;
        /// <summary>
        /// True for a newly constructed session. The database constructor and Load set it false,
        /// and only ChangeFromBackUpToCurrent sets it back. While it is false, the Settings setter
        /// throws.
        /// </summary>
        private bool isActual = true;

        /// <summary>
        /// The time and date of creation of the test session.
        /// </summary>
        public DateTime CreateDateTime { get { return createTime; } }

        /// <summary>
        /// Guid has to be set manually if handling with guids
        /// </summary>
        public Guid Guid
        {
            get { return guid; }
            set { guid = value; }
        }

        /// <summary>
        /// The protocol setup for this test session.
        /// </summary>
        public ProtocolSetup Settings
        {
            get { return protocol; }
            set
            {

                // Backup sessions read from the database must keep the protocol their recorded
                // data was loaded against.
                if (!isActual)
                {
                    throw new InvalidOperationException("Only the actual session can change protocol setup.");
                }

                protocol = value;

                // In temporary mode the new protocol is stored but the existing data sets are
                // kept, so recorded data survives. The sets may then no longer match
                // protocol.Tests in count or order.
                if (protocol != null && protocol.TemporaryMode)
                {
                    return;
                }

                // Otherwise all recorded data is discarded and replaced by one empty set per
                // protocol test, typed and named after it. A null protocol or a null test list
                // leaves the old sets in place.
                if (protocol != null && protocol.Tests != null)
                {
                    testSets = new TestDataSet[protocol.Tests.Count];
                    for (int i = 0; i < protocol.Tests.Count; i++)
                    {
                        testSets[i] = new TestDataSet(protocol.Tests[i].TestType, protocol.Tests[i].TestName);
                    }
                }
            }
        }

        /// <summary>
        /// The list of test data sets for this session.
        /// </summary>
        public IList<TestDataSet> TestDataSets { get { return testSets; } }

        /// <summary>
        /// The test report for this session.
        /// </summary>
        public string Report
        {
            get { return report; }
            set { report = value; }
        }


        /// <summary>
        /// Checks is this is the current session or a backup session.
        /// </summary>
        public bool IsActualSession
        {
            get { return isActual; }
        }

        /// <summary>
        /// Creates a new test session object
        /// </summary>
        public SessionData()
        {
            // DateTime.Now gives local time. A session built from a database replaces this value
            // in Load.
            createTime = DateTime.Now;
        }

        /// <summary>
        /// Creates a test session object with information from the database.
        /// </summary>
        /// <param name="dbSession">IDatabase Session</param>
        public SessionData(object dbSession)
            : this()
        {
            // A null argument yields an ordinary current session with an empty Guid, the same as
            // the parameterless constructor.
            if (dbSession == null)
            {
                return;
            }

            // Database sessions become backups and get a fresh Guid on every construction, so the
            // Guid does not survive a reload.
            isActual = false;
            guid = Guid.NewGuid();

            // The catch also covers Load, so an InvalidCastException raised while reading is
            // reported with the same unsupported-type message.
            try
            {
                ISession session = (ISession)dbSession;

                Load(session);
            }
            catch (InvalidCastException)
            {
                throw new InvalidCastException("The object type " + dbSession.GetType() + " is not supported ");
            }
        }

        /// <summary>
        /// Returns the test set for a specific test number.
        /// </summary>
        public TestDataSet GetTestDataSet(int index)
        {
            // Uses plain array indexing, so an index outside 0..Count-1 throws
            // IndexOutOfRangeException.
            return testSets[index];
        }

        /// <summary>
        /// Returns the test set for a specific test type. Only the 1st found test data data set is returned.
        /// </summary>
        public TestDataSet GetTestDataSet(HITTestTypes type)
        {
            // Scans linearly in protocol order. Returns null when no set has the type, including
            // when no protocol has been set.
            for (int i = 0; i < testSets.GetLength(0); i++)
            {
                if (testSets[i].TestType == type)
                {
                    return testSets[i];
                }
            }

            return null;
        }


        /// <summary>
        /// Loads the test session from a database session.
        /// </summary>
        /// <param name="iSession">The database session to read from.</param>
        public void Load(ISession iSession)
        {
            // The session's own Load must run first so that its Settings stream, Tests and
            // CreateDate are filled.
            iSession.Load();

            XmlDocument doc = new XmlDocument();
            System.IO.StreamReader sr = new StreamReader(iSession.Settings);
            // The reader has not read anything yet, so rewinding here makes ReadToEnd start at the
            // stream's beginning.
            iSession.Settings.Position = 0;

            String teststring = sr.ReadToEnd();

            // An empty settings stream means a session without a protocol. Only the creation date
            // is taken, and protocol, report and data sets stay as they were.
            if (teststring == "")
            {
                createTime = iSession.CreateDate;
                isActual = false;
                return;
            }
            else
            {
                doc.LoadXml(teststring);
            }


            XmlElement entryElement = doc.DocumentElement;
            // The cast requires the database session to expose its tests as a List<ITest>.
            List<ITest> tests = (List<ITest>)iSession.Tests;

            createTime = iSession.CreateDate;
            // The fresh instance only serves to call LoadSettings, whose result replaces it.
            // Assigning the field directly bypasses the Settings setter and its rebuild of the
            // data sets.
            protocol = new ProtocolSetup();
            protocol = protocol.LoadSettings(iSession);

            // Any session read through Load becomes a backup, even one that was current before.
            isActual = false;
            
            // Save stores the report Base64-encoded. An empty Report element leaves the current
            // report unchanged.
            string reportText = XmlHelper.SelectSingleNode(entryElement, "Report").InnerText;
                if (!string.IsNullOrEmpty(reportText))
                {
                    report = XmlHelper.Base64Decode(reportText);
                
                }
            

            // Stored tests and protocol tests are paired by position. When their counts differ, no
            // recorded data is loaded and the existing data sets are kept.
            if (tests.Count == protocol.Tests.Count)
            {
                testSets = new TestDataSet[protocol.Tests.Count];
                int i = 0;
                foreach (ITest t in tests)
                {
                    doc = new XmlDocument();
                    // Rewinding first makes the read independent of where the stream was last
                    // left.
                    t.Data.Position = 0;
                    doc.Load(t.Data);

                    XmlElement testXmlElement = doc.DocumentElement;

                    // Init TestDataSet and settings
                    testSets[i] = new TestDataSet((HITTestTypes)protocol.Tests[i].TestType, protocol.Tests[i].TestName);
                    // The chart intensity limits are copied from the protocol test, not read from
                    // the stored data.
                    testSets[i].MaximumChartIntensity = protocol.Tests[i].MaximumChartIntensity;
                    testSets[i].MinimumChartIntensity = protocol.Tests[i].MinimumChartIntensity;

                    // Read measurement data
                    XmlElement dataXmlElement = null;
                    try
                    {
                        // Save appends the Data element after the test's settings, so the recorded
                        // data is read as the root's last child. A test root without children
                        // leaves the set empty.
                        dataXmlElement = (XmlElement)testXmlElement.LastChild;
                    }
                    catch (NullReferenceException)
                    {
                        throw;
                    }

                    if (dataXmlElement != null)
                    {
                        // A combined test stores its ResponseCurve and InputOutput measurements in
                        // separate RecordedData blocks, so it needs its own parsing path.
                        if ((HITTestTypes)protocol.Tests[i].TestType == HITTestTypes.ResponseGainInputOutput)
                        {
                            // This cast relies on every ResponseGainInputOutput protocol test
                            // being a TestSetupResponseGainInputOutput.
                            testSets[i].CurvePrintState = ((TestSetupResponseGainInputOutput)protocol.Tests[i]).CurvePrintState;

                            // The XPath descends to a ResponseCurve type setting and climbs three
                            // levels back to its RecordedData. Only Measured elements recorded
                            // under response-curve settings are selected.
                            XmlNodeList measuredRG = XmlHelper.SelectNodes(dataXmlElement, "RecordedData/Settings/TypeSettings/ResponseCurve/../../../Measured");
                            ResponseGainInputOutputTest rgio = null;
                            foreach (XmlElement meaRG in measuredRG)
                            {
                                EarSide side = (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode(meaRG, "EarSide").InnerText);
                                int inputLevel = int.Parse(XmlHelper.SelectSingleNode(meaRG, "InputLevel").InnerText);

                                // A combined test object is built per measurement only to obtain
                                // its preconfigured ResponseCurve part; the wrapper itself is not
                                // stored. The first battery simulator entry is used.
                                rgio = new ResponseGainInputOutputTest(protocol.Tests[i], side, inputLevel, (BatterySimulatorType)protocol.Tests[i].BatterySimulator[0], true);

                                ResponseCurveTest rct = rgio.ResponseCurve;
                                rct.LoadData(meaRG, protocol.Tests[i].RecordingMethod);

                                XmlNodeList calcRG = XmlHelper.SelectNodes(meaRG, "Calculated");
                                foreach (XmlNode calcNode in calcRG)
                                {
                                    XmlElement calcElement = (XmlElement)calcNode;

                                    rct.LoadCalculatedData(calcElement);
                                }

                                // Each measurement becomes a separate test in the set, in document
                                // order.
                                testSets[i].Tests.Add(rct);
                            }

                            // The same climb-back query, now keeping Measured elements recorded
                            // under InputOutput settings. These follow all response-curve entries
                            // in the set.
                            XmlNodeList measuredIO = XmlHelper.SelectNodes(dataXmlElement, "RecordedData/Settings/TypeSettings/InputOutput/../../../Measured");
                            foreach (XmlElement meaIO in measuredIO)
                            {
                                EarSide side = (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode(meaIO, "EarSide").InnerText);
                                int inputLevel = int.Parse(XmlHelper.SelectSingleNode(meaIO, "InputLevel").InnerText);

                                rgio = new ResponseGainInputOutputTest(protocol.Tests[i], side, inputLevel, (BatterySimulatorType)protocol.Tests[i].BatterySimulator[0], true);

                                InputOutputTest iot = rgio.InputOutput;
                                iot.LoadData(meaIO, protocol.Tests[i].RecordingMethod);

                                XmlNodeList calcRG = XmlHelper.SelectNodes(meaIO, "Calculated");
                                foreach (XmlNode calcNode in calcRG)
                                {
                                    XmlElement calcElement = (XmlElement)calcNode;

                                    iot.LoadCalculatedData(calcElement);
                                }

                                testSets[i].Tests.Add(iot);
                            }

                            // Loop things back to the begining
                            i++;
                            // The continue skips the loop's closing i++, so the increment just
                            // above is what keeps i paired with the next stored test.
                            continue;
                        }

                        // All other types keep every measurement directly under a single
                        // RecordedData element.
                        XmlNodeList measured = XmlHelper.SelectNodes(dataXmlElement, "RecordedData/Measured");
                        foreach (XmlNode mNode in measured)
                        {
                            XmlElement measurement = (XmlElement)mNode;
                            EarSide side;
                            int inputLevel;
                            try
                            {
                                // EarSide is parsed by enum name, so unknown text throws
                                // ArgumentException. InputLevel must be an integer, or int.Parse
                                // throws FormatException. Both are read even for types that do not
                                // use the input level.
                                side = (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode(measurement, "EarSide").InnerText);
                                inputLevel = int.Parse(XmlHelper.SelectSingleNode(measurement, "InputLevel").InnerText);
                            }
                            catch (NullReferenceException)
                            {
                                throw;
                            }

                            TestData test = null;
                            bool include = true;

                            // Each type maps to a TestData class, and some types share one.
                            // GainCurve and FullOnGain use GainCurveTest, both distortion types
                            // use HarmonicDistortionTest, and four curve types use
                            // ResponseCurveTest.
                            switch ((HITTestTypes)protocol.Tests[i].TestType)
                            {
                                case HITTestTypes.AttackRecoveryTime:
                                    // Attack and recovery time is built without an input level.
                                    test = new AttackRecoveryTest(protocol.Tests[i], side, (BatterySimulatorType)protocol.Tests[i].BatterySimulator[0], true);
                                    test.LoadData(measurement, protocol.Tests[i].RecordingMethod);
                                    break;
                                case HITTestTypes.BatteryCurrentDrain:
                                    test = new BatteryCurrentDrainTest(protocol.Tests[i], side, inputLevel, (BatterySimulatorType)protocol.Tests[i].BatterySimulator[0], true);
                                    test.LoadData(measurement, protocol.Tests[i].RecordingMethod);
                                    break;
                                case HITTestTypes.Directionality:
                                    test = new DirectionalityTest(protocol.Tests[i], side, inputLevel, (BatterySimulatorType)protocol.Tests[i].BatterySimulator[0], true);
                                    test.LoadData(measurement, protocol.Tests[i].RecordingMethod);
                                    break;
                                case HITTestTypes.Delay:
                                    test = new DelayTest(protocol.Tests[i], side, inputLevel, (BatterySimulatorType)protocol.Tests[i].BatterySimulator[0], true);
                                    test.LoadData(measurement, protocol.Tests[i].RecordingMethod);
                                    break;
                                case HITTestTypes.EquivalentInputNoise:
                                    test = new EquivalentInputNoiseTest(protocol.Tests[i], side, inputLevel, (BatterySimulatorType)protocol.Tests[i].BatterySimulator[0], true);
                                    test.LoadData(measurement, protocol.Tests[i].RecordingMethod);
                                    break;
                                case HITTestTypes.GainCurve:
                                case HITTestTypes.FullOnGain:
                                    test = new GainCurveTest(protocol.Tests[i], side, inputLevel, (BatterySimulatorType)protocol.Tests[i].BatterySimulator[0], true);
                                    test.LoadData(measurement, protocol.Tests[i].RecordingMethod);
                                    break;
                                case HITTestTypes.HarmonicDistortion:
                                case HITTestTypes.CoilHarmonicDistortion:
                                    test = new HarmonicDistortionTest(protocol.Tests[i], side, inputLevel, (BatterySimulatorType)protocol.Tests[i].BatterySimulator[0], true);
                                    test.LoadData(measurement, protocol.Tests[i].RecordingMethod);
                                    break;
                                case HITTestTypes.InputOutput:
                                    // Frequency, resolution and sweep speed come from the
                                    // measurement itself. If reading raises a
                                    // NullReferenceException, the values parsed so far are kept
                                    // and the rest stay 0. For example, Frequency 1000 present and
                                    // Resolution missing gives 1000, 0, 0.
                                    int freq = 0;
                                    int res = 0, speed = 0;

                                    try
                                    {
                                        freq = int.Parse(XmlHelper.SelectSingleNode(measurement, "Frequency").InnerText);
                                        res = int.Parse(XmlHelper.SelectSingleNode(measurement, "Resolution").InnerText);
                                        speed = int.Parse(XmlHelper.SelectSingleNode(measurement, "SweepSpeed").InnerText);
                                    }
                                    catch (NullReferenceException)
                                    {
                                    }

                                    test = new InputOutputTest(protocol.Tests[i], side, (BatterySimulatorType)protocol.Tests[i].BatterySimulator[0], freq, res, speed, true);
                                    test.LoadData(measurement, protocol.Tests[i].RecordingMethod);

                                    // Calculated children hold results written by
                                    // SaveCalculatedData, and each one is loaded into the same
                                    // test.
                                    foreach (XmlElement calcData in XmlHelper.SelectNodes(measurement, "Calculated"))
                                    {
                                        ((InputOutputTest)test).LoadCalculatedData(calcData);
                                    }

                                    break;
                                case HITTestTypes.IntermodulationDistortion:
                                    test = new IntermodulationDistortionTest(protocol.Tests[i], side, inputLevel, (BatterySimulatorType)protocol.Tests[i].BatterySimulator[0], true);
                                    test.LoadData(measurement, protocol.Tests[i].RecordingMethod);
                                    break;
                                case HITTestTypes.ReferenceTestGain:
                                    test = new ReferenceTestGainTest(protocol.Tests[i], side, inputLevel, (BatterySimulatorType)protocol.Tests[i].BatterySimulator[0], true);
                                    test.LoadData(measurement, protocol.Tests[i].RecordingMethod);
                                    break;

                                case HITTestTypes.ResponseCurve:
                                case HITTestTypes.OSPL90:
                                case HITTestTypes.CoilResponseCurve:
                                case HITTestTypes.CoilFullOnGain:
                                    test = new ResponseCurveTest(protocol.Tests[i], side, inputLevel, (BatterySimulatorType)protocol.Tests[i].BatterySimulator[0], true);
                                    test.LoadData(measurement, protocol.Tests[i].RecordingMethod);

                                    foreach (XmlElement calcData in XmlHelper.SelectNodes(measurement, "Calculated"))
                                    {
                                        ((ResponseCurveTest)test).LoadCalculatedData(calcData);
                                    }
                                    break;

                                case HITTestTypes.SingleFrequency:
                                    test = new SingleFrequencyTest(protocol.Tests[i], side, inputLevel, (BatterySimulatorType)protocol.Tests[i].BatterySimulator[0], true);
                                    test.LoadData(measurement, protocol.Tests[i].RecordingMethod);
                                    break;

                                // Pause, and any type not listed, leaves test null. The
                                // measurement is dropped while the set itself stays in place.
                                case HITTestTypes.Pause:
                                    // continue and skip
                                    break;
                            }

                            if (test != null)
                            {
                                if(include)
                                    testSets[i].Tests.Add(test);
                            }
                        }
                    }
                    // Advancing for every stored test, including ones without data, keeps i
                    // aligned with protocol.Tests.
                    i++;
                }
            }
        }


        /// <summary>
        /// Checks wether or not there is any data in the current testdatasets
        /// </summary>
        public bool HasAnyData()
        {
            // A session without sets returns false. Otherwise it returns true as soon as one set
            // reports data for HasData(EarSide.Both).
            foreach (TestDataSet t in testSets)
            {
                if (t.HasData(EarSide.Both))
                    return true;

            }
            return false;
        }

        /// <summary>
        /// Clones a new Test Session based on the current Test Session. WARNING --- This will clear the existing
        /// test data in the current session.
        /// </summary>
        /// <param name="session">The new Test Session</param>
        public bool Clone(SessionData session)
        {
            // The session has to have the same structure (number of tests and test types)

            if (protocol.Tests.Count != session.protocol.Tests.Count)
            {
                // A count mismatch returns false and leaves this session untouched. Both sessions
                // must have a protocol set, since protocol.Tests is read on each.
                return false;
            }

            for (int i = 0; i < protocol.Tests.Count; i++)
            {
                // Types are compared position by position; names and other settings may differ.
                if (protocol.Tests[i].TestType != session.protocol.Tests[i].TestType)
                {
                    return false;
                }
            }

            // Data flows from the argument into this session. Its report and recorded data replace
            // this session's own, while this session keeps its protocol.
            report = session.report;
            // Fresh sets are built from this session's protocol, so names come from it and any
            // earlier recorded data here is dropped before copying.
            testSets = new TestDataSet[protocol.Tests.Count];
            for (int i = 0; i < protocol.Tests.Count; i++)
            {
                testSets[i] = new TestDataSet(protocol.Tests[i].TestType, protocol.Tests[i].TestName);
            }
            for (int i = 0; i < testSets.Length; i++)
            {
                // Sets are paired by index, so the argument must hold at least as many data sets
                // as this protocol has tests.
                testSets[i].Clone(session.testSets[i]);
            }
            return true;
        }

        /// <summary>
        /// Saves the session settings and the recorded test data to a database session.
        /// </summary>
        /// <param name="xmlDoc">The document receiving the session settings.</param>
        /// <param name="theSession">The database session to write to.</param>
        /// <param name="side">The ear side whose measurements are saved.</param>
        public void Save(XmlDocument xmlDoc, ISession theSession, EarSide side)
        {
            try
            {
                // The caller supplies a document that already has a root element. Report, Guid and
                // Settings are appended to it in that order.
                XmlElement reRoot = xmlDoc.DocumentElement;

                XmlElement reportxmlElement = XmlHelper.AddElement(reRoot, "Report");

                XmlElement guidElement = XmlHelper.AddElement(reRoot, "Guid");
                if (Report != null)
                {
                    // Base64 keeps arbitrary report text intact inside XML, and Load decodes it. A
                    // null report leaves the element empty, which Load skips.
                    reportxmlElement.InnerText = XmlHelper.base64Encode(Report);
                }

                XmlElement settingsElement;
                settingsElement = XmlHelper.AddElement(reRoot, "Settings");
                // Settings must be non-null here, or a NullReferenceException escapes before
                // anything is written.
                settingsElement = Settings.GetSettingsAsXml(settingsElement);

                System.IO.Stream settings = theSession.Settings;
                // The settings document is written into the session's own Settings stream before
                // any test is stored.
                xmlDoc.Save(settings);

                // testNo walks protocol.Tests alongside the data sets, so the sets must match the
                // protocol in count and order.
                int testNo = 0;

                foreach (TestDataSet testDataSet in TestDataSets)
                {
                    XmlDocument testxmlDoc = XmlHelper.CreateDocument("Test");
                    XmlElement testroot = testxmlDoc.DocumentElement;

                    // A set without measurements still stores its settings and an empty Data
                    // element. Load then finds a last child and builds an empty set.
                    if (testDataSet.Tests.Count == 0)
                    {
                        testroot = protocol.Tests[testNo].GetSettingsAsXml(testroot, true);
                        XmlHelper.AddElement(testroot, "Data");

                    }
                    else
                    {
                        XmlElement recordedDataXmlElement = null;

                        if (testDataSet.Tests.Count > 0)
                        {
                            // Combined tests write one RecordedData block per kept measurement,
                            // each carrying the settings of its own sub-test. Load's climb-back
                            // queries use these settings to separate the two kinds.
                            if (testDataSet.TestType == HITTestTypes.ResponseGainInputOutput)
                            {
                                if (testDataSet.Tests.Count > 0)
                                {
                                    testroot = protocol.Tests[testNo].GetSettingsAsXml(testroot, true);

                                    XmlElement dataSetup = XmlHelper.AddElement(testroot, "Data");

                                    foreach (TestData t in testDataSet.Tests)
                                    {
                                        // The side filter keeps only measurements of the requested
                                        // ear; EarSide.Both keeps all of them.
                                        if (side == EarSide.Both || t.EarSide == side)
                                        {
                                            if (t.Settings.TestType == HITTestTypes.ResponseCurve)
                                            {
                                                recordedDataXmlElement = XmlHelper.AddElement(dataSetup, "RecordedData");
                                                recordedDataXmlElement = t.Settings.GetSettingsAsXml(recordedDataXmlElement, false);
                                            }
                                            else if (t.Settings.TestType == HITTestTypes.InputOutput)
                                            {
                                                recordedDataXmlElement = XmlHelper.AddElement(dataSetup, "RecordedData");
                                                recordedDataXmlElement = t.Settings.GetSettingsAsXml(recordedDataXmlElement, false);
                                            }

                                            XmlElement testSettingsAndData = XmlHelper.AddElement(recordedDataXmlElement, "Measured");
                                            testSettingsAndData = t.SaveData(testSettingsAndData);

                                            // Only InputOutput and ResponseCurve tests carry
                                            // Calculated data, which Load reads back through
                                            // LoadCalculatedData.
                                            if (t.Settings.TestType == HITTestTypes.InputOutput)
                                            {
                                                ((InputOutputTest)t).SaveCalculatedData(testSettingsAndData);
                                            }
                                            else if (t.Settings.TestType == HITTestTypes.ResponseCurve)
                                            {
                                                ((ResponseCurveTest)t).SaveCalculatedData(testSettingsAndData);
                                            }
                                        }
                                    }
                                }
                            }
                            else if (testDataSet.TestType != HITTestTypes.Pause && testDataSet.TestType != HITTestTypes.Undefined)
                            {
                                // Pause and Undefined sets that hold measurements write only the
                                // bare Test root. Other types write the protocol test's settings
                                // first, then Data/RecordedData holding the setup again, and one
                                // Measured element per kept test.
                                TestSetup testSetup = protocol.Tests[testNo];
                                testroot = testSetup.GetSettingsAsXml(testroot, true);

                                XmlElement dataSetup = XmlHelper.AddElement(testroot, "Data");
                                recordedDataXmlElement = XmlHelper.AddElement(dataSetup, "RecordedData");
                                recordedDataXmlElement = testSetup.GetSettingsAsXml(recordedDataXmlElement, false);

                                foreach (TestData t in testDataSet.Tests)
                                {
                                    if (side == EarSide.Both || t.EarSide == side)
                                    {
                                        XmlElement testSettingsAndData = XmlHelper.AddElement(recordedDataXmlElement, "Measured");
                                        testSettingsAndData = t.SaveData(testSettingsAndData);

                                        // This branch checks the object's runtime type, while the
                                        // combined branch checks the type in the test's settings.
                                        if (t is InputOutputTest)
                                        {
                                            ((InputOutputTest)t).SaveCalculatedData(testSettingsAndData);
                                        }
                                        else if (t is ResponseCurveTest)
                                        {
                                            ((ResponseCurveTest)t).SaveCalculatedData(testSettingsAndData);
                                        }
                                    }
                                }
                            }


                        }
                    }
                    // A database test is created for every set, even when the side filter kept no
                    // measurement. The stored test count therefore equals the set count that Load
                    // compares with the protocol.
                    ITest newITest = theSession.NewTest(testDataSet.ToString());
                    System.IO.Stream t2 = newITest.Data;

                    // The test document goes into the new test's Data stream, and ++testNo then
                    // moves to the next protocol test.
                    testxmlDoc.Save(t2);
                    ++testNo;
                }

            }
            catch (Exception)
            {
                
                throw;
            }
            
        }

        /// <summary>
        /// Retrieves a meningfull date and tile for the current session.
        /// </summary>
        public override string ToString()
        {
            // Backup sessions show their creation time in the current culture's format; the
            // current session shows a fixed resource text.
            if (isActual == false)
            {
                return createTime.ToString();
            }
            else
            {
                return Resource.textCurrentSession;
            }
        }

        /// <summary>
        /// Changes a SessionData object from 'IsActual' false to true.
        /// </summary>
        public void ChangeFromBackUpToCurrent()
        {
            // Only the flag changes: Guid, protocol and data sets stay as they are, and the
            // Settings setter becomes usable again.
            isActual = true;
        }
    }
}
