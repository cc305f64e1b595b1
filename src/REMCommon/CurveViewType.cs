using System;

namespace REMCommon
{
  /// <summary>
  /// Undef is -1, all bits set, so HasFlag reports true for every view.
  /// </summary>
  [Flags]
  public enum CurveViewType
  {
    /// <summary>
    /// Undef.
    /// </summary>
    Undef = -1,
    /// <summary>
    /// No view chosen: the curves' own view applies.
    /// </summary>
    None = 0,
    /// <summary>
    /// Response view measurement.
    /// </summary>
    Response = 0x1,
    /// <summary>
    /// Gain view measurement.
    /// </summary>
    Gain = 0x2,
  }
}
