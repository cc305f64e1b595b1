using System;
using System.Windows.Forms;
using ZenveNo.PrintWizard.GeneralPrintElements.Data;
using ZenveNo.UI;

namespace ZenveNo.PrintWizard.GeneralPrintElements.UI
{
    /// <summary>
    /// Choice and order of the fields a client or clinic element prints. Fields holds one checked
    /// or unchecked item per field, its Tag the field's Property (whose text is the stored key);
    /// the order of the items is the print order. Empty rows can be inserted and removed again,
    /// and a label can be renamed (stored as the field's display override).
    /// </summary>
    public partial class FieldSelector : GradientForm
    {
        /// <summary>
        /// Raised when the user asks for the default fields; the element then reloads Fields.
        /// </summary>
        public event EventHandler Reset;

        public FieldSelector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The fields, in print order.
        /// </summary>
        public System.Windows.Forms.ListView Fields
        {
            get { return listViewFields; }
        }

        /// <summary>
        /// Whether the choice is stored for every element (true) or for this element only.
        /// </summary>
        public bool UseGlobally
        {
            get { return checkBoxUseGlobally.Checked; }
            set { checkBoxUseGlobally.Checked = value; }
        }

        private void buttonUp_Click(object sender, EventArgs e)
        {
            MoveField(-1);
        }

        private void buttonDown_Click(object sender, EventArgs e)
        {
            MoveField(1);
        }

        private void MoveField(int step)
        {
            if (listViewFields.SelectedItems.Count != 1)
                return;
            ListViewItem item = listViewFields.SelectedItems[0];
            int index = item.Index + step;
            if (index < 0 || index >= listViewFields.Items.Count)
                return;
            listViewFields.Items.Remove(item);
            listViewFields.Items.Insert(index, item);
            item.Selected = true;
            item.EnsureVisible();
        }

        /// <summary>
        /// Inserts an empty row above the selected field (at the end when none is selected).
        /// </summary>
        private void buttonInsert_Click(object sender, EventArgs e)
        {
            Property empty = new Property("Empty", Properties.Resources.EmptyField, string.Empty, PropertyType.String, true);
            ListViewItem item = new ListViewItem(empty.DisplayName);
            item.Tag = empty;
            item.Checked = true;
            int index = listViewFields.SelectedItems.Count == 1 ? listViewFields.SelectedItems[0].Index : listViewFields.Items.Count;
            listViewFields.Items.Insert(index, item);
        }

        /// <summary>
        /// Removes the selected row when it is an inserted one; the fields themselves stay.
        /// </summary>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            if (listViewFields.SelectedItems.Count != 1)
                return;
            ListViewItem item = listViewFields.SelectedItems[0];
            if (((Property)item.Tag).IsGenerated)
                listViewFields.Items.Remove(item);
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            if (Reset != null)
                Reset(this, EventArgs.Empty);
        }

        private void listViewFields_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            if (e.Label == null)
                return;
            ((Property)listViewFields.Items[e.Item].Tag).DisplayOveride = e.Label;
        }

        private void listViewFields_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool selected = listViewFields.SelectedItems.Count == 1;
            buttonUp.Enabled = selected;
            buttonDown.Enabled = selected;
            buttonRemove.Enabled = selected && ((Property)listViewFields.SelectedItems[0].Tag).IsGenerated;
        }
    }
}
