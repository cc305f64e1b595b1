/*
 * Six row flags sit in an array paired by index with six check boxes: 0 stimulus type, 1
 * intensity, 2 noise, 3 transducer, 4 time, 5 electrodes. The properties read the flags and write
 * flag and box together through Set. OK copies every box back into its flag, so Cancel keeps
 * whatever the caller preset.
 */
using System;
using System.Windows.Forms;
using ZenveNo.UI;

namespace ZALNERO.ABRIS.ABRISTestUIPrint.SelectionDialogs
{
    /// <summary>
    /// Chooses the rows of the test summary element. The flags change only when the dialog closes
    /// with OK.
    /// </summary>
    public class ResultSelectionForm : GradientForm
    {
        /// <summary>
        /// Both arrays must keep six entries in this order, matching the six texts in
        /// InitializeComponent.
        /// </summary>
        private readonly bool[] flags = { true, true, true, true, true, true };
        private readonly ZenveNo.UI.CheckBox[] boxes = new ZenveNo.UI.CheckBox[6];
        private ZenveNo.UI.Button buttonOK;
        private ZenveNo.UI.Button buttonCancel;

        public ResultSelectionForm()
        {
            InitializeComponent();
        }

        public bool ShowStimulusType
        {
            get { return flags[0]; }
            set { Set(0, value); }
        }

        public bool ShowStimulusIntensity
        {
            get { return flags[1]; }
            set { Set(1, value); }
        }

        public bool ShowNoise
        {
            get { return flags[2]; }
            set { Set(2, value); }
        }

        public bool ShowTransducer
        {
            get { return flags[3]; }
            set { Set(3, value); }
        }

        public bool ShowTime
        {
            get { return flags[4]; }
            set { Set(4, value); }
        }

        public bool ShowElectrodes
        {
            get { return flags[5]; }
            set { Set(5, value); }
        }

        private void Set(int index, bool value)
        {
            flags[index] = value;
            boxes[index].Checked = value;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < boxes.Length; i++)
            {
                flags[i] = boxes[i].Checked;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// The boxes are stacked 26 pixels apart from y 16, so the sixth box (i = 5) sits at y 146,
        /// above the buttons at y 180.
        /// </summary>
        private void InitializeComponent()
        {
            string[] texts = { "Stimulus type", "Stimulus intensity", "Residual noise", "Transducer", "Test time", "Electrodes" };
            this.buttonOK = new ZenveNo.UI.Button();
            this.buttonCancel = new ZenveNo.UI.Button();
            this.SuspendLayout();
            for (int i = 0; i < boxes.Length; i++)
            {
                boxes[i] = new ZenveNo.UI.CheckBox();
                boxes[i].Checked = true;
                boxes[i].Location = new System.Drawing.Point(20, 16 + 26 * i);
                boxes[i].Name = "checkBox" + i;
                boxes[i].Size = new System.Drawing.Size(180, 22);
                boxes[i].TabIndex = i;
                boxes[i].Text = texts[i];
                this.Controls.Add(boxes[i]);
            }
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(20, 180);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(105, 180);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel";
            // 
            // ResultSelectionForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(220, 220);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ResultSelectionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select results";
            this.ResumeLayout(false);
        }
    }
}
