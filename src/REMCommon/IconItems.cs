using System;

namespace REMCommon
{
  /// <summary>
  /// Bit flags that select which toolbar buttons are shown.
  /// </summary>
  [Flags]
  public enum IconItems
  {
    /// <summary>
    /// Undef.
    /// </summary>
    Undef = -1,
    /// <summary>
    /// None shows no buttons; Undef is -1, so it tests true for every button.
    /// </summary>
    None = 0,
    /// <summary>
    /// Menu button.
    /// </summary>
    Menu = 0x01,
    /// <summary>
    /// Print button.
    /// </summary>
    Print = 0x02,
    /// <summary>
    /// Save button.
    /// </summary>
    Save = 0x04,
    /// <summary>
    /// Save and Exit button.
    /// </summary>
    SaveAndExit = 0x08,
    /// <summary>
    /// Earside button.
    /// </summary>
    Ear = 0x10,
    /// <summary>
    /// Combined button.
    /// </summary>
    Combined = 0x20,
    /// <summary>
    /// Continuous button.
    /// </summary>
    Continuous = 0x40,
    /// <summary>
    /// Freeze button.
    /// </summary>
    Freeze = 0x80,
    /// <summary>
    /// Protocol button.
    /// </summary>
    Protocol = 0x100,
    /// <summary>
    /// TemporarySetup button.
    /// </summary>
    TemporarySetup = 0x200,
    /// <summary>
    /// Session button.
    /// </summary>
    Session = 0x400,
    /// <summary>
    /// Coupler button.
    /// </summary>
    Coupler = 0x800,
    /// <summary>
    /// ReportEditor button.
    /// </summary>
    ReportEditor = 0x1000,
    /// <summary>
    /// SingleFrequency button.
    /// </summary>
    SingleFrequency = 0x2000,
    /// <summary>
    /// UCL button.
    /// </summary>
    UCL = 0x4000,
    /// <summary>
    /// ProbePlacement button.
    /// </summary>
    ProbePlacement = 0x8000,
    /// <summary>
    /// TubeCalibration button.
    /// </summary>
    TubeCalibration = 0x10000,
    /// <summary>
    /// SimpleAdvancedScreen button.
    /// </summary>
    SimpleAdvancedScreen = 0x20000,
    /// <summary>
    /// CoordinateView button.
    /// </summary>
    CoordinateView = 0x40000,
    /// <summary>
    /// TableMode button.
    /// </summary>
    TableMode = 0x80000,
    /// <summary>
    /// TargetEdit button.
    /// </summary>
    TargetEdit = 0x100000,
    /// <summary>
    /// Cursors button.
    /// </summary>
    Cursor = 0x200000,
    /// <summary>
    /// Stimuli button.
    /// </summary>
    Stimuli = 0x400000,
    /// <summary>
    /// On Top mode button.
    /// </summary>
    OnTopMode = 0x800000,
    /// <summary>
    /// Monitor mode button.
    /// </summary>
    Monitor = 0x1000000,
    /// <summary>
    /// External input mode button.
    /// </summary>
    ExternalInput = 0x2000000,
    /// <summary>
    /// Swap reference microphone mode button.
    /// </summary>
    SwapReferenceMicrophone = 0x4000000,

    /// <summary>
    /// Freueqncy modulation chest mode.
    /// </summary>
    FMChest = 0x8000000,
    /// <summary>
    /// Freueqncy modulation boom mode.
    /// </summary>
    FMBoom = 0x10000000,
    /// <summary>
    /// Single group button
    /// </summary>
    SingleGraph = 0x20000000

  }
}
