namespace ZenveNo.GeneralHardware
{
    /// <summary>
    /// Sentinels of the device's parameters.
    /// </summary>
    public static class IntValues
    {
        /// <summary>
        /// A switched-off setting sent in tenths as an int16: -3200 goes to the device as -32000,
        /// the value it reads as off.
        /// </summary>
        public const int INT16_OFF = -3200;
    }
}
