namespace ZenveNo.GeneralHardware.HitRem.Calibration
{
    /// <summary>
    /// Calibration of an induction loop.
    /// </summary>
    public interface ILoopCalibration : IMeasurement
    {
        InputTransducer InputTransducer { get; set; }

        /// <summary>
        /// 0: not calibrated.
        /// </summary>
        short CalibrationValue { get; set; }
    }
}
