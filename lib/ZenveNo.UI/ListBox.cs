using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A list box of the maker's screens; it may take a transparent background, as the screens
    /// give it one. Set to owner drawing, it draws its items' text itself.
    /// </summary>
    public class ListBox : System.Windows.Forms.ListBox
    {
        public ListBox()
        {
            SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            ComboBox.DrawItemText(this, Items, e);
            base.OnDrawItem(e);
        }
    }
}
