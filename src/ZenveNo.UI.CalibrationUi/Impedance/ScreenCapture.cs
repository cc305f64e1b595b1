/*
 * Asks the device to save a picture of its screen. Activate fetches ISaveDisplay from the
 * hardware, and each Capture press calls Save and shows the local time of the save.
 */
using System;
using System.Windows.Forms;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance.Calibration;

namespace ZenveNo.UI.CalibrationUi.Impedance
{
	/// <summary>
	/// Lets the device save a capture of its screen.
	/// </summary>
	public partial class ScreenCapture : CalibrationControl, ICalibrationControl
	{
		private ISaveDisplay saveDisplay;

		public ScreenCapture()
		{
			InitializeComponent();
		}

		public void Activate(IGeneralHardware hardware)
		{
			this.hardware = hardware;
			saveDisplay = hardware.GetInterface<ISaveDisplay>();
			labelStatus.Text = "";
			buttonCapture.Select();
		}

		public event ValuesChangedDelegate ValuesChanged;

		public override string ToString()
		{
			return "Screen Capture";
		}

		private void buttonCapture_Click(object sender, EventArgs e)
		{
			saveDisplay.Save();
			// The {0:T} format gives the current culture's long time pattern of hours, minutes and
			// seconds.
			labelStatus.Text = string.Format("The device saved its screen ({0:T}).", DateTime.Now);
		}
	}
}
