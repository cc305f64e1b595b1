/*
 * Named integer FFT constants; cast to int to use a value.
 */
namespace REMCommon
{
  public enum FFTSettings
  {
    Resolution = 1024,
    NumberOfFFTPoints = 512,
    MeasureInterval = 50
  }
}
