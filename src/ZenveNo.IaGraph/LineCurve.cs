using System;
using System.Drawing;
using Microsoft.DirectX;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZenveNo.IaGraph
{
    /// <summary>
    /// <see cref="Curve"/> implementation that represents data as
    /// a set of interconnecting lines.
    ///
    /// <para>The appearence of the line may be configured with the <see cref="Color"/>,
    /// <see cref="LineStyle"/> and <see cref="LineWidth"/> properties.</para>
    ///
    /// <para>There is also a <see cref="CurveTextMarker">text marker</see> that can
    /// display text at the closest point to the cursor on the curve</para>
    ///
    /// </summary>
    public class LineCurve : Curve
    {
        /// <summary>
        /// Internal instance that does the actual pain of drawing the lines.
        /// </summary>
        private LineWrapper curveLine;

        /// <summary>
        /// <see cref="IaGraph.CurveTextMarker"/> instance for this curve.
        /// </summary>
        protected internal CurveTextMarker textMarker;

        /// <summary>
        /// Internal backing field for the <see cref="TextMarkerVisible"/> property.
        /// </summary>
        private bool showTextMarker;

        /// <summary>
        /// Provides access to the underlying <see cref="IaGraph.CurveTextMarker"/> object.
        /// </summary>
        public CurveTextMarker CurveTextMarker { get { return textMarker; } }

        /// <summary>
        /// Internal backing field for the <see cref="LineWidth"/> property.     
        /// </summary>
        private float lineWidth = 1.0f;

        /// <summary>
        /// Gets or sets the width of the lines used to represent the data
        /// points in the chart.
        /// </summary>
        public float LineWidth
        {
            get { return lineWidth; }
            set
            {
                lineWidth = value;
                // Setting the width rebuilds the line object through UpdateParent, because the
                // device line is created with a fixed width; assigning the field alone would not
                // change what is drawn.
                UpdateParent(parent);
            }
        }

        /// <summary>
        /// Gets or sets whether the text marker is drawn on the chart or not.
        /// </summary>
        public bool TextMarkerVisible
        {
            get { return showTextMarker; }
            set
            {
                if (showTextMarker != value)
                {
                    showTextMarker = value;
                    // The marker is handed to the chart only while this curve is registered there;
                    // turning it on for a curve the chart does not hold takes the else path and
                    // removes it instead.
                    if (showTextMarker && parent.CurveExist(this))
                    {
                        // Unlocking before the add means a freshly shown marker starts out free to
                        // follow the cursor.
                        textMarker.MarkerLocked = false;
                        this.parent.AddMarker(this.textMarker);
                    }
                    else
                    {
                        this.parent.RemoveMarker(this.textMarker);
                        // MarkerAdded is cleared by hand after removal so that a later show adds
                        // the marker again.
                        this.textMarker.MarkerAdded = false;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of the lines.
        /// </summary>
        public override Color Color
        {
            get { return color; }
            set
            {
                color = value;
                // The text marker follows the curve colour, and its fill is reset to transparent
                // on every colour change, which discards any fill set earlier.
                textMarker.TextColor = value;
                textMarker.FillColor = Color.Transparent;
                uiChanged = true;
            }
        }

        /// <summary>
        /// Internal backing field for the <see cref="LineStyle"/> property.     
        /// </summary>
        private LineStyle lineStyle = LineStyle.Continuous;

        /// <summary>
        /// Gets or sets the line style.
        /// </summary>
        public LineStyle LineStyle
        {
            get { return lineStyle; }
            set { lineStyle = value; }
        }

        /// <summary>
        /// Gets or sets whether the line (not the text markers) is displayed or not.
        /// </summary>
        public bool HideLine
        {
            get { return Hidden; }
            set { Hidden = value; }
        }

        /// <summary>
        /// Array of lines in screen coordinates.
        /// </summary>
        protected internal Vector3[] lines = new Vector3[0];

        /// <summary>
        /// Internal constructor to create a new LineCurve object, meant to be called
        /// only from within the library. Users of the library obtain LineCurve
        /// instances from the parent <see cref="Chart"/>.
        /// </summary>
        internal LineCurve(Chart parent)
            : base(parent, CurveType.Line)
        {
            // The text marker is owned by the curve: it is tagged with it, registered for
            // disposal, and disposed again in DoDispose.
            this.textMarker = new CurveTextMarker(parent, false, false, ContentAlignment.TopCenter);
            textMarker.Tag = this;
            // Starting position in data coordinates, 40.0 on X and -0.5 on Y, until the marker is
            // moved.
            textMarker.Position = new XYPoint(40.0, -0.5);
            textMarker.Text = "Curve text marker";
            textMarker.ShadowSize = 3;
            AddDisposable(textMarker);
        }

        public override CoordinateSystem CoordinateSystem
        {
            get
            {
                return coordinateSystem;
            }
            set
            {
                coordinateSystem = value;
                // The text marker must share the curve's coordinate system, or its position would
                // be converted with a different scale from the line it labels.
                textMarker.CoordinateSystem = value;
            }
        }

        #region Virtual method overrides

        /// <summary>
        /// Updates the user interface, in this case it recalculates the lines
        /// in screen coordinates.
        /// </summary>
        internal override void UpdateUi(IDrawingStrategy drawingStrategy)
        {
            lock (this)
            {
                // The lock keeps Render from reading the lines array while ToScreen refills it
                // through the ref parameter.
                coordinateSystem.ToScreen(dataList, 0.0f, ref lines);
            }
        }

        /// <summary>
        /// Draws the curve.
        /// </summary>
        internal override void Render(IDrawingStrategy drawingStrategy)
        {
            // At least two screen points are needed to form a segment; a style of None skips
            // drawing while the data is still kept up to date.
            if (lines != null && lines.Length > 1 && lineStyle != LineStyle.None)
            {
                lock (this)
                {
                    drawingStrategy.DrawLine(curveLine, lines, color, lineStyle);
                }
            }
        }

        /// <summary>
        /// Updates the object with information about the parent <see cref="Chart"/> object.
        /// </summary>
        /// <param name="parent">The new parent, may be the same as this curve belongs to.</param>
        internal override void UpdateParent(Chart parent)
        {
            // The device is read from the new parent before base.UpdateParent runs, and the line
            // is always recreated so that it belongs to that device.
            DxDevice device = parent.Device;
            base.UpdateParent(parent);
            lock (this)
            {
                curveLine = device.NewLine(lineWidth);
            }
        }

        /// <summary>
        /// Remove the curve line markers.
        /// </summary>
        internal override void RemoveCurveMarkers()
        {
            if (this.parent != null)
            {
                // Only the text marker is removed here; the curve itself stays in the chart.
                this.parent.RemoveMarker(textMarker);
            }
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        protected override void DoDispose()
        {
            base.DoDispose();
            textMarker.Dispose();
            // Clearing lines makes later Render calls skip drawing through their null check.
            lines = null;
        }

        #endregion
    }
}
