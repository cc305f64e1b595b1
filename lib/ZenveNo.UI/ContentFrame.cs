using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// The frame holding a module's main content; it can show the program's copyright line at its
    /// lower right.
    /// </summary>
    public class ContentFrame : Panel
    {
        private bool showCopyRights;

        /// <summary>
        /// Shows the copyright of the program at the lower right.
        /// </summary>
        [DefaultValue(false)]
        public bool ShowCopyRights
        {
            get { return showCopyRights; }
            set { showCopyRights = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!showCopyRights)
                return;
            Assembly assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            if (attributes.Length == 0)
                return;
            string text = ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            Rectangle rect = FaceRectangle;
            rect.Inflate(-4, -2);
            TextRenderer.DrawText(e.Graphics, text, Font, rect, ControlPaint.Dark(BackColor.A > 0 ? BackColor : SystemColors.Control, 0.3f),
                TextFormatFlags.Right | TextFormatFlags.Bottom | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
        }

        protected override void OnResize(System.EventArgs eventargs)
        {
            base.OnResize(eventargs);
            if (showCopyRights)
                Invalidate();
        }
    }
}
