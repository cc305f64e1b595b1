/*
 * Connects a click monitor calibration measurement to this panel. Activation subscribes to probe
 * and shoulder box status, to microphone results and to gain-out-of-range warnings, then puts the
 * signal combo on its first item so the selection handler configures the measurement. Choosing a
 * signal restarts the measurement and refreshes the stored gain label, the damping adjuster and
 * the calibration level label. User edits to the adjuster are written back to the measurement and
 * raise ValuesChanged.
 */
using System.Windows.Forms;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.GeneralHardware.Auxiliary.Calibration;
using ZenveNo.Logic.Tools;
using ZenveNo.UI;
using MessageBox = ZenveNo.UI.MessageBox;
using ZenveNo.UI.CalibrationUi;

namespace ZALNERO.Titan.CalibrationTitan.General
{
	public partial class ClickMonitorCalibration : CalibrationControl, ICalibrationControl
	{
		private IClickMonitorCalibration measurement;
		/// <summary>
		/// Holds the designer label text as a format string, because the selection handler
		/// overwrites the label with the formatted result.
		/// </summary>
		private readonly string calibrationLevelText;
		/// <summary>
		/// Set while code copies the measurement value into the adjuster, so its ValueChanged
		/// handler does not write that value back or raise ValuesChanged.
		/// </summary>
		private bool updating;
		private readonly string storedMicFormat;

		static ClickMonitorCalibration()
		{
			// Runs once before any instance is created, so EnumWrapper display text for the signal
			// items comes from the calibration UI resources.
			EnumWrapper<SignalType>.SetResourceManager(ZenveNo.UI.CalibrationUi.Properties.Resources.ResourceManager);
		}

		public ClickMonitorCalibration()
		{
			InitializeComponent();

			// Must be read before any formatted text replaces the labels, or the placeholders
			// would be lost.
			calibrationLevelText = labelCalibrationLevel.Text;
            storedMicFormat = labelStoredMic.Text;

            RegisterAutoSelectComboBoxes(adjustControlDamping, comboBoxSignal);

			comboBoxSignal.Items.Add(new EnumWrapper<SignalType>(SignalType.MicrophoneReference));
			comboBoxSignal.Items.Add(new EnumWrapper<SignalType>(SignalType.Click));
		}

		public void Activate(IGeneralHardware hardware)
		{
			measurement = Activate<IClickMonitorCalibration>(hardware);

			var shoulderBox = hardware.GetInterface<IProbeShoulderBoxStatus>();
			shoulderBox.ProbeShoulderBoxStatusChanged += Setup_ShoulderBoxStatusChanged;

		    measurement.ProbeMichrophoneResult += measurement_ProbeMichrophoneResult;
            measurement.ProbeMichrophoneGainOutOfRange += measurement_ProbeMichrophoneGainOutOfRangeDelegate;
			adjustControlDamping.Select();

            // Setting SelectedIndex to its current value raises no SelectedIndexChanged, so when
            // it is already 0 the handler is called directly.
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
                var shoulderBox = hardware.GetInterface<IProbeShoulderBoxStatus>();
                shoulderBox.ProbeShoulderBoxStatusChanged -= Setup_ShoulderBoxStatusChanged;
            }

            if (measurement != null)
            {
                measurement.ProbeMichrophoneGainOutOfRange -= measurement_ProbeMichrophoneGainOutOfRangeDelegate;
            }

            base.Deactivate();
        }

		public event ValuesChangedDelegate ValuesChanged;

        public override string ToString()
        {
            return "Click Monitor Calibration";
        }

	    protected override void BeforeAutoSelectComboBox()
	    {
            // Before an automatic combo selection, a pending gain calculation runs, but only while
            // a non-reference signal has the button enabled.
            if (buttonCalculateGain.Enabled)
            {
                CalculateGain();
            }
	    }

	    private void Setup_ShoulderBoxStatusChanged(bool probeStatusOn, bool shoulderBoxStatusOn)
	    {
            if (InvokeRequired)
            {
                // Status events can arrive off the UI thread; BeginInvoke re-enters this method on
                // the UI thread without blocking the caller.
                BeginInvoke(new ProbeShoulderBoxStatusChangedDelegate(Setup_ShoulderBoxStatusChanged), probeStatusOn, shoulderBoxStatusOn);
            }
            else
            {
                // The whole panel follows the probe status; the shoulder box status is ignored.
                Enabled = probeStatusOn;
            }
	    }

		private void comboBoxSignal_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (comboBoxSignal.SelectedItem == null)
				return;
			SignalType selectedValue = (SignalType)(EnumWrapper<SignalType>)comboBoxSignal.SelectedItem;
			// The measurement is stopped before its signal changes and started again afterwards.
			measurement.Stop();
			measurement.Signal = selectedValue;
			try
			{
				measurement.Start();
                labelStoredMic.Text = string.Format(storedMicFormat, measurement.Gain);

				updating = true;
				adjustControlDamping.Value = measurement.CalibrationValue;
				updating = false;

                labelCalibrationLevel.Text = string.Format(calibrationLevelText, measurement.CalibrationLevel);
			}
			catch (System.ArgumentOutOfRangeException)
			{
				// bounds value to be inside adjustControlDamping's min-max range otherwise an exception is trown
				double minimum = adjustControlDamping.Minimum;
				double maximum = adjustControlDamping.Maximum;
				// If the stored calibration value lies outside the adjuster's range, assigning it
				// throws; a value above Maximum is set to Maximum and one below Minimum to
				// Minimum.
				double newValue = measurement.CalibrationValue;
				if (newValue > maximum)
					newValue = maximum;
				else if (newValue < minimum)
					newValue = minimum;
				else
					throw;
				adjustControlDamping.Value = newValue;
				// If the adjuster assignment threw, updating is still true during the clamped
				// assignment, so that value is not written back; it is cleared here because the
				// try block skipped the reset.
				updating = false;
			}

			buttonCalculateGain.Enabled = (selectedValue != SignalType.MicrophoneReference);
		}

		private void adjustControlDamping_ValueChanged(object sender, System.EventArgs e)
		{
			if (updating)
				return;
			double newValue = adjustControlDamping.Value;
			// Changes of 0.0001 or less are ignored, e.g. 12.30004 against 12.3, so near-identical
			// values trigger no write or ValuesChanged.
			if (System.Math.Abs(newValue - measurement.CalibrationValue) > 0.0001)
			{
				measurement.CalibrationValue = newValue;
				if (ValuesChanged != null)
					ValuesChanged();
			}
		}

		private void buttonCalculateGain_Click(object sender, System.EventArgs e)
		{
			CalculateGain();
		}

        private void measurement_ProbeMichrophoneResult(double gain)
        {
            meterControlMicLevel.Value = gain;
        }

        private void measurement_ProbeMichrophoneGainOutOfRangeDelegate(ErrorRange errorRange, double limit)
        {
            // The limit from the event fills the placeholder of the chosen warning text.
            MessageBox.Show(string.Format(GetMessage(errorRange), limit), ZenveNo.UI.CalibrationUi.Properties.Resources.Warning);
        }

        private static string GetMessage(ErrorRange errorRange)
        {
            switch (errorRange)        
            {
                case ErrorRange.Low:
                    return ZenveNo.UI.CalibrationUi.Properties.Resources.WarningGainIsToLow;
                case ErrorRange.High:
                    return ZenveNo.UI.CalibrationUi.Properties.Resources.WarningGainIsToHigh;
                // Any ErrorRange other than Low or High throws ArgumentException.
                default:
                    throw new System.ArgumentException();
            }
        }

        private void CalculateGain()
        {
            measurement.CalculateGain();
            // The label is refreshed with the newly computed gain, using the same format as the
            // selection handler.
            labelStoredMic.Text = string.Format(storedMicFormat, measurement.Gain);
        }
	}
}
