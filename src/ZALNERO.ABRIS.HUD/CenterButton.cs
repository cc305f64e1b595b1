using System;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace ZALNERO.ABRIS.HUD
{
    /// <summary>
    /// Represents the CenterButton Control
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    [Designer(typeof(HorizontalSizeDesigner))]

    public class CenterButton : System.Windows.Forms.Control
    {
        #region private constants (default values)
        private const int defaultWidth = 73;
        private const int defaultHeight = 57;
        private const string defaultSize = "73, 57";
        private const int defaultArrowHeight = 8;
        private const int defaultArrowWidth = 7;
        private const int defaultCheckHeight = 24;
        private const int defaultCheckWidth = 15;
        #endregion
        #region private variables
        private bool buttonLeftOver;
        private bool buttonLeftDown;

        private bool buttonRightOver;
        private bool buttonRightDown;

        private Rectangle buttonLeftRect;
        private Rectangle buttonRightRect;

        private Rectangle arrowLeftRect;
        private Rectangle arrowRightRect;

        private bool buttonRightEnabled;
        private bool buttonLeftEnabled;

        private bool lastLeftEnable;
        private bool lastRightEnable;
        #endregion
        #region default colors

        private static readonly Color upperColor = Color.FromArgb(210, 225, 228);
        private static readonly Color lowerColor = Color.FromArgb(170, 197, 203);
        private static readonly Color defaultForeColor = ZenveNo.UI.Colors.GreenDarkB;

        private static readonly Color whiteTransparent = Color.FromArgb(80, 255, 255, 255);
        private static readonly Color blackTransparent = Color.FromArgb(60, 0, 0, 0);

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="CenterButton"/> is enabled.
        /// Note: changing this property overwrites <see cref="ButtonRightEnabled"/> and <see cref="ButtonLeftEnabled"/>.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        public new bool Enabled
        {
            // Reads the current state of both halves.
            get { return buttonRightEnabled && buttonLeftEnabled; }
            set 
            {
                // Hides Control.Enabled, so the base control stays enabled and keeps receiving
                // mouse input. Disabling works only through the per-half checks before each event
                // is raised.
                if (value)
                {
                    // Re-enabling restores only the halves whose last
                    // ButtonLeftEnabled/ButtonRightEnabled setting was true. Those last* fields
                    // start true and change only through those two properties, so until they are
                    // set, Enabled = true re-enables both halves.
                    if (lastRightEnable) buttonRightEnabled = value;
                    if (lastLeftEnable) buttonLeftEnabled = value;
                }
                else
                {
                    buttonRightEnabled = false;
                    buttonLeftEnabled = false;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [button right enabled].
        /// </summary>
        /// <value><c>true</c> if [button right enabled]; otherwise, <c>false</c>.</value>
        [DefaultValue(true)]
        [Browsable(true)]
        [Description("Gets or sets a value indicating whether [button right enabled].")]
        [Category("Appearance")]
        public bool ButtonRightEnabled
        {
            get { return buttonRightEnabled; }
            set
            {
                // Also records the value as the state that Enabled = true restores later.
                buttonRightEnabled = value;
                lastRightEnable = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [button left enabled].
        /// </summary>
        /// <value><c>true</c> if [button left enabled]; otherwise, <c>false</c>.</value>
        [Description("Gets or sets a value indicating whether [button left enabled].")]
        [DefaultValue(true)]
        [Browsable(true)]
        [Category("Appearance")]
        public bool ButtonLeftEnabled
        {
            get { return buttonLeftEnabled; }
            set
            {
                buttonLeftEnabled = value;
                lastLeftEnable = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The DefaultValue string must match defaultWidth and defaultHeight, or the designer
        /// serializes the default size as a change.
        /// </summary>
        [Browsable(true)]
        [Category("Layout")]
        [Description("The size of the control")]
        [DefaultValue(typeof(System.Drawing.Size), CenterButton.defaultSize)]
        public new System.Drawing.Size Size
        {
            get { return base.Size; }
            set { base.Size = value; }
        }
        private GraphicsPath buttonPath = new GraphicsPath();

	#endregion

        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CenterButton"/> class.
        /// </summary>
        public CenterButton()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ContainerControl, false);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            InitializeComponent();
        }

        #endregion

        private void InitializeComponent()
        {
            this.BackColor = Color.Transparent;
            this.Text = "StoreButton";
            this.Width = defaultWidth;
            this.Height = defaultHeight;
            buttonRightEnabled = true;
            buttonLeftEnabled = true;
            lastRightEnable = true;
            lastLeftEnable = true;
        }
        #region Events
        #region public declarations

        /// <summary>
        /// Delegate declaration for the buttonLeftClick event handler
        /// </summary>
        [Category("Action")]
        public event MouseEventHandler ButtonLeftClick;

        /// <summary>
        /// Delegate declaration for the buttonRightClick event handler
        /// </summary>
        [Category("Action")]
        public event MouseEventHandler ButtonRightClick;

        #endregion

        /// <summary>
        /// Delegate declaration for the buttonLeftDown event handler
        /// </summary>
        [Category("Mouse")]
        public event System.Windows.Forms.MouseEventHandler ButtonLeftDown;

        /// <summary>
        /// Delegate declaration for the buttonLeftUp event handler
        /// </summary>
        [Category("Mouse")]
        public event System.Windows.Forms.MouseEventHandler ButtonLeftUp;

        /// <summary>
        /// Delegate declaration for the buttonRightDown event handler
        /// </summary>
        [Category("Mouse")]
        public event System.Windows.Forms.MouseEventHandler ButtonRightDown;

        /// <summary>
        /// Delegate declaration for the buttonRightUp event handler
        /// </summary>
        [Category("Mouse")]
        public event System.Windows.Forms.MouseEventHandler ButtonRightUp;

        #endregion

        #region protected functions
        /// <summary>
        /// Raises the <see cref="System.Windows.Forms.Control.Resize"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnResize(EventArgs e)
        {
            this.CalcRectangles();
            base.OnResize(e);
        }

        /// <summary>
        /// Raises the <see cref="OnMouseMove"/> event.
        /// </summary>
        /// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            this.buttonLeftOver = buttonLeftRect.Contains(e.Location);
            this.buttonRightOver = buttonRightRect.Contains(e.Location);
            base.OnMouseMove(e);
            this.Invalidate();
        }

        /// <summary>
        /// Raises the <see cref="OnMouseDown"/> event.
        /// </summary>
        /// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Press state is taken only from the left mouse button. Other buttons leave the
                // flags as they were, which is false after any release.
                buttonLeftDown = this.buttonLeftRect.Contains(e.Location);
                buttonRightDown = this.buttonRightRect.Contains(e.Location);
            }

            // The press flag is set even on a disabled half. Only the event is suppressed, and
            // CalcColor still shows the disabled colour because it tests enabled first.
            if (buttonLeftDown && ButtonLeftDown != null && this.buttonLeftEnabled)
            {
                ButtonLeftDown(this, e);
            }
            if (buttonRightDown && ButtonRightDown != null && this.buttonRightEnabled)
            {
                ButtonRightDown(this, e);
            }
            base.OnMouseDown(e);
            this.Invalidate();
        }

        ///<summary>
        ///Raises the <see cref="System.Windows.Forms.Control.MouseUp"/> event.
        ///</summary>
        ///<param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Click is raised on release wherever the pointer is, even outside the half, because
            // only the press flag is tested. Click is raised before Up.
            if (buttonLeftDown)
            {
                if (ButtonLeftClick != null && this.buttonLeftEnabled)
                {
                    ButtonLeftClick(this, e);
                }
                if (ButtonLeftUp != null && this.buttonLeftEnabled)
                {
                    ButtonLeftUp(this, e);
                }
            }
            if (buttonRightDown)
            {
                if (ButtonRightClick != null && this.buttonRightEnabled)
                {
                    ButtonRightClick(this, e);
                }
                if (ButtonRightUp != null && this.buttonRightEnabled)
                {
                    ButtonRightUp(this, e);
                }
            }

            // Cleared after the events are raised, so each press produces at most one Click/Up
            // pair. The halves do not overlap, so only one side is ever pressed.
            buttonLeftDown = buttonRightDown = false;
            
            base.OnMouseUp(e);
            Invalidate();
        }

        /// <summary>
        /// Raises the <see cref="System.Windows.Forms.Control.MouseLeave"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            this.buttonLeftOver = this.buttonRightOver = false;
            base.OnMouseLeave(e);
            this.Invalidate();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Paint"/> event.
        /// </summary>
        /// <param name="pevent">A <see cref="T:System.Windows.Forms.PaintEventArgs"/> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            Graphics g = pevent.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // Calls the base background painting directly because the override below is empty.
            // With a transparent BackColor, this draws the parent behind the rounded path.
            base.OnPaintBackground(pevent);
            this.PaintBackground(g);
            // Order matters: the divider is drawn over the fill, and the translucent reflex is
            // drawn last so it also lightens the arrows in the upper half.
            this.PaintArrows(g);
            this.PaintDevider(g);
            this.PaintReflex(g);
        }
        ///<summary>
        ///Suppresses the default background painting; the background is painted in <see cref="OnPaint"/>.
        ///</summary>
        ///<param name="pevent">A <see cref="PaintEventArgs"/> that contains the event data.</param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }
        #endregion

        #region private drawing helper
        private void PaintDevider(Graphics g)
        {
            // For the default width 73, middleX = 36. A light line is drawn at x 36 and a dark
            // line at x 35.
            int middleX = this.Width / 2;
            using (Pen whiteTransp = new Pen(whiteTransparent))
            {
                g.DrawLine(whiteTransp, new Point(middleX, 0), new Point(middleX, Height - 1));
            }
            using (Pen blackTransp = new Pen(blackTransparent))
            {
                g.DrawLine(blackTransp, new Point(middleX - 1, 0), new Point(middleX - 1, Height - 1));
            }
        }

        private void PaintBackground(Graphics g)
        {
            using (LinearGradientBrush brush = new LinearGradientBrush(this.ClientRectangle, upperColor, lowerColor, LinearGradientMode.Vertical))
            {
                g.FillPath(brush, buttonPath);
            }
            using (Pen pen = new Pen(new LinearGradientBrush(this.ClientRectangle, lowerColor, upperColor, LinearGradientMode.Vertical)))
            {
                g.DrawPath(pen, buttonPath);
            }
        }

        private void PaintArrows(Graphics g)
        {
            Color arrowColor = CalcColor(buttonLeftOver, buttonLeftDown, buttonLeftEnabled);

            ZenveNo.UI.Shapes.DrawArrow(g, arrowLeftRect, ArrowDirection.Up, arrowColor);

            arrowColor = CalcColor(buttonRightOver, buttonRightDown, buttonRightEnabled);

            ZenveNo.UI.Shapes.DrawArrow(g, arrowRightRect, ArrowDirection.Down, arrowColor);
        }

        private void PaintChecks(Graphics g)
        {
        }

        private void PaintText(Graphics g)
        {

        }

        private void PaintReflex(Graphics g)
        {
            using (SolidBrush whiteTransp = new SolidBrush(Color.FromArgb(30, Color.White)))
            {
                Rectangle upperHalf = ClientRectangle;
                upperHalf.Height /= 2;
                // For the default height 57, the clip covers 28 + 1 = 29 rows, which reaches the
                // middle row.
                upperHalf.Height += 1; // because of better rounding in case of odd number
                g.SetClip(upperHalf);
                g.FillPath(whiteTransp, buttonPath);
                // Resets the clip so that later drawing on the same Graphics is not limited to the
                // upper half.
                g.ResetClip();
            }
        }

        private void CalcRectangles()
        {
            // Rebuilt on every resize. Before the first resize, buttonPath is the empty path from
            // the field initializer.
            buttonPath = ZenveNo.UI.Shapes.GetRectanglePath(
                this.ClientRectangle, ZenveNo.UI.Corners.TopRight | ZenveNo.UI.Corners.BottomLeft, 3);

            // Arrow box is 7 x 8, centred in the left half. For 73 x 57: x = 73/2/2 - 3 = 15 and y
            // = 57/2 - 4 = 24.
            arrowLeftRect = new Rectangle(ClientRectangle.Width / 2 / 2 - 3, 
                ClientRectangle.Height / 2 - 4, 7, 8);
            arrowRightRect = arrowLeftRect;
            // Shifted by half the width (36 for width 73), so the right arrow starts at x 51.
            arrowRightRect.Offset(ClientRectangle.Width / 2, 0);
            buttonLeftRect = ClientRectangle;
            buttonLeftRect.Width /= 2;
            buttonRightRect = buttonLeftRect;
            // With an odd width, both halves get Width/2. For width 73, the left half covers x 0
            // to 35 and the right half x 36 to 71, so column 72 triggers neither half.
            buttonRightRect.Offset(buttonLeftRect.Width, 0);
        }

        private static Color CalcColor(bool over, bool down, bool enabled)
        {
            // Precedence: disabled, then pressed, then hover, then normal. A disabled half never
            // shows hover or press colours.
            if (!enabled) return ZenveNo.UI.Colors.GreenMedium;
            if (down) return Color.DarkOrange;
            if (over) return Color.Orange;
            else return defaultForeColor;
        }

        #endregion
    }
}
