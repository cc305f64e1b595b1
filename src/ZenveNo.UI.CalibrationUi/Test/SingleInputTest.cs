namespace ZenveNo.UI.CalibrationUi.Test
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using ZenveNo.GeneralHardware;
    using ZenveNo.GeneralHardware.Audiometer;
    using ZenveNo.GeneralHardware.HardwareCalibration;
    using ZenveNo.Logic.Tools;

    /// <summary>
    /// A single control containing the attenuation level and meter.
    /// </summary>
    [ToolboxItem(false)]
    public partial class SingleInputTest : UserControlBase
    {
        /// <summary>
        /// Gets the input to test.
        /// </summary>
        private readonly IInputAttenuator input;

        /// <summary>
        /// The master of this test.
        /// </summary>
        private readonly AttenuatorTest master;

        /// <summary>
        /// Initializes a new instance of the <see cref="SingleInputTest"/> class.
        /// </summary>
        public SingleInputTest()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SingleInputTest"/> class. 
        /// </summary>
        /// <param name="master">The master of this test.</param>
        /// <param name="testControl">The test control.</param>
        /// <param name="input">The input.</param>
        internal SingleInputTest(AttenuatorTest master, IAttenuatorTest testControl, IInputAttenuator input)
            : this()
        {
            this.master = master;
            this.input = input;

            // Probe each transducer by assigning it, and leave out any that throws
            // NotSupportedException. This changes the input's transducer as a side effect;
            // selecting index 0 below sets it to the first listed one.
            foreach (DirectInputTransducer transducerType in testControl.SupportedInputs)
            {
                try
                {
                    input.Input = transducerType;
                    this.comboBoxInput.Items.Add(new EnumWrapper<DirectInputTransducer>(transducerType));
                }
                catch (NotSupportedException)
                {
                    // Skip it then...
                }
            }

            // At least one transducer must be supported: with an empty list, setting index 0
            // throws ArgumentOutOfRangeException.
            this.comboBoxInput.SelectedIndex = 0;

            this.adjustControlLevel.Value = 0;
            // The level control is inverted. Minimum holds the largest damping and Maximum stays
            // 0, so the scale runs from MaximumDamping down to no damping.
            this.adjustControlLevel.Minimum = input.MaximumDamping;
            input.VuMeterData += this.input_VuMeterData;

            this.checkBoxFft.Visible = testControl.GetFeatureSupported("FFT");
        }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        public void Start()
        {
            // Push the current transducer and then the level to the input. The null sender marks
            // the level call as a forced resend.
            this.comboBoxInput_SelectedIndexChanged(null, null);
            this.adjustControlLevel_ValueChanged(null, null);
        }

        /// <summary>
        /// Handles the VuMeterData event of the input.
        /// </summary>
        /// <param name="level">The level in dB.</param>
        private void input_VuMeterData(double level)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((VuMeterDelegate)this.input_VuMeterData, level);
                return;
            }

            this.meterControlVu.Value = level;
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the comboBoxInput control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void comboBoxInput_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.input.Input = (DirectInputTransducer)(EnumWrapper<DirectInputTransducer>)this.comboBoxInput.SelectedItem;
        }

        /// <summary>
        /// Handles the ValueChanged event of the adjustControlLevel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void adjustControlLevel_ValueChanged(object sender, EventArgs e)
        {
            // Writing a value 0.01 off first makes the following write a change even when the
            // level equals the last one sent. For example, 20.0 is sent as 20.01, then 20.0.
            if (sender == null)
            {
                // Force resend.
                this.input.Damping = this.adjustControlLevel.Value + 0.01;
            }

            this.input.Damping = this.adjustControlLevel.Value;
        }

        /// <summary>
        /// Handles the CheckedChanged event of the checkBoxFft control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void checkBoxFft_CheckedChanged(object sender, EventArgs e)
        {
            this.input.MeasureFft = this.checkBoxFft.Checked;
            // The input's flag is set before the master is asked to refresh its FFT display.
            this.master.UpdateFftVisible();
        }
    }
}
