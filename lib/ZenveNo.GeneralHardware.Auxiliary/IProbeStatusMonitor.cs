namespace ZenveNo.GeneralHardware.Auxiliary
{
    /// <summary>
    /// Watches the probe (in ear, blocked, leaking ...) and the shoulder box while no test runs.
    /// </summary>
    public interface IProbeStatusMonitor
    {
        event ProbeStatusDelegate ProbeStatusEvent;

        event ShoulderBoxStatusDelegate ShoulderBoxStatusEvent;

        /// <summary>
        /// The probe check spectra of the probe's two channels.
        /// </summary>
        event ProbeDataReadyDelegate ProbeDataReady;

        bool IsRunning { get; }

        ProbeStatusType Type { get; set; }

        bool ProbeConnected { get; }

        bool ShoulderBoxConnected { get; }

        ShoulderBoxStatus ShoulderBoxStatus { get; }

        /// <summary>
        /// Frequency (Hz) and level of the probe tone.
        /// </summary>
        int Frequency { get; set; }

        double Level { get; set; }

        ProbeStatus ProbeStatus { get; }

        void Start();

        void Stop();
    }
}
