using System;
using System.Windows.Forms;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.GeneralHardware.Impedance.Calibration;
using ZenveNo.Logic.Tools;

namespace ZenveNo.UI.CalibrationUi.Impedance
{
	/// <summary>
	/// Calibrates the volume measurement: the probe sits in a cavity of known size and the device
	/// measures it at each probe tone frequency.
	/// </summary>
	public partial class VolumeCalibration : CalibrationControl, ICalibrationControl
	{
		private IVolumeCalibration measurement;
		private readonly string volumeText;

		public VolumeCalibration()
		{
			InitializeComponent();

			// The designer text is the format of the result: {0} measured volume in ml.
			volumeText = labelVolume.Text;
			labelVolume.Text = "";

			foreach (var frequency in ProbeSpeakerCalibration.StandardFrequencies)
				comboBoxFrequency.Items.Add(frequency);
			foreach (CavitySize cavity in Enum.GetValues(typeof(CavitySize)))
				comboBoxCavity.Items.Add(new EnumWrapper<CavitySize>(cavity));
		}

		public void Activate(IGeneralHardware hardware)
		{
			measurement = Activate<IVolumeCalibration>(hardware);
			measurement.VolumeCalibrationResult += measurement_VolumeCalibrationResult;
			measurement.EndMeasurement += measurement_EndMeasurement;

			comboBoxFrequency.SelectedIndex = 0;
			comboBoxCavity.SelectedIndex = 0;
			labelVolume.Text = "";
			buttonCalibrate.Select();
		}

		public override void Deactivate()
		{
			if (measurement != null)
			{
				measurement.VolumeCalibrationResult -= measurement_VolumeCalibrationResult;
				measurement.EndMeasurement -= measurement_EndMeasurement;
			}
			base.Deactivate();
		}

		public event ValuesChangedDelegate ValuesChanged;

		public override string ToString()
		{
			return "Volume";
		}

		private void buttonCalibrate_Click(object sender, EventArgs e)
		{
			measurement.Frequency = (int)comboBoxFrequency.SelectedItem;
			measurement.CavitySize = (EnumWrapper<CavitySize>)comboBoxCavity.SelectedItem;

			labelVolume.Text = "";
			measurement.Start();
		}

		private void measurement_VolumeCalibrationResult(float volume)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new VolumeCalibrationResultDelegate(measurement_VolumeCalibrationResult), volume);
				return;
			}
			labelVolume.Text = string.Format(volumeText, volume);
		}

		private void measurement_EndMeasurement(int errorCode)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EndMeasurementDelegate(measurement_EndMeasurement), errorCode);
				return;
			}
			if (errorCode == (int)ErrorCode.NoError)
			{
				if (ValuesChanged != null)
					ValuesChanged();

				// The next frequency is chosen; after the last one, the first frequency of the next
				// cavity.
				if (!SelectNextComboItem(comboBoxFrequency) && SelectNextComboItem(comboBoxCavity))
					comboBoxFrequency.SelectedIndex = 0;
			}
			else
			{
				labelVolume.Text = "The calibration failed.";
			}
		}
	}
}
