using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A flow layout panel that scrolls when its content does not fit.
    /// </summary>
    public class FlowPanel : FlowLayoutPanel
    {
        public FlowPanel()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
        }
    }
}
