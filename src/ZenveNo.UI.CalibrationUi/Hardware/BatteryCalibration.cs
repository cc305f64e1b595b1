/*
 * Fetches the battery meter on activation and programs it when the Program button is pressed,
 * reporting the result in the status label.
 */
using System;
using System.Windows.Forms;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.HardwareCalibration;

namespace ZenveNo.UI.CalibrationUi.Hardware
{
	/// <summary>
	/// Programs the device's battery meter with its initial values.
	/// </summary>
	public partial class BatteryCalibration : CalibrationControl, ICalibrationControl
	{
		private IBatteryMeter batteryMeter;

		public BatteryCalibration()
		{
			InitializeComponent();
		}

		public void Activate(IGeneralHardware hardware)
		{
			this.hardware = hardware;
			batteryMeter = hardware.GetInterface<IBatteryMeter>();
			// Clears any message left from an earlier activation.
			labelStatus.Text = "";
			buttonProgram.Select();
		}

		public event ValuesChangedDelegate ValuesChanged;

		public override string ToString()
		{
			return "Battery";
		}

		private void buttonProgram_Click(object sender, EventArgs e)
		{
			batteryMeter.Program();
			// Set only after Program returns, so the label stays empty if it throws.
			labelStatus.Text = "The battery meter has been programmed.";
		}
	}
}
