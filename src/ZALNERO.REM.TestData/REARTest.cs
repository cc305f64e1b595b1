using ZenveNo.GeneralSuiteAndModuleInterface;
using REMCommon;

using ZALNERO.REM.SettingsData;

namespace ZALNERO.REM.TestData
{
    /// <summary>
    /// A Real Ear Aided Response test: the level in the aided ear, shown with the responses.
    /// </summary>
    public class REARTest : TestData
    {
        public REARTest(TestSetup setup, EarSide side, int inputLevel, bool readOnly)
            : base(setup, side, inputLevel, readOnly)
        {
        }

        public override MeasurementGroup TestGroup()
        {
            return MeasurementGroup.Response;
        }
    }
}
