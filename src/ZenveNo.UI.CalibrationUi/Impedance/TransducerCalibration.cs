/*
 * Calibrates the level of each usable output transducer, one signal at a time. Activate fetches
 * the measurement, standard, setup and status interfaces, boots the external measurement group
 * when the device offers IBoot, and builds the output list. Selecting an output sets the
 * measurement output, looks up its transducer type and rebuilds the signal list. Selecting a
 * signal configures the measurement, starts it or updates it, and loads its limits and value into
 * the slider. Moving the slider writes the calibration value and raises ValuesChanged. A probe or
 * shoulder box status change rebuilds everything from the output list.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.GeneralHardware.Impedance.Calibration;
using SignalType = ZenveNo.GeneralHardware.Impedance.Calibration.SignalType;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.Logic.Tools;

namespace ZenveNo.UI.CalibrationUi.Impedance
{
    public class TransducerCalibration : CalibrationControl, ICalibrationControl
    {
        static TransducerCalibration()
        {
            // Runs before any EnumWrapper of OutputTransducer is created, so output names come
            // from this assembly's resources.
            EnumWrapper<OutputTransducer>.SetResourceManager(Properties.Resources.ResourceManager);
        }

        /// <summary>
        /// This is the output currently chosen; the output handler sets it before SetupSignalList
        /// uses it to query frequencies.
        /// </summary>
        OutputTransducer outputTransducer = OutputTransducer.Probe;

        /// <summary>
        /// The calibration being adjusted; it is replaced on each Activate unless the current one
        /// is still running.
        /// </summary>
        private ITransducerCalibration measurement;
        /// <summary>
        /// Supplies the frequencies offered for each output, transducer type and signal type.
        /// </summary>
        private IImpedanceStandard standard;
        private readonly string calibrationLevelText;
        /// <summary>
        /// True while the signal handler loads the slider, so the slider handler ignores that
        /// change.
        /// </summary>
        private bool updating;

        public TransducerCalibration()
        {
            InitializeComponent();

            RegisterAutoSelectComboBoxes(adjustControlDamping, comboBoxSignal, comboBoxOutput);

            // The designer text is kept as a format string for CalibrationLevel.
            calibrationLevelText = labelCalibrationLevel.Text;
        }

        public void Activate(IGeneralHardware hardware)
        {
            // A running measurement is kept. Reactivating would replace it mid-run.
            if (measurement != null && measurement.Running)
                return;

            measurement = Activate<ITransducerCalibration>(hardware);
            standard = hardware.GetInterface<IImpedanceStandard>();
            setup = hardware.GetInterface<IImpedanceSetup>();
            probeShoulderBoxStatus = hardware.GetInterface<IProbeShoulderBoxStatus>();

            // When the hardware gives no IBoot, the boot step is skipped.
            IBoot boot = hardware.GetInterface<IBoot>();
            if (boot != null)
                boot.Boot(MeasurementGroup.External);

            // Deactivate removes this subscription. Each Activate must pair with one Deactivate.
            probeShoulderBoxStatus.ProbeShoulderBoxStatusChanged += Setup_ProbeShoulderBoxStatusChanged;

            // Building the list cascades: selecting its first output selects the first signal,
            // which starts the measurement.
            SetupOutputList();
        }

        public override void Deactivate()
        {
            // Removes the subscription made in Activate before the base deactivation runs.
            probeShoulderBoxStatus.ProbeShoulderBoxStatusChanged -= Setup_ProbeShoulderBoxStatusChanged;
            base.Deactivate();
        }

        public override string ToString()
        {
            return "Transducer Calibration";
        }

        /// <summary>
        /// Lists the supported outputs, gives each output's transducer type through its indexer and
        /// restores default calibrations.
        /// </summary>
        private IImpedanceSetup setup;
        private IProbeShoulderBoxStatus probeShoulderBoxStatus;
        /// <summary>
        /// The type of the chosen output, looked up with setup[outputTransducer] on each output
        /// change.
        /// </summary>
        private TransducerType transducerType = TransducerType.Probe;

        /// <summary>
        /// Called from Activate and from each status change. Example: an output whose type is
        /// Emulator is not listed, so if every output is of that kind the list stays empty and the
        /// control is disabled.
        /// </summary>
        private void SetupOutputList()
        {
            comboBoxOutput.Items.Clear();

            // Only outputs whose transducer type is neither Unknown nor Emulator are offered.
            foreach (var output in
                from output in setup.SupportedOutputs
                select new { output, type = setup[output] }
                    into e
                    where
                        e.type != TransducerType.Unknown && e.type != TransducerType.Emulator
                    select e.output)
                comboBoxOutput.Items.Add(new EnumWrapper<OutputTransducer>(output));

            // With no usable output the whole control is disabled.
            if (comboBoxOutput.Items.Count == 0)
                Enabled = false;
            else
            {
                // Re-enabling matters when an earlier rebuild found no output.
                Enabled = true;
                // This raises the output handler, which sets the measurement output and builds the
                // signal list.
                comboBoxOutput.SelectedIndex = 0;
                // Focus goes to the damping slider after the cascade has loaded its value.
                adjustControlDamping.Select();
            }
        }

        /// <summary>
        /// Items are added grouped by signal type in this fixed order, and the first entry is
        /// selected.
        /// </summary>
        private void SetupSignalList()
        {
            // Both outputTransducer and transducerType must already hold the new output's values,
            // since every query below uses them.
            comboBoxSignal.Items.Clear();

            foreach (int frequency in
                standard.GetFrequencies(outputTransducer, transducerType, SignalType.Tone))
                comboBoxSignal.Items.Add(new SignalWrapper(SignalType.Tone, frequency));

            foreach (int frequency in
                standard.GetFrequencies(outputTransducer, transducerType, SignalType.NarrowBandNoise))
                comboBoxSignal.Items.Add(new SignalWrapper(SignalType.NarrowBandNoise, frequency));

            foreach (int frequency in
                standard.GetFrequencies(outputTransducer, transducerType, SignalType.LowPass))
                comboBoxSignal.Items.Add(new SignalWrapper(SignalType.LowPass, frequency));

            foreach (int frequency in
                standard.GetFrequencies(outputTransducer, transducerType, SignalType.HighPass))
                comboBoxSignal.Items.Add(new SignalWrapper(SignalType.HighPass, frequency));

            foreach (int frequency in
                standard.GetFrequencies(outputTransducer, transducerType, SignalType.Wideband))
                comboBoxSignal.Items.Add(new SignalWrapper(SignalType.Wideband, frequency));

            // Throws ArgumentOutOfRangeException if no signal type has any frequency.
            comboBoxSignal.SelectedIndex = 0;
        }


        #region Event handling

        /// <summary>
        /// Starts with an empty handler, so it can be invoked without a null check.
        /// </summary>
        public event ValuesChangedDelegate ValuesChanged = () => { };

        private void Setup_ProbeShoulderBoxStatusChanged(bool probeStatusOn, bool shoulderBoxStatusOn)
        {
            // Posts the rebuild to the control's UI thread, since the status event may be raised
            // on another thread.
            BeginInvoke((Action)SetupOutputList);
        }

        private void comboBoxOutput_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The item is unwrapped through EnumWrapper's conversion to the enum value.
            outputTransducer = (OutputTransducer)(EnumWrapper<OutputTransducer>)comboBoxOutput.SelectedItem;

            transducerType = setup[outputTransducer];

            // The output is set before the signal list is built, so the signal handler that the
            // rebuild raises configures the new output.
            measurement.Output = outputTransducer;

            SetupSignalList();
        }

        private void comboBoxSignal_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With as, a cleared selection yields null and the handler does nothing.
            SignalWrapper signalWrapper = comboBoxSignal.SelectedItem as SignalWrapper;
            if (signalWrapper == null)
                return;

            measurement.Signal = signalWrapper.Signal;
            measurement.Frequency = signalWrapper.Frequency;
            // NaN clears the previous signal's level before the measurement is reconfigured.
            measurement.CalibrationLevel = Double.NaN;

            try
            {
                // The first signal selected starts the measurement; later selections reconfigure
                // the running one.
                if (measurement.Running)
                    measurement.UpdateConfiguration();
                else
                    measurement.Start();

                // The range is set reversed, with Maximum from MinCalibrationValue and Minimum
                // from MaxCalibrationValue, matching the designer values (Maximum -15, Minimum
                // 15). Keep both places consistent.
                adjustControlDamping.Maximum = measurement.MinCalibrationValue;
                adjustControlDamping.Minimum = measurement.MaxCalibrationValue;
                // Setting Value raises ValueChanged. The flag stops that handler from writing the
                // value back to the measurement or raising ValuesChanged.
                updating = true;
                adjustControlDamping.Value = measurement.CalibrationValue;
                updating = false;
                // This is read after Start or UpdateConfiguration, so the label shows the level
                // the measurement set for this signal.
                this.labelCalibrationLevel.Text = string.Format(calibrationLevelText, measurement.CalibrationLevel);
            }
            catch (NotCalibratedException)
            {
                // Stops the measurement started above before the message box blocks the UI thread.
                measurement.Stop();
                MessageBox.Show("Custom max value not set up for this transducer.");
                // Clearing the selection re-enters this handler with a null item, which returns at
                // the wrapper check.
                comboBoxSignal.SelectedIndex = -1;
            }
            catch(ArgumentOutOfRangeException)
            {
                // Clamps a stored value that lies outside the limits. Example: with min -10, max
                // 10 and value 12, the value becomes 10. A value inside the limits makes the
                // handler rethrow the exception.
                double min = measurement.MinCalibrationValue;
                double max = measurement.MaxCalibrationValue;
                double desiredValue = measurement.CalibrationValue;

                if(desiredValue > max)
                    desiredValue = max;
                else if(desiredValue < min)
                    desiredValue = min;
				else
					throw;

                // The clamped value is written before the lists are rebuilt.
                measurement.CalibrationValue = desiredValue;
                // Re-running output selection rebuilds the signal list and reselects its first
                // entry, so the signal handler runs again with the clamped value.
                comboBoxOutput_SelectedIndexChanged(null, null);
            }
        }

        /// <summary>
        /// Handles slider moves by the user, and the value goes straight to the measurement.
        /// </summary>
        private void adjustControlDamping_ValueChanged(object sender, EventArgs e)
        {
            if (updating)
                return;

            double val = adjustControlDamping.Value;

            // Ignores changes below 0.0001, so an unchanged value is not written again and
            // ValuesChanged is not raised.
            if (Math.Abs(val - measurement.CalibrationValue) < 0.0001)
                return;
            
            // The value is written only when it differs, so ValuesChanged below marks a real
            // change.
            measurement.CalibrationValue = val;

            ValuesChanged();
        }

        #region Dialog

        private void buttonUploadDefaultsProbe_Click(object sender, EventArgs e)
        {
            // Default calibrations are restored for the output the measurement currently uses.
            setup.SetDefaultCalibrations(measurement.Output);
            // Re-running the signal handler reloads the limits and value for the current signal
            // after the defaults are restored.
            comboBoxSignal_SelectedIndexChanged(null, null);
            // This is raised every time, even if the defaults match the previous values.
            ValuesChanged();
        }

        #endregion

        #endregion

        #region Components

        /// <summary>
        /// Disposes the designer container when present, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private InstructionsControl instructionsControl;
        private AdjustControl adjustControlDamping;
        private Label label1;
        private ComboBox comboBoxOutput;
        private ComboBox comboBoxSignal;
        private Label label2;
        private Label labelCalibrationLevel;
        private Button buttonUploadDefaultsProbe;

        /// <summary>
        /// Layout and texts come from this class's resources, applied by control name; the damping
        /// slider's reversed range and 0.1 step are set here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransducerCalibration));
            this.instructionsControl = new ZenveNo.UI.CalibrationUi.InstructionsControl();
            this.adjustControlDamping = new ZenveNo.UI.CalibrationUi.AdjustControl();
            this.label1 = new Label();
            this.comboBoxOutput = new ComboBox();
            this.comboBoxSignal = new ComboBox();
            this.label2 = new Label();
            this.labelCalibrationLevel = new Label();
            this.buttonUploadDefaultsProbe = new Button();
            this.SuspendLayout();
            // 
            // instructionsControl
            // 
            resources.ApplyResources(this.instructionsControl, "instructionsControl");
            this.instructionsControl.BackColor = System.Drawing.Color.Transparent;
            this.instructionsControl.MinimumSize = new System.Drawing.Size(394, 205);
            this.instructionsControl.Name = "instructionsControl";
            this.instructionsControl.TabStop = false;
            // 
            // adjustControlDamping
            // 
            resources.ApplyResources(this.adjustControlDamping, "adjustControlDamping");
            this.adjustControlDamping.BackColor = System.Drawing.Color.Transparent;
            this.adjustControlDamping.LargeStep = 1;
            this.adjustControlDamping.Maximum = -15D;
            this.adjustControlDamping.MaximumSize = new System.Drawing.Size(50000, 43);
            this.adjustControlDamping.Minimum = 15D;
            this.adjustControlDamping.MinimumSize = new System.Drawing.Size(0, 43);
            this.adjustControlDamping.Name = "adjustControlDamping";
            this.adjustControlDamping.StepSize = 0.1D;
            this.adjustControlDamping.Value = 0D;
            this.adjustControlDamping.ValueChanged += new System.EventHandler(this.adjustControlDamping_ValueChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxOutput
            // 
            this.comboBoxOutput.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxOutput.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxOutput, "comboBoxOutput");
            this.comboBoxOutput.FormattingEnabled = true;
            this.comboBoxOutput.Name = "comboBoxOutput";
            this.comboBoxOutput.TabStop = false;
            this.comboBoxOutput.SelectedIndexChanged += new System.EventHandler(this.comboBoxOutput_SelectedIndexChanged);
            // 
            // comboBoxSignal
            // 
            resources.ApplyResources(this.comboBoxSignal, "comboBoxSignal");
            this.comboBoxSignal.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxSignal.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxSignal.FormattingEnabled = true;
            this.comboBoxSignal.Name = "comboBoxSignal";
            this.comboBoxSignal.SelectedIndexChanged += new System.EventHandler(this.comboBoxSignal_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelCalibrationLevel
            // 
            resources.ApplyResources(this.labelCalibrationLevel, "labelCalibrationLevel");
            this.labelCalibrationLevel.Name = "labelCalibrationLevel";
            this.labelCalibrationLevel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonUploadDefaultsProbe
            // 
            this.buttonUploadDefaultsProbe.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonUploadDefaultsProbe, "buttonUploadDefaultsProbe");
            this.buttonUploadDefaultsProbe.Name = "buttonUploadDefaultsProbe";
            this.buttonUploadDefaultsProbe.Click += new System.EventHandler(this.buttonUploadDefaultsProbe_Click);
            // 
            // TransducerCalibration
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Teal;
            this.Controls.Add(this.buttonUploadDefaultsProbe);
            this.Controls.Add(this.labelCalibrationLevel);
            this.Controls.Add(this.instructionsControl);
            this.Controls.Add(this.adjustControlDamping);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBoxOutput);
            this.Controls.Add(this.comboBoxSignal);
            this.Name = "TransducerCalibration";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }

    /// <summary>
    /// A signal list entry that pairs a signal type with a frequency; the combo box shows its
    /// ToString.
    /// </summary>
    class SignalWrapper
    {
        private SignalType signal;
        private int frequency;

        public SignalWrapper(SignalType signal, int frequency)
        {
            this.signal = signal;
            this.frequency = frequency;
        }

        public SignalType Signal { get { return signal; } }
        public int Frequency { get { return frequency; } }

        /// <summary>
        /// Low pass, high pass and wide band show no frequency. An unlisted signal type throws.
        /// </summary>
        public override string ToString()
        {
            string format;
            // Only the two frequency-based types put the frequency into the text.
            switch(signal)
            {
            case SignalType.Tone:
                format = "Tone {0} Hz";
                break;
            case SignalType.NarrowBandNoise:
                format = "Narrowband noise {0} Hz";
                break;
            case SignalType.LowPass:
                format = "Low pass";
                break;
            case SignalType.HighPass:
                format = "High pass";
                break;
            case SignalType.Wideband:
                format = "Wide band";
                break;
            default:
                throw new ArgumentException();
            }

            // Example: Tone with 1000 gives "Tone 1000 Hz"; formats without {0} ignore the
            // frequency.
            return string.Format(format, frequency);
        }
    }
}
