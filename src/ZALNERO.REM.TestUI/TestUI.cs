using System.Collections.Generic;
using System.Drawing;

using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;

namespace ZALNERO.REM.TestUI
{
    /// <summary>
    /// Draws one recorded REM curve in a chart curve given by the print element: the (smoothed)
    /// points in the curve's colour (gray for a curve of an older session shown as an overlay),
    /// labelled with its handle or, in a printout, its print number. Derived classes draw the
    /// test's other curves (see GetAdditionalCurves).
    /// </summary>
    public class TestUI
    {
        protected readonly ZALNERO.REM.TestData.TestData testData;
        protected readonly Curve curve;

        /// <summary>
        /// The number printed as the curve's label; int.MinValue outside a printout.
        /// </summary>
        protected int printNumber = int.MinValue;

        /// <summary>
        /// Whether the printed label also names the curve (its handle) beside the number.
        /// </summary>
        protected bool printSPL;
        protected bool printGain;

        private bool showAsHL;
        private double[] conversionSPLtoHL;
        private List<XYPoint> smoothedData = new List<XYPoint>();

        public TestUI(ZALNERO.REM.TestData.TestData testdata, Curve curve)
        {
            this.testData = testdata;
            this.curve = curve;
        }

        public ZALNERO.REM.TestData.TestData TestData
        {
            get { return testData; }
        }

        /// <summary>
        /// The chart curve of the measured points.
        /// </summary>
        public Curve TestCurve
        {
            get { return curve; }
        }

        /// <summary>
        /// The points the curve shows: the measurement, or the gain for a curve shown as gain.
        /// </summary>
        protected virtual IList<XYPoint> CurveData
        {
            get
            {
                ZALNERO.REM.TestData.ISupportsGainData gain = testData as ZALNERO.REM.TestData.ISupportsGainData;
                if (testData.ShowCurveAsGain && gain != null && gain.GainData.Count > 0)
                {
                    return gain.GainData;
                }
                return testData.MeasurementData;
            }
        }

        /// <summary>
        /// The colour of the curve (gray when it is an overlay).
        /// </summary>
        protected Color CurveColor
        {
            get { return testData.ColorAsOverlay ? Color.Gray : Color.FromArgb(testData.CurveColor); }
        }

        /// <summary>
        /// Smooths the points, shows them in dB HL when asked, and puts them into the curve.
        /// </summary>
        public virtual void UpdateCurve()
        {
            SmoothData(testData.SmoothingIndex, CurveData, ref smoothedData);
            curve.DataList = showAsHL ? ConvertSPLtoHL(smoothedData) : smoothedData;
            curve.Color = CurveColor;
            curve.Hidden = testData.HideCurve;
            curve.DataChanged();
        }

        public virtual void ClearCurve()
        {
            curve.DataList.Clear();
        }

        /// <summary>
        /// Takes the additional curves out of the chart.
        /// </summary>
        public virtual void RemoveCurves()
        {
            foreach (Curve additional in GetAdditionalCurves())
            {
                if (additional != null && curve.Parent != null)
                {
                    curve.Parent.RemoveCurve(additional);
                }
            }
        }

        public virtual Curve[] GetAdditionalCurves()
        {
            return new Curve[0];
        }

        public virtual void HighlightAdditionalCurve(Curve additionalCurve, bool highlight)
        {
        }

        /// <summary>
        /// A highlighted curve is drawn wider with a marked label.
        /// </summary>
        public virtual bool HighlightCurve
        {
            set
            {
                LineCurve line = curve as LineCurve;
                if (line != null)
                {
                    line.LineWidth = value ? 3 : 1;
                    line.CurveTextMarker.Marked = value;
                }
            }
        }

        public virtual Curve HighlightedCurve
        {
            get
            {
                LineCurve line = curve as LineCurve;
                return line != null && line.CurveTextMarker.Marked ? curve : null;
            }
        }

        /// <summary>
        /// Shows or hides the curve's label: its print number (with the handle when printSPL or
        /// printGain is set) in a printout, otherwise its handle. A curve without points has no
        /// label.
        /// </summary>
        public virtual bool CurveTextMarkerVisible
        {
            get
            {
                LineCurve line = curve as LineCurve;
                return line != null && line.TextMarkerVisible;
            }
            set
            {
                LineCurve line = curve as LineCurve;
                if (line == null)
                {
                    return;
                }
                line.CurveTextMarker.Text = LabelText(testData.GetCurveHandleString());
                line.TextMarkerVisible = value && curve.DataList.Count > 0;
            }
        }

        /// <summary>
        /// Puts the label at its stored position (when one was stored) and lets it be dragged or
        /// pins it.
        /// </summary>
        public virtual void MakeCurveLabelsMovable(bool action)
        {
            LineCurve line = curve as LineCurve;
            if (line == null)
            {
                return;
            }
            if (testData.LabelCoordinates.X > 0 || testData.LabelCoordinates.Y > 0)
            {
                line.CurveTextMarker.AutoMarkerPosition = !action;
                line.CurveTextMarker.AutoMarkerStartPosition = !action;
                line.CurveTextMarker.Position = testData.LabelCoordinates;
            }
            line.CurveTextMarker.XPositionMoveable = action;
            line.CurveTextMarker.YPositionMoveable = action;
        }

        /// <summary>
        /// Shows the curve in dB HL (enable) with the per-hertz SPL to HL offsets, or back in dB
        /// SPL.
        /// </summary>
        public virtual void ShowAsHL(bool enable, double[] conversion)
        {
            showAsHL = enable && conversion != null;
            conversionSPLtoHL = conversion;
            UpdateCurve();
        }

        /// <summary>
        /// The points in dB HL: each level less the offset at its frequency.
        /// </summary>
        protected List<XYPoint> ConvertSPLtoHL(IList<XYPoint> list)
        {
            List<XYPoint> result = new List<XYPoint>();
            foreach (XYPoint point in list)
            {
                int index = (int)point.X;
                if (conversionSPLtoHL != null && index >= 0 && index < conversionSPLtoHL.Length)
                {
                    result.Add(new XYPoint(point.X, point.Y - conversionSPLtoHL[index]));
                }
            }
            return result;
        }

        /// <summary>
        /// The label: the print number in a printout (followed by the text when printSPL or
        /// printGain is set), else the text.
        /// </summary>
        protected string LabelText(string text)
        {
            if (printNumber == int.MinValue)
            {
                return text;
            }
            return printSPL || printGain ? printNumber + " " + text : printNumber.ToString();
        }

        /// <summary>
        /// Smooths a frequency curve over the smoothing index's number of steps on each side (0:
        /// the points as they are).
        /// </summary>
        protected void SmoothData(int smoothingIndex, IList<XYPoint> data, ref List<XYPoint> smoothed)
        {
            new ImpUIControls.WBT.Smoother().SmoothData(smoothingIndex, new List<XYPoint>(data), ref smoothed);
        }

        /// <summary>
        /// Sets up the printed curve: label font, print number and label, then the points.
        /// </summary>
        protected void InitializePrintCurve(int printorder)
        {
            printNumber = printorder;
            LineCurve line = curve as LineCurve;
            if (line != null)
            {
                line.CurveTextMarker.Font = new Font("Tahoma", 8f, FontStyle.Regular, GraphicsUnit.Pixel);
                line.LineWidth = 1.5f;
            }
            UpdateCurve();
            CurveTextMarkerVisible = true;
        }

        /// <summary>
        /// Adds a further line of the test to the chart of the measured curve, labelled like it.
        /// </summary>
        protected LineCurve AddLineCurve(IList<XYPoint> data, string label)
        {
            LineCurve line = curve.Parent.NewCurve<LineCurve>();
            line.CoordinateSystem = curve.CoordinateSystem;
            line.DataList = data;
            line.Color = CurveColor;
            line.LineWidth = 1.5f;
            line.Hidden = testData.HideCurve;
            line.CurveTextMarker.Font = new Font("Tahoma", 8f, FontStyle.Regular, GraphicsUnit.Pixel);
            line.CurveTextMarker.Text = LabelText(label);
            line.TextMarkerVisible = data.Count > 0;
            curve.Parent.AddCurve(line);
            return line;
        }
    }
}
