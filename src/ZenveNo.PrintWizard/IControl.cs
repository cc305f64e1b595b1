/*
 * Geometry and scale factors a printable reads from the control it is drawn for.
 */
using System.Drawing;

namespace ZenveNo.PrintWizard
{
  public interface IControl
  {
    RectangleF PrintBounds { get; set; }
    Size Size { get; set; }
    Point Location { get; set; }
    Rectangle ClientRectangle { get; }
    double ScaleX { get; }
    double ScaleY { get; }
  }
}
