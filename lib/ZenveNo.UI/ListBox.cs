using System.Drawing;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A list box of the maker's screens; it may take a transparent background, as the screens
    /// give it one, and draws it as the system's list box does, without the transparency
    /// (Transparent as white, under the black text the screens give it). Set to owner drawing, it
    /// draws its items' text itself.
    /// </summary>
    public class ListBox : System.Windows.Forms.ListBox
    {
        public ListBox()
        {
            SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
        }

        public override Color BackColor
        {
            get { return Color.FromArgb(255, base.BackColor); }
            set { base.BackColor = value; }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            ComboBox.DrawItemText(this, Items, e);
            base.OnDrawItem(e);
        }
    }
}
