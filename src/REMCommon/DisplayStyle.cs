namespace REMCommon
{
  /// <summary>
  /// Not flags: LinesAverage (3) equals Boxes | LinesPeak.
  /// </summary>
  public enum DisplayStyle
  {
    /// <summary>
    ///  Boxes ( UCL , HL )
    /// </summary>
    Boxes = 0x01,
        /// <summary>
        /// Line or Peak 
        /// </summary>
        LinesPeak = 0x02,
    /// <summary>
    /// Line or Average
    /// </summary>
    LinesAverage = 0x03,
  }
}
