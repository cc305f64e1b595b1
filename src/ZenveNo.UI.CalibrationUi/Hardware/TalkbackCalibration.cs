/*
 * Binds level, offset, THD and gain steppers to an ITalkBackCalibration. Activate loads the stored
 * offset, THD and gain, starts the measurement and resets level to 0. After that, offset, THD and
 * gain edits are written back and announced through ValuesChanged, while level edits are written
 * silently.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.HardwareCalibration;

namespace ZenveNo.UI.CalibrationUi.Hardware
{
	/// <summary>
	/// Сalibration form
	/// </summary>
	public partial class TalkbackCalibration : CalibrationControl, ICalibrationControl
	{
		ITalkBackCalibration measurement;
		public event ValuesChangedDelegate ValuesChanged;

		/// <summary>
		/// Constructor
		/// </summary>
		public TalkbackCalibration()
		{
			InitializeComponent();

			// Formatted once at construction, filling the instruction template with
			// HardwareNames.TalkBackMp.
			instructionsControl.Text = string.Format(instructionsControl.Text, HardwareNames.TalkBackMp);
		}

		/// <summary>
		/// Activate calibration
		/// </summary>
		/// <param name="hardware"></param>
		public void Activate(IGeneralHardware hardware)
		{
			//get measurement
			measurement = Activate<ITalkBackCalibration>(hardware);

			//set values
			adjustControlOffset.Value = measurement.Offset;
			// Loaded before Start. The value handlers skip values equal to the measurement, so
			// nothing is written back.
			adjustControlThd.Value = measurement.Thd;
			adjustControlGain.Value = measurement.Gain;

			measurement.Start();

			adjustControlLevel.Value = 0;

			// Also written directly, since setting a stepper that already reads 0 may not reach
			// its handler.
			measurement.Level = 0;
			adjustControlOffset.Select();
		}

		/// <summary>
		/// Description
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return "Talkback";
		}

		#region Level
		private void adjustControlLevel_ValueChanged(object sender, EventArgs e)
		{
			// The level range is -120..0 in steps of 60, so only -120, -60 and 0 occur.
			int value = Convert.ToInt32(adjustControlLevel.Value);

			if (value != measurement.Level)
			{
				measurement.Level = value;
			}
		}
		#endregion

		#region Offset
		private void adjustControlOffset_ValueChanged(object sender, EventArgs e)
		{
			short value = (short)adjustControlOffset.Value;

			if (value != measurement.Offset)
			{
				measurement.Offset = value;

				if (ValuesChanged != null)
				{
					ValuesChanged();
				}
			}
		}
		#endregion

		#region THD
		private void adjustControlThd_ValueChanged(object sender, EventArgs e)
		{
			short value = (short)adjustControlThd.Value;

			if (value != measurement.Thd)
			{
				measurement.Thd = value;

				if (ValuesChanged != null)
				{
					ValuesChanged();
				}
			}
		}
		#endregion

		#region Gain
		private void adjustControlGain_ValueChanged(object sender, EventArgs e)
		{
			float value = (float)adjustControlGain.Value;

			if (value != measurement.Gain)
			{
				measurement.Gain = value;

				if (ValuesChanged != null)
				{
					ValuesChanged();
				}
			}
		}

		#endregion

		protected override void OnEventKeyDown(object sender, KeyEventArgs e)
		{
			base.OnEventKeyDown(sender, e);
		}
	}
}
