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

    Directionality = 0x10000,

    /// <summary>
    /// Tests of the curve-based setups (TestSetupCommon), each one bit like the tests above.
    /// </summary>
    SpeechMapping = 0x20000,
    SpeechMappingAndREAR = 0x40000,
    DynamicRange = 0x80000,
    BFTS = 0x100000,
    SpeechIntelligibilityIndex = 0x200000,
    BisgaardComparison = 0x400000,
    ManufacturerComparison = 0x800000,

    /// <summary>
    /// Curves the print graph groups with the responses (REDD), the gains (REUM,
    /// DirectionalityREIG) or on their own (Comfort).
    /// </summary>
    REDD = 0x1000000,
    REUM = 0x2000000,
    DirectionalityREIG = 0x4000000,
    Comfort = 0x8000000,

    /// <summary>
    /// Licensed features asked for by GeneralSettings.HasLicense. They are not bits: each is
    /// 0x10000000 plus a number, so they are never tested as flags.
    /// </summary>
    ANSI_PURE_TONE = 0x10000001,
    ANSI_MULTI_FREQUENCY = 0x10000002,
    SWEEPTEST_LOGARITHMIC_SWEEP = 0x10000003,
    SWEEPTEST_SSR = 0x10000004,
    SPEECH_STIMULUS_TEST = 0x10000005,
    SPEECH_INTELLIGIBLITY_INDEX = 0x10000006,
    REAL_EAR_SPEECH_TEST = 0x10000007,
    REAL_EAR_SSPL_90_HARMONIC = 0x10000008,
    REAL_EAR_SSPL_90_INTERMODULATION = 0x10000009,
    REAL_EAR_FITTING = 0x1000000A,
    REAL_EAR_AIDED_RESPONSE = 0x1000000B,
    REAL_EAR_COMPRESSION = 0x1000000C,
    REAL_EAR_AUTO_NFMTC = 0x1000000D,
    REAL_EAR_UNAIDED_RESPONSE = 0x1000000E,
    SPEECH_MAPPING = 0x1000000F,
    LIVE_SPEECH_MAPPING = 0x10000010
  };

}
