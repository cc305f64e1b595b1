namespace ZenveNo.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The transducer cable on the interface shoulder box.
    /// </summary>
    public enum CableType : short
    {
        Unknown = 0,
        Disconnected = 1,
        /// <summary>
        /// Bone conductor on the contra output.
        /// </summary>
        Bone = 2,
        /// <summary>
        /// Stereo headset.
        /// </summary>
        Headset = 3,
        /// <summary>
        /// A cable for the probe only, which cannot be programmed.
        /// </summary>
        ProbeOnly = 4,
    }
}
