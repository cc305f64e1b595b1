namespace ZenveNo.UI.CalibrationUi.Impedance
{
    using System;
    using System.Windows.Forms;

    using ZenveNo.GeneralHardware;
    using ZenveNo.GeneralHardware.Impedance.Calibration;

    /// <summary>
    /// Interface test of puretone
    /// </summary>
    public partial class PuretoneTest : CalibrationControl, ICalibrationControl
    {
        private IPuretoneTest puretoneTest;

        /// <summary>
        /// True while the tone has been started from the button. Reset to false on every Activate.
        /// </summary>
        private bool state;

        /// <summary>
        /// Constructor
        /// </summary>
        public PuretoneTest()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Activate this calibration
        /// </summary>
        /// <param name="hardware"></param>
        public void Activate(ZenveNo.GeneralHardware.IGeneralHardware hardware)
        {
            this.puretoneTest = hardware.GetInterface<IPuretoneTest>();
            state = false;

            // These assignments fire the change handlers when the value differs, which pushes
            // channel and frequency to the new puretoneTest. So puretoneTest must be assigned
            // first.
            this.comboBoxChannel.SelectedIndex = 0;
            this.sliderFrequency.Value = 1000;
        }
        
        /// <summary>
        /// Occurs when the value in this calibration has changed.
        /// </summary>
        public event ValuesChangedDelegate ValuesChanged = delegate {};

        /// <summary>
        /// Indicate that we're no longer working with this calibration.
        /// </summary>
        public override void Deactivate()
        {
            // Stop is sent whether or not the tone is on. Requires a prior Activate.
            this.puretoneTest.Stop();
            base.Deactivate();
        }

        /// <summary>
        /// ToString returns "Puretone Test". This should not be translated.
        /// </summary>
        /// <returns>"Puretone Test"</returns>
        public override string ToString()
        {
            return "Puretone Test";
        }

        /// <summary>
        /// On/Off button has been clicked.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event parameters</param>
        private void buttonOnOff_Click(object sender, EventArgs e)
        {
            // State flips first, so the button then offers the opposite action before the tone is
            // started or stopped.
            this.state = !this.state;
            this.SetButtonText(state);
            if (this.state)
            {
                this.puretoneTest.Start();
            }
            else
            {
                this.puretoneTest.Stop();
            }
        }

        /// <summary>
        /// Sets the text of the buttonOnOff button. The button is set to contain the oposite
        /// of the state to hint the effect should the user click it.
        /// </summary>
        /// <param name="status">The state of the puretone</param>
        private void SetButtonText(bool status)
        {
            this.buttonOnOff.Text = status ? Properties.Resources.TurnOff : Properties.Resources.TurnOn;
        }

        /// <summary>
        /// Channel selection has been changed.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event parameters</param>
        private void comboBoxChannel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index goes through unchanged: 0 is Channel 1, 1 is Channel 2, 2 is both.
            // Reordering the items changes what is sent.
            this.puretoneTest.Channel = this.comboBoxChannel.SelectedIndex;
        }

        /// <summary>
        /// Value has been changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event parameters</param>
        private void sliderFrequency_ValueChanged(object sender, EventArgs e)
        {
            // The slider range is 20 to 8000. For 1000, the label reads the Frequency resource
            // text followed by " 1000".
            this.puretoneTest.Frequency = this.sliderFrequency.Value;

            this.labelFrequency.Text = string.Format("{0} {1}",
                Properties.Resources.Frequency,
                this.sliderFrequency.Value);
        }

    }
}
