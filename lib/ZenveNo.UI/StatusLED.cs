/*
 * Draws a round status lamp with a highlight and, when Text is set, the text to its right. Setting
 * StatusColor picks the lamp colour through LampColor and starts the 500 ms timer only for
 * GreenBlink. Each tick then flips blinkOn and repaints, so the lamp alternates between light and
 * dark green. The control owns the timer and disposes it with itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A round lamp in a status colour with its text beside it; GreenBlink blinks green.
    /// </summary>
    public class StatusLED : Control
    {
        /// <summary>
        /// The colours of the lamp.
        /// </summary>
        public enum StatusColors
        {
            Gray,
            Green,
            GreenBlink,
            Yellow,
            Orange,
            Red,
            Blue
        }

        private StatusColors statusColor = StatusColors.Gray;
        private readonly Timer blinkTimer = new Timer { Interval = 500 };
        /// <summary>
        /// Which half of the blink is shown; StatusColor resets it to the lit half, so a new
        /// GreenBlink always starts bright.
        /// </summary>
        private bool blinkOn = true;

        public StatusLED()
        {
            // Double-buffered user painting avoids flicker on each blink repaint, and ResizeRedraw
            // redraws the lamp when the size changes; the transparent style lets the next line set
            // a Transparent BackColor.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            blinkTimer.Tick += (sender, e) =>
            {
                blinkOn = !blinkOn;
                Invalidate();
            };
        }

        /// <summary>
        /// The colour of the lamp.
        /// </summary>
        [DefaultValue(StatusColors.Gray)]
        public StatusColors StatusColor
        {
            get { return statusColor; }
            set
            {
                statusColor = value;
                blinkOn = true;
                // The timer runs only while the colour is GreenBlink; setting any other colour
                // stops it.
                blinkTimer.Enabled = value == StatusColors.GreenBlink;
                Invalidate();
            }
        }

        private Color LampColor
        {
            get
            {
                switch (statusColor)
                {
                    case StatusColors.Green:
                        return Color.LimeGreen;
                    case StatusColors.GreenBlink:
                        return blinkOn ? Color.LimeGreen : Color.DarkGreen;
                    case StatusColors.Yellow:
                        return Color.Gold;
                    case StatusColors.Orange:
                        return Color.DarkOrange;
                    case StatusColors.Red:
                        return Color.Red;
                    case StatusColors.Blue:
                        return Color.DodgerBlue;
                    // Gray, and any value outside the enum, draws dark gray.
                    default:
                        return Color.DarkGray;
                }
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // With text the diameter is Height minus 2; without text it is the smaller side minus
            // 2; it is never below 4. A 100x20 control gives 18, and a 12x20 one without text
            // gives 10.
            int d = Math.Max(4, Math.Min(Height, string.IsNullOrEmpty(Text) ? Width : Height) - 2);
            Rectangle lamp = new Rectangle(1, (Height - d) / 2, d, d);
            Color color = LampColor;
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddEllipse(lamp);
                using (PathGradientBrush brush = new PathGradientBrush(path))
                {
                    // The gradient centre sits a third of the way in from the top left, so the
                    // very light tint forms a highlight that fades to the full colour at the rim.
                    brush.CenterPoint = new PointF(lamp.X + d / 3f, lamp.Y + d / 3f);
                    brush.CenterColor = ControlPaint.LightLight(color);
                    brush.SurroundColors = new[] { color };
                    g.FillEllipse(brush, lamp);
                }
            }
            using (Pen pen = new Pen(ControlPaint.Dark(color, 0.3f)))
                g.DrawEllipse(pen, lamp);

            if (!string.IsNullOrEmpty(Text))
            {
                // The text starts 4 pixels right of the lamp, takes the remaining width and is
                // centred vertically; a disabled control draws it in the system gray.
                Rectangle textRect = new Rectangle(lamp.Right + 4, 0, Width - lamp.Right - 4, Height);
                TextRenderer.DrawText(g, Text, Font, textRect, Enabled ? ForeColor : SystemColors.GrayText,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.SingleLine);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                blinkTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
