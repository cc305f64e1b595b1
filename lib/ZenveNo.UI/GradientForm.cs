using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A form whose background runs from BackColor1 at the top to BackColor2 at the bottom: by
    /// default the maker's dark teal body (the teal of the suite's tab pages down to the darkest
    /// teal of the screens), under white captions; controls that take the form's back colour take
    /// the bottom one.
    /// </summary>
    public class GradientForm : Form
    {
        private Color backColor1 = Color.FromArgb(58, 112, 125);
        private Color backColor2 = Color.FromArgb(0, 68, 79);

        public GradientForm()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = backColor2;
            ForeColor = Color.White;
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
