/*
 * Runs one microphone calibration step: the constructor picks the title and instruction text for
 * the given transducer, and Activate binds the control to the hardware's microphone calibration
 * and syncs the controls with its stored state. The uncalibrated check box switches between a
 * stopped measurement whose calibration level is NaN and a running one whose level is edited with
 * the adjust control (-20 to 20 in 0.1 steps). Reference-level readings are shown on the meter,
 * and changes to the level or the check box raise ValuesChanged. Activate must run before the
 * frequency and adjust handlers fire, because they use measurement without a null check.
 */
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.HitRem;
using ZenveNo.GeneralHardware.HitRem.Calibration;
using ZenveNo.UI.CalibrationUi.Properties;

namespace ZenveNo.UI.CalibrationUi.HitRem
{
    /// <summary>
    /// The user interface controller, used for measuring the different microphones
    /// </summary>
    public partial class MicrophoneCalibration : CalibrationControl, ICalibrationControl
    {
        /// <summary>
        /// Null until Activate; only Deactivate and UpdateMeasurementStatus check for null.
        /// </summary>
        IMicrophoneCalibration measurement;
        string title;
        readonly InputTransducer inputTransducer;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="inputTransducer"></param>
        public MicrophoneCalibration(InputTransducer inputTransducer)
        {
            InitializeComponent();
            // Only the eight listed transducers are accepted; any other value throws
            // ArgumentException before the inputTransducer field is set.
            switch (inputTransducer)
            {
                case InputTransducer.MicrophoneTestboxReference:
                    SetStandardInstructions(Resources.HitRem_MicTestboxRef);
                    break;
                case InputTransducer.MicrophoneTestboxCoupler2:
                    SetStandardInstructions(Resources.HitRem_MicTestboxCoupler2,
                        Resources.CouplerCalibrationWarning);
                    break;
                case InputTransducer.MicAuxCoupler1:
                    SetStandardInstructions(Resources.HitRem_MicAuxCoupler1);
                    break;
                case InputTransducer.MicAuxCoupler2:
                    SetStandardInstructions(Resources.HitRem_MicAuxCoupler2);
                    break;
                case InputTransducer.MicBkReference:
                    SetStandardInstructions(Resources.HitRem_MicBkReference);
                    break;
                case InputTransducer.MicBkReverberationChamber:
                    SetStandardInstructions(Resources.HitRem_MicBkCoupler);
                    break;
                // In-situ steps set the title directly and use one shared instruction text, which
                // does not contain the title.
                case InputTransducer.MicrophoneInsituLeftReference:
                    title = Resources.HitRem_MicInsituLeftRef;
                    instructionsControl.Text = Resources.HitRemInstr_MicInsituRef;
                    break;
                case InputTransducer.MicrophoneInsituRightReference:
                    title = Resources.HitRem_MicInsituRightRef;
                    instructionsControl.Text = Resources.HitRemInstr_MicInsituRef;
                    break;
                default:
                    throw new System.ArgumentException();
            }
            this.inputTransducer = inputTransducer;
            // Clears the designer's starting reading of 94 so no reading is shown before data
            // arrives.
            meterControlMeasured.Value = 0;
        }

        void SetStandardInstructions(string title)
        {
            this.title = title;
            // Doubles each ampersand, the Windows Forms escape for a literal '&', in the displayed
            // copy only; the title field keeps the single ampersand.
            var formattedTitle = title.Replace("&", "&&");
            instructionsControl.Text = string.Format(Resources.HitRemInstr_Mic, formattedTitle);
        }

        void SetStandardInstructions(string title, string extraText)
        {
            // Line breaks in the title become spaces, so both the stored title and the formatted
            // text are one line; the extra text is then put in front of the standard instructions.
            SetStandardInstructions(title.Replace("\n", " "));
            instructionsControl.Text = extraText + instructionsControl.Text;
        }


        /// <summary>
        /// Callback for when the user interface has been activate, only applicable to controls, not for the wizard steps.
        /// </summary>
        /// <param name="hardware">The hardware, which will be assigned to GeneralHardware.</param>
        public void Activate(IGeneralHardware hardware)
        {
            // The handler is attached and the transducer is set before the stored calibration
            // level is read.
            measurement = Activate<IMicrophoneCalibration>(hardware);
            measurement.MeasuredReferenceLevel += measurement_MeasuredReferenceLevel;
            measurement.InputTransducer = inputTransducer;
            double level = measurement.CalibrationLevel;
            // A NaN level means uncalibrated; if this changes the check box, its handler runs, and
            // UpdateMeasurementStatus then runs again below.
            checkBoxUncalibrated.Checked = double.IsNaN(level);

            // Pushes the current radio selection to the hardware; the handler does not use its
            // null arguments.
            OnFrequencyChanged(null, null);
            UpdateMeasurementStatus();
        }

        /// <summary>
        /// Callback for when the user interface should stop all measurement and deactivate.
        /// </summary>
        public override void Deactivate()
        {
            if (measurement != null)
            {
                measurement.MeasuredReferenceLevel -= measurement_MeasuredReferenceLevel;
            }
            base.Deactivate();
        }

        /// <summary>
        /// This event is triggered when the control has received new data which may be interpreted as a change
        /// to IsComplete and GetValues
        /// </summary>
        public event ValuesChangedDelegate ValuesChanged;

        /// <summary>
        /// Retrieves the name of this wizard step
        /// </summary>
        /// <returns>The the full title of this wizard step</returns>
        public override string ToString()
        {
            return title;
        }

        void measurement_MeasuredReferenceLevel(double level)
        {
            // A NaN reading is shown as 0.
            if (double.IsNaN(level))
            {
                meterControlMeasured.Value = 0;
            }
            else
            {
                meterControlMeasured.Value = level;
            }
        }

        void adjustControl_ValueChanged(object sender, System.EventArgs e)
        {
            double value = adjustControl.Value;
            // The control's value is compared with the stored level rounded to one decimal, so
            // that setting the control from the stored level in UpdateMeasurementStatus writes
            // nothing back. Example: stored 2.0 and control 2.0 give no write and no event, while
            // control 2.1 writes 2.1 and raises ValuesChanged.
            if (System.Math.Abs(value - System.Math.Round(measurement.CalibrationLevel, 1)) > 0.0001)
            {
                measurement.CalibrationLevel = value;
                if (ValuesChanged != null)
                {
                    ValuesChanged();
                }
            }
        }

        void OnFrequencyChanged(object sender, System.EventArgs e)
        {
            int frequency;
            if (radioButton250Hz.Checked)
            {
                frequency = 250;
            }
            else
            {
                frequency = 1000;
            }
            // The frequency is written only when it differs from the hardware's current setting.
            if (frequency != measurement.Frequency)
            {
                measurement.Frequency = frequency;
            }
        }

        void checkBoxUncalibrated_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateMeasurementStatus();
            if (ValuesChanged != null)
            {
                ValuesChanged();
            }
        }

        void UpdateMeasurementStatus()
        {
            if (measurement == null)
            {
                return;
            }
            if (checkBoxUncalibrated.Checked)
            {
                // Uncalibrated: the measurement stops and NaN is stored as the level.
                measurement.Stop();
                measurement.CalibrationLevel = double.NaN;
            }
            else
            {
                // A NaN level is replaced by 0, so the adjust control gets a number inside its -20
                // to 20 range.
                if (double.IsNaN(measurement.CalibrationLevel))
                {
                    measurement.CalibrationLevel = 0;
                }
                adjustControl.Value = measurement.CalibrationLevel;
                measurement.Start();
                adjustControl.Select();
            }
            // Both the adjust control and the meter follow the check box: they are disabled while
            // it is checked.
            adjustControl.Enabled = !checkBoxUncalibrated.Checked;
            meterControlMeasured.Enabled = !checkBoxUncalibrated.Checked;

            // Each status change resets the meter until a new reading arrives.
            meterControlMeasured.Value = 0;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        System.ComponentModel.IContainer components;
    }
}
