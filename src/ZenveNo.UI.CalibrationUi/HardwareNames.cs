namespace ZenveNo.UI.CalibrationUi
{
    /// <summary>
    /// Names of the device's measuring points that the instructions of the hardware pages show;
    /// the program sets them for its device before it builds the pages.
    /// </summary>
    public static class HardwareNames
    {
        /// <summary>
        /// The measuring point of each output channel, by channel index.
        /// </summary>
        public static string[] OutputMps { get; set; }

        /// <summary>
        /// The voltage the output channels are adjusted to.
        /// </summary>
        public static string OutputVoltage { get; set; }

        /// <summary>
        /// The measuring point of the talk-back input.
        /// </summary>
        public static string TalkBackMp { get; set; }
    }
}
