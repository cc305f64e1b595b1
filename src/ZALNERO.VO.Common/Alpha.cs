/*
 * Returns the angle, in degrees from 0 up to 360, of a point around a rectangle's center, measured
 * clockwise from straight up.
 */
using System;
using System.Drawing;

namespace ZALNERO.VO.Common {
  public static class Alpha {
    public static double CalculateAlpha(Size size, Point pt) {
      double small = 0.001f;
      double x = pt.X - size.Width/2;
      double y = size.Height/2 - pt.Y;
      // Offsets under 0.001 become ±0.001 (exactly zero becomes 0.001), so x/y never divides by zero.
      if (Math.Abs(x) < small)
        x = small * (Math.Sign(x) == 0 ? 1 : Math.Sign(x));
      if (Math.Abs(y) < small)
        y = small * (Math.Sign(y) == 0 ? 1 : Math.Sign(y));
      double alpha = Math.Atan(x/y);
      // Below center, Atan's -90 to 90 result is shifted by 180, so a point straight below the
      // center of a 100x100 size gives about 180.
      if (y < 0)
        alpha += Math.PI;
      alpha = alpha*180/Math.PI;
      if (alpha < 0)
        alpha += 360;
      return alpha;
    }
  }
}
