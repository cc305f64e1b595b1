/*
 * Builds the attenuator test page: one output row per attenuator output and one input row per
 * input, both taken from the measurement object that the hardware creates. The designer fills both
 * tables with sample rows; the constructor measures the first sample row to size the column header
 * labels and then clears both tables. Activate builds the real rows, but only when the hardware
 * instance changes. It then starts the measurement and every row, and each row pushes its current
 * settings to the hardware. Deactivate stops the measurement. UpdateFftVisible opens or closes a
 * side window that follows the measurement's FFT events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.HardwareCalibration;

namespace ZenveNo.UI.CalibrationUi.Test
{
    [ToolboxItem(false)]
    public partial class AttenuatorTest : UserControlBase, ICalibrationControl
    {
   
        /// <summary>
        /// The hardware from the last Activate call. Comparing it by reference decides whether the
        /// rows are rebuilt or reused with their current selections.
        /// </summary>
        private IGeneralHardware hardware;
        /// <summary>
        /// Null until the first Activate. UpdateFftVisible uses it without a check, so it may only
        /// be called after activation.
        /// </summary>
        private IAttenuatorTest attenuatorTest;
        private readonly List<SingleOutputTest> singleOutputTests = new List<SingleOutputTest>();
        private readonly List<SingleInputTest> singleInputTests = new List<SingleInputTest>();
        /// <summary>
        /// Non-null only while an FFT window is open. The window's close handler sets it back to
        /// null.
        /// </summary>
        FftForm fftForm;


        public AttenuatorTest()
        {
            InitializeComponent();
            {
                // Each header label takes the width of the child at the same index in the first
                // sample output row, plus that child's margin, so the labels line up over the
                // row's columns. This needs at least as many labels as the row has children.
                flowLayoutPanel1.SuspendLayout();
                int i = 0;
                foreach (Control c in tableLayoutPanelOutputs.Controls[0].Controls[0].Controls)
                {
                    var inputTest = flowLayoutPanel1.Controls[i];
                    inputTest.Width = c.Size.Width + c.Margin.Size.Width;
                    i++;
                }
                flowLayoutPanel1.ResumeLayout();
                // The designer's sample rows only served as a size template. Activate adds the
                // real rows.
                tableLayoutPanelOutputs.Controls.Clear();
                tableLayoutPanelInputs.Controls.Clear();
            }
        }

        public AttenuatorTest(bool serviceMode)
            : this()
        {
            // Activate passes this flag to each new output row, so it must be set before the first
            // Activate to have any effect.
            ServiceMode = serviceMode;
        }

        #region ICalibrationControl Members

        public void Activate(IGeneralHardware hardware)
        {
            if (this.hardware != hardware)
            {
                this.hardware = hardware;
                attenuatorTest = hardware.CreateMeasurement<IAttenuatorTest>();
                tableLayoutPanelOutputs.Controls.Clear();
                singleOutputTests.Clear();
                var controls = new List<Control>();
                foreach (var o in attenuatorTest.Outputs)
                {
                    var sot = new SingleOutputTest(attenuatorTest, o, ServiceMode);
                    controls.Add(sot);
                    singleOutputTests.Add(sot);
                }
                tableLayoutPanelOutputs.Controls.AddRange(controls.ToArray());
                tableLayoutPanelInputs.Controls.Clear();
                singleInputTests.Clear();
                controls = new List<Control>();
                foreach (var i in attenuatorTest.Inputs)
                {
                    var ait = new SingleInputTest(this, attenuatorTest, i);
                    controls.Add(ait);
                    singleInputTests.Add(ait);
                }
                tableLayoutPanelInputs.Controls.AddRange(controls.ToArray());
                monitorTalkback.AttenuatorTest = attenuatorTest;
                monitorOutput.AttenuatorTest = attenuatorTest;
            }
            // The measurement is started before the rows push their settings to it.
            attenuatorTest.Start();
            foreach (var to in singleOutputTests)
            {
                to.Start();
            }
            foreach (var @do in singleInputTests)
            {
                @do.Start();
            }

        }

        internal void UpdateFftVisible()
        {
            if (attenuatorTest.FftActive)
            {
                if (fftForm == null)
                {
                    // The form is sized from the measurement's frequency step and input count, and
                    // it receives the measurement's FFT events through this subscription.
                    fftForm = new FftForm(attenuatorTest.FftFrequencyStep, attenuatorTest.Inputs.Length);
                    attenuatorTest.NewFft += fftForm.OnNewMainFftMeasurement;
                    fftForm.FormClosed += fftForm_FormClosed;
                    // Places the window directly right of the parent form. The location is set
                    // after Show so that the position sticks.
                    var p = ParentForm.Location;
                    p.Offset(ParentForm.Width, 0);
                    fftForm.Show();
                    fftForm.Location = p;
                }
            }
            else if (fftForm != null)
            {
                attenuatorTest.NewFft -= fftForm.OnNewMainFftMeasurement;
                // Close raises fftForm_FormClosed, which unsubscribes again and clears the field.
                // Removing a handler that is already gone has no effect.
                fftForm.Close();
            }

        }

        /// <summary>
        /// Also runs when the user closes the window directly, so the next UpdateFftVisible with
        /// FFT active opens a fresh window.
        /// </summary>
        void fftForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            fftForm.FormClosed -= fftForm_FormClosed;
            attenuatorTest.NewFft -= fftForm.OnNewMainFftMeasurement;
            fftForm = null;
        }

        public void Deactivate()
        {
            if (attenuatorTest != null)
            {

                // Only the measurement is stopped. Rows and their selections stay, so a later
                // Activate with the same hardware resumes with them.
                attenuatorTest.Stop();
            }
        }

        public void Save()
        {
            // nothing to save
        }

        public Control Ui
        {
            get { return (this); }
        }

        public event ValuesChangedDelegate ValuesChanged;

        #endregion

        public bool ServiceMode { get; set; }

        public override string ToString()
        {
            return "Attenuators";
        }

        private void singleInputTest1_Load(object sender, EventArgs e)
        {

        }
    }
}
