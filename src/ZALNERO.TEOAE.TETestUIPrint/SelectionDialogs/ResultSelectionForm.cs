/*
 * Lets the user tick which of twelve summary rows to print. Each Show property is one slot of
 * flags and the check box in the same slot. Setting a property fills both, so the caller presets
 * the boxes, shows the form, then reads the properties after OK.
 */
using System;
using System.Windows.Forms;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.UI;
using ZALNERO.TEOAE.TECommon;

namespace ZALNERO.TEOAE.TETestUIPrint.SelectionDialogs
{
    /// <summary>
    /// Chooses the rows of the test summary element. The flags change only when the dialog closes
    /// with OK.
    /// </summary>
    public class ResultSelectionForm : GradientForm
    {
        /// <summary>
        /// All rows start shown, like the boxes. The array must stay as long as boxes, since the OK
        /// loop indexes both.
        /// </summary>
        private readonly bool[] flags = { true, true, true, true, true, true, true, true, true, true, true, true };
        private readonly ZenveNo.UI.CheckBox[] boxes = new ZenveNo.UI.CheckBox[12];
        private ZenveNo.UI.Button buttonOK;
        private ZenveNo.UI.Button buttonCancel;

        public ResultSelectionForm()
        {
            InitializeComponent();
        }

        public bool ShowStimulusLevel
        {
            get { return flags[0]; }
            set { Set(0, value); }
        }

        public bool ShowStimulusType
        {
            get { return flags[1]; }
            set { Set(1, value); }
        }

        public bool ShowStimulusStability
        {
            get { return flags[2]; }
            set { Set(2, value); }
        }

        public bool ShowAcceptedSweeps
        {
            get { return flags[3]; }
            set { Set(3, value); }
        }

        public bool ShowRejectedSweeps
        {
            get { return flags[4]; }
            set { Set(4, value); }
        }

        public bool ShowResponseRepro
        {
            get { return flags[5]; }
            set { Set(5, value); }
        }

        public bool ShowTotalOAE
        {
            get { return flags[6]; }
            set { Set(6, value); }
        }

        public bool ShowABMean
        {
            get { return flags[7]; }
            set { Set(7, value); }
        }

        public bool ShowABDiff
        {
            get { return flags[8]; }
            set { Set(8, value); }
        }

        public bool ShowTestTime
        {
            get { return flags[9]; }
            set { Set(9, value); }
        }

        public bool ShowMEP
        {
            get { return flags[10]; }
            set { Set(10, value); }
        }

        public bool ShowBands
        {
            get { return flags[11]; }
            set { Set(11, value); }
        }

        /// <summary>
        /// Index is the slot of the matching property, from 0 for the stimulus level to 11 for the
        /// bands.
        /// </summary>
        private void Set(int index, bool value)
        {
            flags[index] = value;
            boxes[index].Checked = value;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Copies every box back here, so a Cancel leaves the flags as last set.
            for (int i = 0; i < boxes.Length; i++)
            {
                flags[i] = boxes[i].Checked;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// The order of texts gives each box its slot and must match the property slots. Boxes sit
        /// 26 pixels apart from y 16, so the last one starts at 302 and ends at 324, above the
        /// buttons at 336.
        /// </summary>
        private void InitializeComponent()
        {
            string[] texts = { "Stimulus level", "Stimulus type", "Stimulus stability", "Accepted sweeps", "Rejected sweeps", "Response reproducibility", "Total OAE response", "A & B mean", "A - B difference", "Test time", "Middle ear pressure", "Bands" };
            this.buttonOK = new ZenveNo.UI.Button();
            this.buttonCancel = new ZenveNo.UI.Button();
            this.SuspendLayout();
            for (int i = 0; i < boxes.Length; i++)
            {
                boxes[i] = new ZenveNo.UI.CheckBox();
                boxes[i].Checked = true;
                boxes[i].Location = new System.Drawing.Point(20, 16 + 26 * i);
                boxes[i].Name = "checkBox" + i;
                boxes[i].Size = new System.Drawing.Size(200, 22);
                boxes[i].TabIndex = i;
                boxes[i].Text = texts[i];
                this.Controls.Add(boxes[i]);
            }
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(20, 336);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.TabIndex = 12;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(105, 336);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 13;
            this.buttonCancel.Text = "Cancel";
            // 
            // ResultSelectionForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(240, 376);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ResultSelectionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = Properties.Resources.String_SelectResults;
            this.ResumeLayout(false);
        }
    }
}
