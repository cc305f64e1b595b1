/*
 * Runs the two-tube calibration of the wide band probe. Activate gets the measurement, subscribes
 * to its message and end events, and resets the tube flags and the screen. Each Measure click
 * records the chosen tube, tells the measurement which tube it is, and starts it. When a
 * measurement ends successfully, the matching flag is set. The second successful tube shows the
 * device's result and raises ValuesChanged when the calibration is done. Otherwise the radio
 * buttons move to the other tube.
 */
using System;
using System.Windows.Forms;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance.Calibration;

namespace ZenveNo.UI.CalibrationUi.Impedance
{
	/// <summary>
	/// Calibrates the wide band probe: the probe is measured in the long and in the short
	/// calibration tube; once both are measured the device computes the calibration.
	/// </summary>
	public partial class WideBandCalibration : CalibrationControl, ICalibrationControl
	{
		private IWideBandCalibration measurement;
		/// <summary>
		/// Only a successful end of measurement sets these flags. Measuring the same tube twice
		/// just sets its flag again.
		/// </summary>
		private bool longTubeMeasured;
		private bool shortTubeMeasured;
		/// <summary>
		/// This is read when the measurement ends, so changing the radio button during a
		/// measurement does not change which flag the result sets.
		/// </summary>
		private bool measuringLongTube;

		public WideBandCalibration()
		{
			InitializeComponent();
		}

		public void Activate(IGeneralHardware hardware)
		{
			measurement = Activate<IWideBandCalibration>(hardware);
			measurement.NewMeasurement += measurement_NewMeasurement;
			measurement.EndMeasurement += measurement_EndMeasurement;

			longTubeMeasured = false;
			shortTubeMeasured = false;
			listBoxMessages.Items.Clear();
			labelResult.Text = "";
			radioButtonLongTube.Checked = true;
			buttonMeasure.Select();
		}

		public override void Deactivate()
		{
			if (measurement != null)
			{
				measurement.NewMeasurement -= measurement_NewMeasurement;
				measurement.EndMeasurement -= measurement_EndMeasurement;
			}
			base.Deactivate();
		}

		public event ValuesChangedDelegate ValuesChanged;

		public override string ToString()
		{
			return "Wide Band";
		}

		private void buttonMeasure_Click(object sender, EventArgs e)
		{
			measuringLongTube = radioButtonLongTube.Checked;
			measurement.LongTube = measuringLongTube;
			labelResult.Text = "";
			listBoxMessages.Items.Add(measuringLongTube ? "Measuring the long tube..." : "Measuring the short tube...");
			measurement.Start();
		}

		private void measurement_NewMeasurement(string message)
		{
			if (InvokeRequired)
			{
				// Hardware events may arrive off the UI thread. The call is queued to the UI
				// thread with the same message, and this call returns at once.
				BeginInvoke(new Action<string>(measurement_NewMeasurement), message);
				return;
			}
			listBoxMessages.Items.Add(message);
		}

		private void measurement_EndMeasurement(int errorCode)
		{
			if (InvokeRequired)
			{
				// Same marshalling as for messages, carrying the error code.
				BeginInvoke(new EndMeasurementDelegate(measurement_EndMeasurement), errorCode);
				return;
			}
			// Any code other than NoError leaves both flags unchanged, so a tube that succeeded
			// earlier stays counted.
			if (errorCode != (int)ZenveNo.GeneralHardware.Impedance.ErrorCode.NoError)
			{
				listBoxMessages.Items.Add("The measurement failed.");
				return;
			}

			if (measuringLongTube)
				longTubeMeasured = true;
			else
				shortTubeMeasured = true;

			// The device computes the calibration with the second tube; the next pair starts anew.
			if (longTubeMeasured && shortTubeMeasured)
			{
				longTubeMeasured = false;
				shortTubeMeasured = false;
				// The flags are already cleared, so both success and failure need both tubes
				// measured again.
				if (measurement.CalibrationDone)
				{
					labelResult.Text = string.Format("Calibration done (chi {0:0.000}, RMS error {1:0.0000}).", measurement.FinalChi, measurement.FinalErrorRMS);
					if (ValuesChanged != null)
						ValuesChanged();
				}
				else
				{
					labelResult.Text = "The calibration failed: measure both tubes again.";
				}
			}
			else
			{
				// The other tube is next.
				radioButtonLongTube.Checked = !longTubeMeasured;
				// For example, after a successful long tube only, longTubeMeasured is true, so the
				// short tube becomes selected.
				radioButtonShortTube.Checked = longTubeMeasured;
			}
		}
	}
}
