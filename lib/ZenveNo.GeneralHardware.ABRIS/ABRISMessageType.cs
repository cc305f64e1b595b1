namespace ZenveNo.GeneralHardware.ABRIS
{
    /// <summary>
    /// The kind of a message from the ABRIS measurement.
    /// </summary>
    public enum ABRISMessageType
    {
        Unknown,
        Idle,
        Running,
        ProcessMessage,
        ElectrodeCheck,
        StartMeasurement,
        Update,
        Interuption,
        TimeExceeded,
        Error,
        ErrorInfo,
    }
}
