using System.Collections.Generic;
using System.Drawing;
using ZALNERO.AUD.AUDData;
using ZALNERO.AUD.AUDData.ThresholdInformation;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZenveNo.SymbolEditor.Data;

namespace ZALNERO.AUD.TestUI
{
    /// <summary>
    /// Draws one tone curve on an audiogram: a symbol for each masked and unmasked threshold and
    /// the lines joining the thresholds, in the style of the curve's symbol. Every marker and
    /// curve it adds is kept, so a redraw removes exactly those.
    /// </summary>
    public class ToneUILogic
    {
        protected readonly ToneData data;
        protected readonly AUDChart chart;
        protected CoordinateSystem coordinateSystem;
        protected readonly bool asColored;
        protected readonly bool offSetBC;
        /// <summary>
        /// The resolution of the output the curve is drawn for.
        /// </summary>
        protected readonly int dpi;
        private readonly List<BitmapMarker> bitmapMarkers = new List<BitmapMarker>();
        private readonly List<LineCurve> lineCurves = new List<LineCurve>();
        protected readonly SymbolManager symbolManager = SymbolManager.Instance;

        public ToneUILogic(ToneData toneData, CoordinateSystem coord, AUDChart c, bool AsColored, bool OffSetBC)
            : this(toneData, coord, c, AsColored, 96, OffSetBC)
        {
        }

        public ToneUILogic(ToneData toneData, CoordinateSystem coord, AUDChart c, bool AsColored, int dpi, bool OffSetBC)
        {
            data = toneData;
            coordinateSystem = coord;
            chart = c;
            asColored = AsColored;
            this.dpi = dpi;
            offSetBC = OffSetBC;
        }

        public bool AsColored
        {
            get { return asColored; }
        }

        /// <summary>
        /// When set, a frequency with a masked threshold shows only the masked symbol.
        /// </summary>
        public bool PrintSettingShowOnlyThresholdMarkers { get; set; }

        internal TestData Data
        {
            get { return data; }
        }

        public CoordinateSystem CurrentCoordinateSystem
        {
            get { return coordinateSystem; }
            set
            {
                coordinateSystem = value;
                // A new scale needs every marker and line rebuilt.
                OnDataChanged();
            }
        }

        public void ClearAll()
        {
            RemoveAllMarkers();
            RemoveAllLineCurves();
        }

        internal void OnDataChanged()
        {
            // Without a coordinate system nothing can be placed.
            if (coordinateSystem == null)
                return;

            RemoveAllMarkers();
            LoadMarkers();
            RemoveAllLineCurves();
            LoadLines();
            chart.UpdateUi();
        }

        /// <summary>
        /// The symbol for one threshold of a point.
        /// </summary>
        protected virtual IASymbol GetSymbol(TonePoint point, bool masked)
        {
            return symbolManager.GetSymbol(new ThresholdInformation(data, point, masked));
        }

        /// <summary>
        /// Adds the symbols of one point: the masked and the unmasked threshold, each where it
        /// exists; the unmasked one is left out when only threshold markers are wanted and a masked
        /// one exists.
        /// </summary>
        protected virtual void AddPointMarkers(TonePoint point, ContentAlignment alignment)
        {
            if (point.HasMaskedThreshold)
                AddMarker(GetSymbol(point, true), point.Frequency, point.MaskedThersholdIntensity, alignment);

            if (point.HasUnmaskedThreshold && !(PrintSettingShowOnlyThresholdMarkers && point.HasMaskedThreshold))
                AddMarker(GetSymbol(point, false), point.Frequency, point.UnmaskedIntensity, alignment);
        }

        protected void AddMarker(IASymbol symbol, double frequency, double intensity, ContentAlignment alignment)
        {
            // Uncoloured output draws the symbol in black.
            Bitmap bmp = asColored ? symbol.GetBitmap(SymbolManager.StandardSymbolPrintSize) : symbol.GetBitmap(SymbolManager.StandardSymbolPrintSize, Color.Black);
            BitmapMarker m = chart.NewBitmapMarker(bmp, false, false, alignment);
            m.Position = new XYPoint(frequency, intensity);
            m.Bitmap = new Bitmap(bmp);
            m.CoordinateSystem = coordinateSystem;
            // White is keyed out so the grid shows through the symbol.
            m.TransParentColor = Color.White;
            bitmapMarkers.Add(m);
            chart.AddMarker(m);
        }

        private void LoadMarkers()
        {
            foreach (TonePoint p in data.Curve)
            {
                // The curve is sorted by frequency: stop above the axis and skip points below it.
                if (p.Frequency > coordinateSystem.XAxis.Max)
                    break;
                if (p.Frequency < coordinateSystem.XAxis.Min)
                    continue;

                ContentAlignment ca = ContentAlignment.MiddleCenter;
                // Offset bone conduction symbols sit beside the point: left of it for the right
                // ear, right of it for the left ear.
                if (offSetBC && data.Conduction == ConductionTypes.BC)
                    ca = data.Earside == EarSide.Right ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;

                AddPointMarkers(p, ca);
            }
        }

        private void LoadLines()
        {
            if (data.Curve.Count == 0)
                return;

            // The line style of the whole curve comes from the symbol of its first point.
            TonePoint first = data.Curve[0];
            IASymbol symbol = GetSymbol(first, first.HasMaskedThreshold);
            if (symbol.LineType == LineTypes.None)
                return;

            var lineArray = new LineCalculationArray();
            BuildLineArray(lineArray);

            foreach (Line line in lineArray)
            {
                XYPoint from = coordinateSystem.FromScreen(line.MoveTo.GetCPoint());
                XYPoint to = coordinateSystem.FromScreen(line.LineTo.GetCPoint());
                LineCurve l = chart.NewCurve<LineCurve>();
                l.Color = asColored ? symbol.LineColor : Color.Gray;
                l.LineStyle = GetChartLineType(symbol.LineType);
                l.LineWidth = (float)symbol.LineThickness;
                l.CoordinateSystem = coordinateSystem;
                l.DataList = new List<XYPoint> { from, to };
                lineCurves.Add(l);
                chart.AddCurve(l);
            }
        }

        /// <summary>
        /// Joins the thresholds shown for each frequency; a threshold that was not heard is not
        /// joined to its neighbours.
        /// </summary>
        private void BuildLineArray(LineCalculationArray lineArray)
        {
            bool isFirstPoint = true;
            var line = new Line();
            TonePoint prevPoint = null;

            foreach (TonePoint p in data.Curve)
            {
                if (p.Frequency > coordinateSystem.XAxis.Max)
                    break;
                if (p.Frequency < coordinateSystem.XAxis.Min)
                    continue;

                Point pt = coordinateSystem.ToScreen(new XYPoint(p.Frequency, p.GetMostValuableIntensity()));
                var pExt = new PointEx(pt, p.Frequency);
                if (isFirstPoint)
                {
                    line.MoveTo = pExt;
                    isFirstPoint = false;
                }
                else if (IsLineAllowed(p, prevPoint))
                {
                    line.LineTo = pExt;
                }
                else
                {
                    line.MoveTo = pExt;
                }
                prevPoint = p;
                lineArray.Add((Line)line.Clone());
                line.Reset();
            }

            lineArray.CreateToFromPoints();
            lineArray.Convert(SymbolManager.StandardSymbolPrintSize / 2);
        }

        private static ThresholdStatus ShownStatus(TonePoint p)
        {
            return p.HasMaskedThreshold ? p.MaskedThresholdStatus : p.UmaskedThresholdStatus;
        }

        private static bool IsLineAllowed(TonePoint currentPt, TonePoint lastPt)
        {
            ThresholdStatus current = ShownStatus(currentPt);
            ThresholdStatus last = ShownStatus(lastPt);
            return current != ThresholdStatus.NotHeard && current != ThresholdStatus.NoReaction &&
                   last != ThresholdStatus.NotHeard && last != ThresholdStatus.NoReaction;
        }

        private static LineStyle GetChartLineType(LineTypes lineTypes)
        {
            switch (lineTypes)
            {
                case LineTypes.Dashed: return LineStyle.Dashed;
                case LineTypes.Dotted: return LineStyle.Dotted;
                case LineTypes.None: return LineStyle.None;
                default: return LineStyle.Continuous;
            }
        }

        private void RemoveAllLineCurves()
        {
            foreach (LineCurve c in lineCurves)
                chart.RemoveCurve(c);
            lineCurves.Clear();
        }

        private void RemoveAllMarkers()
        {
            foreach (BitmapMarker m in bitmapMarkers)
                chart.RemoveMarker(m);
            bitmapMarkers.Clear();
        }
    }
}
