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
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, e.Bounds, e.ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
