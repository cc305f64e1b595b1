namespace REMCommon
{
  /// <summary>
  /// Message box result.
  /// </summary>
  public enum MessageBoxResult
  {
    /// <summary>
    /// Implicit values start at None = 0.
    /// </summary>
    None,
    OK,
    Cancel,
    Abort,
    Retry,
    Ignore,
    Yes,
    No
  }
}
