using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenveNo.PrintWizard.GeneralPrintElements.UI
{
    /// <summary>
    /// The print-to-file part of a module's general setup: whether a PDF is written, into which
    /// folder, and whether it is opened once written (PrintToFileSettings holds the values).
    /// </summary>
    public partial class GeneralPrintToFileControl : UserControl
    {
        public GeneralPrintToFileControl()
        {
            InitializeComponent();
        }

        [DefaultValue(false)]
        public bool PDFPrintEnabled
        {
            get { return checkBoxEnabled.Checked; }
            set { checkBoxEnabled.Checked = value; }
        }

        [DefaultValue("")]
        public string PDFPrintPath
        {
            get { return textBoxPath.Text; }
            set { textBoxPath.Text = value; }
        }

        [DefaultValue(false)]
        public bool OpenPDFAfterCreation
        {
            get { return checkBoxOpen.Checked; }
            set { checkBoxOpen.Checked = value; }
        }

        /// <summary>
        /// The style of the frame (ZenveNo.UI.GroupBox.PaintTypes as a number).
        /// </summary>
        [DefaultValue(0)]
        public int PaintType
        {
            get { return (int)groupBox.PaintType; }
            set { groupBox.PaintType = (ZenveNo.UI.GroupBox.PaintTypes)value; }
        }

        private void checkBoxEnabled_CheckedChanged(object sender, EventArgs e)
        {
            textBoxPath.Enabled = buttonBrowse.Enabled = checkBoxOpen.Enabled = checkBoxEnabled.Checked;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = textBoxPath.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    textBoxPath.Text = dialog.SelectedPath;
            }
        }
    }
}
