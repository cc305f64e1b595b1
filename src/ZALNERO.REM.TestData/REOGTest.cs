using REMCommon;
using ZenveNo.FittingPrescription;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;

namespace ZALNERO.REM.TestData
{
    /// <summary>
    /// A Real Ear Occluded Gain test.
    /// </summary>
    public class REOGTest : TestData
    {
        /// <summary>
        /// This adds no data of its own; everything except the test group comes from TestData.
        /// </summary>
        public REOGTest(ZALNERO.REM.SettingsData.TestSetup Setup, EarSide Side, int InputLevel, bool ReadOnly)
            : base(Setup, Side, InputLevel, ReadOnly)
        { }



        /// <summary>
        /// Returns the test group for this test.
        /// </summary>
        public override MeasurementGroup TestGroup()
        {
            // Grouped with the gains, as REIGTest is.
            return MeasurementGroup.Gain;
        }
    }
}
