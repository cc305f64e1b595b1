using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A user control whose background runs from a light shade of its back colour at the top to
    /// the back colour at the bottom.
    /// </summary>
    public class GradientUserControl : UserControl
    {
        public GradientUserControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (BackColor.A < 255 || BackgroundImage != null || ClientRectangle.Width <= 0 || ClientRectangle.Height <= 0)
            {
                base.OnPaintBackground(e);
                return;
            }
            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, ControlPaint.LightLight(BackColor), BackColor, LinearGradientMode.Vertical))
                e.Graphics.FillRectangle(brush, ClientRectangle);
        }
    }
}
