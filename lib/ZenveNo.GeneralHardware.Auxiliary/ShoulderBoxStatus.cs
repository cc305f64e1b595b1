namespace ZenveNo.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The shoulder box connected to the device, as the device reports it.
    /// </summary>
    public enum ShoulderBoxStatus : short
    {
        Undefined = -1,
        Disconnected = 0,
        Impedance = 1,
        Abr = 2,
        /// <summary>
        /// The interface box, whose transducer cables can be programmed.
        /// </summary>
        Interface = 3,
    }
}
