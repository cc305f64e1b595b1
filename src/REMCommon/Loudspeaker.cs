namespace REMCommon
{
  /// <summary>
  /// Values are implicit from 0 in this order, so inserting a member shifts every later value.
  /// </summary>
  public enum Loudspeaker
  {
    /// <summary>
    /// none
    /// </summary>
    None,
    /// <summary>
    /// Internal FF2
    /// </summary>
    FF2,
    /// <summary>
    /// Internal FF1
    /// </summary>
    FF1,
    /// <summary>
    /// Internal FF2 and FF1
    /// </summary>
    FF2andFF1,
    /// <summary>
    /// Internal Speacker
    /// </summary>
    Internal,
    /// <summary>
    /// Output FF2
    /// </summary>
    OutputFF2,
    /// <summary>
    /// Output FF1
    /// </summary>
    OutputFF1,
    /// <summary>
    /// Output FF2 and FF1
    /// </summary>
    OutputFF2andFF1,
    /// <summary>
    /// External
    /// </summary>
    External,
    /// <summary>
    /// Affinity Directional Speaker Right
    /// </summary>
    AffintiyDirectionalSpeakerRight,
    /// <summary>
    /// Affinity Directional Speaker Left
    /// </summary>
    AffintiyDirectionalSpeakerLeft,
  }
}
