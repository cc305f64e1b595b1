/*
 * Measurement groups numbered from Undef at 0 up to Comfort at 10.
 */
namespace REMCommon
{
  public enum MeasurementGroup
  {
    Undef = 0,
    Response,
    Gain,
    InputOutput,
    RECD,
    VisibleSpeech,
    OpenFit,
    ResponseGainInputOutput,
    SpeechMap,
    Directionality,
    Comfort,
  }
}
