namespace ZenveNo.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// Checks the probe microphone.
    /// </summary>
    public interface IMicrophoneTest
    {
        void Start();

        void Stop();

        int Channel { get; set; }

        bool IsRunning();
    }
}
