/*
 * Recording types; FFT is 0, so it is the default value.
 */
namespace REMCommon
{
  public enum RecordingType
  {
    FFT = 0,
    Sweep = 1,
  }
}
