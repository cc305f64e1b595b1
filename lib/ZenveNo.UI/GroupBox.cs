/*
 * Paints a group box entirely in its own OnPaint. OnPaint formats and measures the caption as
 * CaptionFormat says, places it by alignment, and then fills the background for the chosen
 * PaintType. Next it draws a frame whose top edge runs through the middle of the caption, with a
 * gap cut out under the text, and finally draws the caption itself, on a small band for TypeOne
 * and CenterLittleHat. Each property setter invalidates, so any change repaints. The shapes are
 * drawn through Shapes, with the radius and corners chosen by PaintType.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A group box with a rounded frame and a caption formatted as CaptionFormat says, drawn in one
    /// of the maker's styles.
    /// </summary>
    public class GroupBox : System.Windows.Forms.GroupBox
    {
        /// <summary>
        /// The group box styles.
        /// </summary>
        public enum PaintTypes
        {
            /// <summary>Rounded frame on the back colour.</summary>
            Default,
            /// <summary>Rounded frame, caption in a filled band.</summary>
            TypeOne,
            /// <summary>Square frame.</summary>
            Frame,
            /// <summary>Rounded frame, corners more rounded.</summary>
            Rounded,
            /// <summary>Rounded frame over the parent's background.</summary>
            Transparent100percent,
            /// <summary>Frame over the parent's background.</summary>
            PaintTransparent,
            /// <summary>Half-transparent back colour over the parent's background.</summary>
            Overlay,
            /// <summary>Back colour as a gradient.</summary>
            Gradient,
            /// <summary>The background image stretched, frame on top.</summary>
            Image,
            /// <summary>The dark menu colour with a light caption.</summary>
            MenuColor,
            /// <summary>No frame, the back colour only.</summary>
            Panel,
            /// <summary>Square frame in the system look.</summary>
            WindowsXP
        }

        private PaintTypes paintType = PaintTypes.Default;
        private Wrap captionFormat = Wrap.None;
        private HorizontalAlignment captionTextAlign = HorizontalAlignment.Left;
        private bool makeRoomForImage;

        public GroupBox()
        {
            // UserPaint with AllPaintingInWmPaint leaves all drawing, the parent's background
            // included, to OnPaint. ResizeRedraw repaints the whole box on a resize, because the
            // caption position and the frame both depend on the size.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// The style the box is drawn in.
        /// </summary>
        [DefaultValue(PaintTypes.Default)]
        public PaintTypes PaintType
        {
            get { return paintType; }
            set { paintType = value; Invalidate(); }
        }

        /// <summary>
        /// How the caption is formatted.
        /// </summary>
        [DefaultValue(Wrap.None)]
        public Wrap CaptionFormat
        {
            get { return captionFormat; }
            set { captionFormat = value; Invalidate(); }
        }

        /// <summary>
        /// Where the caption sits along the top of the frame.
        /// </summary>
        [DefaultValue(HorizontalAlignment.Left)]
        public HorizontalAlignment CaptionTextAlign
        {
            get { return captionTextAlign; }
            set { captionTextAlign = value; Invalidate(); }
        }

        /// <summary>
        /// Leaves room left of the caption for an image placed there.
        /// </summary>
        [DefaultValue(false)]
        public bool MakeRoomForImage
        {
            get { return makeRoomForImage; }
            set { makeRoomForImage = value; Invalidate(); }
        }

        private string CaptionText
        {
            get
            {
                // A null Text is treated as empty, so every format below works on a string.
                string text = Text ?? string.Empty;
                switch (captionFormat)
                {
                    case Wrap.Hide:
                        return string.Empty;
                    case Wrap.Capitalize:
                        return text.ToUpper(CultureInfo.CurrentCulture);
                    // For example, "pATIENT data" becomes "Patient data", and OnPaint also draws
                    // it bold; an empty text stays empty.
                    case Wrap.BoldSentenceCase:
                        return text.Length > 0
                            ? text.Substring(0, 1).ToUpper(CultureInfo.CurrentCulture) + text.Substring(1).ToLower(CultureInfo.CurrentCulture)
                            : text;
                    default:
                        return text;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            string caption = CaptionText;
            // A bold copy is made only for BoldSentenceCase and is disposed at the end of OnPaint;
            // otherwise the control's own Font is used and kept.
            Font font = captionFormat == Wrap.BoldSentenceCase ? new Font(Font, FontStyle.Bold) : Font;
            TextFormatFlags flags = TextFormatFlags.NoPrefix;
            // Leaves 8 pixels on each side, plus 20 when room is made for an image; for example, a
            // width of 200 with image room gives 164.
            int captionWidth = Width - 16 - (makeRoomForImage ? 20 : 0);
            // Only Normal and NRWordsInsteadOfRWords wrap onto several lines; every other format
            // stays on one line, and AutoEllipsis trims it with an ellipsis.
            if (captionFormat == Wrap.Normal || captionFormat == Wrap.NRWordsInsteadOfRWords)
                flags |= TextFormatFlags.WordBreak;
            else
                flags |= TextFormatFlags.SingleLine | (captionFormat == Wrap.AutoEllipsis ? TextFormatFlags.EndEllipsis : 0);
            // An empty caption measures as zero, which later turns off both the gap and the
            // caption. The proposed width is kept at one or more for boxes narrower than the
            // margins.
            Size textSize = caption.Length == 0 ? Size.Empty
                : TextRenderer.MeasureText(g, caption, font, new Size(System.Math.Max(captionWidth, 1), int.MaxValue), flags);
            // Caps the width at the room available, and at zero when the box is narrower than its
            // margins; text is then drawn within that width.
            textSize.Width = System.Math.Min(textSize.Width, System.Math.Max(captionWidth, 0));

            // The Left and CenterLittleHat formats override CaptionTextAlign.
            HorizontalAlignment align = captionFormat == Wrap.Left ? HorizontalAlignment.Left
                : captionFormat == Wrap.CenterLittleHat ? HorizontalAlignment.Center : captionTextAlign;
            int x;
            switch (align)
            {
                case HorizontalAlignment.Center:
                    // For example, a width of 200 and a caption 60 wide give an x of 70.
                    x = (Width - textSize.Width) / 2;
                    break;
                case HorizontalAlignment.Right:
                    x = Width - textSize.Width - 8;
                    break;
                default:
                    // The left inset is 8, or 28 when room is left for an image.
                    x = 8 + (makeRoomForImage ? 20 : 0);
                    break;
            }
            Rectangle textRect = new Rectangle(x, 0, textSize.Width, textSize.Height);
            // Starting the frame at half the caption height puts its top line through the middle
            // of the text. For example, a caption 14 high in a 200 by 100 box gives a frame of (0,
            // 7, 199, 92); the minus 1 keeps the right and bottom pen lines inside the control.
            int top = textSize.Height > 0 ? textSize.Height / 2 : 0;
            Rectangle frame = new Rectangle(0, top, Width - 1, Height - top - 1);
            // Frame, WindowsXP and Panel get square corners; all the other styles are rounded with
            // radius 4, or 8 for Rounded.
            int radius = paintType == PaintTypes.Rounded ? 8 : 4;
            Corners corners = paintType == PaintTypes.Frame || paintType == PaintTypes.WindowsXP || paintType == PaintTypes.Panel
                ? Corners.None : Corners.All;

            // Background.
            switch (paintType)
            {
                // These two styles show only the parent's background here; their frame is drawn
                // afterwards.
                case PaintTypes.Transparent100percent:
                case PaintTypes.PaintTransparent:
                    Shapes.PaintParentBackground(this, e, InvokePaintBackground);
                    break;
                case PaintTypes.Overlay:
                    Shapes.PaintParentBackground(this, e, InvokePaintBackground);
                    // An opaque back colour is drawn at alpha 128, so it shows as half
                    // transparent, while an already translucent one keeps its own alpha: 255
                    // becomes 128, and 60 stays 60.
                    Shapes.DrawRectangle(g, frame, corners, radius, Color.FromArgb(BackColor.A == 255 ? 128 : BackColor.A, BackColor));
                    break;
                case PaintTypes.Gradient:
                    Shapes.PaintParentBackground(this, e, InvokePaintBackground);
                    // A fully transparent back colour skips the fill and leaves the parent's
                    // background showing; otherwise the fill runs from a shade of BackColor
                    // lightened by 0.6 to BackColor.
                    if (BackColor.A > 0)
                        Shapes.DrawGradientRectangle(g, frame, radius, ControlPaint.Light(BackColor, 0.6f), BackColor, 90);
                    break;
                case PaintTypes.MenuColor:
                    Shapes.PaintParentBackground(this, e, InvokePaintBackground);
                    Shapes.DrawRectangle(g, frame, corners, radius, Colors.BackgroundColorDark);
                    break;
                case PaintTypes.Image:
                    Shapes.PaintParentBackground(this, e, InvokePaintBackground);
                    // DrawImage with a rectangle scales the image to the frame, whatever the
                    // image's own size.
                    if (BackgroundImage != null)
                        g.DrawImage(BackgroundImage, frame);
                    break;
                default:
                    // Covers Default, TypeOne, Frame, Rounded, Panel and WindowsXP.
                    Shapes.PaintParentBackground(this, e, InvokePaintBackground);
                    if (BackColor.A > 0)
                        Shapes.DrawRectangle(g, frame, corners, radius, BackColor);
                    break;
            }

            // Frame, broken where the caption crosses it.
            if (paintType != PaintTypes.Panel)
            {
                // The state is saved so that the clip exclusion below applies only to the frame;
                // without the restore, the caption drawn later would be clipped out.
                GraphicsState state = g.Save();
                // The gap is 2 pixels wider than the caption on each side. There is no gap when
                // there is no caption, or when a band will cover the line anyway.
                if (textSize.Width > 0 && captionFormat != Wrap.CenterLittleHat && paintType != PaintTypes.TypeOne)
                    g.ExcludeClip(new Rectangle(textRect.X - 2, 0, textRect.Width + 4, textRect.Height));
                // WindowsXP uses the system's dark control colour; every other style uses a colour
                // 20% darker than BackColor, or than Control when BackColor is transparent.
                Color frameColor = paintType == PaintTypes.WindowsXP ? SystemColors.ControlDark : ControlPaint.Dark(BackColor.A > 0 ? BackColor : SystemColors.Control, 0.2f);
                using (GraphicsPath path = Shapes.GetRectanglePath(frame, corners, radius))
                using (Pen pen = new Pen(frameColor))
                    g.DrawPath(pen, path);
                g.Restore(state);
            }

            // Caption.
            if (textSize.Width > 0)
            {
                Color textColor = Enabled ? ForeColor : SystemColors.GrayText;
                if (captionFormat == Wrap.CenterLittleHat || paintType == PaintTypes.TypeOne)
                {
                    // The band is 6 pixels wider on each side and 1 taller above and below; a 60
                    // by 14 caption gets a 72 by 16 band, and its top row falls above the control.
                    Rectangle hat = textRect;
                    hat.Inflate(6, 1);
                    // MenuColor reuses the fill colour for the band; other styles use a colour 10%
                    // darker than the back colour.
                    Color band = paintType == PaintTypes.MenuColor ? Colors.BackgroundColorDark : ControlPaint.Dark(BackColor.A > 0 ? BackColor : SystemColors.Control, 0.1f);
                    Shapes.DrawRectangle(g, hat, Corners.All, 4, band);
                }
                else if (paintType == PaintTypes.MenuColor)
                {
                    // Without a band, MenuColor captions turn white against the dark fill; with a
                    // band they keep ForeColor.
                    textColor = Color.White;
                }
                // Using the same flags as the measurement keeps the drawn text the size it was
                // measured at.
                TextRenderer.DrawText(g, caption, font, textRect, textColor, flags);
            }
            // Disposes only the bold copy made above, never the control's Font.
            if (!ReferenceEquals(font, Font))
                font.Dispose();
        }
    }
}
