/*
 * Checks that Chart draws axes, grids, line curves and framed text labels, both through
 * RenderForPrint onto a Graphics and through DrawToBitmap, the screen path. Each test builds its
 * own chart sized to a 400 × 300 bitmap, gives a new coordinate system its axis ranges (and, where
 * needed, labels and grid), adds curves, then renders. Two tests read pixels back, finding data
 * points through the coordinate system's ToScreen after rendering. The third passes as long as
 * neither print throws.
 */
using System.Collections.Generic;
using System.Drawing;
using Xunit;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;

namespace Tests.Graph
{
    public class ChartPrintTests
    {
        [Fact]
        public void RenderForPrintDrawsAxesAndTheCurve()
        {
            using (var chart = new Chart())
            using (var bitmap = new Bitmap(400, 300))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                // Built as the print elements build their charts: a coordinate system with labelled
                // axes and a grid, and a line curve in it.
                chart.Size = bitmap.Size;
                chart.TitleText = "Chart title";
                CoordinateSystem coordinateSystem = chart.NewCoordinateSystem();
                coordinateSystem.XAxis.Min = 0;
                coordinateSystem.XAxis.Max = 10;
                coordinateSystem.XAxis.SetUnits("ms", 1);
                coordinateSystem.XAxis.AddLabels(5);
                coordinateSystem.XAxis.SetAutoGrid(5, LineStyle.Dotted);
                coordinateSystem.YAxis.Min = 0;
                coordinateSystem.YAxis.Max = 100;
                coordinateSystem.YAxis.SetUnits("dB", 1);
                coordinateSystem.YAxis.AddLabels(4);
                coordinateSystem.YAxis.SetAutoGrid(4, LineStyle.Dotted);
                chart.ShowCoordinateSystems = true;

                LineCurve curve = chart.NewCurve<LineCurve>();
                curve.CoordinateSystem = coordinateSystem;
                curve.Color = Color.Red;
                curve.LineWidth = 3;
                curve.DataList = new List<XYPoint> { new XYPoint(0, 0), new XYPoint(10, 100) };
                chart.AddCurve(curve);

                // The target rectangle is the whole bitmap, matching chart.Size, so the plot fills
                // the 400 × 300 image the pixels are read from.
                chart.RenderForPrint(graphics, new Rectangle(Point.Empty, bitmap.Size));

                // The curve's middle point is red, and the bottom-left corner of the plot (where
                // the axes meet) is black.
                Point middle = coordinateSystem.ToScreen(new XYPoint(5, 50));
                // (5, 50) lies on the curve, since the segment from (0, 0) to (10, 100) has y =
                // 10x. The 3-pixel line width and the loose colour bounds allow for a pixel that
                // is not pure red.
                Color color = bitmap.GetPixel(middle.X, middle.Y);
                Assert.True(color.R > 200 && color.G < 60 && color.B < 60, "curve pixel is " + color);
                // (2.5, 0) sits on the X axis a quarter of the way along 0..10, where the curve is
                // at y = 25, so the red line does not cover the pixel being tested.
                Point origin = coordinateSystem.ToScreen(new XYPoint(2.5, 0));
                Color axis = bitmap.GetPixel(origin.X, origin.Y);
                Assert.True(axis.R < 80 && axis.G < 80 && axis.B < 80, "axis pixel is " + axis);
            }
        }

        [Fact]
        public void ATextCurveShownOnScreenLosesItsFrameWhenTheStyleDropsIt()
        {
            using (var chart = new Chart())
            using (var bitmap = new Bitmap(400, 300))
            {
                chart.Size = bitmap.Size;
                CoordinateSystem coordinateSystem = chart.NewCoordinateSystem();
                coordinateSystem.XAxis.Min = 0;
                coordinateSystem.XAxis.Max = 10;
                coordinateSystem.YAxis.Min = 0;
                coordinateSystem.YAxis.Max = 100;

                // A red frame around a label in the middle of the plot, shown once on the screen.
                TextCurve curve = chart.NewCurve<TextCurve>();
                curve.CoordinateSystem = coordinateSystem;
                curve.Color = Color.Red;
                curve.TextBoxStyle = TextBoxStyle.Frame | TextBoxStyle.Fill;
                curve.TextLabels.Add("Label");
                curve.DataList = new List<XYPoint> { new XYPoint(5, 50) };
                chart.AddCurve(curve);
                chart.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
                Assert.True(RedPixels(bitmap) > 0, "the frame is not drawn");

                // The frame is turned off: the next screen render draws no frame.
                curve.TextBoxStyle = TextBoxStyle.Fill;
                // The same bitmap is drawn over again, so the zero count also needs the second
                // render to repaint every pixel the first one made red. Only TextBoxStyle changed
                // between the two renders.
                chart.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
                Assert.Equal(0, RedPixels(bitmap));
            }
        }

        /// <summary>
        /// Counts pixels with red above 200 and green and blue below 100, a looser test than the
        /// curve check. It calls GetPixel on each of the 120,000 pixels of a 400 × 300 bitmap and
        /// returns 0 when nothing strongly red is left.
        /// </summary>
        private static int RedPixels(Bitmap bitmap)
        {
            int count = 0;
            for (int x = 0; x < bitmap.Width; x++)
                for (int y = 0; y < bitmap.Height; y++)
                {
                    Color color = bitmap.GetPixel(x, y);
                    if (color.R > 200 && color.G < 100 && color.B < 100)
                        count++;
                }
            return count;
        }

        [Fact]
        public void RenderForPrintAfterPaddingOffAndMoreLabelsDoesNotThrow()
        {
            using (var chart = new Chart())
            using (var bitmap = new Bitmap(400, 300))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                chart.Size = bitmap.Size;
                CoordinateSystem coordinateSystem = chart.NewCoordinateSystem();
                coordinateSystem.XAxis.Min = 0;
                coordinateSystem.XAxis.Max = 10;
                // Two X labels at first, so the first print lays the axis out with padding on and
                // few labels.
                coordinateSystem.XAxis.AddLabels(2);
                coordinateSystem.YAxis.Min = 0;
                coordinateSystem.YAxis.Max = 100;
                coordinateSystem.YAxis.AddLabels(4);
                chart.ShowCoordinateSystems = true;
                // Printing once before the change makes the second print follow an earlier render
                // of the same chart. The test has no assertion and fails only on an exception.
                chart.RenderForPrint(graphics, new Rectangle(Point.Empty, bitmap.Size));

                // Padding is turned off and more labels are added: the next print must still draw.
                coordinateSystem.XAxis.UsePadding = false;
                coordinateSystem.XAxis.ClearLabels();
                coordinateSystem.XAxis.AddLabels(10);
                chart.RenderForPrint(graphics, new Rectangle(Point.Empty, bitmap.Size));
            }
        }
    }
}
