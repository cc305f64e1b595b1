using System.Drawing;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// The tool tip of the maker's screens. Drawn by the owner (OwnerDraw), it paints its own
    /// background: its BackColor, or the system's tool tip colour while that is Transparent (a tip
    /// has nothing behind it to show through).
    /// </summary>
    public class ToolTip : System.Windows.Forms.ToolTip
    {
        private Color backColor = SystemColors.Info;

        public ToolTip()
        {
            Draw += ToolTip_Draw;
        }

        public ToolTip(System.ComponentModel.IContainer container)
            : base(container)
        {
            Draw += ToolTip_Draw;
        }

        public new Color BackColor
        {
            get { return backColor; }
            set { backColor = value; }
        }

        private void ToolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            using (Brush brush = new SolidBrush(backColor.A == 0 ? SystemColors.Info : backColor))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }
            e.DrawBorder();
            e.DrawText();
        }
    }
}
