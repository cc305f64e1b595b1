namespace REMCommon
{
  /// <summary>
  /// Message box buttons.
  /// </summary>
  public enum MessageBoxButton
  {
    /// <summary>
    /// Implicit values run 0 to 5 in this order.
    /// </summary>
    OK,
    OKCancel,
    AbortRetryIgnore,
    YesNoCancel,
    YesNo,
    RetryCancel
  }
}
