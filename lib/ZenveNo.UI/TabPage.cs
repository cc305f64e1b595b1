using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A tab page of the maker's tab control; a page whose back colour is see-through shows it
    /// over the body the tab control stands on.
    /// </summary>
    public class TabPage : System.Windows.Forms.TabPage
    {
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (BackColor.A == 255 || Parent == null)
            {
                base.OnPaintBackground(e);
                return;
            }
            GraphicsState state = e.Graphics.Save();
            e.Graphics.TranslateTransform(-Left, -Top);
            Rectangle clip = e.ClipRectangle;
            clip.Offset(Location);
            using (PaintEventArgs pe = new PaintEventArgs(e.Graphics, clip))
                Shapes.PaintParentBackground(Parent, pe, InvokePaintBackground);
            e.Graphics.Restore(state);
            using (SolidBrush brush = new SolidBrush(BackColor))
                e.Graphics.FillRectangle(brush, ClientRectangle);
        }
    }
}
