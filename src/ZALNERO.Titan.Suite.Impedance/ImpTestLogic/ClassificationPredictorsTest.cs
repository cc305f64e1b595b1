/*
 * A Test that measures nothing. RunTest tells the observer at once that the test started and
 * finished. The settings passed in are only stored and handed on to the test data.
 */
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// The classification predictors are calculated by the screens from the wide band data of
    /// the session; the test itself measures nothing and finishes at once.
    /// </summary>
    public class ClassificationPredictorsTest : Test
    {
        private ClassificationPredictorsSettings testSettings;

        public ClassificationPredictorsTest()
        {
            testType = TestType.ClassificationPredictors;
        }

        public override void InitTest()
        {
        }

        public override void RunTest()
        {
            if (testObserver != null)
            {
                // StartTest and TestDone come back to back, both with 0. When no observer is set,
                // the run signals nothing.
                testObserver.StartTest(testIndex, 0);
                testObserver.TestDone(testIndex, 0);
            }
        }

        public override void Stop()
        {
        }

        public override void SetTestData(TestData td)
        {
            testData = td;
            // SetTestSettings must be called before this, or the test data receives null settings.
            testData.SetTestSettings(testSettings);
        }

        public override void SetTestSettings(TestSettings ts)
        {
            // The cast throws InvalidCastException when ts is any other settings type.
            testSettings = (ClassificationPredictorsSettings)ts;
        }

        public override TestSettings GetTestSettings()
        {
            return testSettings;
        }

        public override string ToString()
        {
            return "ClassificationPredictors";
        }
    }
}
