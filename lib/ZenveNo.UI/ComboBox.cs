using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A combo box of the maker's screens; it may take a transparent background, as the screens
    /// give it one, and draws it as the system's combo box does, without the transparency. Set to
    /// owner drawing, it draws its items' text itself. It is a pick list (DropDownList) unless set
    /// otherwise; the screens make editable the boxes that take typed text. As in the framework, a
    /// change of the selection that the user makes with the keys on the closed list (arrows, Home,
    /// End, PageUp, PageDown, a typed letter) raises SelectionChangeCommitted, as a pick in the open
    /// list does; Mono raises it for the pick alone. A new selection made with the keys in the open
    /// list is committed once when Enter closes the list; Escape commits nothing and shows the
    /// selection and text the list opened with again.
    /// </summary>
    public class ComboBox : System.Windows.Forms.ComboBox
    {
        private bool keyChange;
        private int droppedIndex;
        private string droppedText;

        public ComboBox()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public override Color BackColor
        {
            get { return Color.FromArgb(255, base.BackColor); }
            set { base.BackColor = value; }
        }

        /// <summary>
        /// The selected item; as in the framework's combo box, an item that is not in the list
        /// leaves the selection as it is.
        /// </summary>
        public new object SelectedItem
        {
            get { return base.SelectedItem; }
            set
            {
                if (value == null || Items.Contains(value))
                    base.SelectedItem = value;
            }
        }

        /// <summary>
        /// Under Mono the editable box is a text box (textbox_ctrl) as high as the font, whose line
        /// starts a row down and whose text is drawn lower than the font's height allows, so the
        /// text's lower part was cut off; the line starts two rows up instead. The framework has no
        /// such field, and nothing changes there.
        /// </summary>
        protected override void OnDropDownStyleChanged(System.EventArgs e)
        {
            object textBox = typeof(System.Windows.Forms.ComboBox).GetField("textbox_ctrl", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(this);
            textBox?.GetType().GetProperty("TopMargin", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(textBox, -2, null);
            base.OnDropDownStyleChanged(e);
        }

        /// <summary>
        /// Mono changes the selection on a key in its own KeyDown and KeyPress handling, which runs
        /// inside this; the change is committed as the framework commits it, before
        /// SelectedIndexChanged. The framework changes it after this, natively, and marks nothing.
        /// With the list open, Mono changes the selection on each arrow key and closes the list on
        /// Enter as on Escape, committing nothing; Enter commits the selection if it is not the one
        /// the list opened with, and Escape puts that one back with the text shown then, typed
        /// text included, as the framework does.
        /// </summary>
        protected override bool ProcessKeyEventArgs(ref Message m)
        {
            bool dropped = DroppedDown;
            keyChange = !dropped;
            bool processed = base.ProcessKeyEventArgs(ref m);
            keyChange = false;
            Keys key = (Keys)m.WParam.ToInt32();
            if (dropped && !DroppedDown && SelectedIndex != droppedIndex)
            {
                if (key == Keys.Enter)
                    OnSelectionChangeCommitted(System.EventArgs.Empty);
                else if (key == Keys.Escape)
                {
                    SelectedIndex = droppedIndex;
                    Text = droppedText;
                }
            }
            return processed;
        }

        /// <summary>
        /// As in the framework, Enter and Escape close the open list and do not reach the form's
        /// accept and cancel buttons; Mono hands them to the form.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            return (DroppedDown && (keyData == Keys.Enter || keyData == Keys.Escape)) || base.IsInputKey(keyData);
        }

        /// <summary>
        /// The framework raises TextUpdate for each edit the user makes in the editable box, and
        /// the box then has no selected item. Under Mono the edit box raises it for a typed
        /// character alone, and the combo box drops its selected item for each character the edit
        /// box gets (BackSpace too), not for the Delete key. BackSpace (its character, also with
        /// Ctrl) and Delete (its key) reach the edit box inside this; an edit they make raises
        /// TextUpdate too, and a Delete edit drops the selected item as a character does, without
        /// SelectedIndexChanged (the framework has no such field). Text set by code raises none.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            int key = m.Msg == 0x0100 || m.Msg == 0x0102 ? m.WParam.ToInt32() : 0;
            bool erase = m.Msg == 0x0100 ? key == (int)Keys.Delete : key == 8 || key == 127;
            string text = erase ? Text : null;
            base.WndProc(ref m);
            if (erase && Text != text)
            {
                if (m.Msg == 0x0100)
                    typeof(System.Windows.Forms.ComboBox).GetField("selected_index", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(this, -1);
                OnTextUpdate(System.EventArgs.Empty);
            }
        }

        protected override void OnDropDown(System.EventArgs e)
        {
            droppedIndex = SelectedIndex;
            droppedText = Text;
            base.OnDropDown(e);
        }

        protected override void OnSelectedIndexChanged(System.EventArgs e)
        {
            if (keyChange)
            {
                keyChange = false;
                OnSelectionChangeCommitted(e);
            }
            base.OnSelectedIndexChanged(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            DrawItemText(this, Items, e);
            base.OnDrawItem(e);
        }

        /// <summary>
        /// Draws an owner-drawn item of a list: its background, its text (grey when disabled, as the
        /// system's) and the focus rectangle.
        /// </summary>
        internal static void DrawItemText(ListControl list, IList items, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < items.Count)
            {
                TextRenderer.DrawText(e.Graphics, list.GetItemText(items[e.Index]), e.Font, e.Bounds,
                    list.Enabled ? e.ForeColor : SystemColors.GrayText,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
            }
            e.DrawFocusRectangle();
        }
    }
}
