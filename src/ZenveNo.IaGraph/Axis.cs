/*
 * Models one chart axis: its value range, linear or logarithmic scale, grid lines, labels and unit
 * text, and draws them through an IDrawingStrategy. Grid values and their GridLineInfo styles live
 * in two parallel lists, as do the labels in ticks and their stagger offsets in ticTextOffset.
 * Before drawing, UpdateScale sets the value-to-pixel mapping, CalculateLabelSizes reserves text
 * space, CalculateAxesPlacement fixes the screen line, and OnUpdateUi turns grid values into
 * vertex triplets. RenderGrid needs those triplets, and RenderAxis opens a sprite batch that
 * RenderXAxis or RenderYAxis closes before drawing the axis line. Setters that change layout raise
 * both this axis's and the parent chart's UiChanged flags.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using Microsoft.DirectX;

namespace ZenveNo.IaGraph
{
    /// <summary>
    /// Axes sort by OrderIndex through CompareTo.
    /// </summary>
    public class Axis
        : IComparable<Axis>
    {
        /// <summary>
        /// Pixel gaps around the unit text; UnitTextSize adds them to the measured text, and the
        /// inside-corner placements subtract them from the end of the axis.
        /// </summary>
        private const Int32 unitsTextPaddingX = 5;
        private const Int32 unitsTextPaddingY = 5;

        /// <summary>
        /// Owning chart; its UiChanged flag is raised together with this axis's, and its
        /// DrawingStrategy measures text in MeasureString.
        /// </summary>
        private readonly Chart parent;

        #region User Settings
        private Double min;
        private Double max;
        private Boolean logarithmic;
        private String unitsText;
        private Double unitsScale = 1;
        /// <summary>
        /// Grid values in data units; index i matches gridInfo[i], and once OnUpdateUi has run,
        /// screenGrid holds the same lines in pixels.
        /// </summary>
        private readonly List<Double> gridLines = new List<Double>();
        /// <summary>
        /// Maps data values to pixels; UpdateScale reinitialises it from the plot rectangle, and
        /// the floating placement of another axis reads it.
        /// </summary>
        private readonly Scale scale = new Scale();
        private readonly Boolean isXAxis = true;
        private Boolean usePadding = true;

        /// <summary>
        /// Labels drawn along the axis; their order is also the index order of ticTextOffset.
        /// </summary>
        private List<Tic> ticks = new List<Tic>();
        private String numberFormatString = "0";
        private Font labelNormalFont = new Font(
            FontFamily.GenericSansSerif,
            10.0f,
            FontStyle.Regular);
        private Font labelMarkedFont = new Font(
            FontFamily.GenericSansSerif,
            10.0f,
            FontStyle.Bold);
        /// <summary>
        /// DirectX wrappers for the two fonts, rebuilt whenever a font is set or the device
        /// changes; RenderAxis picks one by Marked.
        /// </summary>
        private FontWrapper labelNormalFontDx;
        private FontWrapper labelMarkedFontDx;
        private Int32 orderIndex;
        private Boolean marked = false;
        private Placement axisPlacement;
        private Placement textPlacement;
        private Placement textPlacementSide;
        /// <summary>
        /// Outside by default, which draws the unit text beside the last label and, for a y axis,
        /// counts it into TextSize.
        /// </summary>
        private UnitTextPlacement unitTextPlacement = UnitTextPlacement.OutsideCoordinate;
        private Double floatingAxisLocation;
        /// <summary>
        /// Screen coordinate of the axis line (y for an x axis, x for a y axis), set by
        /// CalculateAxesPlacement.
        /// </summary>
        private Int32 realAxisLocation;
        /// <summary>
        /// Screen coordinate the labels are laid out from; it follows realAxisLocation when text
        /// placement is Floating.
        /// </summary>
        private Int32 realTextLocation;
        /// <summary>
        /// Distance of this axis's labels from realTextLocation; CalculateLabelSizes overwrites it
        /// with the space already taken by earlier axes on the same side.
        /// </summary>
        private Int32 textOffset = 5;
        /// <summary>
        /// Extra horizontal gap added to the inside unit text of a y axis with left-side labels
        /// when no corner case applies.
        /// </summary>
        private Int32 axisDistance = 5;
        private List<GridLineInfo> gridInfo = new List<GridLineInfo>();
        private Color gridColor = defaultGridColor;
        private Rectangle unitLocation;
        #endregion

        #region Variables used for speedup
        private LineWrapper gridLine;
        private LineWrapper axisLine;
        /// <summary>
        /// Set by layout-changing setters; read and cleared through the internal UiChanged
        /// property.
        /// </summary>
        private Boolean uiChanged;
        /// <summary>
        /// Three vertices per grid line (start, end and a copy of the start), built by OnUpdateUi
        /// and read by RenderGrid in that stride.
        /// </summary>
        private Vector3[] screenGridLines = new Vector3[0];
        /// <summary>
        /// Pixel positions of the grid lines, filled by Scale.ToScreen in OnUpdateUi.
        /// </summary>
        private readonly List<Int32> screenGrid = new List<Int32>();
        /// <summary>
        /// Two-point buffer reused for each axis line draw instead of allocating a new array per
        /// render.
        /// </summary>
        private readonly Vector3[] tempLine = new Vector3[2];

        /// <summary>
        /// Used for rendering ticks
        /// </summary>
        private Int32 paddingXTic;

        /// <summary>
        /// Extra vertical pixels per label, indexed like ticks; PaddingXTicText fills it to stagger
        /// crowded x labels and RenderXAxis adds it.
        /// </summary>
        Int32[] ticTextOffset;
        #endregion

        /// <summary>
        /// The scale gets a placeholder 0..1 mapping over one pixel until UpdateScale runs. The
        /// axis line defaults to the bottom for x and the left for y, and a Floating text side lets
        /// RealTextPlacementSide fall back to the axis placement. UpdateDxDevice creates the line
        /// and font wrappers so that rendering can run without further setup.
        /// </summary>
        protected internal Axis(Chart parent, Boolean isXAxis)
        {
            this.parent = parent;
            this.isXAxis = isXAxis;

            scale.ScaleType = ScaleType.Normal;
            scale.Init(0, 1, 1, 0);

            tempLine[0] = new Vector3();
            tempLine[1] = new Vector3();
            axisPlacement = isXAxis ? Placement.Bottom : Placement.Left;
            textPlacementSide = Placement.Floating;

            UpdateDxDevice(parent.Device);
        }

        #region External interface

        public Boolean UsePadding
        {
            get { return usePadding; }
            set { usePadding = value; }
        }

        public UnitTextPlacement UnitTextPosition
        {
            get { return unitTextPlacement; }
            set { unitTextPlacement = value; }
        }

        /// <summary>
        /// Rectangle where the unit text was last drawn; empty until a render has drawn it.
        /// </summary>
        public Rectangle UnitTextLocation
        {
            get { return unitLocation; }
        }

        #region Properties (user settings)

        /// <summary>
        /// Raises both this axis's and the parent's UiChanged flags; the scale takes the new value
        /// only at the next UpdateScale call.
        /// </summary>
        public Double Min
        {
            get { return min; }
            set
            {
                min = value;
                uiChanged = true;
                parent.UiChanged = true;
            }
        }

        public Double Max
        {
            get { return max; }
            set
            {
                max = value;
                uiChanged = true;
                parent.UiChanged = true;
            }
        }

        /// <summary>
        /// Switching the mode resets the scale to the placeholder mapping before changing its type,
        /// so no mapping from the old mode survives until UpdateScale runs; unlike Min and Max, it
        /// raises no change flag.
        /// </summary>
        public Boolean Logarithmic
        {
            get { return logarithmic; }
            set
            {
                if (value != logarithmic) scale.Init(0, 1, 1, 0);// Force a reset
                logarithmic = value;
                scale.ScaleType = logarithmic ? ScaleType.Logaritmic : ScaleType.Normal;
            }
        }

        /// <summary>
        /// Only an actual change raises the flags; the value decides the sort position through
        /// CompareTo.
        /// </summary>
        public Int32 OrderIndex
        {
            get { return orderIndex; }
            set
            {
                if (orderIndex != value)
                {
                    orderIndex = value;
                    uiChanged = true;
                    parent.UiChanged = true;
                }
            }
        }

        public string LabelFormat
        {
            get { return numberFormatString; }
            set { numberFormatString = value; }
        }

        /// <summary>
        /// Selects the bold label font in RenderAxis; only an actual change raises the flags.
        /// </summary>
        public Boolean Marked
        {
            get { return marked; }
            set
            {
                if (marked != value)
                {
                    marked = value;
                    uiChanged = true;
                    parent.UiChanged = true;
                }
            }
        }

        /// <summary>
        /// Setting a font rebuilds its DirectX wrapper at once on Chart.DxDevice and raises both
        /// change flags.
        /// </summary>
        public Font NormalFont
        {
            get
            {
                return labelNormalFont;
            }
            set
            {
                labelNormalFont = value;
                labelNormalFontDx = Chart.DxDevice.NewFontWrapper(value);
                uiChanged = true;
                parent.UiChanged = true;
            }
        }

        public Font MarkedFont
        {
            get
            {
                return labelMarkedFont;
            }
            set
            {
                labelMarkedFont = value;
                labelMarkedFontDx = Chart.DxDevice.NewFontWrapper(value);
                uiChanged = true;
                parent.UiChanged = true;
            }
        }

        /// <summary>
        /// Placement, floating location and text placement setters raise no change flag;
        /// CalculateAxesPlacement and RealTextPlacementSide read them.
        /// </summary>
        public Placement AxisPlacement
        {
            get
            {
                return axisPlacement;
            }
            set
            {
                axisPlacement = value;
            }
        }

        public Double FloatingAxisLocation
        {
            get { return floatingAxisLocation; }
            set { floatingAxisLocation = value; }
        }

        public Placement TextPlacement
        {
            get { return textPlacement; }
            set { textPlacement = value; }
        }

        public Placement TextPlacementSide
        {
            get { return textPlacementSide; }
            set { textPlacementSide = value; }
        }

        /// <summary>
        /// Corner for the unit text when UnitTextPosition is InsideCoordinate; values with no case
        /// of their own take each renderer's default branch.
        /// </summary>
        public UnitTextCorner UnitTextCorner
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Stores the unit caption and factor without raising a change flag; the factor is only
        /// exposed through UnitsScale here.
        /// </summary>
        public void SetUnits(String unitsText, Double unitsScale)
        {
            this.unitsText = unitsText;
            this.unitsScale = unitsScale;
        }

        #region SetAutoGrid

        /// <summary>
        /// Appends grid lines without clearing earlier ones, pairs each value with a style in
        /// gridInfo, and records color as the colour later overloads reuse. Linear: intervals lines
        /// stepping from min, then max itself, so 0..10 with 4 intervals gives 0, 2.5, 5, 7.5, 10;
        /// adding max directly keeps accumulated rounding off the end line. Logarithmic: for each
        /// decade, the power of ten and its multiples, kept only inside min..max.
        /// </summary>
        public void SetAutoGrid(
            Double min, Double max,
            Int32 intervals, LineStyle lineStyle,
            float width, Color color)
        {
            gridColor = color;
            if (logarithmic==false)
            {
                Double value = min;
                Double step = (max - min) / intervals;
                for (Int32 i = 0; i < intervals; i++)
                {
                    gridLines.Add(value);
                    gridInfo.Add(new GridLineInfo(color,width,lineStyle));
                    value += step;
                }
                gridLines.Add(max);
                gridInfo.Add(new GridLineInfo(color, width, lineStyle));
            }
            else
            {
                // OK, this solution is not very elegant due to problems with the
                // floating point in .Net.
                if (intervals > 9) intervals = 9;
                // A logarithmic grid needs min > 0, because Log10 of zero or a negative value is
                // undefined, so such a range throws.
                if (min <= 0) throw new OverflowException();
                // powerStart is the first power of ten at or above min, and powerEnd counts
                // decades up to max: min 1 and max 1000 give 0 and 4 (1, 10, 100, 1000). Multiples
                // below 10^powerStart, such as 5..9 when min is 5, are never produced.
                Int32 powerStart = (Int32)Math.Ceiling(Math.Log10(min));
                Int32 powerEnd = (Int32)Math.Floor(Math.Log10(max)) - powerStart + 1;

                for (Int32 i = 0; i < powerEnd; i++)
                {
                    Double startValue = Math.Pow(10.0, powerStart + i);
                    Double value = startValue;
                    if (min <= value && value <= max)
                    {
                        gridLines.Add(value);
                        gridInfo.Add(new GridLineInfo(color, width, lineStyle));
                    }
                    for (Int32 j = 1; j < intervals; j++)
                    {
                        // This is (j+1) times the decade start, so j = 1..8 with 9 intervals gives
                        // 2x..9x; 10x is the next decade's start.
                        value = startValue + j * startValue;
                        if (min <= value && value <= max)
                        {
                            gridLines.Add(value);
                            gridInfo.Add(new GridLineInfo(color, width, lineStyle));
                        }
                    }
                }
            }

            // The shared line object is recreated only when the width differs; RenderGrid still
            // builds its own line per style group.
            if (gridLine.Width != width)
                gridLine = Chart.DxDevice.NewLine(width);
        }

        public void SetAutoGrid(
            Double min, Double max,
            Int32 intervals, LineStyle lineStyle,
            float width)
        {
            // Uses the default semi-transparent gray, which also becomes the remembered colour.
            SetAutoGrid(min, max, intervals, lineStyle, width, defaultGridColor);
        }

        public void SetAutoGrid(
            Double min, Double max,
            Int32 intervals, LineStyle lineStyle)
        {
            // Reuses the current line's width and the last colour set.
            SetAutoGrid(min, max, intervals, lineStyle, gridLine.Width, gridColor);
        }
        public void SetAutoGrid(
            Int32 intervals, LineStyle lineStyle)
        {
            SetAutoGrid(min, max, intervals, lineStyle, 1.0f, gridColor);
        }

        public void SetAutoGrid(
            Int32 intervals, LineStyle lineStyle, float width, Color color)
        {
            SetAutoGrid(min, max, intervals, lineStyle, width, color);
        }

        public void SetAutoGrid(
            Int32 intervals, LineStyle lineStyle, float width)
        {
            SetAutoGrid(min, max, intervals, lineStyle, width, defaultGridColor);
        }

        /// <summary>
        /// Continuous grid lines of width 1 over the axis range, in the last colour set.
        /// </summary>
        public void SetAutoGrid(Int32 intervals)
        {
            SetAutoGrid(min, max, intervals, LineStyle.Continuous, 1.0f, gridColor);
        }

        /// <summary>
        /// Continuous grid lines of width 1 from min to max, in the last colour set.
        /// </summary>
        public void SetAutoGrid(Double min, Double max, Int32 intervals)
        {
            SetAutoGrid(min, max, intervals, LineStyle.Continuous, 1.0f, gridColor);
        }
        #endregion

        /// <summary>
        /// Removes only the first line whose value equals position exactly (no tolerance), along
        /// with its style. screenGrid is trimmed only while it has the same count as gridLines;
        /// otherwise it is left as is.
        /// </summary>
        public void ClearGridLine(Double position)
        {
            for (Int32 i = 0; i < gridLines.Count; i++)
            {
                if (gridLines[i] == position)
                {
                    if (screenGrid.Count == gridLines.Count)
                        screenGrid.RemoveAt(i);
                    // gridLines[i] is the first match, so Remove takes out the same index that
                    // RemoveAt takes from gridInfo.
                    gridLines.Remove(gridLines[i]);
                    gridInfo.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Clears values, styles and pixel positions together so the parallel lists stay aligned;
        /// screenGridLines keeps its old vertices until the next OnUpdateUi.
        /// </summary>
        public void ClearGridLines()
        {
            gridLines.Clear();
            gridInfo.Clear();
            screenGrid.Clear();
        }

        public void AddGridLines(LineStyle lineStyle, Color color, params Double[] positions)
        {
            AddGridLines(1.0f, lineStyle, color, positions);
        }

        /// <summary>
        /// Appends each position with the same style, duplicates included, and makes color the
        /// colour reused by overloads that take none.
        /// </summary>
        public void AddGridLines(float width, LineStyle lineStyle,Color color, params Double[] positions)
        {
            gridColor = color;
            foreach (Double position in positions)
            {
                Double value = (Double)position;
                gridLines.Add(value);
                gridInfo.Add(new GridLineInfo(color, width, lineStyle));
            }
        }

        public void AddGridLines(float width, LineStyle lineStyle, params Double[] positions)
        {
            // Passing defaultGridColor also resets the remembered colour to it.
            AddGridLines(width, lineStyle, defaultGridColor, positions);
        }

        public void AddGridLines(LineStyle lineStyle, params Double[] positions)
        {
            AddGridLines(1.0f, lineStyle, gridColor, positions);
        }

        /// <summary>
        /// Kept callable but does nothing.
        /// </summary>
        [Obsolete("Tics are no longer supported")]
        public void ClearTics()
        {
            return;
        }

        /// <summary>
        /// Multiple Ticks.
        /// </summary>
        /// <param name="ticSize">Not used</param>
        [Obsolete("Tics are no longer supported")]
        public void AddMultipleTicks(Int32 ticSize, params Double[] positions)
        {
            return;
        }

        /// <param name="ticSize">Not used</param>
        [Obsolete("Tics are no longer supported")]
        public void AddTicks(Double min, Double max, Int32 intervals, Int32 ticSize)
        {
            return;
        }

        /// <param name="ticSize">Not used</param>
        [Obsolete("Tics are no longer supported")]
        public void AddTicks(Int32 intervals, Int32 ticSize)
        {
            return;
        }

        /// <summary>
        /// Multiple labels.
        /// </summary>
        /// <param name="ticSize">Not used</param>
        public void AddMultipleLabels(Int32 ticSize, params Double[] positions)
        {
            foreach (Double position in positions)
            {
                Double value = (Double)position;
                ticks.Add(new Tic(this, value));
            }
        }

        [Obsolete("Tics are no longer supported, use AddCustomLabel(double, string) instead.")]
        public void AddCustomLabel(Double position, String text, Int32 ticSize)
        {
            ticks.Add(new CustomTic(this, position, text));
        }

        /// <summary>
        /// Adds a label showing text at position; raises no change flag.
        /// </summary>
        public void AddCustomLabel(Double position, String text)
        {
            ticks.Add(new CustomTic(this, position, text));
        }

        /// <param name="ticSize">Not used</param>
        [Obsolete("Tics are no longer supported, use AddLabels(double, double, int) instead.")]
        public void AddLabels(Double min, Double max, Int32 intervals, Int32 ticSize)
        {
            AddLabels(min, max, intervals);
        }

        /// <summary>
        /// Linear: intervals+1 labels from min in equal steps (0..10 with 5 gives 0, 2, 4, 6, 8,
        /// 10); the last value is reached by accumulation, so it can differ from max by rounding.
        /// Logarithmic: intervals is capped at 10 and then reduced by one, so 10 yields per decade
        /// the power of ten and its 2x..9x multiples, matching SetAutoGrid with 9.
        /// </summary>
        public void AddLabels(Double min, Double max, Int32 intervals)
        {
            if (logarithmic == false)
            {
                Double value = min;
                Double step = (max - min) / intervals;
                for (Int32 i = 0; i <= intervals; i++)
                {
                    ticks.Add(new Tic(this, value));
                    value += step;
                }
            }
            else
            {
                if (intervals > 10) intervals = 10;
                intervals--;
                // Same positive-min requirement as the logarithmic grid.
                if (min <= 0) throw new OverflowException();
                Int32 powerStart = (Int32)Math.Ceiling(Math.Log10(min));
                Int32 powerEnd = (Int32)Math.Floor(Math.Log10(max)) - powerStart + 1;

                for (Int32 i = 0; i < powerEnd; i++)
                {
                    Double startValue = Math.Pow(10.0, powerStart + i);
                    Double value = startValue;
                    if (min <= value && value <= max) ticks.Add(new Tic(this, value));
                    for (Int32 j = 1; j < intervals; j++)
                    {
                        value = startValue + j * startValue;
                        if (min <= value && value <= max) ticks.Add(new Tic(this, value));
                    }
                }
            }

            uiChanged = true;
            parent.UiChanged = true;
        }

        /// <param name="ticSize">Not used</param>
        [Obsolete("Tics are no longer supported")]
        public void AddLabels(Int32 intervals, Int32 ticSize)
        {
            AddLabels(min, max, intervals);
        }

        public void AddLabels(Int32 intervals)
        {
            AddLabels(min, max, intervals);
        }

        /// <summary>
        /// Drops the labels but leaves ticTextOffset sized for the old count until PaddingXTicText
        /// runs; RenderXAxis checks its index against that length.
        /// </summary>
        public void ClearLabels()
        {
            ticks.Clear();
            ticks = new List<Tic>();
        }


        #endregion

        #region IComparable<Axis> Members

        /// <summary>
        /// Orders axes by OrderIndex only, so axes with equal indexes compare equal; other must not
        /// be null.
        /// </summary>
        public Int32 CompareTo(Axis other)
        {
            return orderIndex.CompareTo(other.orderIndex);
        }

        #endregion

        #region Internal use only

        internal Boolean IsXAxis
        {
            get { return isXAxis; }
        }

        internal Boolean UiChanged
        {
            get { return uiChanged; }
            set { uiChanged = value; }
        }

        /// <summary>
        /// Label extent across the axis: for an x axis, the tallest label height; for a y axis, the
        /// widest label width, widened to the unit text when it sits outside the plot.
        /// CalculateLabelSizes reserves this much space per axis.
        /// </summary>
        internal Int32 TextSize
        {
            get
            {
                Int32 widestLabel = 0;
                if (isXAxis)
                {
                    foreach (Tic tick in ticks)
                        widestLabel = Math.Max(widestLabel, tick.MeasureString.Height);
                    return widestLabel;
                }
                else
                {
                    foreach (Tic tick in ticks)
                        widestLabel = Math.Max(widestLabel, tick.MeasureString.Width);
                    if (unitTextPlacement == UnitTextPlacement.OutsideCoordinate)
                    {
                        Rectangle unitSize = MeasureString(unitsText);
                        widestLabel = Math.Max(widestLabel, unitSize.Width);
                    }
                    return widestLabel;
                }

            }
        }

        /// <summary>
        /// Widest of all label widths and the unit text width, whatever the placement; UnitTextSize
        /// uses half of it.
        /// </summary>
        internal Int32 TextWidth
        {
            get
            {
                Int32 widestWidth = 0;
                foreach (Tic tick in ticks)
                    widestWidth = Math.Max(widestWidth, tick.MeasureString.Width);

                    Rectangle unitSize = MeasureString(unitsText);
                    widestWidth = Math.Max(widestWidth, unitSize.Width);
                    return widestWidth;
            }
        }

        /// <summary>
        /// The width of the label of the tic at the axis maximum; 0 when no tic stands there.
        /// </summary>
        internal Int32 EndLabelWidth
        {
            get
            {
                Int32 width = 0;
                foreach (Tic tick in ticks)
                    if (tick.GetPosition() == max)
                        width = Math.Max(width, tick.MeasureString.Width);
                return width;
            }
        }

        /// <summary>
        /// Space the unit text needs: for x, its width plus padding plus half the widest text; for
        /// y, its height plus padding. E.g. a unit 30 wide with labels 20 wide gives 30 + 5 + 10 =
        /// 45.
        /// </summary>
        internal Int32 UnitTextSize
        {
            get
            {
                Rectangle unitSize = MeasureString(unitsText);
                if (isXAxis)
                    return unitSize.Width + unitsTextPaddingX+TextWidth/2;
                else
                    return unitSize.Height + unitsTextPaddingY;
            }
        }

        internal Scale Scale
        {
            get { return scale; }
        }

        internal Double UnitsScale
        {
            get { return unitsScale; }
        }

        #region Preparing for Drawing

        /// <summary>
        /// Maps the range onto the plot rectangle: x starts from min over the width and left edge,
        /// while y is initialised with max and min swapped over the height and top. RenderYAxis
        /// relies on this by treating ToScreen(max) as the smaller screen y.
        /// </summary>
        internal void UpdateScale(Rectangle coordRect)
        {
            if (isXAxis)
                scale.Init(min, max, coordRect.Width, coordRect.Left);
            else
                scale.Init(max, min, coordRect.Height, coordRect.Top);
        }

        /// <summary>
        /// Needs realAxisLocation from CalculateAxesPlacement and the scale from UpdateScale.
        /// Repositions each label against the axis line, restaggers x labels, converts grid values
        /// to pixels and rebuilds the vertex triplets RenderGrid reads, spanning from 0 to
        /// coordRect.Bottom or coordRect.Right.
        /// </summary>
        internal void OnUpdateUi(Rectangle coordRect)
        {
            if (isXAxis)
            {
                foreach (Tic tick in ticks)
                    tick.UpdateLineX(realAxisLocation);
                PaddingXTicText();
            }
            else
            {
                foreach (Tic tick in ticks)
                    tick.UpdateLineY(realAxisLocation);
            }
            scale.ToScreen(gridLines, screenGrid);
            // The vertex array is reallocated only when the grid line count changes; otherwise it
            // is overwritten in place.
            if(screenGridLines.Length != screenGrid.Count*3)
            {
                screenGridLines = new Vector3[screenGrid.Count*3];
            }
            
            if (isXAxis)
            {
               int j = 0;
                int bottom = coordRect.Bottom;
                // Each line yields its start, its end and a repeat of the start, the stride of
                // three that RenderGrid indexes by.
                foreach (int x in screenGrid)
                {
                    screenGridLines[j] = new Vector3(x, 0.0f, 0.0f);
                    j++;
                    screenGridLines[j] = new Vector3(x, bottom, 0.0f);
                    j++;
                    screenGridLines[j] = new Vector3(x, 0.0f, 0.0f);// Dummy
                    j++;
                }

            }
            else
            {
                int j = 0;
                int right = coordRect.Right;
                foreach (int y in screenGrid)
                {
                    screenGridLines[j] = new Vector3(0.0f, y, 0.0f);
                    j++;
                    screenGridLines[j] = new Vector3(right, y, 0.0f);
                    j++;
                    screenGridLines[j] = new Vector3(0.0f, y, 0.0f);// Dummy
                    j++;
                }
            }
        }

        /// <summary>
        /// Groups the triplets by style in a SortedDictionary keyed through GridLineInfo.CompareTo,
        /// so all lines sharing colour, width and style go to one DrawLine call; three gray lines
        /// and one red line give two calls. Triplet i is paired with gridInfo[i], so the styles
        /// must stay in the same order as the values passed to ToScreen.
        /// </summary>
        internal void RenderGrid(IDrawingStrategy drawingStrategy)
        {
            SortedDictionary<GridLineInfo, List<Vector3>> gridLines = new SortedDictionary<GridLineInfo, List<Vector3>>();
            for (int i = 0; i < screenGridLines.GetLength(0) / 3; i++)
            {
                GridLineInfo gridInfo = this.gridInfo[i];
                List<Vector3> points;
                if(!gridLines.TryGetValue(gridInfo, out points))
                {
                    points = new List<Vector3>();
                    gridLines.Add(gridInfo, points);
                }
                points.Add(screenGridLines[3 * i + 0]);
                points.Add(screenGridLines[3 * i + 1]);
                points.Add(screenGridLines[3 * i + 2]);
            }

            foreach(KeyValuePair<GridLineInfo, List<Vector3>> keyValue in gridLines)
            {
                GridLineInfo gridInfo = keyValue.Key;
                // Grid lines of style None are not drawn, as curves of that style are not.
                if (gridInfo.lineStyle == LineStyle.None)
                    continue;
                // A line object is made per group with that group's width and is left in gridLine.
                this.gridLine = Chart.DxDevice.NewLine(keyValue.Key.width);
                Vector3[] points = keyValue.Value.ToArray();
                drawingStrategy.DrawLine(this.gridLine, points, gridInfo.color, gridInfo.lineStyle);
            }
        }

        /// <summary>
        /// The BeginSprite here is matched by EndSprite inside RenderXAxis or RenderYAxis, which
        /// draw the text inside the batch and the axis line after it closes.
        /// </summary>
        internal void RenderAxis(IDrawingStrategy drawingStrategy)
        {
            FontWrapper ticFont = marked ? labelMarkedFontDx : labelNormalFontDx;
            drawingStrategy.BeginSprite();
            if (isXAxis)
                RenderXAxis(drawingStrategy, ticFont);
            else
                RenderYAxis(drawingStrategy, ticFont);
        }
        #endregion


        /// <summary>
        /// Resolves where labels go: the explicit side if it is not Floating, else the axis
        /// placement if it is not Floating, else bottom for x and left for y. E.g. the default side
        /// with a Top x axis gives Top.
        /// </summary>
        internal Placement RealTextPlacementSide
        {
            get
            {
                if (textPlacementSide != Placement.Floating)
                    return textPlacementSide;
                if (axisPlacement != Placement.Floating)
                    return axisPlacement;
                if (isXAxis)
                    return Placement.Bottom;
                return Placement.Left;
            }
        }

        internal Int32 RealAxisLocation
        {
            get { return realAxisLocation; }
        }

        /// <summary>
        /// Stacks label space for axes sharing a side, using running totals passed in by reference:
        /// this axis's textOffset becomes the total so far, and the total grows by TextSize,
        /// padding and paddingXTic. E.g. two left axes with text sizes 30 and 40 and padding 5 get
        /// offsets 0 and 35, with a total of 80. Space is reserved only when the resolved side
        /// matches textPlacement, or axisPlacement when textPlacement is Floating.
        /// </summary>
        internal void CalculateLabelSizes(ref Int32 leftTopLabelsSize, ref Int32 rightBottomLabelsSize,Int32 padding)
        {
            Placement textSide=textPlacement != Placement.Floating?textPlacement:axisPlacement;
            // Runs first so paddingXTic reflects current label overlap; for a y axis with padding
            // on and two or more labels, it is set to 0.
            PaddingXTicText();//Calculate paddingXTic
            if(RealTextPlacementSide==textSide)
            {
                switch (textSide)
                {
                    case Placement.Left:
                    case Placement.Top:
                        textOffset = leftTopLabelsSize;
                        leftTopLabelsSize += TextSize + padding + paddingXTic;
                        break;

                    case Placement.Bottom:
                    case Placement.Right:
                        textOffset = rightBottomLabelsSize;
                        rightBottomLabelsSize += TextSize + padding + paddingXTic;
                        break;
                }
            }
        }

        /// <summary>
        /// Floating puts the line where floatingAxisLocation, clamped into otherAxis's min..max,
        /// falls on otherAxis's scale, so that scale must already be updated; other placements take
        /// the edge values passed in. Text goes to its chosen edge, or follows the axis line when
        /// Floating.
        /// </summary>
        internal void CalculateAxesPlacement(Axis otherAxis, Int32 leftTopValue, Int32 rightBottomValue)
        {
            switch (axisPlacement)
            {
                case Placement.Floating:
                    Double clamped = ZenveNo.MathTools.IaMath.ClosestInRange(floatingAxisLocation, otherAxis.min, otherAxis.max);
                    realAxisLocation = otherAxis.Scale.ToScreen(clamped);
                    break;

                case Placement.Left:
                case Placement.Top:
                    realAxisLocation = leftTopValue; break;

                case Placement.Bottom:
                case Placement.Right:
                    realAxisLocation = rightBottomValue; break;
            }
            switch (textPlacement)
            {
                case Placement.Left:
                case Placement.Top:
                    realTextLocation = leftTopValue; break;

                case Placement.Bottom:
                case Placement.Right:
                    realTextLocation = rightBottomValue; break;

                case Placement.Floating:
                    realTextLocation = realAxisLocation; break;
            }
        }

        #endregion

        /// <summary>
        /// Measures with the marked font whatever Marked is, using top-left alignment.
        /// </summary>
        internal Rectangle MeasureString(String text)
        {
            return parent.DrawingStrategy.MeasureString(labelMarkedFontDx, text, ContentAlignment.TopLeft);
        }

        /// <summary>
        /// Recreates every device resource from the given device under a lock on this axis; both
        /// lines return to width 1.
        /// </summary>
        internal void UpdateDxDevice(DxDevice dxDevice)
        {
            lock (this)
            {
                gridLine = dxDevice.NewLine(1.0f);
                axisLine = dxDevice.NewLine(1.0f);
                labelNormalFontDx = dxDevice.NewFontWrapper(this.labelNormalFont);
                labelMarkedFontDx = dxDevice.NewFontWrapper(this.labelMarkedFont);
            }
        }

        #region Private Methods
        /// <summary>
        /// Draws the labels within the min..max pixel span, then the unit text after the last
        /// label, then the axis line from minPos to maxPos at realAxisLocation. Top labels are
        /// shifted up and bottom-aligned, bottom labels shifted down and top-aligned; any other
        /// side throws.
        /// </summary>
        private void RenderXAxis(IDrawingStrategy drawingStrategy, FontWrapper ticFont)
        {
            Int32 minPos = scale.ToScreen(this.min);
            Int32 maxPos = scale.ToScreen(this.max);

            Int32 ticTextOffsetTotal;
            ContentAlignment alignment;
            switch (RealTextPlacementSide)
            {
                case Placement.Top:
                    ticTextOffsetTotal = -textOffset;
                    alignment = ContentAlignment.BottomCenter;
                    break;

                case Placement.Bottom:
                    ticTextOffsetTotal = textOffset;
                    alignment = ContentAlignment.TopCenter;
                    break;
                
                default:
                    throw new ArgumentException("Only top and bottom can be used for placing y-axis text.");
            }

            Rectangle touse = new Rectangle();
            Int32 ticCounter = 0;
            foreach (Tic tick in ticks)
            {
                // Out-of-range labels still advance ticCounter, keeping it equal to the label's
                // index in ticks and ticTextOffset.
                if (tick.VectorPosition.X < minPos || tick.VectorPosition.X > maxPos)
                {
                    ticCounter++;
                    continue;
                }
                String text = ticks[ticCounter].Text;
                // The measured rectangle is moved to the label's x and onto the text row, plus any
                // stagger; e.g. row 400, offset 5 and stagger 12 add 417 to its y.
                touse = drawingStrategy.MeasureString(ticFont, text, alignment);
                touse.X += (int)tick.VectorPosition.X;
                touse.Y = touse.Y + realTextLocation + ticTextOffsetTotal
                    + (ticTextOffset != null && ticCounter < ticTextOffset.Length ? ticTextOffset[ticCounter] : 0);

                drawingStrategy.DrawText(ticFont, text, alignment, touse, Color.Black);
                ticCounter++;
                // True only after the last label in ticks, so the unit text appears only when that
                // label lies in range.
                if (ticks.Count <= ticCounter)
                {
                    if (unitTextPlacement == UnitTextPlacement.OutsideCoordinate)
                    {
                        touse = drawingStrategy.MeasureString(ticFont, unitsText, alignment);
                        // Outside: the unit text starts 16 pixels right of the last label's
                        // position, on the label row.
                        touse.X = (int)tick.VectorPosition.X + 16;
                        touse.Y += realTextLocation + ticTextOffsetTotal; ;
                        drawingStrategy.DrawText(ticFont, unitsText, ContentAlignment.TopLeft, touse, Color.Black);
                        unitLocation = touse;
                    }
                    else if (unitTextPlacement == UnitTextPlacement.InsideCoordinate)
                    {
                        touse = drawingStrategy.MeasureString(ticFont, unitsText, alignment);
                        // Inside: right-aligned to the axis end less padding; TopRight sits 4
                        // pixels past realAxisLocation in screen y, and the others sit above the
                        // line.
                        switch (UnitTextCorner)
                        {
                            case UnitTextCorner.TopRight:
                                touse.X = maxPos - touse.Width - unitsTextPaddingX;
                                touse.Y = realAxisLocation + 4;
                                break;
                            case UnitTextCorner.BottomRight:
                                touse.X = maxPos - touse.Width - unitsTextPaddingX - 2;
                                touse.Y = realAxisLocation - touse.Height - 4;
                                break;
                            case UnitTextCorner.BottomLeft:
                            case UnitTextCorner.Undef:
                            default:
                                touse.X = maxPos - touse.Width - unitsTextPaddingX;
                                touse.Y = realAxisLocation - touse.Height - ticTextOffsetTotal;
                                break;
                        }

                        drawingStrategy.DrawText(ticFont, unitsText, ContentAlignment.TopLeft, touse, Color.Black);
                        unitLocation = touse;
                    }
                }

            }

           // The sprite batch closes before the axis line is drawn.
           drawingStrategy.EndSprite();
            tempLine[0].X = minPos;
            tempLine[1].X = maxPos;
            tempLine[0].Y = realAxisLocation;
            tempLine[1].Y = realAxisLocation;

            drawingStrategy.DrawLine(axisLine, tempLine, Color.Black, LineStyle.Continuous);
        }

        /// <summary>
        /// minPos is the screen y of max and maxPos that of min, so the span runs from top to
        /// bottom. Left labels end textOffset left of realTextLocation and right labels start
        /// textOffset right of it; Floating or any other side throws.
        /// </summary>
        private void RenderYAxis(IDrawingStrategy drawingStrategy, FontWrapper ticFont)
        {
            Int32 minPos = scale.ToScreen(this.max);
            Int32 maxPos = scale.ToScreen(this.min);

            Int32 ticTextOffsetTotal;
            ContentAlignment alignment;
            switch (RealTextPlacementSide)
            {
                case Placement.Left:
                    ticTextOffsetTotal = textOffset;
                    alignment = ContentAlignment.MiddleRight; break;
                case Placement.Right:
                    ticTextOffsetTotal = -textOffset;
                    alignment = ContentAlignment.MiddleLeft; break;
                case Placement.Floating:
                default:
                    throw new ArgumentException("Only left and right can be used for placing y-axis text.");
            }

            if (ticks.Count > 0)
            {
                Rectangle touse = new Rectangle();
                Int32 ticCounter = 0;
                foreach (Tic tick in ticks)
                {
                    // Skipped labels do not advance ticCounter, so it reaches ticks.Count, and the
                    // unit text is drawn, only when every label lies in range.
                    if (tick.VectorPosition.Y < minPos || tick.VectorPosition.Y > maxPos)
                    {
                        continue;
                    }
                    String text = tick.Text;

                    touse = drawingStrategy.MeasureString(ticFont, text, alignment);
                    touse.X += realTextLocation - ticTextOffsetTotal;
                    touse.Y += (int)tick.VectorPosition.Y;

                    drawingStrategy.DrawText(ticFont, text, alignment, touse, Color.Black);
                    ticCounter++;
                    if (ticks.Count <= ticCounter)
                    {
                        if (unitTextPlacement == UnitTextPlacement.OutsideCoordinate)
                        {
                            touse = drawingStrategy.MeasureString(ticFont, unitsText, alignment);
                            touse.X += realTextLocation - ticTextOffsetTotal;
                            // Outside: the unit text sits just above the top of the axis, at
                            // minPos less its height.
                            touse.Y += minPos - touse.Height;
                            drawingStrategy.DrawText(ticFont, unitsText, ContentAlignment.TopLeft, touse, Color.Black);
                            unitLocation = touse;
                        }
                        else if (unitTextPlacement == UnitTextPlacement.InsideCoordinate)
                        {
                            touse = drawingStrategy.MeasureString(ticFont, unitsText, alignment);
                            // Inside corners shift the text across the line by its width,
                            // textOffset and padding; BottomLeft anchors to maxPos, the top
                            // corners and the default to minPos.
                            switch (UnitTextCorner)
                            {
                                case UnitTextCorner.BottomLeft:
                                    touse.X += realTextLocation - ticTextOffsetTotal + touse.Width + textOffset + (unitsTextPaddingY + 1);
                                    touse.Y += maxPos - touse.Height + 4;
                                    break;
                                case UnitTextCorner.TopLeft:
                                    touse.X += realTextLocation - ticTextOffsetTotal + touse.Width + textOffset + (unitsTextPaddingY + 2);
                                    touse.Y += minPos + touse.Height - 5;
                                    break;
                                case UnitTextCorner.TopRight:
                                    touse.X += realTextLocation - ticTextOffsetTotal - touse.Width - textOffset - (unitsTextPaddingY + 1);
                                    touse.Y += minPos + touse.Height - 5;
                                    break;
                                case UnitTextCorner.Undef:
                                default:
                                    if (RealTextPlacementSide == Placement.Left)
                                        touse.X += realTextLocation - ticTextOffsetTotal + touse.Width + textOffset + axisDistance;
                                    else
                                        touse.X += realTextLocation - ticTextOffsetTotal - touse.Width - textOffset;
                                    touse.Y += minPos + touse.Height;
                                    break;
                            }

                            drawingStrategy.DrawText(ticFont, unitsText, ContentAlignment.BottomRight, touse, Color.Black);
                            unitLocation = touse;
                        }
                    }
                }
            }

            // Reached with or without labels, closing the batch opened in RenderAxis before the
            // line is drawn.
            drawingStrategy.EndSprite();
            tempLine[0].X = realAxisLocation;
            tempLine[1].X = realAxisLocation;
            tempLine[0].Y = minPos;
            tempLine[1].Y = maxPos;

            drawingStrategy.DrawLine(axisLine, tempLine, Color.Black, LineStyle.Continuous);
        }
        #endregion

        /// <summary>
        /// Pixel x of each label for an x axis; an empty list for a y axis.
        /// </summary>
        public IList<Int32> TicXScreenPositions
        {
            get
            {
                IList<Int32> positions = new List<Int32>();
                if (isXAxis)
                {
                    foreach (Tic tic in ticks)
                    {
                        positions.Add(tic.GetXScreenPosition());
                    }
                }
                return positions;
            }
        }

        /// <summary>
        /// Data value of each label for an x axis; an empty list for a y axis.
        /// </summary>
        public IList<Double> TicXPositions
        {
            get
            {
                IList<Double> positions = new List<Double>();
                if (isXAxis)
                {
                    foreach (Tic tic in ticks)
                    {
                        positions.Add(tic.GetPosition());
                    }
                }
                return positions;
            }
        }

        /// <summary>
        /// Staggers crowded x labels: at the first neighbouring pair whose half-widths overlap
        /// (label i's right edge past label i+1's left edge), it sets paddingXTic to 12 and pushes
        /// every second label from i+1 onward down by 12 pixels. E.g. centres 100 and 130 with
        /// widths 40 give 120 &gt; 110, so offsets become 0, 12, 0, 12, and so on. Returns without
        /// change when padding is off or there are fewer than two labels.
        /// </summary>
        private void PaddingXTicText()
        {
            if (!UsePadding) return;

            if (ticks.Count < 2)
                return;
            ticTextOffset = new Int32[ticks.Count];
            for (int i = 0; i < ticTextOffset.Length; i++)
                ticTextOffset[i] = 0;
            // y axes are never staggered: offsets stay zero and no extra space is reserved.
            if (IsXAxis == false)
            {
                paddingXTic = 0;
                return;
            }
            Boolean paddedText = false;
            Int32 paddedIn = 0;
            for (int i = 0; i < ticks.Count - 1; i++)
            {
                // A label at x 0 or less stops the scan, leaving all offsets zero and paddingXTic
                // at its previous value.
                if (ticks[i].VectorPosition.X <= 0)
                    return;

                Int32 m0x = ticks[i].MeasureString.Width;
                Int32 m1x = ticks[i + 1].MeasureString.Width;
                Int32 c0 = (Int32) ticks[i].VectorPosition.X;
                Int32 c1 = (Int32) ticks[i + 1].VectorPosition.X;
                if (c0 + m0x/2 > c1 - m1x/2)
                {
                    
                    paddedText = true;
                    paddedIn = i;
                    paddingXTic = 12;
                    break;
                }
            }
            if (paddedText)
            {
                Boolean textPadding=true;
                for(int i=paddedIn+1;i<ticTextOffset.Length;i++)
                {
                    if(textPadding)
                    {
                        textPadding = false;
                        ticTextOffset[i] = 12;
                    }
                    else
                    {
                        textPadding = true;
                    }
                }
            }

        }

        /// <summary>
        /// Splits the axis span into ratioValue equal parts: |max-min| for linear, or decades
        /// |log10(max/min)| for logarithmic. E.g. 0..100 with 4 gives 25, and 1..1000 logarithmic
        /// with 3 gives 1. A ratio of 0 returns 0 instead of dividing.
        /// </summary>
        internal Double CalculateUnitLength(Double ratioValue)
        {
            if(ratioValue==0.0)
            {
                return 0.0;
            }
            Double diff;
            if (logarithmic)
            {
                diff = Math.Abs(Math.Log10(max / min));
            }
            else
            {
                diff = Math.Abs(max - min);
            }
            return diff / ratioValue;
        }

        /// <summary>
        /// Gray at alpha 50, used when no colour is given and as the initial gridColor.
        /// </summary>
        static Color defaultGridColor = Color.FromArgb(50, Color.Gray);
    }
}
