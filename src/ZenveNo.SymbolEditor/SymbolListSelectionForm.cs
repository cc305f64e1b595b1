using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenveNo.SymbolEditor.Data;
using ZenveNo.UI;

namespace ZenveNo.SymbolEditor
{
    /// <summary>
    /// Lists the symbol sets with an overview of each set's symbols. The set chosen here is the
    /// one the charts draw with; a set can be edited, copied to a new name or deleted.
    /// </summary>
    public partial class SymbolListSelectionForm : GradientForm
    {
        public SymbolListSelectionForm()
        {
            InitializeComponent();
            FillLists(SymbolManager.Instance.SelectedSymbolList);
        }

        /// <summary>
        /// The set highlighted in the list, or null.
        /// </summary>
        private string ChosenList
        {
            get { return listBoxSymbolLists.SelectedItem as string; }
        }

        /// <summary>
        /// Lists the sets found in the symbol folder and highlights the named one (else the first).
        /// </summary>
        private void FillLists(string highlight)
        {
            listBoxSymbolLists.Items.Clear();
            foreach (string name in SymbolManager.Instance.AvailebelSymbolLists.OrderBy(n => n))
                listBoxSymbolLists.Items.Add(name);
            if (listBoxSymbolLists.Items.Contains(highlight))
                listBoxSymbolLists.SelectedItem = highlight;
            else if (listBoxSymbolLists.Items.Count > 0)
                listBoxSymbolLists.SelectedIndex = 0;
            labelSelected.Text = "Selected: " + SymbolManager.Instance.SelectedSymbolList;
        }

        private void ShowSymbols()
        {
            Image old = pictureBoxSymbols.Image;
            pictureBoxSymbols.Image = ChosenList == null ? null : SymbolManager.Instance.GetOldSymbolSet(SymbolManager.Instance.GetSymbolList(ChosenList));
            if (old != null)
                old.Dispose();
        }

        private void ListBoxSymbolListsSelectedIndexChanged(object sender, EventArgs e)
        {
            ShowSymbols();
        }

        /// <summary>
        /// Makes the highlighted set the one the charts use.
        /// </summary>
        private void ButtonSelectClick(object sender, EventArgs e)
        {
            if (ChosenList == null)
                return;
            SymbolManager.Instance.SelectedSymbolList = ChosenList;
            labelSelected.Text = "Selected: " + SymbolManager.Instance.SelectedSymbolList;
        }

        private void ButtonEditClick(object sender, EventArgs e)
        {
            if (ChosenList == null)
                return;
            using (SymbolEditorForm editor = new SymbolEditorForm(ChosenList))
                editor.ShowDialog(this);
            ShowSymbols();
        }

        private void ButtonCopyClick(object sender, EventArgs e)
        {
            string newName = textBoxNewName.Text.Trim();
            if (ChosenList == null || newName.Length == 0)
                return;
            SymbolManager.Instance.CopySymbolList(ChosenList, newName);
            textBoxNewName.Text = "";
            FillLists(newName);
        }

        private void ButtonDeleteClick(object sender, EventArgs e)
        {
            if (ChosenList == null)
                return;
            if (ZenveNo.UI.MessageBox.Show("Delete the symbol set " + ChosenList + "?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            SymbolManager.Instance.DeleteSymbolSet(ChosenList);
            FillLists(SymbolManager.Instance.SelectedSymbolList);
        }

        private void ButtonCloseClick(object sender, EventArgs e)
        {
            Close();
        }
    }
}
