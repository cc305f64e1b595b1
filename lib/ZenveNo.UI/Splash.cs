using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A box with a message shown over a window while it loads, saves or prints; it fades in over
    /// FadeInTime milliseconds.
    /// </summary>
    public class Splash : SplashSolid
    {
        private readonly Timer fadeTimer = new Timer { Interval = 20 };
        private int fadeInTime;
        private DateTime shownAt;

        public Splash(Control owner, string text)
            : base(owner, text)
        {
            fadeTimer.Tick += FadeTimer_Tick;
        }

        /// <summary>
        /// The time in milliseconds the box takes to appear; 0 shows it at once.
        /// </summary>
        [DefaultValue(0)]
        public int FadeInTime
        {
            get { return fadeInTime; }
            set { fadeInTime = Math.Max(0, value); }
        }

        /// <summary>
        /// Shows the box centred over the owner's window, fading in when FadeInTime is set.
        /// </summary>
        public new void Show()
        {
            if (fadeInTime > 0)
            {
                Opacity = 0;
                shownAt = DateTime.Now;
                fadeTimer.Start();
            }
            base.Show();
        }

        /// <summary>
        /// Hides the box; it can be shown again (the print wizard shows its one box for every
        /// print). Dispose it to free it.
        /// </summary>
        public new void Close()
        {
            fadeTimer.Stop();
            Hide();
        }

        private void FadeTimer_Tick(object sender, EventArgs e)
        {
            double elapsed = (DateTime.Now - shownAt).TotalMilliseconds;
            if (elapsed >= fadeInTime)
            {
                Opacity = 1;
                fadeTimer.Stop();
            }
            else
            {
                Opacity = elapsed / fadeInTime;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (ClientRectangle.Width <= 0 || ClientRectangle.Height <= 0)
                return;
            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, ControlPaint.Light(BackColor, 0.5f), BackColor, LinearGradientMode.Vertical))
                e.Graphics.FillRectangle(brush, ClientRectangle);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                fadeTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
