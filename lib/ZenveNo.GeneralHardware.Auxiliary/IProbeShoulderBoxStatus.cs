namespace ZenveNo.GeneralHardware.Auxiliary
{
    /// <summary>
    /// Whether a probe and a shoulder box are connected, and which shoulder box it is.
    /// </summary>
    public interface IProbeShoulderBoxStatus
    {
        event ProbeShoulderBoxStatusChangedDelegate ProbeShoulderBoxStatusChanged;

        bool ProbeStatusOn { get; }

        bool ShoulderBoxStatusOn { get; }

        ShoulderBoxStatus ShoulderBoxStatus { get; }

        /// <summary>
        /// Stores the kind of shoulder box in the device (service mode).
        /// </summary>
        void ProgramShoulderBoxStatus(ShoulderBoxStatus status);

        ShortExtensionCableStatus ShortExtensionCableStatus { get; }
    }
}
