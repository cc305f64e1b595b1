namespace ZenveNo.GeneralHardware.Auxiliary.Calibration
{
    /// <summary>
    /// Norm limits for the click monitor calibration.
    /// </summary>
    public interface ICalibrationNorms
    {
        double GetProbeMicrophoneGainNormMin();

        double GetProbeMicrophoneGainNormMax();
    }
}
