/*
 * Icon codes where aliases share values, so ToString may return any alias.
 */
namespace REMCommon
{
  /// <summary>
  /// Message box icons.
  /// </summary>
  public enum MessageBoxIcons
  {
    None = 0,
    Error = 16,
    Hand = 16,
    Stop = 16,
    Question = 32,
    Exclamation = 48,
    Warning = 48,
    Information = 64,
    Asterisk = 64
  }

}
