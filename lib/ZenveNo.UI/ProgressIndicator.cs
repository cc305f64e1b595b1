/*
 * Draws a ring of spokes that turns while Active and shows the control's text in its middle when
 * ShowText is set. A Windows Forms timer moves the bright spoke one place every 80 ms and
 * invalidates. Each paint draws every spoke, its alpha falling with its distance behind that
 * spoke. When inactive, the timer is stopped and all spokes are drawn at the same faint alpha. The
 * timer is disposed with the control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A ring of spokes that turns while Active, with its text in the middle when ShowText is set.
    /// </summary>
    public class ProgressIndicator : Control
    {
        /// <summary>
        /// The Windows Forms timer raises Tick on the UI thread, so the handler can invalidate the
        /// control directly.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 80 };
        private bool active;
        private bool showText;
        private int numberSpoke = 12;
        private int spokeThickness = 3;
        private int innerCircleRadius = 8;
        private int outerCircleRadius = 14;
        /// <summary>
        /// Index of the brightest spoke, from 0 to numberSpoke - 1.
        /// </summary>
        private int position;

        public ProgressIndicator()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            timer.Tick += (sender, e) =>
            {
                // Wraps round: with 12 spokes, 11 goes to 0; Max(1, …) keeps the modulo off zero.
                position = (position + 1) % Math.Max(1, numberSpoke);
                Invalidate();
            };
        }

        /// <summary>
        /// Whether the ring turns.
        /// </summary>
        [DefaultValue(false)]
        public bool Active
        {
            get { return active; }
            set
            {
                active = value;
                // Starting or stopping the timer keeps the position, so the ring resumes where it
                // stopped.
                timer.Enabled = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Shows the text in the middle of the ring.
        /// </summary>
        [DefaultValue(false)]
        public bool ShowText
        {
            get { return showText; }
            set { showText = value; Invalidate(); }
        }

        [DefaultValue(12)]
        public int NumberSpoke
        {
            get { return numberSpoke; }
            // At least 1, so the paint loop never divides or takes a modulo by zero.
            set { numberSpoke = Math.Max(1, value); Invalidate(); }
        }

        [DefaultValue(3)]
        public int SpokeThickness
        {
            get { return spokeThickness; }
            set { spokeThickness = Math.Max(1, value); Invalidate(); }
        }

        [DefaultValue(8)]
        public int InnerCircleRadius
        {
            get { return innerCircleRadius; }
            set { innerCircleRadius = value; Invalidate(); }
        }

        [DefaultValue(14)]
        public int OuterCircleRadius
        {
            get { return outerCircleRadius; }
            set { outerCircleRadius = value; Invalidate(); }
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
            // The radii are measured in pixels from this centre.
            PointF center = new PointF(Width / 2f, Height / 2f);
            for (int i = 0; i < numberSpoke; i++)
            {
                // Spoke i lies at i/numberSpoke of a turn from the right; since screen y grows
                // downward, the spokes run clockwise.
                double angle = 2 * Math.PI * i / numberSpoke;
                // The spoke at the position is brightest; the others fade behind it.
                int age = (position - i + numberSpoke) % numberSpoke;
                // Example with 12 spokes at position 3: spoke 3 has age 0 and alpha 255, spoke 2
                // has 255 - 200/12 = 239, and spoke 4 has age 11 and alpha 72; alpha never drops
                // below 56.
                int alpha = active ? 255 - age * 200 / numberSpoke : 70;
                using (Pen pen = new Pen(Color.FromArgb(alpha, ForeColor), spokeThickness) { StartCap = LineCap.Round, EndCap = LineCap.Round })
                {
                    g.DrawLine(pen,
                        center.X + (float)(innerCircleRadius * Math.Cos(angle)), center.Y + (float)(innerCircleRadius * Math.Sin(angle)),
                        center.X + (float)(outerCircleRadius * Math.Cos(angle)), center.Y + (float)(outerCircleRadius * Math.Sin(angle)));
                }
            }
            // The text is drawn over the spokes, wrapped at words within the whole client area.
            if (showText && !string.IsNullOrEmpty(Text))
                TextRenderer.DrawText(g, Text, Font, ClientRectangle, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is released only on explicit disposal, not from a finalizer.
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
