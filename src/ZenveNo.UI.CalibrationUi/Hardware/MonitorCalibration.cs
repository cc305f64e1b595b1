/*
 * Lets the user pick the monitor output and set its master volume on the device. Activate reads
 * IMonitorOutput from the hardware, lists its supported outputs, selects the current one and loads
 * the master volume into the slider. The updating flag is true during these programmatic changes,
 * so both handlers return without writing to the device. Picking an output writes it and reloads
 * that output's volume; moving the slider writes the volume and raises ValuesChanged.
 */
using System;
using System.Windows.Forms;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Audiometer;
using ZenveNo.GeneralHardware.HardwareCalibration;
using ZenveNo.Logic.Tools;

namespace ZenveNo.UI.CalibrationUi.Hardware
{
	/// <summary>
	/// Calibrates the monitor output: for each output the master volume is set so that the
	/// monitor plays at its nominal level.
	/// </summary>
	public partial class MonitorCalibration : CalibrationControl, ICalibrationControl
	{
		private IMonitorOutput monitorOutput;
		/// <summary>
		/// True while the code itself sets the combo box or slider; the handlers then leave the
		/// device untouched.
		/// </summary>
		private bool updating;

		public MonitorCalibration()
		{
			InitializeComponent();
		}

		public void Activate(IGeneralHardware hardware)
		{
			this.hardware = hardware;
			monitorOutput = hardware.GetInterface<IMonitorOutput>();

			updating = true;
			comboBoxOutput.Items.Clear();
			foreach (MonitorOutput output in monitorOutput.SupportedOutputs)
				comboBoxOutput.Items.Add(new EnumWrapper<MonitorOutput>(output));
			comboBoxOutput.SelectedItem = new EnumWrapper<MonitorOutput>(monitorOutput.Output);
			adjustControlVolume.Enabled = monitorOutput.SupportsMasterVolume;
			if (monitorOutput.SupportsMasterVolume)
				adjustControlVolume.Value = monitorOutput.MasterVolume;
			updating = false;

			adjustControlVolume.Select();
		}

		public event ValuesChangedDelegate ValuesChanged;

		public override string ToString()
		{
			return "Monitor";
		}

		private void comboBoxOutput_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (updating || comboBoxOutput.SelectedItem == null)
				return;
			monitorOutput.Output = (EnumWrapper<MonitorOutput>)comboBoxOutput.SelectedItem;

			updating = true;
			if (monitorOutput.SupportsMasterVolume)
				adjustControlVolume.Value = monitorOutput.MasterVolume;
			updating = false;
		}

		private void adjustControlVolume_ValueChanged(object sender, EventArgs e)
		{
			// A change within 0.0001 dB of the device's volume, such as the value just loaded,
			// writes nothing and raises no ValuesChanged.
			if (updating || Math.Abs(adjustControlVolume.Value - monitorOutput.MasterVolume) < 0.0001)
				return;
			monitorOutput.MasterVolume = adjustControlVolume.Value;
			if (ValuesChanged != null)
				ValuesChanged();
		}
	}
}
