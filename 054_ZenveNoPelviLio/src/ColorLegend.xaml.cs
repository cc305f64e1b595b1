using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.DataVisualization.Charting;

namespace ZenveNo.PelviLio
{
    /// <summary>
    /// Interaction logic for ColorLegend.xaml
    /// </summary>
    public partial class ColorLegend : UserControl
    {
        public static ColorLegend instance;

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
        /// image, whose last mapped colour is its top row. UpdateLayout re-measures the axis right
        /// away, so new limits show before the next layout pass.
        /// </summary>
        public void SetLegendBar(double maximum, double minimum, double interval, string label)
        {
            LegendBar.Orientation = System.Windows.Controls.DataVisualization.Charting.AxisOrientation.Y;
            LegendBar.Maximum = maximum;
            LegendBar.Minimum = minimum;
            LegendBar.Interval = interval;
            LegendBar.Title = label;
            LegendBar.UpdateLayout();
        }
        #endregion
    }
}
