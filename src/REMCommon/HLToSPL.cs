/*
 * Converts a level point to SPL by adding a per-frequency offset from a fixed table to its Y; X
 * values missing from the table pass through unchanged.
 */
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace REMCommon
{
  public static class HLToSPL
  {
    /// <summary>
    /// Each entry pairs a frequency in X with the offset added to Y.
    /// </summary>
    private static readonly XYPoint[] values = new XYPoint[]{ new XYPoint(125, 45), 
                                                              new XYPoint(250, 27),
                                                              new XYPoint(500, 13.5),
                                                              new XYPoint(1000, 7.5),
                                                              new XYPoint(1500, 7.5),
                                                              new XYPoint(2000, 9),
                                                              new XYPoint(3000, 11.5),
                                                              new XYPoint(4000, 12),
                                                              new XYPoint(6000, 16),
                                                              new XYPoint(8000, 15.5),
                                                              };

    public static XYPoint GetSPLValue(XYPoint point)
    {
      for (int i = 0; i < values.Length; i++)
      {
        // Matches X exactly: (1000, 20) becomes (1000, 27.5), while an X of 1001 falls through
        // unchanged.
        if (point.X == values[i].X)
          return new XYPoint(point.X, point.Y + values[i].Y);
      }
      return point;
		}
  }
}
