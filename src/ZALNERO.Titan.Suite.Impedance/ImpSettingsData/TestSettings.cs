using System;
using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.TestsSettings;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// Settings of one test of a protocol. In XML a test's settings are a Settings element holding
    /// the common values and TypeSettings/&lt;test type name&gt; with the values of the test type;
    /// the same element is stored in the protocol settings and in the recorded test data, where
    /// the print code finds the test type by that element name.
    /// </summary>
    public abstract class TestSettings
    {
        protected TestType testtype = TestType.NoTest;
        private string testName = "";
        private bool autoRun = true;

        /// <summary>
        /// The screen layout of the test.
        /// </summary>
        public TestView testView = new TestView();

        public TestType Testtype
        {
            get { return testtype; }
            set { testtype = value; }
        }

        public string TestName
        {
            get { return testName; }
            set { testName = value; }
        }

        /// <summary>
        /// The name the device shows for the test.
        /// </summary>
        public string NameSw
        {
            get { return testName != "" ? testName : testtype.ToString(); }
        }

        /// <summary>
        /// Whether the test runs when the protocol is started.
        /// </summary>
        public bool AutoRun
        {
            get { return autoRun; }
            set { autoRun = value; }
        }

        /// <summary>
        /// The client age group the test is set up for; tests without one give AllAges.
        /// </summary>
        public virtual AgeCategory GetAgeCategory()
        {
            return AgeCategory.AllAges;
        }

        /// <summary>
        /// A copy of the values that shares the view: the main control builds the screen controls
        /// into the views of the current protocol and shows them through the tests' copies.
        /// </summary>
        public virtual TestSettings Clone()
        {
            return (TestSettings)MemberwiseClone();
        }

        #region XML

        /// <summary>
        /// Writes a Settings element under parent.
        /// </summary>
        public XmlElement SaveToXML(XmlElement parent)
        {
            XmlElement settings = XmlHelper.AddElement(parent, "Settings");
            XmlHelper.AddElement(settings, "TestName", testName);
            XmlHelper.AddElement(settings, "AutoRun", XmlConvert.ToString(autoRun));
            XmlElement typeSettings = XmlHelper.AddElement(settings, "TypeSettings");
            SaveTypeSettings(XmlHelper.AddElement(typeSettings, testtype.ToString()));
            return settings;
        }

        /// <summary>
        /// Reads the Settings element under parent.
        /// </summary>
        public void LoadFromXML(XmlElement parent)
        {
            XmlElement settings = XmlHelper.SelectSingleNode(parent, "Settings");
            testName = XmlHelper.ReadValue(settings, "TestName", "");
            autoRun = XmlHelper.ReadValue(settings, "AutoRun", true);
            XmlElement typeNode = XmlHelper.SelectSingleNode(settings, "TypeSettings/*");
            LoadTypeSettings(typeNode);
        }

        protected abstract void SaveTypeSettings(XmlElement typeNode);

        /// <summary>
        /// Adds one value element; numbers and flags are written culture-independent.
        /// </summary>
        protected internal static void Write(XmlElement node, string name, object value)
        {
            string text;
            if (value is double)
                text = XmlConvert.ToString((double)value);
            else if (value is bool)
                text = XmlConvert.ToString((bool)value);
            else if (value is int)
                text = XmlConvert.ToString((int)value);
            else
                text = value == null ? "" : value.ToString();
            XmlHelper.AddElement(node, name, text);
        }
        protected abstract void LoadTypeSettings(XmlElement typeNode);

        /// <summary>
        /// The test type whose settings are stored under parent (see SaveToXML); NoTest when there
        /// are none.
        /// </summary>
        public static TestType ReadTestType(XmlElement parent)
        {
            XmlElement typeNode = XmlHelper.SelectSingleNode(parent, "Settings/TypeSettings/*");
            if (typeNode == null)
                return TestType.NoTest;
            return (TestType)Enum.Parse(typeof(TestType), typeNode.Name);
        }

        /// <summary>
        /// Reads the settings stored under parent into new settings of the stored test type.
        /// </summary>
        public static TestSettings CreateFromXML(XmlElement parent)
        {
            TestSettings settings = CreateTestSettings(ReadTestType(parent));
            if (settings != null)
                settings.LoadFromXML(parent);
            return settings;
        }

        #endregion

        /// <summary>
        /// New settings with the default values of the test type; null for a type without
        /// settings.
        /// </summary>
        public static TestSettings CreateTestSettings(TestType testType)
        {
            switch (testType)
            {
                case TestType.Tympanometry:
                    return new TympanometrySettings();
                case TestType.ReflexThreshold:
                case TestType.ReflexGrowth:
                    return new StandardReflexSettings(testType);
                case TestType.ReflexDecay:
                    return new ReflexDecaySettings();
                case TestType.ReflexLatency:
                    return new ReflexLatencySettings();
                case TestType.Etf1:
                    return new ETF1Settings();
                case TestType.Etf2:
                    return new ETF2Settings();
                case TestType.Etf3:
                    return new ETF3Settings();
                case TestType.SweptProbeTone:
                    return new SweptProbeToneSettings();
                case TestType.Pause:
                    return new PauseSettings();
                case TestType.WideBandTympanometry:
                    return new WideBandTympanometrySettings();
                case TestType.WideBandAbsorbance:
                    return new WideBandAbsorbanceSettings();
                case TestType.WideBandReflex:
                    return new WideBandReflexSettings();
                case TestType.ClassificationPredictors:
                    return new ClassificationPredictorsSettings();
            }
            return null;
        }
    }
}
