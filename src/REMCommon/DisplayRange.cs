namespace REMCommon
{
    /// <summary>
    /// Display range mode.
    /// </summary>
    public enum DisplayRange
    {
        /// <summary>
        /// N/A or dont care.
        /// </summary>
        None = -1,
        /// <summary>
        /// typical mode for gain
        /// </summary>
        Plus15ToMinus15,
        /// <summary>
        /// typical mode for maximum output
        /// </summary>
        Plus12ToMinus18,
    };

}
