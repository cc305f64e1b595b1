/*
 * Draws one vertical bar that compares a TE value with a noise value, either as stacked segments
 * on a scale from lowestVisibleTE upward, or in simple view as one bar sized by how far TE exceeds
 * noise relative to snRatio. SetValues and AddOverlay store the numbers and set the initialized
 * flag. The next paint runs CalcRectangles to lay out the shared rectangle fields, then Redraw
 * fills them with shading, a difference label, a minimum-TE line and an optional narrow overlay
 * strip. Render4Print repeats the layout arithmetic directly on a caller's Graphics. The mouse
 * handlers read the same rectangles so that enter and leave events fire only over the drawn data.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.UI;

namespace ZALNERO.TEOAE.TECommonTestUI
{
    using Extensions;

    public class TEBar : UserControl
    {
        #region Private Type Members
        /// <summary>
        /// Right matches the blue progress brush made in the constructor; progressColor itself
        /// stays unset until the Earside setter runs.
        /// </summary>
        private EarSide earside = EarSide.Right;
        private Color progressColor;
        private Color progressNoiseColor;
        private Color noiseColor = Color.FromArgb(255, Color.Gray);
        private Color passColor = Color.LimeGreen;
        private Pen minTEPen;
        private double teOverlay = 0;
        private double noiseOverlay = 0;
        private bool overlay = false;
        /// <summary>
        /// Width of the overlay strip drawn at the bar's left edge; it is subtracted from the space
        /// the label may use, and is reset to 0 whenever Overlay is turned off.
        /// </summary>
        private float overlayWidth;
        private int offset;
        /// <summary>
        /// Value mapped to the bar's bottom edge; the Offset setter keeps it equal to offset.
        /// </summary>
        private double lowestVisibleTE = 0;
        private Pen gridPen;
        private bool simpleView;
        private bool drawRightGrid = false;
        private bool testInfoVisible;

        /// <summary>
        /// Client-coordinate segments written by CalcRectangles and read by Redraw and
        /// MouseOverData; a zero height hides a segment.
        /// </summary>
        private RectangleF progressRect = new RectangleF();
        private RectangleF progressNoiseRect = new RectangleF();
        private RectangleF noiseRect = new RectangleF();
        private RectangleF screenerRect = new RectangleF();
        private RectangleF labelRect = new RectangleF();

        private Brush progressBrush;
        private Brush progressNoiseBrush;
        private Brush noiseBrush;
        private Brush passBrush;
        private Brush labelBrush;

        private Color overlayColorOAE = Color.FromArgb(60, 60, 60);
        private Color overlayColorNOISE = Color.LightGray;

        private bool initialized;
        #endregion


        #region Private Property Variables
        /// <summary>
        /// Double.MinValue lies below any bottom value, so no segment gets height until SetValues
        /// stores real numbers.
        /// </summary>
        private double noiseValue = Double.MinValue;
        private double teValue = Double.MinValue;
        /// <summary>
        /// Margin of TE over noise needed for Pass, and the margin that fills the whole bar in
        /// simple view; the setter keeps it positive, so the divisions by it never divide by zero.
        /// </summary>
        private double snRatio = 100;
        /// <summary>
        /// -100 means no minimum line, because Redraw draws the line only for values above -100.
        /// </summary>
        private double minTeValue = -100;
        private int gridInterval = -1;
        private bool showProgressBehindNoise = true;
        private bool showBarLabel = true;
        private bool drawLeftGrid = true;
        private bool candrawlabel = true;
        private Font labelfont = new Font("Tahoma", 9.0F, FontStyle.Bold);

        private int index;
        #endregion

        /// <summary>
        /// NoWrap, set in the constructor, keeps the label on one line so its measured width
        /// matches what is drawn.
        /// </summary>
        StringFormat drawFormat = new StringFormat();

        #region Constructor
        public TEBar(int i)
            : base()
        {
            index = i;
            this.Name = "TEBar";


            // AllPaintingInWmPaint, UserPaint and OptimizedDoubleBuffer together give flicker-free
            // painting done wholly in OnPaint; ResizeRedraw repaints on every size change.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // This style must be on before BackColor is set to Transparent on the next line,
            // otherwise WinForms rejects the transparent color.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = System.Drawing.Color.Transparent;

            passBrush = new SolidBrush(passColor);
            noiseBrush = new SolidBrush(noiseColor);
            labelBrush = new SolidBrush(Color.White);
            progressBrush = new SolidBrush(Colors.Blue);
            // The shared lower segment starts in noise gray until Earside or
            // ShowProgressBehindNoise picks a tinted color.
            progressNoiseColor = noiseColor;
            progressNoiseBrush = new SolidBrush(progressNoiseColor);

            drawFormat.FormatFlags = StringFormatFlags.NoWrap;

            // InitializeComponent sets Maximum 100 and Minimum 0, the scale span that every height
            // calculation divides by.
            InitializeComponent();
        }

        #endregion Constructor


        #region InitializeComponent
        private void InitializeComponent()
        {
            this.BackColor = Color.Transparent;
            this.Font = Fonts.Normal;

            this.Margin = new Padding(0, 0, 0, 0);

            this.Maximum = 100;
            this.Minimum = 0;
        }
        #endregion InitializeComponent


        #region Propreties
        /// <summary>
        /// Picks red for Left and blue for Right, and a matching dark tint for the shared lower
        /// segment when showProgressBehindNoise is on; any other side keeps the old progress color
        /// and resets the shared segment to noise gray. It makes new brushes but does not
        /// invalidate, so the change shows on the next paint.
        /// </summary>
        public EarSide Earside
        {
            get { return earside; }

            set
            {
                earside = value;
                progressNoiseColor = noiseColor;

                if (earside == EarSide.Left)
                {
                    progressColor = Color.FromArgb(255, Colors.Red);

                    if (showProgressBehindNoise)
                        progressNoiseColor = Color.FromArgb(255, 120, 80, 80);


                }
                if (earside == EarSide.Right)
                {
                    progressColor = Color.FromArgb(255, Colors.Blue);

                    if (showProgressBehindNoise)
                        progressNoiseColor = Color.FromArgb(255, 80, 80, 120);
                }
                progressBrush = new SolidBrush(progressColor);
                progressNoiseBrush = new SolidBrush(progressNoiseColor);
            }
        }

        public Int32 Maximum { get; set; }
        public Int32 Minimum { get; set; }

        /// <summary>
        /// Mirrors the tint choice in Earside; when turned on for a side that is neither Left nor
        /// Right, the shared segment keeps whatever color it had.
        /// </summary>
        public Boolean ShowProgressBehindNoise
        {
            get { return showProgressBehindNoise; }
            set
            {
                showProgressBehindNoise = value;

                if (!value)
                    progressNoiseColor = noiseColor;
                else
                {
                    if (earside == EarSide.Left)
                    {
                        progressNoiseColor = Color.FromArgb(255, 120, 80, 80);
                    }
                    else if (earside == EarSide.Right)
                    {
                        progressNoiseColor = Color.FromArgb(255, 80, 80, 120);

                    }// else leave it the same
                }
                progressNoiseBrush = new SolidBrush(progressNoiseColor);
            }
        }

        /// <summary>
        /// Clearing overlayWidth gives the label the full width again, and Invalidate repaints
        /// without the strip.
        /// </summary>
        public Boolean Overlay
        {
            get { return overlay; }
            set
            {
                overlay = value;
                if (!overlay) overlayWidth = 0;

                Invalidate();
            }
        }

        public Boolean ShowBarLabel
        {
            get { return showBarLabel; }
            set
            {
                showBarLabel = value;
            }
        }

        /// <summary>
        /// Result of the label fit test from the most recent draw or print; it is stale until one
        /// of them runs.
        /// </summary>
        public Boolean CanDrawLabel
        {
            get { return candrawlabel; }
        }

        public Double NoiseValue
        {
            get { return noiseValue; }
        }

        public Double TeValue
        {
            get { return teValue; }
        }

        /// <summary>
        /// Moves the bottom of the scale as well; with Offset -20 and Maximum 100 the bar spans -20
        /// to 80.
        /// </summary>
        public Int32 Offset
        {
            get { return offset; }
            set
            {
                offset = value;
                lowestVisibleTE = (Double)value;
            }
        }

        public Double MinTEValue
        {
            get { return minTeValue; }
            set { minTeValue = value; }
        }

        public Boolean DrawRightGrid
        {
            get { return drawRightGrid; }
            set { drawRightGrid = value; }
        }

        public Boolean DrawLeftGrid
        {
            get { return drawLeftGrid; }
            set { drawLeftGrid = value; }
        }

        public Double SNRatio
        {
            get { return snRatio; }
            set
            {
                if (value > 0)
                    snRatio = value;
            }
        }

        public Boolean SimpleView
        {
            get { return simpleView; }
            set { simpleView = value; }
        }

        /// <summary>
        /// False until SetValues or AddOverlay has run. Example: TE 25, noise 15, snRatio 6 and
        /// minimum -100 give 10 &gt;= 6 and 25 &gt;= -100, so Pass is true.
        /// </summary>
        public Boolean Pass
        {
            get
            {
                if (!initialized) return false;

                return (((this.TeValue - this.NoiseValue) >= this.snRatio) && (TeValue >= minTeValue));
            }
        }

        /// <summary>
        /// Write-only; Redraw draws the minimum line with this pen, so it has to be set before a
        /// minimum above -100 is given.
        /// </summary>
        public Pen MinTEPen
        {
            set { minTEPen = value; }
        }

        public Int32 GridInterval
        {
            get { return gridInterval; }
            set { gridInterval = value; }
        }
        public Pen GridPen
        {
            get { return gridPen; }
            set { gridPen = value; }
        }
        #endregion


        #region Public Methods

        /// <summary>
        /// No repaint is requested here; the stored values appear once the caller invalidates or
        /// the control paints for another reason.
        /// </summary>
        public void SetValues(double te, double noise)
        {
            teValue = te; noiseValue = noise;

            // set this flag after the control is properly layed out
            initialized = true;

        }


        /// <summary>
        /// The overlay values are only drawn while Overlay is true; this call also sets
        /// initialized, which unlocks Pass and CalcRectangles.
        /// </summary>
        public void AddOverlay(double te, double noise)
        {

            teOverlay = te; noiseOverlay = noise;

            // set this flag after the control is properly layed out
            initialized = true;

        }


        /// <summary>
        /// Draws at the control's Location shifted by the target rectangle's location, using the
        /// control's own size, so one page can hold several bars at their on-screen positions.
        /// </summary>
        public void Render4Print(Graphics content, Rectangle rectangle)
        {
            Point p = this.Location;
            p.Offset(rectangle.Location);

            Rectangle bounds = new Rectangle(p, this.Size);

            float upmargin;
            if (simpleView)
            {
                // Simple view reserves the top 10 percent. Example: height 200 leaves 180; TE 30,
                // noise 20 and snRatio 20 give prg 50, h 90 and ph 90, so the bar starts 110 below
                // the top and is 90 tall.
                upmargin = bounds.Height * 0.10f;
                bounds.Height -= (int)upmargin;

                // Math.Min caps the bar at 100 percent and the int cast truncates; zero or a
                // negative margin draws nothing and also skips the label.
                int prg = (int)Math.Min(100, 100 * (TeValue - NoiseValue) / (snRatio));
                if (prg <= 0) return;

                double h = prg * bounds.Height / 100d;
                double ph = bounds.Height - h;
                bounds.Y += ((int)ph + (int)upmargin);
                bounds.Height -= (int)ph;

                if (Pass) content.FillPath(passBrush, GetRectanglePath(bounds));
                else content.FillPath(progressBrush, GetRectanglePath(bounds));

                return;
            }


            // This path divides by Maximum alone, while CalcRectangles divides by Maximum -
            // Minimum; the two agree while Minimum is 0.
            float progress = (float)(NoiseValue - lowestVisibleTE);
            progress /= (float)Maximum;

            double height = progress * bounds.Height;
            double rest = bounds.Height - height;

            Rectangle noise = new Rectangle(bounds.X, bounds.Y + (int)rest, bounds.Width, bounds.Height - (int)rest);

            if (progress > 0)
                content.FillPath(noiseBrush, GetRectanglePath(noise));

            float teProgress = (float)(TeValue - lowestVisibleTE);
            teProgress /= (float)Maximum;

            height = teProgress * bounds.Height;
            rest = bounds.Height - height;

            // The TE rectangle is stacked on top of the noise one. Example: height 200, bottom 0,
            // Maximum 100, noise 20 and TE 50 give a noise rectangle at 160 with height 40, and a
            // TE rectangle at 100 with height 200 - 100 - 40 = 60.
            Rectangle oae = new Rectangle(bounds.X, bounds.Y + (int)rest, bounds.Width, bounds.Height - (int)rest - noise.Height);

            // When noise is at or below the bottom, the noise rectangle has no real height, so the
            // TE rectangle is measured from the bottom instead.
            if (progress <= 0)
            {
                oae = new Rectangle(bounds.X, bounds.Y + (int)rest, bounds.Width, bounds.Height - (int)rest);
            }

            if (teProgress > 0 && TeValue > NoiseValue)
                content.FillPath(progressBrush, GetRectanglePath(oae));

            // Cleared here so that PrintOverlay sets the strip width only when an overlay is
            // printed.
            overlayWidth = 0;
            if (overlay) PrintOverlay(content, bounds);


            labelRect.Height = 0f;
            if (TeValue > Offset || NoiseValue > Offset)
            {
                labelRect.Height = 20;

                if (TeValue > NoiseValue)
                    labelRect.Location = new PointF(bounds.X, (float)(oae.Location.Y + 1));
                else
                    labelRect.Location = new PointF(bounds.X, (float)(noise.Location.Y + 1));

                // Redraw rounds each value to one decimal before subtracting and this path does
                // not, so the printed difference is computed from the raw values.
                string labelText = (TeValue - NoiseValue).ToString(1);
                float width = content.MeasureString(labelText, labelfont).Width;

                // The label must fit beside the overlay strip; the result is also exposed through
                // CanDrawLabel.
                candrawlabel = (width <= this.Width - overlayWidth);

                if (candrawlabel)
                {
                    // Shifting X by the free width right-aligns the text within the control's
                    // width.
                    float diff = this.Width - width;
                    labelRect.X += diff;
                    
                    if(showBarLabel)
                        content.DrawString(labelText, labelfont, labelBrush, labelRect, drawFormat);

                    // Refresh repaints the on-screen control right away.
                    Refresh();
                }
                else
                    labelRect.Height = 0;
            }

        }
        #endregion


        #region Protected Methods
        /// <summary>
        /// OnPaint recomputes the layout as well; this keeps the rectangles current for
        /// MouseOverData between paints.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            CalcRectangles();
        }

        /// <summary>
        /// MouseEnter is raised only when the pointer is over the drawn data; testInfoVisible stops
        /// a second raise, and OnMouseMove may raise it later instead.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            if (MouseOverData() && !testInfoVisible)
            {
                this.testInfoVisible = true;
                base.OnMouseEnter(e);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            testInfoVisible = false;
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Turns plain movement into MouseEnter and MouseLeave events as the pointer crosses the
        /// top of the data, and passes MouseMove on only while the pointer is inside the data.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (MouseOverData() && !testInfoVisible)
            {
                this.testInfoVisible = true;
                base.OnMouseEnter(e);
            }
            else if (testInfoVisible && !MouseOverData())
            {
                this.testInfoVisible = false;
                base.OnMouseLeave(e);
            }
            else
            {
                if (testInfoVisible) base.OnMouseMove(e);
            }
        }

        /// <summary>
        /// Only the vertical position is tested: the pointer counts as over the data once it is
        /// below the top of the uppermost visible segment.
        /// </summary>
        private Boolean MouseOverData()
        {
            // Both values at or below the bottom means nothing is drawn.
            if (NoiseValue <= lowestVisibleTE && TeValue <= lowestVisibleTE) return false;

            // In simple view a margin of zero or less draws no bar.
            if (NoiseValue >= TeValue && simpleView) return false;

            RectangleF rect = progressRect;
            if (simpleView) rect = screenerRect;
            else if (TeValue < NoiseValue)
            {
                rect = noiseRect;
            }

            Rectangle area = new Rectangle((int)(rect.Location.X), (int)rect.Location.Y, (int)rect.Width, (int)rect.Height);
            // Control.MousePosition is in screen coordinates, so the client rectangle is converted
            // before the comparison.
            Rectangle screen = RectangleToScreen(area);

            if (Control.MousePosition.Y > screen.Y)
                return true;

            return false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.HighSpeed;

            // Rebuilding the layout on every paint is what makes new values from SetValues appear.
            CalcRectangles();
            Redraw(e.Graphics);
        }

        /// <summary>
        /// Shades a rectangle as a rounded column: the left half fades from translucent black to
        /// white and the right half back to black.
        /// </summary>
        private void DrawGradient(Graphics g, RectangleF rectangle)
        {
            // RectangleF.IsEmpty is true for zero or negative height, so the hidden segments
            // CalcRectangles leaves are skipped.
            float width = rectangle.Width / 2;
            if (rectangle.IsEmpty) return;

            using (Brush br0 = new LinearGradientBrush(new PointF(rectangle.X, 0f),
                new PointF(width + rectangle.X, 0f), Color.FromArgb(60, Color.Black),
                Color.FromArgb(60, Color.White)))
            {
                g.FillPath(br0, GetRectanglePath(new RectangleF(rectangle.X, rectangle.Y, width, rectangle.Height)));
            }

            using (Brush br1 = new LinearGradientBrush(new PointF(width - 0.5f + rectangle.X, 0f),
                new PointF(rectangle.Width + rectangle.X, 0f), Color.FromArgb(60, Color.White),
                Color.FromArgb(60, Color.Black)))
            {
                g.FillPath(br1, GetRectanglePath(new RectangleF(rectangle.X + width, rectangle.Y, width, rectangle.Height)));
            }
        }

        /// <summary>
        /// Maps a value to a client y coordinate with the bottom value at the bottom edge. Example:
        /// height 200, bottom 0, span 100 and value 25 give 200 - 50 = 150.
        /// </summary>
        private float GetPositionFromValue(double value)
        {
            double relative = (value - lowestVisibleTE) / (Maximum - Minimum);
            float pos;

            Rectangle clientArea = this.ClientRectangle;
            pos = (float)(clientArea.Height - ((this.ClientRectangle.Height * relative)));

            return pos;
        }

        private void Redraw(Graphics g)
        {
            // Simple view paints one bar, green on Pass and otherwise the side color, with no
            // label or lines.
            if (simpleView)
            {
                if (Pass)
                    g.FillPath(passBrush, GetRectanglePath(screenerRect));
                else
                    g.FillPath(progressBrush, GetRectanglePath(screenerRect));

                DrawGradient(g, screenerRect);
                return;
            }

            // Draws the shared lower segment, the TE part above noise and the noise part above TE;
            // at most two have height in any layout.
            g.FillPath(progressBrush, GetRectanglePath(progressRect));
            DrawGradient(g, progressRect);

            g.FillPath(progressNoiseBrush, GetRectanglePath(progressNoiseRect));
            DrawGradient(g, progressNoiseRect);

            g.FillPath(noiseBrush, GetRectanglePath(noiseRect));
            DrawGradient(g, noiseRect);


            if (TeValue > Offset || NoiseValue > Offset)
            {
                double te = Math.Round(TeValue, 1);
                double noise = Math.Round(NoiseValue, 1);
                string labelText = (te - noise).ToString(1);
                float width = g.MeasureString(labelText, labelfont).Width;
                // overlayWidth still holds the width from the previous paint here, because
                // DrawOverlay runs later in this method.
                candrawlabel = (width <= this.Width - overlayWidth);

                if (candrawlabel)
                {
                    float diff = this.Width - width;
                    // labelRect.X comes from CalcRectangles; adding the free width right-aligns
                    // the text.
                    labelRect.X += diff;

                    if (showBarLabel)
                        g.DrawString(labelText, labelfont, labelBrush, labelRect, drawFormat);
                }
            }


            // The line is drawn only for a minimum set above -100 and below the current TE value.
            if (minTeValue > -100 && minTeValue < teValue)
            {
                // Fraction of the height measured from the top. Example: Maximum 100, Minimum 0,
                // offset 0, minimum 20 and height 200 give 0.8 and y 160, the same as
                // GetPositionFromValue(20).
                float pos = (float)(Maximum - minTeValue + this.offset) / (Maximum - Minimum);

                int y = (int)(this.Height * pos);

                g.DrawLine(minTEPen, new Point(0, y), new Point(this.Width, y));
            }

            if (overlay)
            {
                // The strip is drawn last so it lies on top of the bar segments.
                overlayWidth = 0;
                DrawOverlay(g);
            }
        }

        private void DrawOverlay(Graphics g)
        {
            // Overlay TE values below -60 draw no strip.
            if (teOverlay < -60)
                return;

            float teOverlayPos = GetPositionFromValue(teOverlay);
            float noiseOverlayPos = GetPositionFromValue(noiseOverlay);
            float zero = GetPositionFromValue(lowestVisibleTE);

            // At most 8 pixels, or a third of the bar width for narrow bars, placed at the left
            // edge of the bar.
            overlayWidth = Math.Min(8, noiseRect.Width / 3);

            // Dark part from the overlay TE down to the overlay noise, light part from the overlay
            // noise down to the bottom. Example: height 200, bottom 0, TE 50 and noise 20 give
            // dark from 100 to 160 and light from 160 to 200.
            float height = noiseOverlayPos - teOverlayPos;
            if (height > 0)
            {
                RectangleF noise = new RectangleF(noiseRect.Left, noiseOverlayPos - height, overlayWidth, height);
                g.FillPath(new SolidBrush(overlayColorOAE), GetRectanglePath(noise));
            }

            height = zero - noiseOverlayPos;
            if (height > 0)
            {
                RectangleF oae = new RectangleF(noiseRect.Left, zero - height, overlayWidth, height);
                g.FillPath(new SolidBrush(overlayColorNOISE), GetRectanglePath(oae));
            }
        }
        /// <summary>
        /// Print version of the overlay strip: a light noise part from the bottom, then a black TE
        /// part stacked on it, which is drawn only while the bar's own TE exceeds its noise.
        /// </summary>
        private void PrintOverlay(Graphics g, Rectangle rect)
        {
            overlayWidth = Math.Min(8, rect.Width / 3);

            float progress = (float)(noiseOverlay - lowestVisibleTE) / Maximum;
            // Noise at or below the bottom prints no strip, not even the TE part.
            if (progress <= 0) return;

            double height = progress * rect.Height;
            double rest = rect.Height - height;

            Rectangle noise = new Rectangle(rect.X, rect.Y + (int)rest, (int)overlayWidth, rect.Height - (int)rest);

            g.FillPath(new SolidBrush(overlayColorNOISE), GetRectanglePath(noise));


            progress = (float)(teOverlay - lowestVisibleTE) / Maximum;

            if (progress <= 0) return;

            height = progress * rect.Height;
            rest = rect.Height - height;

            // Subtracting the noise strip height makes this part end where the noise strip starts.
            Rectangle oae = new Rectangle(rect.X, rect.Y + (int)rest, (int)overlayWidth, rect.Height - (int)rest - noise.Height);

            if (TeValue > NoiseValue)
                g.FillPath(new SolidBrush(Color.Black), GetRectanglePath(oae));

        }

        #endregion


        #region Private Methods
        /// <summary>
        /// Builds a new single-rectangle path for each fill.
        /// </summary>
        private GraphicsPath GetRectanglePath(RectangleF rect)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(rect);

            return path;
        }
        /// <summary>
        /// Applies the same two-half gradient shading as DrawGradient, as an overload of
        /// DrawOverlay that takes a rectangle.
        /// </summary>
        private void DrawOverlay(Graphics g, RectangleF rectangle)
        {
            float width = rectangle.Width / 2;
            if (rectangle.IsEmpty) return;

            using (Brush br0 = new LinearGradientBrush(new PointF(rectangle.X, 0f),
                new PointF(width + rectangle.X, 0f), Color.FromArgb(60, Color.Black),
                Color.FromArgb(60, Color.White)))
            {
                g.FillPath(br0, GetRectanglePath(new RectangleF(rectangle.X, rectangle.Y, width, rectangle.Height)));
            }

            using (Brush br1 = new LinearGradientBrush(new PointF(width - 0.5f + rectangle.X, 0f),
                new PointF(rectangle.Width + rectangle.X, 0f), Color.FromArgb(60, Color.White),
                Color.FromArgb(60, Color.Black)))
            {
                g.FillPath(br1, GetRectanglePath(new RectangleF(rectangle.X + width, rectangle.Y, width, rectangle.Height)));
            }
        }

        private void CalcRectangles()
        {
            RectangleF clientArea = this.ClientRectangle;
            // Skipped while the control has no area, Tag is null or empty, or no values are set;
            // the rectangles keep their previous layout and are painted as before.
            if (clientArea.Height <= 0 || clientArea.Width <= 0 || Tag == null || Tag.ToString().Length < 1 || !initialized)
                return;

            float relative, pos, height, width;
            width = clientArea.Width;

            // X positions are not set here for the three stacked segments, so they stay at 0.
            progressNoiseRect.Width = progressRect.Width = noiseRect.Width = screenerRect.Width = labelRect.Width = width;

            if (simpleView)
            {
                // Simple view reserves the top 10 percent. Example: height 200 leaves 180; a
                // margin of half of snRatio gives a 90-pixel bar placed at 180 - 90 + 20 = 110, so
                // it ends at the bottom edge.
                float up = clientArea.Height * 0.1f;
                clientArea.Height -= up;

                float margin = clientArea.Width * 0.1f;
                clientArea.Width = clientArea.Width - 2 * margin;

                progressNoiseRect.Height = progressRect.Height = noiseRect.Height = screenerRect.Height = 0;

                int prg = (int)Math.Min(100, 100 * (TeValue - NoiseValue) / (snRatio));
                // A margin of zero or less leaves every segment at zero height, so Redraw paints
                // nothing.
                if (prg <= 0) return;

                relative = (float)((double)prg / 100d);
                height = clientArea.Height * relative;

                screenerRect.Location = new PointF(clientArea.X + margin, clientArea.Height - height + up);

                screenerRect.Height = height;

                return;
            }
            screenerRect.Height = 0;

            // The shared segment runs from the bottom up to the lower of the two values, and only
            // when both are above the bottom. Example: height 200, span 100, noise 20 and TE 50
            // give height 40 at y 160.
            progressNoiseRect.Height = 0;
            if (NoiseValue > lowestVisibleTE && TeValue > lowestVisibleTE)
            {
                if (TeValue < NoiseValue && TeValue > lowestVisibleTE)
                    relative = (float)(TeValue - lowestVisibleTE) / (Maximum - Minimum);

                else if (TeValue >= NoiseValue && NoiseValue > lowestVisibleTE)
                    relative = (float)(NoiseValue - lowestVisibleTE) / (Maximum - Minimum);
                else
                    relative = 0;

                height = clientArea.Height * relative;
                progressNoiseRect.Location = new PointF(progressNoiseRect.X, clientArea.Height - height);
                progressNoiseRect.Height = height;
            }

            progressRect.Height = 0;
            // TE above noise sits on the shared segment, so this step must follow the one above.
            // Continuing the example: 30 / 100 gives height 60 at y 160 - 60 = 100.
            if (TeValue > NoiseValue && TeValue > lowestVisibleTE)
            {
                if (NoiseValue > lowestVisibleTE)
                    relative = (float)(TeValue - NoiseValue) / (Maximum - Minimum);
                else
                    relative = (float)(TeValue - lowestVisibleTE) / (Maximum - Minimum);

                height = clientArea.Height * relative;

                if (NoiseValue > lowestVisibleTE)
                    progressRect.Location = new PointF(progressRect.X, progressNoiseRect.Location.Y - height);
                else
                    progressRect.Location = new PointF(progressRect.X, clientArea.Height - height);
                progressRect.Height = height;
            }

            noiseRect.Height = 0;
            // Noise above TE is stacked the same way; when TE is not visible, the noise part
            // starts at the bottom.
            if (TeValue < NoiseValue && NoiseValue > lowestVisibleTE)
            {
                if (TeValue > lowestVisibleTE)
                    relative = (float)(NoiseValue - TeValue) / (Maximum - Minimum);
                else
                    relative = (float)(NoiseValue - lowestVisibleTE) / (Maximum - Minimum);

                height = clientArea.Height * relative;

                if (TeValue > lowestVisibleTE)
                    noiseRect.Location = new PointF(noiseRect.X, progressNoiseRect.Location.Y - height);
                else
                    noiseRect.Location = new PointF(noiseRect.X, clientArea.Height - height);
                noiseRect.Height = height;
            }

            // The label sits one pixel below the top of the uppermost segment, or of the shared
            // one when the values are equal, and keeps zero height when labels are off.
            labelRect.Height = 0;
            if (showBarLabel)
            {
                if (TeValue > Offset || NoiseValue > Offset)
                {
                    labelRect.Height = 20;

                    if (TeValue > NoiseValue)
                        labelRect.Location = new PointF(clientArea.X, progressRect.Location.Y + 1);
                    else if (TeValue < NoiseValue)
                        labelRect.Location = new PointF(clientArea.X, noiseRect.Location.Y + 1);
                    else
                        labelRect.Location = new PointF(clientArea.X, progressNoiseRect.Location.Y + 1);
                }
            }
        }
        #endregion Private Methods
    }
}
