/*
 * Holds one test protocol, meaning its protocol-wide flags and identity plus an ordered list of
 * test setups, and moves it to and from XML. Each LoadSettings overload first reads the header
 * values, then clears the test list and rebuilds it through AddNewTestFromXML. One overload reads
 * a single XmlElement; the other reads a session's Settings stream and each test's Data stream.
 * AddNewTestFromXML picks a setup class from the enum member named by each test's type element.
 * GetSettingsAsXml writes back only the four header settings, and Clone deep-copies the test list
 * so a copy can be edited apart from the original.
 */
using System;
using System.Xml;
using System.Collections.Generic;

using ZALNERO.HIT.HITCommon;
using ZenveNo.XmlTools;
using ZenveNo.GeneralSuiteAndModuleInterface;

using ZenveNo.DatabaseInterface;

namespace ZALNERO.HIT.SettingsData
{
    using System;

    /// <summary>
    /// ICloneable is met by Clone, which gives each copy its own list of cloned tests.
    /// </summary>
    public class ProtocolSetup : ICloneable
    {
        #region Instance Variables (6) 

        /// <summary>
        /// Stays Guid.Empty unless set directly or read from the guid attribute when LoadSettings
        /// runs with includeNameElement true; the session overload leaves it unchanged.
        /// </summary>
        private Guid guid = Guid.Empty;
        private bool isVisible = true;
        private bool factoryProtocol = false;
        private bool currentProtocol = false;
        /// <summary>
        /// Within this class it only affects ToString, which marks temporary protocols with a
        /// trailing asterisk.
        /// </summary>
        private bool temporary = false;
        private bool fftCorrectedLevel = false;
        private bool globalLinearization = false;
        private bool linearAveragning = false;
        private bool useAudiogramForUcl = false;
        /// <summary>
        /// Once true, neither LoadSettings overload resets it to false, and AddNewTestFromXML
        /// copies it onto every test setup it builds.
        /// </summary>
        private bool readonlyProtocol = false;


        // new settings memeber
        private List<TestSetup> listTests = new List<TestSetup>();
        /// <summary>
        /// The load and save methods of this class neither read nor write it.
        /// </summary>
        private RegionCode market = RegionCode.Undefined;

        private string printTemplateID = "";

        private string protocolName = "";

        /// <summary>
        /// Passed to the constructor of every test setup built in AddNewTestFromXML except
        /// ResponseGainInputOutput, so both LoadSettings overloads read it before building tests.
        /// </summary>
        private ProtocolType protocolType = ProtocolType.MANUFACTURING;

        private bool displayCombinedScreen;

        #endregion Instance Variables 
        #region Constructors (1) 

        /// <summary>
        /// default constructor
        /// </summary>
        public ProtocolSetup()
        {


        }

        #endregion Constructors 
        #region Properties (16) 

        /// <summary>
        /// set/get name of template 
        /// </summary>
        public string PrintTemplateID
        {
            get { return printTemplateID; }
            set { printTemplateID = value; }
        }

        public ProtocolType ProtocolType
        {
            get { return protocolType; }
            set { protocolType = value; }
        }


        public bool Visible
        {
            get { return isVisible; }
            set { isVisible = value; }
        }

        public RegionCode Market
        {
            get { return market; }
            set { market = value; }
        }

        public bool FactoryProtocol
        {
            get { return factoryProtocol; }
            set { factoryProtocol = value; }
        }

        public bool DisplayCombinedScreen
        {
            get { return displayCombinedScreen; }
            set { displayCombinedScreen = value; }
        }

        public string ProtocolName
        {
            get { return protocolName; }
            set { protocolName = value; }
        }

        /// <summary>
        /// Is that the current protocol ?
        /// </summary>
        public bool IsCurrentProtocol
        {
            get { return currentProtocol; }
            set { currentProtocol = value; }
        }

        /// <summary>
        /// Protocol is just temporary. Do not save this protocol
        /// </summary>
        public bool TemporaryMode
        {
            get { return temporary; }
            set { temporary = value; }
        }

        /// <summary>
        /// "guid" of protocol
        /// </summary>
        public Guid Guid
        {
            get { return guid; }
            set { guid = value; }
        }


        public bool FFTCorrectedLevel
        {
            get { return fftCorrectedLevel; }
            set { fftCorrectedLevel = value; }
        }

        public bool GlobalLinearization
        {
            get { return globalLinearization; }
            set { globalLinearization = value; }
        }

        public bool LinearAveraging
        {
            get { return linearAveragning; }
            set { linearAveragning = value; }
        }

        public bool UseAudiogramForUCL
        {
            get { return useAudiogramForUcl; }
            set { useAudiogramForUcl = value; }
        }

        public bool Readonly
        {
            get { return readonlyProtocol; }
            set { readonlyProtocol = value; }
        }

        /// <summary>
        /// Tests defined in Test Protocol
        /// Pass this property to worker object
        /// </summary>
        public List<TestSetup> Tests
        {
            get { return listTests; }
            set { listTests = value; }
        }
        #endregion Properties 

        #region Methods (8) 

        /// <summary>
        /// Get a test by index of the list "listTests"
        /// </summary>
        public TestSetup GetTest(int listIndex)
        {
            // A negative index passes this check and the list indexer then throws
            // ArgumentOutOfRangeException; an index at or past Count returns null instead.
            if (Tests != null && Tests.Count > listIndex)
            {
                return Tests[listIndex];
            }
            return null;
        }

        /// <summary>
        /// Get a test by type
        /// </summary>
        public TestSetup GetTest(HITTestTypes type)
        {
            // Returns the first match in list order, so if two tests share a type only the earlier
            // one is ever found; null when none match.
            foreach (TestSetup test in Tests)
            {
                if (test.TestType == type)
                {
                    return test;
                }
            }
            return null;
        }

        public void AddNewTest(TestSetup test)
        {
            // Appends to the end without checking for null or for an existing test of the same
            // type.
            Tests.Add(test);
        }


        /// <summary>
        /// Replaces a test from current protocol.
        /// </summary>
        public bool UpdateTest(int listIndex, TestSetup test)
        {
            // Never grows the list: an index at or past Count leaves it untouched and returns
            // false.
            if (Tests != null && Tests.Count > listIndex)
            {
                Tests[listIndex] = test;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Repalces current protocol with the given parameter
        /// </summary>
        public ProtocolSetup LoadSettings(XmlElement parent, bool includeNameElement)
        {
            XmlNodeList nodeListTypeSettings;

            try
            {

                // Name and guid both come from the ProtocolName element, its text and its guid
                // attribute; if the attribute is absent or not a valid GUID the Guid constructor
                // throws.
                if (includeNameElement)
                {
                    ProtocolName = XmlHelper.SelectSingleNode(parent, "ProtocolName").InnerText;
                    Guid = new Guid(XmlHelper.SelectSingleNode(parent, "ProtocolName").GetAttribute("guid"));
                }
                else
                {
                    // Without the name element the name is blanked but the guid keeps its earlier
                    // value.
                    ProtocolName = "";
                }


                // Each header value must parse; text that bool.Parse or Enum.Parse rejects throws
                // out of the method before the test list is touched.
                DisplayCombinedScreen = bool.Parse(XmlHelper.SelectSingleNode(parent, "Settings/DisplayCombinedScreen").InnerText);
                // Only a true value is applied, so a protocol already flagged read-only stays
                // read-only even if this XML says false.
                if (bool.Parse(XmlHelper.SelectSingleNode(parent, "Settings/ReadOnly").InnerText))
                {
                    Readonly = true;
                }
                // Parsed ignoring case, so "manufacturing" and "MANUFACTURING" both match; it is
                // set before tests are built because AddNewTestFromXML passes it to their
                // constructors.
                ProtocolType = (ProtocolType)Enum.Parse(typeof(ProtocolType), XmlHelper.SelectSingleNode(parent, "Settings/ProtocolType").InnerText, true);
                // Selects the one type element inside each Test child, e.g.
                // Test/Settings/TypeSettings/Delay, in document order; each element's name later
                // chooses the setup class.
                nodeListTypeSettings = XmlHelper.SelectNodes(parent, "Test/Settings/TypeSettings/*");

                if (XmlHelper.SelectSingleNode(parent, "Settings/PrintTemplateID").InnerText != null)
                {
                    printTemplateID = XmlHelper.SelectSingleNode(parent, "Settings/PrintTemplateID").InnerText;
                }
            }
            catch (Exception)
            {
                // Rethrows the original exception with its stack trace; header fields read before
                // the failure are already overwritten.
                throw;
            }

            // Reached only after every header value was read, so a header failure keeps the old
            // tests.
            listTests.Clear();


            // now fill the list with given settings

            HITTestTypes gType;

            foreach (XmlNode node in nodeListTypeSettings)
            {
                // Case-sensitive, so the element name must match an HITTestTypes member exactly;
                // an unknown name throws ArgumentException and leaves the list partly rebuilt.
                gType = (HITTestTypes)Enum.Parse(typeof(HITTestTypes), node.Name, false);

                // Types the switch in AddNewTestFromXML does not list add nothing and raise no
                // error.
                AddNewTestFromXML((XmlElement)node, gType);
            }

            return this;
        }

        /// <summary>
        /// Repalces current protocol with the given parameter
        /// </summary>
        public ProtocolSetup LoadSettings(ISession theSession)
        {
            // get the name
            protocolName = theSession.Name;


            try
            {
                System.Xml.XmlDocument protocolDoc = new System.Xml.XmlDocument();
                // Rewound because XmlDocument.Load reads from the current position of the stream,
                // which may already have been read.
                theSession.Settings.Position = 0;
                protocolDoc.Load(theSession.Settings);
                System.Xml.XmlElement parent = protocolDoc.DocumentElement;
                // Same header reads as the XmlElement overload, except the guid is untouched and
                // the name comes from the session rather than the XML.
                DisplayCombinedScreen = bool.Parse(XmlHelper.SelectSingleNode(parent, "Settings/DisplayCombinedScreen").InnerText);
                if (bool.Parse(XmlHelper.SelectSingleNode(parent, "Settings/ReadOnly").InnerText))
                {
                    Readonly = true;
                }
                if (XmlHelper.SelectSingleNode(parent, "Settings/PrintTemplateID").InnerText != null)
                {
                    printTemplateID = XmlHelper.SelectSingleNode(parent, "Settings/PrintTemplateID").InnerText;


                }
                ProtocolType = (ProtocolType)Enum.Parse(typeof(ProtocolType), XmlHelper.SelectSingleNode(parent, "Settings/ProtocolType").InnerText, true);

                // Cleared inside the try after the header reads, so a header failure keeps the old
                // tests but a failure on a later test leaves only the tests built so far.
                listTests.Clear();


                // now load tests from protocol file

                System.Xml.XmlDocument doc;
                System.Xml.XmlElement testSetupElement;

                HITTestTypes gType;

                // Each session test carries its own XML document in its Data stream; the first
                // element under Settings/TypeSettings names its type, e.g. an element named Pause
                // yields HITTestTypes.Pause and a TestSetupPause.
                foreach (ITest test in theSession.Tests)
                {
                    // fill the tests stored in this protocol 
                    doc = new XmlDocument();

                    // Rewound for the same reason as the settings stream.
                    test.Data.Position = 0;

                    doc.Load(test.Data);
                    testSetupElement = XmlHelper.SelectSingleNode(doc.DocumentElement, "Settings/TypeSettings/*");


                    gType = (HITTestTypes)Enum.Parse(typeof(HITTestTypes), testSetupElement.Name, false);

                    AddNewTestFromXML(testSetupElement, gType);

                }
            }
            catch (Exception)
            {
                throw;
            }

            return this;
        }

        /// <summary>
        /// Converts the protocol setup object in to settings element
        /// </summary>
        public XmlElement GetSettingsAsXml(XmlElement parent)
        {
            // Writes only the header values that LoadSettings reads under Settings, so parent is
            // expected to be that Settings element; name, guid, market and tests are not written
            // here, and booleans are written as lowercase "true" or "false".
            XmlHelper.AddElement(parent, "DisplayCombinedScreen", DisplayCombinedScreen.ToString().ToLower());
            XmlHelper.AddElement(parent, "ReadOnly", Readonly.ToString().ToLower());
            // Written as the enum member name; LoadSettings parses it ignoring case.
            XmlHelper.AddElement(parent, "ProtocolType", ProtocolType.ToString());
            XmlHelper.AddElement(parent, "PrintTemplateID", printTemplateID);
            // Returns the same element it was given.
            return parent;
           
        }

        /// <summary>
        /// clone function
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies every field, including the reference to listTests, so the
            // list is replaced below to stop the copy sharing tests with the original.
            ProtocolSetup neuesProtocol = MemberwiseClone() as ProtocolSetup;

            if (neuesProtocol != null)
            {
                neuesProtocol.Tests = new List<TestSetup>();

                for (int i = 0; i < Tests.Count; i++)
                {
                    // Each test is copied through its own Clone override, keeping the original
                    // order.
                    neuesProtocol.Tests.Add((TestSetup)Tests[i].Clone());
                }
            }
            return neuesProtocol;
        }


        /// <summary>
        /// override base method to return tests' string representation
        /// </summary>
        public override string ToString()
        {
            // For example, a temporary protocol named Standard displays as Standard*.
            if (TemporaryMode)
            {
                return protocolName + "*";
            }
            return protocolName;

        }

        /// <summary>
        /// Maps a test type to its setup class, lets that class read its own settings from
        /// testElement, copies the protocol's read-only flag onto it and appends it; any type not
        /// listed falls through and adds nothing.
        /// </summary>
        private void AddNewTestFromXML(XmlElement testElement, HITTestTypes testType)
        {
            switch (testType)
            {

                case HITTestTypes.AttackRecoveryTime:

                    TestSetupAttactRecoveryTime attackRecTestSetup = new
                        TestSetupAttactRecoveryTime(testType, ProtocolType);
                    attackRecTestSetup.LoadSettings(testElement);
                    if (Readonly)
                    {
                        attackRecTestSetup.Readonly = true;
                    }
                    AddNewTest(attackRecTestSetup);
                    break;
                case HITTestTypes.Delay:
                    {
                        TestSetupDelay delayTestSetup = new TestSetupDelay(testType, ProtocolType);
                        delayTestSetup.LoadSettings(testElement);

                        if (Readonly)
                        {
                            delayTestSetup.Readonly = true;
                        }

                        AddNewTest(delayTestSetup);
                        break;
                    }
                case HITTestTypes.EquivalentInputNoise:
                    TestSetupEquivalentInputNoise eqvInputNoiseTest = new TestSetupEquivalentInputNoise(testType, ProtocolType);
                    eqvInputNoiseTest.LoadSettings(testElement);
                    if (Readonly)
                    {
                        eqvInputNoiseTest.Readonly = true;
                    }
                    AddNewTest(eqvInputNoiseTest);
                    break;
                // These types share one setup class; the test type passed to its constructor keeps
                // them apart.
                case HITTestTypes.ResponseCurve:
                case HITTestTypes.FullOnGain:
                case HITTestTypes.GainCurve:
                case HITTestTypes.OSPL90:
                case HITTestTypes.CoilResponseCurve:
                case HITTestTypes.CoilFullOnGain:
                case HITTestTypes.Directionality:
                case HITTestTypes.BatteryCurrentDrain:
                    {
                        TestSetupCommon newTestSetup = new TestSetupCommon(testType, ProtocolType);
                        newTestSetup.LoadSettings(testElement);
                        if (Readonly)
                        {
                            newTestSetup.Readonly = true;
                        }
                        AddNewTest(newTestSetup);
                        break;
                    }


                // The plain and coil variants use the same class, told apart by testType.
                case HITTestTypes.HarmonicDistortion:
                case HITTestTypes.CoilHarmonicDistortion:
                    TestSetupHarmonicDistortion thdTestSetup = new TestSetupHarmonicDistortion(testType, ProtocolType);
                    thdTestSetup.LoadSettings(testElement);
                    if (Readonly)
                    {
                        thdTestSetup.Readonly = true;
                    }
                    AddNewTest(thdTestSetup);
                    break;
                case HITTestTypes.InputOutput:
                    TestSetupInputOutput inputOutputSetup = new TestSetupInputOutput(testType, ProtocolType);
                    inputOutputSetup.LoadSettings(testElement);
                    if (Readonly)
                    {
                        inputOutputSetup.Readonly = true;
                    }
                    AddNewTest(inputOutputSetup);

                    break;
                case HITTestTypes.IntermodulationDistortion:
                    TestSetupIntermodulationDistortion imdSetup = new TestSetupIntermodulationDistortion(testType, ProtocolType);
                    imdSetup.LoadSettings(testElement);
                    if (Readonly)
                    {
                        imdSetup.Readonly = true;
                    }
                    AddNewTest(imdSetup);


                    break;
                case HITTestTypes.Pause:
                    TestSetupPause pauseSetup = new TestSetupPause(testType, ProtocolType);
                    pauseSetup.LoadSettings(testElement);
                    if (Readonly)
                    {
                        pauseSetup.Readonly = true;
                    }
                    AddNewTest(pauseSetup);
                    break;
                case HITTestTypes.SingleFrequency:
                    TestSetupSingleFrequency singleFrequencyTestSetup = new TestSetupSingleFrequency(testType, ProtocolType);
                    singleFrequencyTestSetup.LoadSettings(testElement);
                    if (Readonly)
                    {
                        singleFrequencyTestSetup.Readonly = true;
                    }
                    AddNewTest(singleFrequencyTestSetup);
                    break;
                case HITTestTypes.ReferenceTestGain:
                    TestSetupTestGain testGainSetup = new TestSetupTestGain(testType, ProtocolType);
                    testGainSetup.LoadSettings(testElement);
                    if (Readonly)
                    {
                        testGainSetup.Readonly = true;
                    }
                    AddNewTest(testGainSetup);
                    break;
                // Uses the parameterless constructor, so the setup's type is fixed to
                // ResponseGainInputOutput and it is created as MANUFACTURING whatever this
                // protocol's type is.
                case HITTestTypes.ResponseGainInputOutput:
                    TestSetupResponseGainInputOutput testResponseGainIOSetup = new TestSetupResponseGainInputOutput();
                    testResponseGainIOSetup.LoadSettings(testElement);
                    if (Readonly)
                    {
                        testResponseGainIOSetup.Readonly = true;
                    }
                    AddNewTest(testResponseGainIOSetup);
                    break;
            }
        }

        #endregion Methods 
    }
}
