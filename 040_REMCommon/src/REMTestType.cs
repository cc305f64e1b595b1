using System;

namespace REMCommon
{
  /// <summary>
  /// Each test is one bit, so a set of tests fits in one value.
  /// </summary>
  [Flags]
  public enum REMTestType
  {
    Undef = 0,
    Audiogram = 0x01,
    OpenFit = 0x02,
    REUR = 0x04,
    REIG = 0x08,
    RECD = 0x10,
    InputOutput = 0x20,
    REAR = 0x40,
    REAG = 0x80,
    REOR = 0x100,
    REOG = 0x200,
    REUG = 0x400,
    Pause = 0x800,
    VisibleSpeech = 0x1000,
    TubeCalibration = 0x2000,


    ResponseGainInputOutput = 0x4000,
    SpeechMap = 0x8000,

    Directionality = 0x10000
  };

}
