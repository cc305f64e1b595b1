namespace ZenveNo.GeneralHardware.Auxiliary.Calibration
{
    /// <summary>
    /// Calibration of the click monitor microphone in the probe.
    /// </summary>
    public interface IClickMonitorCalibration : IMeasurement
    {
        SignalType Signal { get; set; }

        double CalibrationValue { get; set; }

        double CalibrationLevel { get; }

        void CalculateGain();

        double Gain { get; }

        event MichrophoneResultDelegate ProbeMichrophoneResult;

        event MichrophoneRangeDelegate ProbeMichrophoneGainOutOfRange;
    }
}
