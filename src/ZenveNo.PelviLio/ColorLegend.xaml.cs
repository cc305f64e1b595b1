using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZenveNo.PelviLio
{
    /// <summary>
    /// Interaction logic for ColorLegend.xaml
    /// </summary>
    public partial class ColorLegend : UserControl
    {
        public static ColorLegend instance;

        private double legendMaximum;
        private double legendMinimum;
        private double legendInterval;

        public ColorLegend()
        {
            InitializeComponent();
        }

        internal ColorLegend(ImageSource imageSource)
            : this()
        {
            this.legendImage.Source = imageSource;
        }

        internal ImageSource ImageSource
        {
            set { this.legendImage.Source = value; }
        }

        #region Methods

        /// <summary>
        /// Setting Height to NaN once loaded makes the control size to its container or content
        /// instead of keeping a fixed height.
        /// </summary>
        private void Grid_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Height = double.NaN;
        }

        /// <summary>
        /// Axis labels run from minimum at the bottom to maximum at the top, matching the legend
        /// image, whose last mapped colour is its top row; the label is the axis title beside them.
        /// </summary>
        public void SetLegendBar(double maximum, double minimum, double interval, string label)
        {
            legendMaximum = maximum;
            legendMinimum = minimum;
            legendInterval = interval;
            legendTitle.Text = label;
            PlaceTicks();
        }

        /// <summary>
        /// One tick label every interval from minimum to maximum, each at the height of its value
        /// on the legend image; nothing while the range or the interval is empty.
        /// </summary>
        private void PlaceTicks()
        {
            legendTicks.Children.Clear();
            if (legendInterval <= 0 || legendMaximum == legendMinimum)
                return;
            double height = legendTicks.ActualHeight;
            for (double value = legendMinimum; value <= legendMaximum + legendInterval / 1000; value += legendInterval)
            {
                TextBlock tick = new TextBlock { Text = "- " + value };
                tick.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                Canvas.SetTop(tick, (legendMaximum - value) / (legendMaximum - legendMinimum) * height - tick.DesiredSize.Height / 2);
                legendTicks.Children.Add(tick);
            }
        }

        private void legendTicks_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            PlaceTicks();
        }
        #endregion
    }
}
