/*
 * Calibration panel for a TEOAE probe: the user picks a signal, adjusts a damping value and can
 * recompute the stored microphone gain. Activate gets ITeoaeCalibration and the probe status
 * interface from the hardware, subscribes to their events and forces a signal selection. That
 * selection handler restarts the measurement and loads gain limits, stored gain and calibration
 * value into the controls. While it does so, the updating flag stops
 * adjustControlDamping_ValueChanged, which otherwise writes user edits back and raises
 * ValuesChanged. Live gain and probe status updates are moved onto the UI thread with BeginInvoke.
 */
using System;
using System.Windows.Forms;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.GeneralHardware.TEOAE.Calibration;
using ZenveNo.Logic.Tools;
using ZenveNo.UI.CalibrationUi.Properties;

namespace ZenveNo.UI.CalibrationUi.TEOAE
{
    public partial class TeoaeCalibration : CalibrationControl, ICalibrationControl
    {
        private ITeoaeCalibration teoaeCalibration;

        /// <summary>
        /// The designer label texts are kept as format strings, so each refresh formats the
        /// original text and not the label's last output.
        /// </summary>
        private readonly string calibrationLevelText;
        /// <summary>
        /// True while code, not the user, sets the damping control, so its ValueChanged handler
        /// returns early.
        /// </summary>
        private bool updating;
        private readonly string storedMicFormat;

        static TeoaeCalibration()
        {
            // Hands this assembly's resource manager to EnumWrapper<SignalType> once for the type,
            // before any instance fills the signal list.
            EnumWrapper<SignalType>.SetResourceManager(Resources.ResourceManager);
        }

        public TeoaeCalibration()
        {
            InitializeComponent();
            calibrationLevelText = labelCalibrationLevel.Text;
            storedMicFormat = labelStoredMic.Text;
            RegisterAutoSelectComboBoxes(adjustControlDamping, comboBoxSignal);

            // Index 0 is ReferenceMeasurement, which Activate always selects.
            comboBoxSignal.Items.Add(new EnumWrapper<SignalType>(SignalType.ReferenceMeasurement));
            comboBoxSignal.Items.Add(new EnumWrapper<SignalType>(SignalType.Offset));
            comboBoxSignal.Items.Add(new EnumWrapper<SignalType>(SignalType.White));
        }

        public TeoaeCalibration(string discription)
            : this()
        {
            instructionsControl.Text = discription;
        }

        public void Activate(IGeneralHardware hardware)
        {
            teoaeCalibration = Activate<ITeoaeCalibration>(hardware);
            IProbeShoulderBoxStatus ioHardware = hardware.GetInterface<IProbeShoulderBoxStatus>();
            
            // The status interface is dereferenced directly, so Activate expects the hardware to
            // expose IProbeShoulderBoxStatus.
            ioHardware.ProbeShoulderBoxStatusChanged += Setup_ShoulderBoxStatusChanged;
            teoaeCalibration.ProbeMichrophoneResult += measurement_ProbeMichrophoneResult;
            teoaeCalibration.ProbeMichrophoneGainOutOfRange += measurement_ProbeMichrophoneGainOutOfRangeDelegate;
            adjustControlDamping.Select();
            // Setting SelectedIndex to the index already selected raises no SelectedIndexChanged,
            // so in that case the handler is called directly. Either way, the measurement restarts
            // with the first signal.
            if (comboBoxSignal.SelectedIndex != 0)
            {
                comboBoxSignal.SelectedIndex = 0;
            }
            else
            {
                comboBoxSignal_SelectedIndexChanged(null, null);
            }
        }

        public override void Deactivate()
        {
            if (hardware != null)
            {
                IProbeShoulderBoxStatus ioHardware = hardware.GetInterface<IProbeShoulderBoxStatus>();
                ioHardware.ProbeShoulderBoxStatusChanged -= Setup_ShoulderBoxStatusChanged;
            }
            if (teoaeCalibration != null)
            {
                teoaeCalibration.ProbeMichrophoneGainOutOfRange -= measurement_ProbeMichrophoneGainOutOfRangeDelegate;
            }
            base.Deactivate();
        }

        public event ValuesChangedDelegate ValuesChanged;

        public override string ToString()
        {
            return "TEOAE Calibration";
        }

        /// <summary>
        /// Hook the base class calls before its auto-select step. When the current signal allows a
        /// gain calculation, the gain is calculated and stored first, and the unsaved warning is
        /// hidden.
        /// </summary>
        protected override void BeforeAutoSelectComboBox()
        {
            if (buttonCalculateGain.Enabled)
            {
                CalculateGain();
                panelStoreWarning.Visible = false;
            }
        }

        private void Setup_ShoulderBoxStatusChanged(bool probeStatusOn, bool shoulderBoxStatusOn)
        {
            // The status update is posted to the UI thread; while the probe is off, the whole
            // panel is disabled.
            BeginInvoke((MethodInvoker)delegate
                                           {
                                               Enabled = probeStatusOn;
                                           });
        }

        private void comboBoxSignal_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A null selection leaves the running measurement untouched.
            if (comboBoxSignal.SelectedItem == null)
            {
                return;
            }
            panelStoreWarning.Visible = false;
            SignalType signal = (SignalType)(EnumWrapper<SignalType>)comboBoxSignal.SelectedItem;
            // The measurement is stopped before the signal is switched and started again only
            // after the meter limits come from the new signal.
            teoaeCalibration.Stop();
            teoaeCalibration.Signal = signal;
            try
            {
                meterControlMicLevel.Minimum = teoaeCalibration.MinGain;
                meterControlMicLevel.Maximum = teoaeCalibration.MaxGain;
                teoaeCalibration.Start();
                labelStoredMic.Text = string.Format(storedMicFormat, teoaeCalibration.Gain);
                updating = true;
                // The lower bound is 45 for ReferenceMeasurement and 30 for the other signals.
                adjustControlDamping.Minimum = signal == SignalType.ReferenceMeasurement ? 45 : 30;
                adjustControlDamping.Value = teoaeCalibration.CalibrationValue;
                updating = false;
                labelCalibrationLevel.Text = string.Format(calibrationLevelText, teoaeCalibration.CalibrationLevel);
            }
                // ReSharper disable RedundantCatchClause
            catch (ArgumentOutOfRangeException)
            // ReSharper restore RedundantCatchClause
            {
                // updating is reset so later user edits are still handled. The exception is
                // rethrown only when the stored value is both below Maximum and above Minimum.
                // Otherwise it is dropped, the calibration level label keeps its old text, and the
                // gain button state is still updated below.
                updating = false;
                double min = adjustControlDamping.Minimum;
                double max = adjustControlDamping.Maximum;
                double value = teoaeCalibration.CalibrationValue;
                if (value < max &&
                    value > min)
                    throw;
            }
            // Gain calculation is allowed for every signal except ReferenceMeasurement. This flag
            // also decides whether edits show the store warning and whether
            // BeforeAutoSelectComboBox stores the gain.
            buttonCalculateGain.Enabled = signal != SignalType.ReferenceMeasurement;
        }

        private void adjustControlDamping_ValueChanged(object sender, EventArgs e)
        {
            if (updating) return;
            // Shows that the edit is not stored yet, but only for signals where the gain can be
            // calculated.
            panelStoreWarning.Visible = buttonCalculateGain.Enabled;
            double value = adjustControlDamping.Value;
            // The 0.0001 tolerance ignores rounding, so an unchanged value neither rewrites the
            // calibration nor raises ValuesChanged.
            if (Math.Abs(value - teoaeCalibration.CalibrationValue) > 0.0001)
            {
                teoaeCalibration.CalibrationValue = value;
                if (ValuesChanged != null)
                {
                    ValuesChanged();
                }
            }
        }

        private void buttonCalculateGain_Click(object sender, EventArgs e)
        {
            CalculateGain();
        }

        private void measurement_ProbeMichrophoneResult(double gain)
        {
            // The meter is updated on the UI thread.
            BeginInvoke((MethodInvoker)delegate { meterControlMicLevel.Value = gain; });
        }

        private void measurement_ProbeMichrophoneGainOutOfRangeDelegate(ErrorRange errorRange, double limit)
        {
            MessageBox.Show(string.Format(GetMessage(errorRange), limit),Resources.Warning);
        }

        private static string GetMessage(ErrorRange errorRange)
        {
            // High maps to the gain-too-low text and Low to the gain-too-high text. Any other
            // value throws ArgumentException out of the event handler.
            switch (errorRange)
            {
                case ErrorRange.High:
                    return Resources.WarningGainIsToLow;
                case ErrorRange.Low:
                    return Resources.WarningGainIsToHigh;
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Shared by the button and BeforeAutoSelectComboBox: it recomputes the gain, then shows
        /// the new stored value with the saved label format.
        /// </summary>
        private void CalculateGain()
        {
            teoaeCalibration.CalculateGain();
            labelStoredMic.Text = string.Format(storedMicFormat, teoaeCalibration.Gain);
        }
    }
}
