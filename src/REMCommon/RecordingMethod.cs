/*
 * Recording analysis choices, numbered 0 to 4, with FFT as default.
 */
namespace REMCommon
{
  public enum RecordingMethod
  {
    FFT = 0,
    Octave_1_3 = 1,
    Octave_1_6 = 2,
    Octave_1_12 = 3,
    Octave_1_24 = 4,
  }
}
