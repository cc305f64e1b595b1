using ZenveNo.GeneralSuiteAndModuleInterface;
using REMCommon;

using ZALNERO.REM.SettingsData;

namespace ZALNERO.REM.TestData
{
    /// <summary>
    /// A Real Ear Aided Gain test: the aided response minus the input level, shown with the
    /// gains.
    /// </summary>
    public class REAGTest : TestData
    {
        public REAGTest(TestSetup setup, EarSide side, int inputLevel, bool readOnly)
            : base(setup, side, inputLevel, readOnly)
        {
        }

        public override MeasurementGroup TestGroup()
        {
            return MeasurementGroup.Gain;
        }
    }
}
