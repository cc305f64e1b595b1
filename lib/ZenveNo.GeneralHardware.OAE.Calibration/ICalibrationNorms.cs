namespace ZenveNo.GeneralHardware.OAE.Calibration
{
    /// <summary>
    /// Norm limits of the DPOAE probe calibration.
    /// </summary>
    public interface ICalibrationNorms
    {
        double GetProbeMicrophoneGainNormMin(int frequency);

        double GetProbeMicrophoneGainNormMax(int frequency);
    }
}
