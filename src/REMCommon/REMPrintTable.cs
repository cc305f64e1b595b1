/*
 * Flag bits choosing which table rows are printed; combine rows with bitwise OR.
 */
using System;

namespace REMCommon
{
  /// <summary>
  /// All is 0xFFF and does not include DynamicCompressionRatioPercentiles.
  /// </summary>
  [Flags]
  public enum REMPrintTable
  {
    /// <summary>
    /// -1 sets every bit, so a HasFlag test on Undef succeeds for every row.
    /// </summary>
    Undef = -1,
    None = 0,
    Name = 0x01,
    RecordedMethod = 0x02,
    InputLevel = 0x04,
    StimulusType = 0x08,
    MeasuredIn = 0x10,
    SweepSpeed = 0x20,
    CouplerType = 0x40,
    Frequency = 0x80,
    Resolution = 0x100,
    Comments = 0x200,

    SmoothingIndex = 0x400,
    CrestFactor = 0x800,
    DynamicCompressionRatioPercentiles = 0x1000,
    All = 0xFFF
  }
}
