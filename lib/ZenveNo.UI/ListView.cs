using System.ComponentModel;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A list view in which a double click may be kept from toggling an item's check box.
    /// </summary>
    public class ListView : System.Windows.Forms.ListView
    {
        private bool doubleClickDoesCheck = true;
        private bool inDoubleClick;

        /// <summary>
        /// Whether a double click on an item toggles its check box (as in Windows Forms).
        /// </summary>
        [DefaultValue(true)]
        public bool DoubleClickDoesCheck
        {
            get { return doubleClickDoesCheck; }
            set { doubleClickDoesCheck = value; }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            inDoubleClick = e.Clicks > 1;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            inDoubleClick = false;
        }

        protected override void OnItemCheck(ItemCheckEventArgs ice)
        {
            if (!doubleClickDoesCheck && inDoubleClick)
                ice.NewValue = ice.CurrentValue;
            base.OnItemCheck(ice);
        }
    }
}
