namespace ZenveNo.UI.CalibrationUi.HitRem
{
    using System.Drawing;

    /// <summary>
    /// Level measured through a probe tube: the coupler layout against 40 to 130 dB.
    /// </summary>
    internal class TubeCalibrationSetup : PreRecordedCouplerSetup
    {
        public TubeCalibrationSetup(Color color)
            : base(color, 40, 130, 9)
        {
        }

        public override GraphSetupType SetupType
        {
            get { return GraphSetupType.TubeCalibration; }
        }
    }
}
