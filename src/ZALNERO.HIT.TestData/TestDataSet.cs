using System.Collections.Generic;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.HIT.HITCommon;

namespace ZALNERO.HIT.TestData
{
    /// <summary>
    /// The recorded curves of one protocol test in a session, with the test's type, name and
    /// chart range.
    /// </summary>
    public class TestDataSet
    {
        private readonly HITTestTypes testType;
        private readonly string testName;
        private List<TestData> tests = new List<TestData>();

        public TestDataSet(HITTestTypes testType, string testName)
        {
            this.testType = testType;
            this.testName = testName;
        }

        public HITTestTypes TestType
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

        public int MinimumChartIntensity { get; set; }

        public int MaximumChartIntensity { get; set; }

        /// <summary>
        /// For the combined response/gain/input-output test: which of its curves are printed.
        /// </summary>
        public ResponseGainInputOutputCurveState CurvePrintState { get; set; }

        /// <summary>
        /// True when a curve of the ear side (any side for Both) is in the set.
        /// </summary>
        public bool HasData(EarSide side)
        {
            foreach (TestData test in tests)
            {
                if (side == EarSide.Both || test.EarSide == side)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces the curves by copies of the other set's curves, with its chart range and print
        /// state.
        /// </summary>
        public void Clone(TestDataSet other)
        {
            tests = new List<TestData>();
            foreach (TestData test in other.tests)
            {
                tests.Add((TestData)test.Clone());
            }
            MinimumChartIntensity = other.MinimumChartIntensity;
            MaximumChartIntensity = other.MaximumChartIntensity;
            CurvePrintState = other.CurvePrintState;
        }

        /// <summary>
        /// The test name, under which the set is stored in the database.
        /// </summary>
        public override string ToString()
        {
            return testName;
        }
    }
}
