namespace ZenveNo.GeneralHardware.DeviceSync
{
    /// <summary>
    /// The device's own store of clients, their sessions and the protocols, for synchronizing with the computer.
    /// </summary>
    public interface IDeviceSync
    {
        IPatientList PatientList { get; }

        ICombinedProtocolList CombinedProtocolList { get; }
    }
}
