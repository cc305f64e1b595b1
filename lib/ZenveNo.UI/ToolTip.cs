using System.Drawing;

namespace ZenveNo.UI
{
    /// <summary>
    /// The tool tip of the maker's screens.
    /// </summary>
    public class ToolTip : System.Windows.Forms.ToolTip
    {
        /// <summary>
        /// The tip's back colour. A transparent colour, as the screens' designers set it, leaves the
        /// tip in its own colour (a tool tip has nothing behind it to show through).
        /// </summary>
        public new Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                if (value.A == 255)
                {
                    base.BackColor = value;
                }
            }
        }
    }
}
