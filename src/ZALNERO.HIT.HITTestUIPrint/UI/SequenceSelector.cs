/*
 * A small fixed dialog that asks for a sequence number from 1 to 99. When it is shown with
 * ShowDialog, OK and Cancel close it with their DialogResult, and the caller then reads Sequence.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.HIT.HITTestUIPrint.UI
{
    /// <summary>
    /// Chooses the sequence number of a table element: 1 prints the table from its start, a higher
    /// number continues the rows an earlier element could not fit.
    /// </summary>
    public class SequenceSelector : ZenveNo.UI.GradientForm
    {
        private NumericUpDown numericSequence;
        private ZenveNo.UI.Label labelSequence;
        private ZenveNo.UI.Button buttonOk;
        private ZenveNo.UI.Button buttonCancel;

        public SequenceSelector()
        {
            InitializeComponent();
        }

        public int Sequence
        {
            get { return (int)numericSequence.Value; }
            // The value is clamped to 1–99 because NumericUpDown throws on out-of-range values.
            // For example, 150 becomes 99 and 0 becomes 1.
            set { numericSequence.Value = Math.Max(numericSequence.Minimum, Math.Min(numericSequence.Maximum, value)); }
        }

        private void InitializeComponent()
        {
            this.numericSequence = new NumericUpDown();
            this.labelSequence = new ZenveNo.UI.Label();
            this.buttonOk = new ZenveNo.UI.Button();
            this.buttonCancel = new ZenveNo.UI.Button();
            this.SuspendLayout();
            // 
            // labelSequence
            // 
            this.labelSequence.Location = new Point(12, 16);
            this.labelSequence.Size = new Size(100, 20);
            this.labelSequence.Text = Properties.Resources.SelectSequence;
            // 
            // numericSequence
            // 
            this.numericSequence.Location = new Point(120, 14);
            this.numericSequence.Size = new Size(60, 20);
            this.numericSequence.Minimum = 1;
            this.numericSequence.Maximum = 99;
            this.numericSequence.Value = 1;
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Location = new Point(12, 50);
            this.buttonOk.Size = new Size(80, 26);
            this.buttonOk.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(100, 50);
            this.buttonCancel.Size = new Size(80, 26);
            this.buttonCancel.Text = "Cancel";
            // 
            // SequenceSelector
            // 
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(200, 90);
            this.Controls.Add(this.labelSequence);
            this.Controls.Add(this.numericSequence);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "SequenceSelector";
            this.Text = Properties.Resources.SelectSequence;
            this.ResumeLayout(false);
        }
    }
}
