/*
 * Maps a GraphSetupType to a new setup strategy instance for Graph; the coupler and tube
 * calibration setups are given blue.
 */
using System.Windows.Forms;
using ZenveNo.IaGraph;
using ZenveNo.UI.CalibrationUi.HitRem;

namespace ZenveNo.UI.CalibrationUi
{
    static class GraphSetupFactory
    {
        internal static IGraphSetup GetSetupStrategy(GraphSetupType setupType)
        {
            switch(setupType)
            {
                case GraphSetupType.HardwareFft:
                    return new HardwareFftSetup();

                case GraphSetupType.PreRecordedCoupler:
                    return new PreRecordedCouplerSetup(Colors.Blue);

                case GraphSetupType.TubeCalibration:
                    return new TubeCalibrationSetup(Colors.Blue);

                case GraphSetupType.PressureTest:
                    return new PressureGraphSetup();

                // Null makes the GraphSetup setter keep its current strategy.
                default:
                    return null;
            }
        }
    }
}
