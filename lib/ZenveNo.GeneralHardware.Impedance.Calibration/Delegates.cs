/*
 * Callback types for the impedance calibrations: volume results and data, probe microphone gain
 * and its range errors, and changes of range.
 */
namespace ZenveNo.GeneralHardware.Impedance.Calibration
{
    public delegate void VolumeCalibrationResultDelegate(float volume);

    public delegate void VolumeDataDelegate(double phase, double volume, ZenveNo.GeneralHardware.Auxiliary.ProbeStatus probeStatus);

    public delegate void ProbeMichrophoneResultDelegate(float gain);

    public delegate void ProbeMichrophoneGainOutOfRangeDelegate(ErrorRange errorRange, double limit);

    public delegate void CalibrationValueRangeChangedDelegate(ErrorRange errorRange, double limit);
}
