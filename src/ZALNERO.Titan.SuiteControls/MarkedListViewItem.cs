using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.Titan.SuiteControls
{
    /// <summary>
    /// A list row that can be marked, e.g. as belonging to the same module as the selected row;
    /// a marked row is drawn on a light background.
    /// </summary>
    public class MarkedListViewItem : ListViewItem
    {
        private bool marked;

        public MarkedListViewItem(string text)
            : base(text)
        {
        }

        public bool Marked
        {
            get { return marked; }
            set
            {
                marked = value;
                BackColor = marked ? ZenveNo.UI.Colors.LightGreen : Color.Empty;
            }
        }
    }
}
