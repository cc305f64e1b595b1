using System.ComponentModel;

namespace ZenveNo.UI
{
    /// <summary>
    /// A panel that scrolls its content.
    /// </summary>
    public class ScrollPanel : Panel
    {
        private HScrollBar.PaintTypes scrollPaintType = HScrollBar.PaintTypes.Normal;

        public ScrollPanel()
        {
            AutoScroll = true;
        }

        /// <summary>
        /// The style of the panel's scroll bars.
        /// </summary>
        [DefaultValue(HScrollBar.PaintTypes.Normal)]
        public HScrollBar.PaintTypes ScrollPaintType
        {
            get { return scrollPaintType; }
            set { scrollPaintType = value; Invalidate(); }
        }

        /// <summary>
        /// Removes and disposes all controls of the panel.
        /// </summary>
        public void Clear()
        {
            SuspendLayout();
            while (Controls.Count > 0)
            {
                System.Windows.Forms.Control control = Controls[0];
                Controls.RemoveAt(0);
                control.Dispose();
            }
            ResumeLayout();
        }
    }
}
