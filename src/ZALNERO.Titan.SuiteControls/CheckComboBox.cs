using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.Titan.SuiteControls
{
    /// <summary>
    /// A drop-down list of sessions with a tick box on each: the collapsed form of the session
    /// list. Space ticks the selected session.
    /// </summary>
    public class CheckComboBox : System.Windows.Forms.ComboBox
    {
        private const int BoxSize = 13;

        /// <summary>
        /// Raised with the item as sender when the user ticks or unticks it.
        /// </summary>
        public event EventHandler CheckChanged;

        public event EventHandler IndexChanged;

        public CheckComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// Whether more than one session may be ticked.
        /// </summary>
        public bool EnableMultiCheck { get; set; }

        public SessionListItem GetItem(int index)
        {
            return (SessionListItem)Items[index];
        }

        /// <summary>
        /// An index the list does not hold selects nothing, as in the expanded session list.
        /// </summary>
        public override int SelectedIndex
        {
            get { return base.SelectedIndex; }
            set { base.SelectedIndex = value >= 0 && value < Items.Count ? value : -1; }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (IndexChanged != null)
            {
                IndexChanged(this, e);
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.KeyChar != ' ' || SelectedIndex < 0)
            {
                return;
            }
            e.Handled = true;
            SessionListItem item = GetItem(SelectedIndex);
            if (!item.Enable)
            {
                return;
            }
            item.Checked = !item.Checked;
            item.Tag = SelectedIndex;
            Invalidate();
            if (CheckChanged != null)
            {
                CheckChanged(item, EventArgs.Empty);
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0 || e.Index >= Items.Count)
            {
                return;
            }
            SessionListItem item = GetItem(e.Index);
            var box = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + (e.Bounds.Height - BoxSize) / 2, BoxSize, BoxSize);
            ControlPaint.DrawCheckBox(e.Graphics, box, (item.Checked ? ButtonState.Checked : ButtonState.Normal)
                | (item.Enable ? ButtonState.Flat : ButtonState.Inactive | ButtonState.Flat));
            var textArea = new Rectangle(box.Right + 4, e.Bounds.Y, e.Bounds.Width - box.Right - 4, e.Bounds.Height);
            Color color = (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : item.ForeColor;
            TextRenderer.DrawText(e.Graphics, item.Text, Font, textArea, color, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
}
