/*
 * Lets the user pick a test number from 1 to 99. The caller sets Index, shows the dialog, then
 * reads Index after OK.
 */
using System;
using System.Windows.Forms;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.UI;
using ZALNERO.TEOAE.TECommon;

namespace ZALNERO.TEOAE.TETestUIPrint.SelectionDialogs
{
    /// <summary>
    /// Chooses which test of the session (1 for the first) a print element shows; Index changes
    /// only when the dialog closes with OK.
    /// </summary>
    public class IndexSelector : GradientForm
    {
        /// <summary>
        /// Starts at 1, the control's initial value.
        /// </summary>
        private int index = 1;
        private System.Windows.Forms.NumericUpDown numericIndex;
        private ZenveNo.UI.Button buttonOK;
        private ZenveNo.UI.Button buttonCancel;

        public IndexSelector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 1-based; values below 1 read as 1.
        /// </summary>
        public int Index
        {
            get { return index; }
            set
            {
                // Clamps to the control's range of 1 to 99 before writing to it, so 0 gives 1 and
                // 150 gives 99.
                index = Math.Max(1, Math.Min(99, value));
                numericIndex.Value = index;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Cancel skips this copy, so Index keeps the value last set.
            index = (int)numericIndex.Value;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.numericIndex = new System.Windows.Forms.NumericUpDown();
            this.buttonOK = new ZenveNo.UI.Button();
            this.buttonCancel = new ZenveNo.UI.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericIndex)).BeginInit();
            this.SuspendLayout();
            // 
            // numericIndex
            // 
            this.numericIndex.Location = new System.Drawing.Point(20, 20);
            this.numericIndex.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.numericIndex.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericIndex.Name = "numericIndex";
            this.numericIndex.Size = new System.Drawing.Size(80, 20);
            this.numericIndex.TabIndex = 0;
            this.numericIndex.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.Controls.Add(this.numericIndex);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(20, 60);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(105, 60);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            // 
            // IndexSelector
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(200, 100);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IndexSelector";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = Properties.Resources.String_SelectIndex;
            ((System.ComponentModel.ISupportInitialize)(this.numericIndex)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
