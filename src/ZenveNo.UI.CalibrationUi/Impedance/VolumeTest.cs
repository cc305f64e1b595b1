using System;
using System.Windows.Forms;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.GeneralHardware.Impedance.Calibration;
using ZenveNo.Logic.Tools;

namespace ZenveNo.UI.CalibrationUi.Impedance
{
	/// <summary>
	/// Checks the volume measurement: while the page is shown the device measures the volume at
	/// the chosen probe tone frequency, for example in the calibration cavities.
	/// </summary>
	public partial class VolumeTest : CalibrationControl, ICalibrationControl
	{
		private IVolumeTest measurement;
		private readonly string volumeText;
		private readonly string phaseText;

		public VolumeTest()
		{
			InitializeComponent();

			// The designer texts are the formats of the readings.
			volumeText = labelVolume.Text;
			phaseText = labelPhase.Text;

			foreach (var frequency in ProbeSpeakerCalibration.StandardFrequencies)
				comboBoxFrequency.Items.Add(frequency);
		}

		public void Activate(IGeneralHardware hardware)
		{
			measurement = Activate<IVolumeTest>(hardware);
			measurement.EarVolumeMeasurement += measurement_EarVolumeMeasurement;

			labelVolume.Text = string.Format(volumeText, "-");
			labelPhase.Text = string.Format(phaseText, "-");
			labelProbeStatus.Text = "";

			// Selecting an item starts the test at that frequency; the first activation changes the
			// index and raises the event, a later one finds it set and starts directly.
			if (comboBoxFrequency.SelectedIndex != 0)
				comboBoxFrequency.SelectedIndex = 0;
			else
				comboBoxFrequency_SelectedIndexChanged(null, null);
			comboBoxFrequency.Select();
		}

		public override void Deactivate()
		{
			if (measurement != null)
				measurement.EarVolumeMeasurement -= measurement_EarVolumeMeasurement;
			base.Deactivate();
		}

		public event ValuesChangedDelegate ValuesChanged;

		public override string ToString()
		{
			return "Volume Test";
		}

		private void comboBoxFrequency_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (measurement == null || comboBoxFrequency.SelectedItem == null)
				return;

			if (measurement.Running)
				measurement.Stop();
			measurement.Start((int)comboBoxFrequency.SelectedItem);
		}

		private void measurement_EarVolumeMeasurement(double phase, double volume, ProbeStatus probeStatus)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new VolumeDataDelegate(measurement_EarVolumeMeasurement), phase, volume, probeStatus);
				return;
			}
			labelVolume.Text = string.Format(volumeText, volume.ToString("0.00"));
			labelPhase.Text = string.Format(phaseText, phase.ToString("0.0"));
			labelProbeStatus.Text = EnumWrapper<ProbeStatus>.ToString(probeStatus);
		}
	}
}
