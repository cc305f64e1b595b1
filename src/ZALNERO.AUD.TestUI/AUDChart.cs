using System.Collections.Generic;
using System.Drawing;
using ZALNERO.AUD.AUDCommon.Enums;
using ZenveNo.IaGraph;

namespace ZALNERO.AUD.TestUI
{
    /// <summary>
    /// The audiogram chart: a chart that also tells where its frequency labels were drawn, so
    /// tables printed below it can line their columns up with the frequencies.
    /// </summary>
    public class AUDChart : Chart
    {
        /// <summary>
        /// Colour of the hearing loss indexes (PTA, CPT-AMA) shown with the audiogram.
        /// </summary>
        public Color ColorHearingLossIndexes { get; set; }

        /// <summary>
        /// Whether the CPT-AMA percentage is shown with the audiogram.
        /// </summary>
        public bool ShowCPTAMA { get; set; }

        /// <summary>
        /// Whether the Fletcher pure tone average is shown with the audiogram.
        /// </summary>
        public bool ShowFletcher { get; set; }

        /// <summary>
        /// How the cursor of the audiogram works.
        /// </summary>
        public CursorMode CursorMode { get; set; }

        /// <summary>
        /// The curve with the kHz axis text.
        /// </summary>
        public Curve CurveKHz { get; set; }

        /// <summary>
        /// The background shading curve.
        /// </summary>
        public Curve CurveShading { get; set; }

        /// <summary>
        /// The curve in the top right corner of the audiogram.
        /// </summary>
        public Curve CurveTopRight { get; set; }

        /// <summary>
        /// The 0 dB HL line.
        /// </summary>
        public Curve CurveZerodB { get; set; }

        /// <summary>
        /// An audiogram has one coordinate system: a new one replaces the one before, whose axes
        /// and curves are then no longer drawn.
        /// </summary>
        public new CoordinateSystem NewCoordinateSystem()
        {
            lock (this)
                coordSystems.Clear();
            return base.NewCoordinateSystem();
        }

        /// <summary>
        /// The screen x of each labelled frequency of the first coordinate system, as last drawn.
        /// </summary>
        public Dictionary<int, int> GetNewPositions()
        {
            return GetNewPositions(0);
        }

        /// <summary>
        /// The x of each labelled frequency of the first coordinate system, as last drawn, less
        /// offset; pass the left edge of the area the chart was rendered into to get positions
        /// relative to the chart.
        /// </summary>
        public Dictionary<int, int> GetNewPositions(int offset)
        {
            var positions = new Dictionary<int, int>();
            if (CoordinateSystems.Count == 0)
                return positions;

            Axis xAxis = CoordinateSystems[0].XAxis;
            IList<double> frequencies = xAxis.TicXPositions;
            IList<int> screenPositions = xAxis.TicXScreenPositions;
            for (int i = 0; i < frequencies.Count && i < screenPositions.Count; i++)
            {
                // A frequency with two tics keeps the first one.
                if (!positions.ContainsKey((int)frequencies[i]))
                    positions.Add((int)frequencies[i], screenPositions[i] - offset);
            }
            return positions;
        }
    }
}
