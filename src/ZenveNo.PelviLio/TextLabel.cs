/*
 * Places a TextBlock over a chart at the screen position of a 3D point. Update projects that point
 * with chart.TransformPoint and shifts it according to the alignment. It then sets the result as
 * the block's margin and hides the block when the point lies outside the chart's main grid. The
 * color, font and alignment passed to the constructor are applied to the TextBlock once.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows;
using System.Linq;

namespace ZenveNo.PelviLio
{
    public class TextLabel
    {
        Color color;
        FontFamily font;
        /// <summary>
        /// This public field is the same storage that the internal Position property reads and
        /// writes.
        /// </summary>
        public Point3D position;
        double xOffset;
        TextBlock textBlock = new TextBlock();
        HorizontalAlignment horizontalAlignment;

        public TextLabel(Color color, FontFamily font, HorizontalAlignment horizontalAlignment)
        {
            this.color = color;
            this.font = font;
            Visible = true;
            textBlock.Text = "";
            textBlock.Foreground = new SolidColorBrush(color);
            textBlock.FontFamily = font;
            textBlock.HorizontalAlignment = horizontalAlignment;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            this.horizontalAlignment = horizontalAlignment;
        }

        public string Text
        {
            get
            {
                return textBlock.Text;
            }
            set
            {
                textBlock.Text = value;
            }
        }

        public void Update(Chart3D chart)
        {
            Point3D transformedPosition = chart.TransformPoint(position);
            // A point with a NaN X falls back to the origin instead of passing NaN into the
            // margin.
            if (Double.IsNaN(transformedPosition.X))
            {
                transformedPosition = new Point3D();
            }
            switch (horizontalAlignment)
            {
                case HorizontalAlignment.Left:
                    transformedPosition.X += xOffset;
                    break;
                case HorizontalAlignment.Right:
                    // Right alignment shifts the label left by its rendered width so that its
                    // right edge ends at the point. RenderSize comes from the last layout pass and
                    // is zero before the block has been measured.
                    transformedPosition.X = transformedPosition.X - (xOffset + textBlock.RenderSize.Width);
                    break;
            }

            textBlock.Margin = new Thickness(transformedPosition.X, transformedPosition.Y,
                transformedPosition.X, transformedPosition.Y);

            Rect chartBounds = new Rect(0, 0, chart.mainGrid.ActualWidth, chart.mainGrid.ActualHeight);

            // The bounds check includes the edges, and Hidden, unlike Collapsed, keeps the block's
            // layout space.
            textBlock.Visibility = chartBounds.Contains(transformedPosition.X, transformedPosition.Y) ? Visibility.Visible : Visibility.Hidden;
        }

        public TextBlock TextBlock
        {
            get { return textBlock; }
        }

        internal Point3D Position
        {
            get { return position; }
            set { position = value; }
        }

        internal HorizontalAlignment HorizontalAlignment
        {
            get { return horizontalAlignment; }
            set { horizontalAlignment = value; }
        }

        public bool Visible { get; set; }
    }
}
