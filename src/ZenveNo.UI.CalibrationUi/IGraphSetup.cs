using System.Drawing;

namespace ZenveNo.UI.CalibrationUi
{
    /// <summary>
    /// Sets up the axes and curves of a Graph for one kind of measurement.
    /// </summary>
    internal interface IGraphSetup
    {
        void SetupGraph(Graph graph);

        GraphSetupType SetupType { get; }

        /// <summary>
        /// Rebuilds labels and grid after the graph's axes were scrolled.
        /// </summary>
        void SetupAfterScroll();

        /// <summary>
        /// Draws a pair of limit lines at max and min.
        /// </summary>
        void ShowMaxMinLine(double max, double min, Color color);
    }
}
