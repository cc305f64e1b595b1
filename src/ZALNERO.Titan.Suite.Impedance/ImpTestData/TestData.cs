using System.Collections.Generic;
using System.Xml;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// The recorded data of one test of a session: the settings it ran with and its data lines.
    /// A session stores each test as a Test document: the test's Settings element (see
    /// TestSettings; its TypeSettings child names the test type) and Data/RecordedData with one
    /// Measured element per data line. The reflex tests keep Settings under Data/RecordedData.
    /// </summary>
    public class TestData
    {
        protected TestType testType = TestType.NoTest;
        protected TestSettings testSettings;
        private List<TestDataLine> testDataLineList = new List<TestDataLine>();

        public TestData()
        {
        }

        public TestData(TestType testType)
        {
            this.testType = testType;
        }

        public TestType TestType
        {
            get { return testType; }
        }

        #region Settings

        /// <summary>
        /// The settings the data was recorded with; they also give the test type.
        /// </summary>
        public virtual void SetTestSettings(TestSettings settings)
        {
            testSettings = settings;
            if (settings != null)
                testType = settings.Testtype;
        }

        public TestSettings GetTestSettings()
        {
            return testSettings;
        }

        #endregion

        #region Lines

        public void AddTestDataLine(TestDataLine line)
        {
            testDataLineList.Add(line);
        }

        public List<TestDataLine> GetTestDataLineList()
        {
            return testDataLineList;
        }

        public TestDataLine GetTestDataLine(int index)
        {
            if (0 <= index && index < testDataLineList.Count)
                return testDataLineList[index];
            return null;
        }

        /// <summary>
        /// The first line of the ear, or null.
        /// </summary>
        public TestDataLine GetTestDataLine(EarSide earSide)
        {
            foreach (TestDataLine line in testDataLineList)
            {
                if (line.earSide == earSide)
                    return line;
            }
            return null;
        }

        /// <summary>
        /// The last line of the ear, or null.
        /// </summary>
        public TestDataLine GetTestDataLineEarSide(EarSide earSide)
        {
            for (int i = testDataLineList.Count - 1; i >= 0; i--)
            {
                if (testDataLineList[i].earSide == earSide)
                    return testDataLineList[i];
            }
            return null;
        }

        public TestDataLine GetLastDataLine()
        {
            return testDataLineList.Count > 0 ? testDataLineList[testDataLineList.Count - 1] : null;
        }

        /// <summary>
        /// Removes the lines of the ear.
        /// </summary>
        public void ClearSideData(EarSide earSide)
        {
            testDataLineList.RemoveAll(line => line.earSide == earSide);
        }

        /// <summary>
        /// Removes all lines.
        /// </summary>
        public void ClearAll()
        {
            testDataLineList.Clear();
        }

        /// <summary>
        /// Removes the measured values of all lines and keeps the lines.
        /// </summary>
        public virtual void ClearData()
        {
            foreach (TestDataLine line in testDataLineList)
                line.ClearData();
        }

        public virtual bool HasData()
        {
            foreach (TestDataLine line in testDataLineList)
            {
                if (line.HasData())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when a line of the ear holds measured values.
        /// </summary>
        public virtual bool HasData(EarSide earSide)
        {
            foreach (TestDataLine line in testDataLineList)
            {
                if (line.earSide == earSide && line.HasData())
                    return true;
            }
            return false;
        }

        #endregion

        #region XML

        /// <summary>
        /// A copy, made through the stored form.
        /// </summary>
        public TestData Clone()
        {
            XmlDocument doc = XmlHelper.CreateDocument("Test");
            SaveToXML(doc.DocumentElement);
            TestData clone = TestDataManager.CreateTestData(testType);
            clone.LoadFromXML(doc.DocumentElement);
            return clone;
        }

        /// <summary>
        /// Writes the settings and the recorded data under root (the Test element).
        /// </summary>
        public void SaveToXML(XmlElement root)
        {
            XmlHelper.AddElement(root, "TestType", testType.ToString());
            XmlElement recorded = XmlHelper.AddElement(XmlHelper.AddElement(root, "Data"), "RecordedData");
            if (testSettings != null)
                testSettings.SaveToXML(SettingsInRecordedData(testType) ? recorded : root);
            SaveData(recorded);
        }

        /// <summary>
        /// Reads what SaveToXML wrote.
        /// </summary>
        public void LoadFromXML(XmlElement root)
        {
            testType = ReadTestType(root);
            XmlElement recorded = XmlHelper.SelectSingleNode(root, "Data/RecordedData");
            TestSettings settings = TestSettings.CreateFromXML(root);
            if (settings == null && recorded != null)
                settings = TestSettings.CreateFromXML(recorded);
            if (settings != null)
                SetTestSettings(settings);
            if (recorded != null)
                LoadData(recorded);
        }

        /// <summary>
        /// The test type of a stored test: from its settings, else from its TestType element.
        /// </summary>
        public static TestType ReadTestType(XmlElement root)
        {
            TestType type = TestSettings.ReadTestType(root);
            if (type == TestType.NoTest)
            {
                XmlElement recorded = XmlHelper.SelectSingleNode(root, "Data/RecordedData");
                if (recorded != null)
                    type = TestSettings.ReadTestType(recorded);
            }
            if (type == TestType.NoTest)
                type = XmlHelper.ReadValue(root, "TestType", TestType.NoTest);
            return type;
        }

        /// <summary>
        /// The reflex tests keep their Settings element under Data/RecordedData (the print code
        /// reads them there); all other tests keep it directly under the Test element.
        /// </summary>
        public static bool SettingsInRecordedData(TestType type)
        {
            return type == TestType.ReflexThreshold || type == TestType.ReflexGrowth
                || type == TestType.ReflexDecay || type == TestType.ReflexLatency;
        }

        protected virtual void SaveData(XmlElement recorded)
        {
            foreach (TestDataLine line in testDataLineList)
                line.SaveToXML(XmlHelper.AddElement(recorded, "Measured"));
        }

        protected virtual void LoadData(XmlElement recorded)
        {
            testDataLineList.Clear();
            foreach (XmlElement measured in XmlHelper.SelectNodes(recorded, "Measured"))
            {
                TestDataLine line = CreateTestDataLine();
                line.LoadFromXML(measured);
                testDataLineList.Add(line);
            }
        }

        /// <summary>
        /// A new line of the kind this test records.
        /// </summary>
        protected virtual TestDataLine CreateTestDataLine()
        {
            switch (testType)
            {
                case TestType.Tympanometry:
                case TestType.SweptProbeTone:
                case TestType.Etf1:
                    return new TympanometryTestDataLine();
                case TestType.Etf2:
                    return new ETF2TestDataLine();
                case TestType.ReflexThreshold:
                case TestType.ReflexGrowth:
                    return new ReflexTestDataLine();
                case TestType.ReflexDecay:
                    return new ReflexDecayTestDataLine();
                case TestType.ReflexLatency:
                    return new ReflexLatencyTestDataLine();
                case TestType.WideBandAbsorbance:
                    return new WideBandAbsorbanceTestDataLine();
                case TestType.WideBandReflex:
                    return new WideBandReflexTestDataLine();
                default:
                    return new TestDataLine();
            }
        }

        #endregion
    }
}
