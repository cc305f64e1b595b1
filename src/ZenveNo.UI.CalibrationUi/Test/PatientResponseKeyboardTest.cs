namespace ZenveNo.UI.CalibrationUi.Test
{
    using System.ComponentModel;
    using System.Windows.Forms;

    using ZenveNo.GeneralHardware;
    using ZenveNo.GeneralHardware.Audiometer;
    using ZenveNo.GeneralHardware.Auxiliary;
    using Key = ZenveNo.GeneralHardware.Audiometer.Key;

    using CalibrationUi.Properties;

    /// <summary>
    /// The patient response/keyboard test.
    /// </summary>
    [ToolboxItem(false)]
    public partial class PatientResponseKeyboardTest : UserControlBase, ICalibrationControl
    {
        /// <summary>
        /// The audiometer to set up.
        /// </summary>
        private IAudiometer audiometer;

        /// <summary>
        /// Gets the audiometer keyboard.
        /// </summary>
        private IAudiometerKeyboard keyboard;

        /// <summary>
        /// The keyboard's diode control.
        /// </summary>
        private ILedControl ledControl;

        /// <summary>
        /// The firmware version label's format.
        /// </summary>
        private readonly string versionFormat;

        /// <summary>
        /// Flag indicating if the keyboard's firmware version should be shown.
        /// </summary>
        private readonly bool showKeyboardVersion;

        /// <summary>
        /// Flag indicating if the keyboard calibration button is enabled.
        /// </summary>
        private readonly bool enableCalibrateKeyboard;

        /// <summary>
        /// Initializes a new instance of the <see cref="PatientResponseKeyboardTest"/> class.
        /// </summary>
        public PatientResponseKeyboardTest()
            : this(true, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PatientResponseKeyboardTest"/> class. 
        /// </summary>
        /// <param name="showKeyboardVersion">Flag indicating if the firmware version of the keyboard should be shown.</param>
        /// <param name="enableCalibrateKeyboard">Flag indicating if the keyboard calibration button is enabled.</param>
        public PatientResponseKeyboardTest(bool showKeyboardVersion, bool enableCalibrateKeyboard)
        {
            // The flags are only stored here; they take effect at the end of Activate, which sets
            // the label's and the button's visibility from them.
            this.showKeyboardVersion = showKeyboardVersion;
            this.enableCalibrateKeyboard = enableCalibrateKeyboard;
            this.InitializeComponent();
            
            // Keep the designer text, with its {0} placeholder, as the format before Activate
            // replaces the label text. Formatting the replaced text again would lose the
            // placeholder.
            this.versionFormat = this.labelFirmwareversion.Text;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            return "Patient response / Keyboard";
        }

        /// <summary>
        /// Activates the specified patch handler.
        /// </summary>
        /// <param name="hardware">The measurement object of the audiometer device.</param>
        public void Activate(IGeneralHardware hardware)
        {
            this.audiometer = hardware.CreateMeasurement<IAudiometer>();
            this.audiometer.OnPatientResponse += this.audiometer_OnPatientResponse;

            this.keyboard = hardware.GetInterface<IAudiometerKeyboard>();
            // Without a keyboard interface, the keyboard group (event list, version label and
            // calibrate button) is hidden and disabled, and no lamp control is fetched.
            if (this.keyboard != null)
            {
                this.ledControl = hardware.GetInterface<ILedControl>();
                
                this.keyboard.KeyDown += this.keyboard_KeyDown;
                this.keyboard.KeyUp += this.keyboard_KeyUp;

                var versionInfo = hardware.GetInterface<IVersionInfo>();
                
                // A null version means the keyboard reported none, so the label shows the
                // unknown/not connected text instead.
                var version = versionInfo.ReadAdditionalVersion("Keyboard");
                if (version == null)
                {
                    this.labelFirmwareversion.Text = string.Format(this.versionFormat, Resources.UnknownNotConnected);
                }
                else
                {
                    this.labelFirmwareversion.Text = string.Format(this.versionFormat, version);
                }
            }
            else
            {
                this.groupBox1.Visible = false;
                this.groupBox1.Enabled = false;
            }

            // These flags only act inside groupBox1. When that group was hidden for lack of a
            // keyboard, the label and the button stay hidden whatever the flags say.
            this.labelFirmwareversion.Visible = this.showKeyboardVersion;
            this.buttonCalibrate.Visible = this.enableCalibrateKeyboard;
        }

        /// <summary>
        /// Deactivates the specified patch handler.
        /// </summary>
        public void Deactivate()
        {
            // This is null when Deactivate runs before any Activate.
            if (this.audiometer != null)
            {
                this.audiometer.OnPatientResponse -= this.audiometer_OnPatientResponse;
                this.audiometer.Stop();
            }

            if (this.keyboard != null)
            {
                this.keyboard.KeyDown -= this.keyboard_KeyDown;
                this.keyboard.KeyUp -= this.keyboard_KeyUp;
            }
        }

        /// <summary>
        /// Gets the UI of the Audiometer test.
        /// </summary>
        public Control Ui
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Occurs when [values changed].
        /// </summary>
        public event ValuesChangedDelegate ValuesChanged;

        /// <summary>
        /// Handles the KeyDown event of the keyboard control.
        /// </summary>
        /// <param name="key">The pressed keys.</param>
        private void keyboard_KeyDown(Key key)
        {
            // Invoke makes the raising thread wait until the entry is logged and the lamp is lit.
            // KeyUp and the response handler post with BeginInvoke and return at once.
            if (this.InvokeRequired)
            {
                this.Invoke((KeyChangeEvent)this.keyboard_KeyDown, key);
                return;
            }

            this.listBoxKeyboardEvents.Items.Add("Down: " + key);
            // Scroll so the newest entry is visible.
            this.listBoxKeyboardEvents.TopIndex = this.listBoxKeyboardEvents.Items.Count - 1;

            // Only the four response keys have a lamp. For any other key GetDiode gives -1 and
            // only the list entry is made.
            int diode = GetDiode(key);
            if (diode >= 0)
            {
                this.ledControl.SetSingleDiode(diode, LedState.On);
            }
        }

        /// <summary>
        /// Handles the KeyUp event of the keyboard control.
        /// </summary>
        /// <param name="key">The released keys.</param>
        private void keyboard_KeyUp(Key key)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((KeyChangeEvent)this.keyboard_KeyUp, key);
                return;
            }

            this.listBoxKeyboardEvents.Items.Add("Up: " + key);
            this.listBoxKeyboardEvents.TopIndex = this.listBoxKeyboardEvents.Items.Count - 1;

            // Switch off the same lamp that KeyDown lit for this key.
            int diode = GetDiode(key);
            if (diode >= 0)
            {
                this.ledControl.SetSingleDiode(diode, LedState.Off);
            }
        }

        /// <summary>
        /// Handles the OnPatientResponse event of the audiometer.
        /// </summary>
        /// <param name="response">The light pressed.</param>
        private void audiometer_OnPatientResponse(PatientResponse response)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((PatientResponseDelegate)this.audiometer_OnPatientResponse, response);
                return;
            }

            // Any other response value leaves both indicators unchanged.
            switch (response)
            {
                case PatientResponse.LeftOn:
                    this.statusLedLeft.Visible = true;
                    break;
                case PatientResponse.LeftOff:
                    this.statusLedLeft.Visible = false;
                    break;
                case PatientResponse.RightOn:
                    this.statusLedRight.Visible = true;
                    break;
                case PatientResponse.RightOff:
                    this.statusLedRight.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Gets the appropriate LEDs for a key.
        /// </summary>
        /// <param name="key">The button pressed.</param>
        /// <returns>Returns the appropriate number for a LED. Returns -1 if no LED is available.</returns>
        private static int GetDiode(Key key)
        {
            // Each lamp number is fixed per key and is shared by KeyDown and KeyUp. The Present
            // pair runs right 60, left 61, while the NoResponse pair runs left 62, right 63.
            switch (key)
            {
                case Key.PresentLeft:
                    return 61;
                case Key.PresentRight:
                    return 60;
                case Key.NoResponseLeft:
                    return 62;
                case Key.NoResponseRight:
                    return 63;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Handles the Click event of the buttonCalibrate control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonCalibrate_Click(object sender, System.EventArgs e)
        {
            try
            {
                // A failed calibration is shown with its reason; a successful one shows nothing.
                this.keyboard.Calibrate();
            }
            catch (System.Exception exception)
            {
                MessageBox.Show(exception.Message, Resources.Warning);
            }
        }
    }
}
