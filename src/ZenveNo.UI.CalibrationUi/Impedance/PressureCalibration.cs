/*
 * Runs a pressure sensor calibration on the device and shows its readings. The constructor keeps
 * the result label's designer text as a format and offers 0 and -200 as calibration pressures.
 * Activate takes the measurement from the hardware, subscribes to its result and end events and
 * lists the supported sensors; Deactivate removes those subscriptions. The Calibrate button writes
 * the chosen sensor and pressure and starts the measurement. Each result appends a line, and the
 * end event sets the status text and raises ValuesChanged on success.
 */
using System;
using System.Windows.Forms;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.GeneralHardware.Impedance.Calibration;
using ZenveNo.Logic.Tools;

namespace ZenveNo.UI.CalibrationUi.Impedance
{
	/// <summary>
	/// Calibrates the pressure sensors at 0 and at -200 daPa: the device reads the chosen sensors
	/// and keeps the calibration when every reading lies in its window.
	/// </summary>
	public partial class PressureCalibration : CalibrationControl, ICalibrationControl
	{
		private IPressureCalibration measurement;
		private readonly string resultText;

		public PressureCalibration()
		{
			InitializeComponent();

			// The designer text is the format of one sensor's line: {0} sensor, {1} reading.
			resultText = labelResult.Text;
			labelResult.Text = "";

			// These are added as boxed ints, which the Calibrate button unboxes with an int cast.
			comboBoxPressure.Items.Add(0);
			comboBoxPressure.Items.Add(-200);
		}

		public void Activate(IGeneralHardware hardware)
		{
			measurement = Activate<IPressureCalibration>(hardware);
			measurement.PressureCalibrationResult += measurement_PressureCalibrationResult;
			measurement.EndMeasurement += measurement_EndMeasurement;

			comboBoxSensor.Items.Clear();
			foreach (SensorType sensor in measurement.SupportedSensors)
				comboBoxSensor.Items.Add(new EnumWrapper<SensorType>(sensor));
			// Setting index 0 throws ArgumentOutOfRangeException when the device lists no sensors.
			comboBoxSensor.SelectedIndex = 0;
			comboBoxPressure.SelectedIndex = 0;

			labelResult.Text = "";
			labelStatus.Text = "";
			buttonCalibrate.Select();
		}

		public override void Deactivate()
		{
			if (measurement != null)
			{
				measurement.PressureCalibrationResult -= measurement_PressureCalibrationResult;
				measurement.EndMeasurement -= measurement_EndMeasurement;
			}
			base.Deactivate();
		}

		public event ValuesChangedDelegate ValuesChanged;

		public override string ToString()
		{
			return "Pressure";
		}

		private void buttonCalibrate_Click(object sender, EventArgs e)
		{
			measurement.SensorType = (EnumWrapper<SensorType>)comboBoxSensor.SelectedItem;
			measurement.CalibrationPressure = (int)comboBoxPressure.SelectedItem;

			// Clearing first means that only the new run's lines show.
			labelResult.Text = "";
			labelStatus.Text = "";
			measurement.Start();
		}

		private void measurement_PressureCalibrationResult(SensorType sensor, double value)
		{
			// Device events may arrive on another thread, so the call is posted to the UI thread
			// and re-enters this method there.
			if (InvokeRequired)
			{
				BeginInvoke(new Action<SensorType, double>(measurement_PressureCalibrationResult), sensor, value);
				return;
			}
			labelResult.Text += string.Format(resultText, EnumWrapper<SensorType>.ToString(sensor), value) + Environment.NewLine;
		}

		private void measurement_EndMeasurement(int errorCode)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EndMeasurementDelegate(measurement_EndMeasurement), errorCode);
				return;
			}
			// The device keeps the new calibration only when the readings were confirmed.
			if (errorCode == (int)ErrorCode.NoError)
			{
				labelStatus.Text = "Calibration confirmed.";
				if (ValuesChanged != null)
					ValuesChanged();
			}
			else
			{
				labelStatus.Text = "Pressure not confirmed: check the cavity and the tubes, then calibrate again.";
			}
		}
	}
}
