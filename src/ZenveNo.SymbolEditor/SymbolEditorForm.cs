using System.Windows.Forms;
using ZenveNo.SymbolEditor.Data;
using ZenveNo.SymbolEditor.Editor;
using ZenveNo.UI;

namespace ZenveNo.SymbolEditor
{
    /// <summary>
    /// Form to manage symbol lists.
    /// </summary>
    public partial class SymbolEditorForm : GradientForm
    {
        /// <summary>
        /// Method used to show the dialog
        /// </summary>
        /// <param name="symbolList"></param>
        public SymbolEditorForm(string symbolList)
        {
            InitializeComponent();
            iaSymbolEditor1.SetRegionSymbolClass(symbolList);
            iaSymbolEditor1.Notify += IaSymbolEditor1Notify;
        }

        /// <summary>
        /// Runs when the editor asks to close. It clears notify first so the closing handler does
        /// not ask about saving again.
        /// </summary>
        private void IaSymbolEditor1Notify()
        {
            notify = false;
            Close();
        }

        /// <summary>
        /// True if the user should be asked to save changes when the form closes.
        /// </summary>
        private bool notify = true;

        private void SymbolEditorFormFormClosing(object sender, FormClosingEventArgs e)
        {
            if (notify)
            {
                // Yes writes the list to its .iasymbin file. No reloads it from disk, which drops
                // the edits made in memory.
                DialogResult result = ZenveNo.UI.MessageBox.Show(Properties.Resources.TextSaveChanges, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    iaSymbolEditor1.MainList.Save();
                }
                if (result == DialogResult.No)
                {
                    iaSymbolEditor1.MainList.ResetSymbols();
                }
            }
        }
    }
}
