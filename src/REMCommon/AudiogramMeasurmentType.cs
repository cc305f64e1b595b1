/*
 * Two audiogram enums; UCL is 1 in one, 2 in the other.
 */
namespace REMCommon
{
  public enum AudiogramMeasurmentType
  {
    HL = 0,
    UCL = 1
  }

  public enum AudiogramType
  {
    AC = 0,
    BC = 1,
    UCL = 2
  }
}
