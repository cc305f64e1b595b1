using System.Collections;
using System.Collections.Generic;
using System.IO;
using ZALNERO.DPOAE.Data.DPNormData;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.DPOAE.DPTestLogic
{
    /// <summary>
    /// Holds the tests of the loaded protocol in protocol order, the current test and the run of
    /// the tests marked for auto run; it passes the tests' events on with the test that raised
    /// them. One shared instance per process, obtained through Instance().
    /// </summary>
    public class TestManager : IEnumerable<Test>
    {
        private static TestManager instance;

        private readonly List<Test> tests = new List<Test>();
        private readonly List<Test> testsToRun = new List<Test>();
        private Test currentTest;
        private EarSide earSide;
        private string normDataGuid = string.Empty;
        private List<IDPNormDataCollection> normDataCollections;

        #region Events

        /// <summary>
        /// Raised when another test becomes the current test; not raised for null.
        /// </summary>
        public event TestHandler TestChanged;
        public event TestHandler TestStarted;
        public event TestHandler TestStopped;
        public event TestHandler TestDone;
        public event UpdateTimeHandler UpdateTime;
        public event NoiseLevelChangedHandler NoiseLevelChanged;
        public event LevelExceededHandler LevelExceeded;
        public event ProbeStatusChangedHandler ProbeStatusChanged;

        #endregion

        #region Lifetime

        protected TestManager()
        {
            // The simulated hardware finds the DP of every point unless told otherwise.
            PassOnSimulate = true;
            earSide = EarSide.Right;
        }

        public static TestManager Instance()
        {
            if (instance == null)
            {
                instance = new TestManager();
            }
            return instance;
        }

        /// <summary>
        /// The test logic of a test type; null for a type that has no test logic.
        /// </summary>
        public static Test CreateTest(TestType testType)
        {
            switch (testType)
            {
                case TestType.DPGram:
                    return new DpGramTest();
                case TestType.DPIO:
                    return new DpioTest();
                default:
                    return null;
            }
        }

        #endregion

        #region Properties

        public Test this[int index]
        {
            get { return tests[index]; }
        }

        public int Count
        {
            get { return tests.Count; }
        }

        /// <summary>
        /// Position of the current test, -1 without one. Setting -1 (or any index outside the
        /// list) clears the current test silently, so setting the same index again afterwards
        /// raises TestChanged once more.
        /// </summary>
        public int Index
        {
            get { return IndexOfCurrentTest(); }
            set { CurrentTest = (value >= 0 && value < tests.Count) ? tests[value] : null; }
        }

        /// <summary>
        /// TestChanged is raised only when the test really changes and is not null.
        /// </summary>
        public Test CurrentTest
        {
            get { return currentTest; }
            set
            {
                if (currentTest == value)
                {
                    return;
                }
                currentTest = value;
                if (currentTest != null && TestChanged != null)
                {
                    TestChanged(currentTest);
                }
            }
        }

        public bool IsRunning
        {
            get { return currentTest != null && currentTest.IsRunning(); }
        }

        /// <summary>
        /// A stored session is shown instead of the current one.
        /// </summary>
        public bool IsHistoric { get; set; }

        /// <summary>
        /// The ear under test; every test is set to it.
        /// </summary>
        public EarSide EarSide
        {
            get { return earSide; }
            set
            {
                earSide = value;
                foreach (var test in tests)
                {
                    test.EarSide = value;
                }
            }
        }

        /// <summary>
        /// Whether the simulated hardware finds the DP of the points it measures.
        /// </summary>
        public bool PassOnSimulate { get; set; }

        /// <summary>
        /// Guid of the norm data set to use; empty for the first set found.
        /// </summary>
        public string NormDataGuid
        {
            set { normDataGuid = value ?? string.Empty; }
        }

        /// <summary>
        /// The norm data sets of the module's NormData folder.
        /// </summary>
        public IEnumerable<IDPNormDataCollection> NormDataCollections
        {
            get
            {
                if (normDataCollections == null)
                {
                    LoadNormDataCollections();
                }
                return normDataCollections;
            }
        }

        /// <summary>
        /// True while tests of the current run are still waiting to start.
        /// </summary>
        internal bool HasMoreTestsToRun
        {
            get { return testsToRun.Count > 0; }
        }

        #endregion

        #region Methods

        public int IndexOf(Test test)
        {
            return tests.IndexOf(test);
        }

        public int IndexOfCurrentTest()
        {
            return currentTest == null ? -1 : tests.IndexOf(currentTest);
        }

        /// <summary>
        /// Starts the next test of the run. With first set, the run is made of every test marked
        /// for auto run, in protocol order. Returns false when no test was left to start.
        /// </summary>
        public bool Start(bool first)
        {
            if (first)
            {
                testsToRun.Clear();
                foreach (var test in tests)
                {
                    if (test.AutoRun)
                    {
                        testsToRun.Add(test);
                    }
                }
            }

            if (testsToRun.Count == 0)
            {
                return false;
            }

            var next = testsToRun[0];
            testsToRun.RemoveAt(0);
            RunTest(next);
            return true;
        }

        /// <summary>
        /// Makes the test the current test, sets up its measurement and runs it. TestChanged is
        /// raised even when the test already was the current one, so the screen shows the test
        /// that runs (it cleared its charts for the new run).
        /// </summary>
        internal void RunTest(Test test)
        {
            currentTest = null;
            CurrentTest = test;
            test.InitTest();
            test.Run();
        }

        /// <summary>
        /// Ends the run: no further test starts, and the current test stops if it is running.
        /// </summary>
        public void Stop()
        {
            testsToRun.Clear();
            if (IsRunning)
            {
                currentTest.Stop();
            }
        }

        /// <summary>
        /// Replaces the tests; the first one becomes the current test without notice (the screen
        /// reads the current test's settings before it sets the index it shows).
        /// </summary>
        internal void SetTests(IEnumerable<Test> newTests)
        {
            testsToRun.Clear();
            tests.Clear();
            currentTest = null;
            foreach (var test in newTests)
            {
                test.EarSide = earSide;
                test.Started += OnTestStarted;
                test.Stopped += OnTestStopped;
                test.Done += OnTestDone;
                test.UpdateTime += OnUpdateTime;
                test.NoiseLevelChanged += OnNoiseLevelChanged;
                test.LevelExceeded += OnLevelExceeded;
                test.ProbeStatusChanged += OnProbeStatusChanged;
                tests.Add(test);
            }
            currentTest = tests.Count > 0 ? tests[0] : null;
        }

        /// <summary>
        /// The norm data set with the given guid, else the one NormDataGuid names, else the first
        /// set found; null when there is none. The sets are the *.xml files of the module's
        /// NormData folder that validate against NormData.xsd there.
        /// </summary>
        public IDPNormDataCollection GetNormData(string guid)
        {
            if (normDataCollections == null)
            {
                LoadNormDataCollections();
            }

            string searchGuid = string.IsNullOrEmpty(guid) ? normDataGuid : guid;
            if (searchGuid.Length == 0)
            {
                return normDataCollections.Count > 0 ? normDataCollections[0] : null;
            }

            foreach (var collection in normDataCollections)
            {
                if (collection.Guid == searchGuid)
                {
                    return collection;
                }
            }
            return normDataCollections.Count > 0 ? normDataCollections[0] : null;
        }

        private void LoadNormDataCollections()
        {
            string path = DpSettingsDefaultValues.ModuleDataPath + "NormData\\";
            normDataCollections = new List<IDPNormDataCollection>();
            if (!Directory.Exists(path))
            {
                return;
            }

            foreach (FileInfo file in new DirectoryInfo(path).GetFiles("*.xml"))
            {
                var collection = DPNormDataCollection.Load(file.FullName, path + "NormData.xsd");
                if (collection != null)
                {
                    normDataCollections.Add(collection);
                }
            }
        }

        #endregion

        #region Test events

        private void OnTestStarted(object sender, System.EventArgs e)
        {
            if (TestStarted != null)
                TestStarted((Test)sender);
        }

        private void OnTestStopped(object sender, int errorCode)
        {
            if (TestStopped != null)
                TestStopped((Test)sender);
        }

        private void OnTestDone(object sender, int errorCode)
        {
            if (TestDone != null)
                TestDone((Test)sender);
        }

        private void OnUpdateTime(long timeLeft)
        {
            if (UpdateTime != null)
                UpdateTime(timeLeft);
        }

        private void OnNoiseLevelChanged(int level, int currentL1, int currentL2)
        {
            if (NoiseLevelChanged != null)
                NoiseLevelChanged(level, currentL1, currentL2);
        }

        private void OnLevelExceeded()
        {
            if (LevelExceeded != null)
                LevelExceeded();
        }

        private void OnProbeStatusChanged(ProbeStatus status)
        {
            if (ProbeStatusChanged != null)
                ProbeStatusChanged(status);
        }

        #endregion

        #region IEnumerable<Test>

        public IEnumerator<Test> GetEnumerator()
        {
            return tests.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
