using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A menu box of the side panels: a caption band on top of a rounded box. Clicking the caption
    /// (when CanToggle) minimizes the box to its caption or expands it again.
    /// </summary>
    public class MenuGroupBox : System.Windows.Forms.GroupBox
    {
        /// <summary>
        /// Raised after the box was minimized.
        /// </summary>
        public delegate void CollapsedHandler(MenuGroupBox sender);

        /// <summary>
        /// Raised after the box was expanded.
        /// </summary>
        public delegate void ExpandedHandler(MenuGroupBox sender);

        /// <summary>
        /// The looks of the caption band.
        /// </summary>
        public enum CaptionStyleEnum
        {
            Normal,
            Standard,
            Flat,
            Caption,
            /// <summary>A gradient band.</summary>
            Gradient,
            /// <summary>A raised band like a button.</summary>
            Button,
            /// <summary>A light band.</summary>
            LightBackground,
            /// <summary>The caption in a larger font.</summary>
            LargeText,
            /// <summary>The caption at the left.</summary>
            LeftAligned,
            /// <summary>The caption centred, the band below it.</summary>
            CenterAlignBelowCaption,
            /// <summary>No band and no caption.</summary>
            Empty
        }

        /// <summary>
        /// How the caption text is laid out.
        /// </summary>
        public enum FormatFlag
        {
            /// <summary>Wrapped at words.</summary>
            None,
            /// <summary>One line.</summary>
            NoWrap,
            /// <summary>Wrapped at words, left alignment at the near edge.</summary>
            LeftIsNear,
            /// <summary>Always at the left.</summary>
            LeftAligned,
            /// <summary>One line, cut with an ellipsis.</summary>
            WebStandard
        }

        private const int Radius = 6;

        private CaptionStyleEnum captionStyle = CaptionStyleEnum.Normal;
        private FormatFlag captionFormatFlag = FormatFlag.None;
        private StringAlignment captionAlignment = StringAlignment.Center;
        private HorizontalAlignment captionTextAlign = HorizontalAlignment.Left;
        private int captionHeight = 20;
        private Corners roundedCorners = Corners.All;
        private bool canToggle = true;
        private bool hideControlsInCaption = true;
        private bool minimized;
        private int expandedHeight;
        private int heightBeforeMinimized;

        public MenuGroupBox()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        public event CollapsedHandler Collapsed;

        public event ExpandedHandler Expanded;

        [DefaultValue(CaptionStyleEnum.Normal)]
        public CaptionStyleEnum CaptionStyle
        {
            get { return captionStyle; }
            set { captionStyle = value; Invalidate(); }
        }

        [DefaultValue(FormatFlag.None)]
        public FormatFlag CaptionFormatFlag
        {
            get { return captionFormatFlag; }
            set { captionFormatFlag = value; Invalidate(); }
        }

        /// <summary>
        /// Where the caption sits between the top and the bottom of the band.
        /// </summary>
        [DefaultValue(StringAlignment.Center)]
        public StringAlignment CaptionAlignment
        {
            get { return captionAlignment; }
            set { captionAlignment = value; Invalidate(); }
        }

        /// <summary>
        /// Where the caption sits along the band.
        /// </summary>
        [DefaultValue(HorizontalAlignment.Left)]
        public HorizontalAlignment CaptionTextAlign
        {
            get { return captionTextAlign; }
            set { captionTextAlign = value; Invalidate(); }
        }

        /// <summary>
        /// The height of the caption band, and of the box when minimized.
        /// </summary>
        [DefaultValue(20)]
        public int CaptionHeight
        {
            get { return captionHeight; }
            set { captionHeight = value; PerformLayout(); Invalidate(); }
        }

        /// <summary>
        /// The corners of the box drawn rounded.
        /// </summary>
        [DefaultValue(Corners.All)]
        public Corners RoundedCorners
        {
            get { return roundedCorners; }
            set { roundedCorners = value; Invalidate(); }
        }

        /// <summary>
        /// Whether clicking the caption minimizes and expands the box.
        /// </summary>
        [DefaultValue(true)]
        public bool CanToggle
        {
            get { return canToggle; }
            set { canToggle = value; Invalidate(); }
        }

        /// <summary>
        /// Hides the child controls lying over the caption band.
        /// </summary>
        [DefaultValue(true)]
        public bool HideControlsInCaption
        {
            get { return hideControlsInCaption; }
            set { hideControlsInCaption = value; PerformLayout(); }
        }

        /// <summary>
        /// The height of the box when expanded; 0 keeps the height it had before it was minimized.
        /// </summary>
        [DefaultValue(0)]
        public int ExpandedHeight
        {
            get { return expandedHeight; }
            set
            {
                expandedHeight = value;
                if (!minimized && value > 0 && CanResizeHeight)
                    Height = value;
            }
        }

        /// <summary>
        /// Whether the box is minimized to its caption; changing it raises Collapsed or Expanded.
        /// </summary>
        [DefaultValue(false)]
        public bool Minimized
        {
            get { return minimized; }
            set
            {
                if (value == minimized)
                    return;
                minimized = value;
                if (CanResizeHeight)
                {
                    if (minimized)
                    {
                        heightBeforeMinimized = Height;
                        Height = captionHeight;
                    }
                    else
                    {
                        Height = expandedHeight > 0 ? expandedHeight : Math.Max(heightBeforeMinimized, captionHeight);
                    }
                }
                Invalidate();
                if (minimized)
                {
                    if (Collapsed != null)
                        Collapsed(this);
                }
                else if (Expanded != null)
                {
                    Expanded(this);
                }
            }
        }

        private bool CanResizeHeight
        {
            get { return Dock != DockStyle.Fill && Dock != DockStyle.Left && Dock != DockStyle.Right; }
        }

        private Rectangle CaptionRectangle
        {
            get { return new Rectangle(0, 0, Width - 1, Math.Min(captionHeight, Height - 1)); }
        }

        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle rect = ClientRectangle;
                int top = captionStyle == CaptionStyleEnum.Empty ? 0 : captionHeight;
                return new Rectangle(rect.X + Padding.Left, rect.Y + top + Padding.Top,
                    Math.Max(0, rect.Width - Padding.Horizontal), Math.Max(0, rect.Height - top - Padding.Vertical));
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (!hideControlsInCaption)
                return;
            foreach (Control control in Controls)
                if (control.Top < captionHeight)
                    control.Visible = false;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (canToggle && e.Button == MouseButtons.Left && CaptionRectangle.Contains(e.Location))
                Minimized = !minimized;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Shapes.PaintParentBackground(this, e, InvokePaintBackground);
            g.SmoothingMode = SmoothingMode.AntiAlias;

            Rectangle box = new Rectangle(0, 0, Width - 1, Height - 1);
            if (BackColor.A > 0)
                Shapes.DrawRectangle(g, box, roundedCorners, Radius, BackColor);
            if (captionStyle == CaptionStyleEnum.Empty)
                return;

            Rectangle caption = CaptionRectangle;
            Color baseColor = BackColor.A > 0 ? BackColor : Colors.BackgroundColorDark;
            Corners captionCorners = roundedCorners & Corners.Top;
            if (minimized)
                captionCorners = roundedCorners;
            switch (captionStyle)
            {
                case CaptionStyleEnum.Gradient:
                    Shapes.DrawRectangle(g, caption, captionCorners, Radius, ControlPaint.Dark(baseColor, 0.1f));
                    Shapes.DrawMediumReflex(g, caption, Radius, Color.FromArgb(70, Color.White), Color.Transparent, 90);
                    break;
                case CaptionStyleEnum.Button:
                    Shapes.DrawRectangle(g, caption, captionCorners, Radius, ControlPaint.Light(baseColor, 0.3f));
                    Shapes.DrawMediumReflex(g, caption, Radius, Color.FromArgb(90, Color.White), Color.FromArgb(20, Color.White), 90);
                    break;
                case CaptionStyleEnum.LightBackground:
                    Shapes.DrawRectangle(g, caption, captionCorners, Radius, Color.FromArgb(50, Color.White));
                    break;
                case CaptionStyleEnum.CenterAlignBelowCaption:
                    using (Pen pen = new Pen(ControlPaint.Light(baseColor, 0.5f)))
                        g.DrawLine(pen, caption.Left + Radius, caption.Bottom, caption.Right - Radius, caption.Bottom);
                    break;
                default:
                    Shapes.DrawRectangle(g, caption, captionCorners, Radius, ControlPaint.Dark(baseColor, 0.05f));
                    break;
            }

            Rectangle textRect = caption;
            textRect.Inflate(-6, 0);
            if (canToggle)
            {
                textRect.Width -= 14;
                Rectangle glyph = new Rectangle(caption.Right - 16, caption.Y + (caption.Height - 6) / 2, 9, 6);
                Shapes.DrawArrow(g, glyph, minimized ? ArrowDirection.Down : ArrowDirection.Up, ForeColor);
            }
            using (StringFormat format = new StringFormat())
            {
                HorizontalAlignment align = captionStyle == CaptionStyleEnum.LeftAligned || captionFormatFlag == FormatFlag.LeftAligned
                    ? HorizontalAlignment.Left
                    : captionStyle == CaptionStyleEnum.CenterAlignBelowCaption ? HorizontalAlignment.Center : captionTextAlign;
                format.Alignment = align == HorizontalAlignment.Left ? StringAlignment.Near
                    : align == HorizontalAlignment.Right ? StringAlignment.Far : StringAlignment.Center;
                format.LineAlignment = captionAlignment;
                format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
                if (captionFormatFlag == FormatFlag.NoWrap || captionFormatFlag == FormatFlag.WebStandard)
                    format.FormatFlags |= StringFormatFlags.NoWrap;
                if (captionFormatFlag == FormatFlag.WebStandard)
                    format.Trimming = StringTrimming.EllipsisCharacter;
                Font font = captionStyle == CaptionStyleEnum.LargeText ? new Font(Font.FontFamily, Font.Size * 1.3f, FontStyle.Bold) : Font;
                using (SolidBrush brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
                    g.DrawString(Text, font, brush, textRect, format);
                if (!ReferenceEquals(font, Font))
                    font.Dispose();
            }
        }
    }
}
