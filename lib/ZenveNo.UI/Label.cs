/*
 * Draws a Windows Forms label in one of many styles chosen by PaintType, with the painting split
 * between the two paint overrides. OnPaintBackground chooses either the base fill or
 * Shapes.PaintParentBackground, then adds a gradient or rounded fill, a border and a dot. OnPaint
 * adds an offset copy of the text for two styles before the base draws the text itself. Each
 * setter stores its value in a field and invalidates, so the next paint reads the new settings.
 * AlignFlags turns a ContentAlignment into the TextRenderer flags used for the offset copy.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A label drawn in one of the maker's styles: a solid or gradient back colour with rounded
    /// corners and an optional border, or transparent over its parent.
    /// </summary>
    public class Label : System.Windows.Forms.Label
    {
        /// <summary>
        /// The label styles.
        /// </summary>
        public enum PaintTypes
        {
            /// <summary>
            /// Styles from Normal to Warning are not tested in this class, so they paint as a plain
            /// label with the shared corner and border settings.
            /// </summary>
            Normal,
            Standard,
            Narrow,
            Value,
            Flat,
            Empty,
            ForegorundAndBackground,
            PaintBackground,
            NoGradient,
            Background,
            Filled,
            ColorFill,
            Solid,
            SolidBackColor,
            Colored,
            Warning,
            Outline,
            Dot,
            /// <summary>Black text on the back colour.</summary>
            Black,
            /// <summary>Grey text on the back colour.</summary>
            Gray,
            Gradient,
            Gradient_topright,
            Header,
            Header2,
            SubHeader,
            Caption,
            Title,
            PaintTab,
            PaintTransparent,
            Transparent,
            Draw,
            TEXT,
            ForeColorAndFonts,
            DoubleOutlineText,
            EmbossedText
        }

        /// <summary>
        /// Corner radius in pixels for each rounded path and fill this class draws.
        /// </summary>
        private const int Radius = 5;

        private PaintTypes paintType = PaintTypes.Normal;
        private Corners roundCorners = Corners.None;
        /// <summary>
        /// Empty makes the border pen take ForeColor at paint time, so the border follows later
        /// text colour changes.
        /// </summary>
        private Color borderColor = Color.Empty;
        private float borderWidth;
        private ContentAlignment requiredIndicatorAlign = ContentAlignment.TopRight;

        public Label()
        {
            // ResizeRedraw repaints on resize because the paths and the gradient depend on the
            // size; SupportsTransparentBackColor lets BackColor carry the alpha that the gradient
            // test reads.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// The style the label is drawn in. Black and Gray set the text colour.
        /// </summary>
        [DefaultValue(PaintTypes.Normal)]
        public PaintTypes PaintType
        {
            get { return paintType; }
            set
            {
                paintType = value;
                // Only Black and Gray touch ForeColor; choosing another style afterwards keeps the
                // colour they set.
                if (value == PaintTypes.Black)
                    ForeColor = Color.Black;
                else if (value == PaintTypes.Gray)
                    ForeColor = Color.Gray;
                Invalidate();
            }
        }

        /// <summary>
        /// The corners drawn rounded.
        /// </summary>
        [DefaultValue(Corners.None)]
        public Corners RoundCorners
        {
            get { return roundCorners; }
            set { roundCorners = value; Invalidate(); }
        }

        /// <summary>
        /// The colour of the border; Empty draws the border in the text colour.
        /// </summary>
        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }

        /// <summary>
        /// The width of the border; 0 draws none.
        /// </summary>
        [DefaultValue(0f)]
        public float BorderWidth
        {
            get { return borderWidth; }
            set { borderWidth = value; Invalidate(); }
        }

        /// <summary>
        /// Text too long for the label ends in an ellipsis.
        /// </summary>
        [DefaultValue(false)]
        public bool Trim
        {
            get { return AutoEllipsis; }
            set { AutoEllipsis = value; }
        }

        /// <summary>
        /// Where the mark of a required field sits.
        /// </summary>
        [DefaultValue(ContentAlignment.TopRight)]
        public ContentAlignment RequiredIndicatorAlign
        {
            get { return requiredIndicatorAlign; }
            set { requiredIndicatorAlign = value; Invalidate(); }
        }

        /// <summary>
        /// Styles that paint no back colour of their own: they go through PaintParentBackground and
        /// skip the rounded fill.
        /// </summary>
        private bool IsTransparentType
        {
            get
            {
                switch (paintType)
                {
                    case PaintTypes.PaintTransparent:
                    case PaintTypes.Transparent:
                    case PaintTypes.Draw:
                    case PaintTypes.TEXT:
                    case PaintTypes.ForeColorAndFonts:
                    case PaintTypes.DoubleOutlineText:
                    case PaintTypes.EmbossedText:
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Styles filled with a light-to-dark gradient of BackColor; Gradient_topright alone uses a
        /// 45 degree angle.
        /// </summary>
        private bool IsGradientType
        {
            get
            {
                switch (paintType)
                {
                    case PaintTypes.Gradient:
                    case PaintTypes.Gradient_topright:
                    case PaintTypes.Header:
                    case PaintTypes.Header2:
                    case PaintTypes.SubHeader:
                    case PaintTypes.Caption:
                    case PaintTypes.Title:
                    case PaintTypes.PaintTab:
                        return true;
                }
                return false;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            bool transparent = IsTransparentType;
            bool gradient = IsGradientType;
            // The base fill is kept only for a plain rectangular style; any transparency, gradient
            // or rounding hands the background to Shapes.PaintParentBackground, with
            // InvokePaintBackground as the callback.
            if (!transparent && !gradient && roundCorners == Corners.None)
                base.OnPaintBackground(e);
            else
                Shapes.PaintParentBackground(this, e, InvokePaintBackground);

            Rectangle rect = ClientRectangle;
            // Shrinking by one pixel puts the right and bottom edges of the drawn path inside the
            // client area; a label one pixel wide or high has nothing left to draw and returns
            // here.
            rect.Width -= 1;
            rect.Height -= 1;
            if (rect.Width <= 0 || rect.Height <= 0)
                return;

            Graphics g = e.Graphics;
            // A BackColor with zero alpha skips the gradient. The brush runs from BackColor
            // lightened by half to BackColor darkened by a tenth; at 90 degrees that is top to
            // bottom.
            if (gradient && BackColor.A > 0)
            {
                int angle = paintType == PaintTypes.Gradient_topright ? 45 : 90;
                Color dark = ControlPaint.Dark(BackColor, 0.1f);
                using (GraphicsPath path = Shapes.GetRectanglePath(rect, roundCorners, Radius))
                using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, ControlPaint.Light(BackColor, 0.5f), dark, angle))
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.FillPath(brush, path);
                }
            }
            else if (!transparent && roundCorners != Corners.None)
            {
                // Rounded styles that are neither gradient nor transparent fill their shape in
                // BackColor, sized by the full client rectangle rather than the shrunk one.
                Shapes.DrawRectangle(g, ClientRectangle, roundCorners, Radius, BackColor);
            }

            // A set BorderWidth wins; otherwise only Outline gets a 1 pixel border. Outline with
            // BorderWidth 0 gives 1, with 3 gives 3, and any other style with 0 draws no border.
            float width = borderWidth > 0 ? borderWidth : (paintType == PaintTypes.Outline ? 1f : 0f);
            if (width > 0)
            {
                using (GraphicsPath path = Shapes.GetRectanglePath(rect, roundCorners, Radius))
                using (Pen pen = new Pen(borderColor.IsEmpty ? ForeColor : borderColor, width))
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.DrawPath(pen, path);
                }
            }
            if (paintType == PaintTypes.Dot)
            {
                // The dot's diameter is a third of the height, capped at 6, and the dot sits 2
                // pixels from the left, centred vertically. For Height 12, d is 4 at y 4; below 3
                // pixels high, d is 0.
                int d = System.Math.Min(6, Height / 3);
                using (SolidBrush brush = new SolidBrush(ForeColor))
                    g.FillEllipse(brush, 2, (Height - d) / 2, d, d);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The copy is drawn before base.OnPaint so the real text lands on top of it;
            // EmbossedText uses white and DoubleOutlineText a lightened ForeColor.
            if (paintType == PaintTypes.EmbossedText || paintType == PaintTypes.DoubleOutlineText)
            {
                // A light copy one pixel down and right under the text.
                Rectangle r = ClientRectangle;
                r.Offset(1, 1);
                // WordBreak plus the mapped TextAlign makes the copy wrap and align by the label's
                // TextAlign setting.
                TextFormatFlags flags = TextFormatFlags.WordBreak | AlignFlags(TextAlign);
                TextRenderer.DrawText(e.Graphics, Text, Font, r, paintType == PaintTypes.EmbossedText ? Color.White : ControlPaint.Light(ForeColor), flags);
            }
            base.OnPaint(e);
        }

        internal static TextFormatFlags AlignFlags(ContentAlignment align)
        {
            // Default means left and top, so the Left and Top cases add no flag; the two switches
            // set the horizontal and vertical parts separately. MiddleRight gives Right |
            // VerticalCenter, and TopLeft gives Default alone.
            TextFormatFlags flags = TextFormatFlags.Default;
            switch (align)
            {
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    flags |= TextFormatFlags.HorizontalCenter;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    flags |= TextFormatFlags.Right;
                    break;
            }
            switch (align)
            {
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    flags |= TextFormatFlags.VerticalCenter;
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    flags |= TextFormatFlags.Bottom;
                    break;
            }
            return flags;
        }
    }
}
