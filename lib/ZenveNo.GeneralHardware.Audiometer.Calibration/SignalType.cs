/*
 * Signals an audiometer output is calibrated with. CalibrationInfo pairs one of these with a
 * frequency and a FilterType. IAudiometerCalibration and ICustomMaximum take one as the signal to
 * set on their output.
 */
namespace ZenveNo.GeneralHardware.Audiometer.Calibration
{
    /// <summary>
    /// The signals an audiometer output is calibrated with.
    /// </summary>
    public enum SignalType
    {
        Pure_1,
        Pure_2,
        Narrowband,
        Whitenoise,
        Noise,
        Speech_Noise,
        Speech_Noise_ILTASS,
        TEN,
        Whitenoise_In_Speech,
        Filtered_Speech,
        Filtered_Speech_Ch,
        Filtered_Speech_M,
        Filtered_Speech_M_Ch,
        Filtered_Speech_F,
        Filtered_Speech_F_Ch,
        TestTone3KHz,
        TestTone1KHzBaseLine,
        TestTone2KHzBaseLine,
        TestTone3KHzBaseLine,
        TestTone4KHzBaseLine,
        TestTone6KHzBaseLine,
    }
}
