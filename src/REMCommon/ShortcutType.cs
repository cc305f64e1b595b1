/*
 * Defines twenty shortcut kinds, each pinned to an explicit number from 0 to 19, so their values
 * stay the same even if members are reordered.
 */
namespace REMCommon
{
  /// <summary>
  /// Explicit numbers identify each shortcut.
  /// </summary>
  public enum ShortcutType
  {
    /// <summary>
    /// Being 0, StartStop is also the default value of any unset ShortcutType.
    /// </summary>
    StartStop = 0,
    EarSide = 1,
    CombinedScreen = 2,
    RunContinous = 3,
    SingleFrequency = 4,
    SimpleAdvanced = 5,
    ReverseCoords = 6,
    GotoActualSession = 7,
    Overlay = 8,
    FreezeCurve = 9,
    CyclePolarity = 10,
    MoveBoxPlot = 11,
    PerformTestAndContinue = 12,
    ToggleMarkersOnGraph = 13,
    ToggleOverlayAndIsoBand = 14,
    ToggleCurves = 15,
    PerformTestAndCancel = 16,
    PerformManualTest = 17,
    AbortTest = 18,
    PerformTestAndSave = 19
  }
}
