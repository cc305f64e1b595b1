using System.Collections.Generic;
using REMCommon;

namespace ZALNERO.REM.TestData
{
    /// <summary>
    /// The recorded curves of one protocol test in a session, the targets stored with them, and
    /// the test's type, name and chart range.
    /// </summary>
    public class TestDataSet
    {
        private readonly REMTestType testType;
        private readonly string testName;
        private readonly List<TestData> tests = new List<TestData>();
        private readonly List<TargetData> targets = new List<TargetData>();

        public TestDataSet(REMTestType testType, string testName)
        {
            this.testType = testType;
            this.testName = testName;
        }

        public REMTestType TestType
        {
            get { return testType; }
        }

        /// <summary>
        /// The curves, in the order they were measured or loaded.
        /// </summary>
        public List<TestData> Tests
        {
            get { return tests; }
        }

        /// <summary>
        /// The targets the prescription gave for the curves of the set.
        /// </summary>
        public List<TargetData> Targets
        {
            get { return targets; }
        }

        public int MinimumChartIntensity { get; set; }

        public int MaximumChartIntensity { get; set; }

        /// <summary>
        /// For the combined response/gain/input-output test: which of its curves are printed.
        /// </summary>
        public ResponseGainInputOutputCurveState CurvePrintState { get; set; }

        /// <summary>
        /// The test name, under which the set is stored in the database.
        /// </summary>
        public override string ToString()
        {
            return testName;
        }
    }
}
