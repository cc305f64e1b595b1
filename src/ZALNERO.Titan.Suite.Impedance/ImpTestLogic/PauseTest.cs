/*
 * A Pause-type Test that measures nothing. RunTest immediately reports start and completion to the
 * observer, Stop reports completion, and InitTest does nothing. SetTestData hands its stored
 * PauseSettings to the test data.
 */
using ZenveNo;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance;

using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    public class PauseTest : Test
    {
        public PauseTest()
        {
            testType = TestType.Pause;
        }

        public override string ToString()
        {
            return "Pause";
        }

        /// <summary>
        /// Passes whatever SetTestSettings stored, or null if it has not been called yet, so the
        /// order of these two calls decides what the test data receives.
        /// </summary>
        public override void SetTestData(TestData td)
        {
            base.testData = td;
            base.testData.SetTestSettings(testSettings);
        }

        /// <summary>
        /// The cast throws InvalidCastException for any settings that are not PauseSettings.
        /// </summary>
        public override void SetTestSettings(TestSettings ts)
        {
            testSettings = (PauseSettings)ts;
        }

        public override TestSettings GetTestSettings()
        {
            return testSettings;
        }

        public override void InitTest()
        {
        }

        public override void Stop()
        {
            if (testObserver != null)
            {
                testObserver.TestDone(testIndex, 0);
            }
        }


        /// <summary>
        /// Start and done are reported back to back with 0, and only when an observer is set.
        /// </summary>
        public override void RunTest()
        {
            if (testObserver != null)
            {
                testObserver.StartTest(testIndex, 0);
                testObserver.TestDone(testIndex, 0);
            }
        }


        PauseSettings testSettings;
    }

}
