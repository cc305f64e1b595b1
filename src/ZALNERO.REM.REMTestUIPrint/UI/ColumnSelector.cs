/*
 * Shows a fixed dialog with one check box for each flag in a set list, and converts between the
 * checked boxes and a single combined REMPrintTable value through Columns. The constructor builds
 * the boxes and registers each one under its flag, so Columns reads and writes only those flags.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using REMCommon;

namespace ZALNERO.REM.REMTestUIPrint.UI
{
    /// <summary>
    /// Dialog of the REM table: one check box per column (REMPrintTable flag) of the curve
    /// information.
    /// </summary>
    public class ColumnSelector : ZenveNo.UI.GradientForm
    {
        /// <summary>
        /// This order sets the order of the boxes from top to bottom. The Columns getter never
        /// returns a flag missing from this list, and the setter ignores it.
        /// </summary>
        private static readonly REMPrintTable[] columns =
            {
                REMPrintTable.Name, REMPrintTable.RecordedMethod, REMPrintTable.InputLevel, REMPrintTable.StimulusType,
                REMPrintTable.MeasuredIn, REMPrintTable.SweepSpeed, REMPrintTable.CouplerType, REMPrintTable.Frequency,
                REMPrintTable.Resolution, REMPrintTable.Comments, REMPrintTable.SmoothingIndex, REMPrintTable.CrestFactor,
                REMPrintTable.DynamicCompressionRatioPercentiles
            };

        private readonly Dictionary<REMPrintTable, CheckBox> checkBoxes = new Dictionary<REMPrintTable, CheckBox>();

        public ColumnSelector()
        {
            InitializeComponent();
        }

        public REMPrintTable Columns
        {
            get
            {
                // If no box is checked, the getter returns None.
                REMPrintTable result = REMPrintTable.None;
                foreach (KeyValuePair<REMPrintTable, CheckBox> pair in checkBoxes)
                {
                    if (pair.Value.Checked)
                    {
                        result |= pair.Key;
                    }
                }
                return result;
            }
            set
            {
                foreach (KeyValuePair<REMPrintTable, CheckBox> pair in checkBoxes)
                {
                    // A box is checked only when every bit of its flag is present in value.
                    pair.Value.Checked = (value & pair.Key) == pair.Key;
                }
            }
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            for (int i = 0; i < columns.Length; i++)
            {
                CheckBox box = new CheckBox { Text = columns[i].ToString(), Location = new Point(16, 12 + 24 * i), Size = new Size(240, 20) };
                Controls.Add(box);
                checkBoxes.Add(columns[i], box);
            }
            int top = 12 + 24 * columns.Length + 8;
            ZenveNo.UI.Button buttonOk = new ZenveNo.UI.Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(16, top), Size = new Size(80, 26) };
            ZenveNo.UI.Button buttonCancel = new ZenveNo.UI.Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(110, top), Size = new Size(80, 26) };
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;

            ClientSize = new Size(272, top + 38);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ColumnSelector";
            Text = Properties.Resources.SelectColumns;
            ResumeLayout(false);
        }
    }
}
