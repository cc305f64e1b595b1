namespace REMCommon
{
  /// <summary>
  /// Not flags; General is a separate value, not Chest | Boom.
  /// </summary>
  public enum FMMode
  {
    /// <summary>
    /// No modulation.
    /// </summary>
    Disabled = 0,
    /// <summary>
    /// Chest modulation.
    /// </summary>
    Chest = 1,
    /// <summary>
    /// Boom modulation.
    /// </summary>
    Boom = 2,
    /// <summary>
    /// General modulation.
    /// </summary>
    General = 3,
  }
}
