using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using ZenveNo.DatabaseInterface;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// Holds the test data of the session on screen, one TestData per test of the protocol in the
    /// same order, and moves it to and from the database: each test is a test record of the
    /// session holding a Test document (see TestData), the session's settings hold the report.
    /// </summary>
    public class TestDataManager
    {
        private static TestDataManager instance;
        private static object syncRoot = new object();

        private List<TestData> testDataList = new List<TestData>();

        /// <summary>
        /// Copy of the current session's data while a stored session is shown.
        /// </summary>
        private List<TestData> savedActualSessionTestData;

        /// <summary>
        /// The stored session on screen (set by Load).
        /// </summary>
        public ISession iSession;

        private TestDataManager()
        {
            Report = "";
            LocaCopyOfsessionReport = "";
        }

        public static TestDataManager Instance()
        {
            if (instance == null)
            {
                lock (syncRoot)
                {
                    if (instance == null)
                        instance = new TestDataManager();
                }
            }
            return instance;
        }

        #region Properties

        /// <summary>
        /// The report text of the session.
        /// </summary>
        public string Report { get; set; }

        /// <summary>
        /// The current session's report while a stored session is shown.
        /// </summary>
        public string LocaCopyOfsessionReport { get; set; }

        /// <summary>
        /// Index of the test on screen.
        /// </summary>
        public int CurrentTestIndex { get; set; }

        #endregion

        #region Test data

        /// <summary>
        /// New empty test data for a test of the type.
        /// </summary>
        public static TestData CreateTestData(TestType testType)
        {
            switch (testType)
            {
                case TestType.Tympanometry:
                    return new TympanometryTestData();
                case TestType.ReflexThreshold:
                case TestType.ReflexGrowth:
                case TestType.ReflexDecay:
                case TestType.ReflexLatency:
                    return new ReflexTestData(testType);
                case TestType.Etf1:
                    return new ETF1TestData();
                case TestType.SweptProbeTone:
                    return new SweptProbeToneTestData();
                case TestType.WideBandTympanometry:
                    return new WideBandTympanometryTestData();
                case TestType.WideBandAbsorbance:
                    return new WideBandAbsorbanceTestData();
                case TestType.WideBandReflex:
                    return new WideBandReflexTestData();
                default:
                    return new TestData(testType);
            }
        }

        public void AddTestData(TestData testData)
        {
            testDataList.Add(testData);
        }

        public TestData GetTestData(int index)
        {
            if (0 <= index && index < testDataList.Count)
                return testDataList[index];
            return null;
        }

        public List<TestData> GetTestDataList()
        {
            return testDataList;
        }

        /// <summary>
        /// The settings of the tests, in test order.
        /// </summary>
        public List<TestSettings> GetTestSettings()
        {
            List<TestSettings> list = new List<TestSettings>();
            foreach (TestData testData in testDataList)
            {
                if (testData.GetTestSettings() != null)
                    list.Add(testData.GetTestSettings());
            }
            return list;
        }

        /// <summary>
        /// The test types, in test order.
        /// </summary>
        public List<TestType> GetTypeList()
        {
            List<TestType> list = new List<TestType>();
            foreach (TestData testData in testDataList)
                list.Add(testData.TestType);
            return list;
        }

        /// <summary>
        /// Removes all test data.
        /// </summary>
        public void ClearAll()
        {
            testDataList.Clear();
        }

        /// <summary>
        /// Empties the measured values of every test (after they were saved); the tests keep their
        /// data objects.
        /// </summary>
        public void CleanAll()
        {
            foreach (TestData testData in testDataList)
                testData.ClearData();
        }

        public bool HasData()
        {
            foreach (TestData testData in testDataList)
            {
                if (testData.HasData())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when the current session, kept aside while a stored session is shown, has data.
        /// </summary>
        public bool CurrentSessionHasDataInHistoric()
        {
            if (savedActualSessionTestData == null)
                return false;
            foreach (TestData testData in savedActualSessionTestData)
            {
                if (testData.HasData())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Keeps a copy of the current session's data before a stored session is shown.
        /// </summary>
        public void SavedActualSessionTestData()
        {
            savedActualSessionTestData = testDataList.ConvertAll(testData => testData.Clone());
        }

        /// <summary>
        /// Brings back the copy kept by SavedActualSessionTestData.
        /// </summary>
        public void LoadSavedActualSessiontestData()
        {
            if (savedActualSessionTestData != null)
                testDataList = savedActualSessionTestData;
            savedActualSessionTestData = null;
        }

        #endregion

        #region Database

        /// <summary>
        /// Reads the test data of a stored session.
        /// </summary>
        public void Load(ISession session)
        {
            iSession = session;
            testDataList.Clear();
            foreach (ITest test in session.Tests)
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                test.Data.Position = 0;
                doc.Load(test.Data);
                TestData testData = CreateTestData(TestData.ReadTestType(doc.DocumentElement));
                testData.LoadFromXML(doc.DocumentElement);
                testDataList.Add(testData);
            }
        }

        /// <summary>
        /// Reads test data from Test elements under element.
        /// </summary>
        public void LoadXML(XmlElement element)
        {
            testDataList.Clear();
            foreach (XmlElement test in XmlHelper.SelectNodes(element, "Test"))
            {
                TestData testData = CreateTestData(TestData.ReadTestType(test));
                testData.LoadFromXML(test);
                testDataList.Add(testData);
            }
        }

        /// <summary>
        /// Writes every test as a test record of the session.
        /// </summary>
        public void Save(ISession session)
        {
            for (int i = 0; i < testDataList.Count; i++)
            {
                ITest test = session.NewTest(testDataList[i].TestType.ToString());
                XmlDocument doc = XmlHelper.CreateDocument("Test");
                testDataList[i].SaveToXML(doc.DocumentElement);
                Stream stream = test.Data;
                stream.SetLength(0);
                doc.Save(stream);
                stream.Position = 0;
            }
        }

        /// <summary>
        /// Writes the report and the test data into a session made only to show or print the
        /// current data.
        /// </summary>
        public void SaveTemporary(ISession session)
        {
            XmlDocument doc = XmlHelper.CreateDocument("Settings");
            XmlHelper.AddElement(doc.DocumentElement, "Report", XmlHelper.base64Encode(Report ?? ""));
            Stream settings = session.Settings;
            settings.SetLength(0);
            doc.Save(settings);
            settings.Position = 0;
            Save(session);
        }

        /// <summary>
        /// Fills the session that stands for the current data.
        /// </summary>
        public void GetISessions(ISession session)
        {
            SaveTemporary(session);
        }

        /// <summary>
        /// The value with the given number of decimals.
        /// </summary>
        public static string GetString(double value, int decimals)
        {
            return value.ToString("F" + decimals.ToString(CultureInfo.InvariantCulture), CultureInfo.CurrentCulture);
        }

        #endregion
    }
}
