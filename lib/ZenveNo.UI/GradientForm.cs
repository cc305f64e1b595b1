using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A form whose background runs from BackColor1 at the top to BackColor2 at the bottom.
    /// </summary>
    public class GradientForm : Form
    {
        private Color backColor1 = Color.FromArgb(244, 247, 250);
        private Color backColor2 = Color.FromArgb(205, 217, 230);

        public GradientForm()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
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
            if (ClientRectangle.Width <= 0 || ClientRectangle.Height <= 0)
            {
                base.OnPaintBackground(e);
                return;
            }
            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, backColor1, backColor2, LinearGradientMode.Vertical))
                e.Graphics.FillRectangle(brush, ClientRectangle);
        }
    }
}
