using System.Linq;

namespace REMCommon
{
  /// <summary>
  /// Which kind of curve is in focus.
  /// </summary>
  public enum CurveTypeFocused
  {
    /// <summary>
    /// Curve contain predicted only.
    /// </summary>
    Predicted,
    /// <summary>
    /// Curve contain measured without target.
    /// </summary>
    Measured,
    /// <summary>
    /// Coupler from measurements.
    /// </summary>
    Coupler,
    /// <summary>
    /// Measurements on ear.
    /// </summary>
    Ear,
    /// <summary>
    /// Response measurements.
    /// </summary>
    Response,

    /// <summary>
    /// Left and Right name an ear rather than a curve kind.
    /// </summary>
    Left,
    Right
  }
}
