using ZenveNo.GeneralSuiteAndModuleInterface;
using REMCommon;

using ZALNERO.REM.SettingsData;

namespace ZALNERO.REM.TestData
{
    public class REUGTest : TestData
    {
        /// <summary>
        /// A gain measurement, so the test reports the gain group.
        /// </summary>
        public REUGTest(TestSetup Setup, EarSide Side, int InputLevel, bool ReadOnly)
            : base(Setup, Side, InputLevel, ReadOnly)
        {
        }

        public override MeasurementGroup TestGroup()
        {
            return MeasurementGroup.Gain;
        }
    }
}
