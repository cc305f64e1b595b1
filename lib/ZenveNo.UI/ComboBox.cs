using System.Collections;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A combo box of the maker's screens. Set to owner drawing, it draws its items' text itself.
    /// </summary>
    public class ComboBox : System.Windows.Forms.ComboBox
    {
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            DrawItemText(this, Items, e);
            base.OnDrawItem(e);
        }

        /// <summary>
        /// Draws an owner-drawn item of a list: its background, its text and the focus rectangle.
        /// </summary>
        internal static void DrawItemText(ListControl list, IList items, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < items.Count)
            {
                TextRenderer.DrawText(e.Graphics, list.GetItemText(items[e.Index]), e.Font, e.Bounds, e.ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
            }
            e.DrawFocusRectangle();
        }
    }
}
