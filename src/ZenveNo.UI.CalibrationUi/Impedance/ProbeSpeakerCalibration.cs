using System;
using System.Windows.Forms;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.GeneralHardware.Impedance.Calibration;
using ZenveNo.UI.CalibrationUi.Properties;

namespace ZenveNo.UI.CalibrationUi.Impedance
{
	public partial class ProbeSpeakerCalibration : CalibrationControl, ICalibrationControl
	{
		private IProbeSpeakerCalibration measurement;
		private readonly string calibrationLevelText;
		private bool updating;
		private IProbeShoulderBoxStatus probeShoulderBoxStatus;
		internal static readonly int[] StandardFrequencies = new[] { 226, 678, 800, 1000, 1300, 2000 };

		public ProbeSpeakerCalibration()
		{
			InitializeComponent();
			RegisterAutoSelectComboBoxes(adjustControlAdjust, comboBoxFrequency);
			calibrationLevelText = labelCalibrationLevel.Text;
		}

		public void Activate(IGeneralHardware hardware)
		{
			if (measurement != null && measurement.Running)
				return;

			// react on probe shoulder box status changes
			probeShoulderBoxStatus = hardware.GetInterface<IProbeShoulderBoxStatus>();
			probeShoulderBoxStatus.ProbeShoulderBoxStatusChanged += new ProbeShoulderBoxStatusChangedDelegate(Setup_ProbeShoulderBoxStatusChanged);

			var probeStatusMonitor = hardware.GetInterface<IProbeStatusMonitor>();

			var probeStatusOn = probeShoulderBoxStatus.ProbeStatusOn;
			var probeConnected = probeStatusMonitor.ProbeConnected;

			Enabled = probeStatusOn;

			if (!probeStatusOn)
				return;

			measurement = Activate<IProbeSpeakerCalibration>(hardware);
			measurement.ProbeMichrophoneResult += measurement_ProbeMichrophoneResult;
			measurement.ProbeMichrophoneGainOutOfRange += measurement_ProbeMichrophoneGainOutOfRangeDelegate;
			measurement.CalibrationValueRangeChanged += new CalibrationValueRangeChangedDelegate(measurement_CalibrationValueRangeChanged);

			adjustControlAdjust.Select();

			comboBoxFrequency.Items.Clear();
			foreach (var x in StandardFrequencies)
				comboBoxFrequency.Items.Add(x);
			comboBoxFrequency.SelectedIndex = 0;
		}


		public override void Deactivate()
		{
			// we don't want to react on probe shoulder box status changes while being inactive
			probeShoulderBoxStatus.ProbeShoulderBoxStatusChanged -= Setup_ProbeShoulderBoxStatusChanged;

			if (measurement != null)
			{
				measurement.ProbeMichrophoneResult -= measurement_ProbeMichrophoneResult;
				measurement.ProbeMichrophoneGainOutOfRange -= measurement_ProbeMichrophoneGainOutOfRangeDelegate;
			}

			base.Deactivate();
		}

		public event ValuesChangedDelegate ValuesChanged;

		public override string ToString()
		{
			return "Probe Tone Speaker";
		}

		protected override void BeforeAutoSelectComboBox()
		{
			CalculateGain();
		}

		#region control handling
		private void CalculateGain()
		{
			measurement.CalculateGain();
		}

		private void comboBoxFrequency_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (comboBoxFrequency.SelectedItem == null)
				return;

			measurement.Frequency = (int)comboBoxFrequency.SelectedItem;
			// this level has to be set up always and before retrieving the calibration-value
			measurement.CalibrationLevel = 85;

			try
			{
				if (measurement.Running)
					measurement.UpdateConfiguration();
				else
					measurement.Start();

				updating = true;
				adjustControlAdjust.Value = measurement.CalibrationValue;
				updating = false;

				var calibrationLevel = measurement.CalibrationLevel;
				labelCalibrationLevel.Text = string.Format(calibrationLevelText, calibrationLevel);
			}
			catch (NotCalibratedException)
			{
				// there has been no custom max value saved for this transducer-level set

				// stop measurement
				measurement.Stop();

				MessageBox.Show("Custom max value not set up for this transducer.");
				comboBoxFrequency.SelectedIndex = -1;
			}
			catch (ArgumentOutOfRangeException)
			{
				// the operation will fail if no transducer is connected...but don't show an error message
			}

			adjustControlAdjust.Select();
		}

		private void adjustControlAdjust_ValueChanged(object sender, EventArgs e)
		{
			if (updating)
				return;

			var value = adjustControlAdjust.Value;
			if (Math.Abs(value - measurement.CalibrationValue) > 0.0001)
			{
				measurement.CalibrationValue = value;

				if (ValuesChanged != null)
					ValuesChanged.Invoke();
			}
		}

		private void measurement_ProbeMichrophoneResult(float gain)
		{
			// always execute this in the Main-Winows Thread since it changes a UI-Element
			BeginInvoke(new Action(() => meterControlGain.Value = gain));
		}

		private void measurement_CalibrationValueRangeChanged(ErrorRange errorRange, double limit)
		{
			// always execute this in the Main-Winows Thread since it changes a UI-Element
			BeginInvoke(new Action(() =>
				{
					adjustControlAdjust.Tag = limit;
					adjustControlAdjust.Text = GetAdjustText(errorRange);
				}));
		}

		private static string GetAdjustText(ErrorRange errorRange)
		{
			switch (errorRange)
			{
				case ErrorRange.None: return Resources.ValueWithInNorm;
				case ErrorRange.Low: return Resources.ValueBelowNorm;
				case ErrorRange.High: return Resources.ValueAboveNorm;
				default: throw new ArgumentException();
			}
		}

		private void measurement_ProbeMichrophoneGainOutOfRangeDelegate(ErrorRange errorRagne, double limit)
		{
			// always execute this in the Main-Winows Thread since it changes a UI-Element
			BeginInvoke(new Action(() =>
			{
				// set up wanring text
				var warningText = "";
				switch (errorRagne)
				{
					case ErrorRange.Low: warningText = Resources.WarningGainIsToLow; break;
					// no warning if value is in range
					case ErrorRange.None: return;
					case ErrorRange.High: warningText = Resources.WarningGainIsToHigh; break;
				}

				// show warning
				MessageBox.Show(string.Format(warningText, limit), Resources.Warning);
			}));
		}

		private void buttonCalculateGain_Click(object sender, EventArgs e)
		{
			measurement.CalculateGain();
		}

		private void Setup_ProbeShoulderBoxStatusChanged(bool probeStatusOn, bool shoulderBoxStatusOn)
		{
			// always execute this in the Main-Winows Thread since it changes a UI-Element
			BeginInvoke(new Action(() => Enabled = probeStatusOn));
		}

		private void adjustControlAdjust_Enter(object sender, EventArgs e)
		{
			// Mono raises Enter again from Select while the control has no focus yet.
			if (selectingAdjust)
				return;
			selectingAdjust = true;
			adjustControlAdjust.Select();
			selectingAdjust = false;
		}

		private bool selectingAdjust;
		#endregion

	}
}
