using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A user control whose background runs from BackColor1 at the top to BackColor2 at the bottom;
    /// unset, they are a light shade of the back colour and the back colour.
    /// </summary>
    public class GradientUserControl : UserControl
    {
        private Color backColor1 = Color.Empty;
        private Color backColor2 = Color.Empty;

        public GradientUserControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// The colour at the top.
        /// </summary>
        public Color BackColor1
        {
            get { return backColor1; }
            set { backColor1 = value; Invalidate(); }
        }

        /// <summary>
        /// The colour at the bottom.
        /// </summary>
        public Color BackColor2
        {
            get { return backColor2; }
            set { backColor2 = value; Invalidate(); }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (BackColor.A < 255 || BackgroundImage != null || ClientRectangle.Width <= 0 || ClientRectangle.Height <= 0)
            {
                base.OnPaintBackground(e);
                return;
            }
            Color top = backColor1.IsEmpty ? ControlPaint.LightLight(BackColor) : backColor1;
            Color bottom = backColor2.IsEmpty ? BackColor : backColor2;
            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, top, bottom, LinearGradientMode.Vertical))
                e.Graphics.FillRectangle(brush, ClientRectangle);
        }
    }
}
