/*
 * Stimulus signal kinds; values start at 1, so 0 names no member.
 */
namespace REMCommon
{
  public enum SignalTypes
  {
    UNDEF = -1,
    Tone = 1,
    Noise = 2,
    ICRA = 3,
    Speech = 4,
    SpeechMale = 5,
    SpeechFemale = 6,
  }
}
