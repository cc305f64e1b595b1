/*
 * Binds one stepper to the DAC offset of an IDacCalibration obtained in Activate. Activate copies
 * the stored offset into the stepper and then starts the measurement; after that, each stepper
 * change is written back and reported through ValuesChanged.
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
	public partial class DacCalibration : CalibrationControl, ICalibrationControl
	{
		/// <summary>
		/// Null until Activate assigns it, so the value handler needs Activate to have run first.
		/// </summary>
		IDacCalibration measurement;
		public event ValuesChangedDelegate ValuesChanged;

		/// <summary>
		/// Constructor
		/// </summary>
		public DacCalibration()	{
			InitializeComponent();

			adjustControlDac.ValueChanged += new EventHandler(adjustControlDac_ValueChanged);
		}

		private void adjustControlDac_ValueChanged(object sender, EventArgs e)
		{
			// Convert.ToInt16 rounds to the nearest whole number; the designer range 14400..15500
			// fits well inside Int16.
			short value = Convert.ToInt16(adjustControlDac.Value);

			// Skipping equal values keeps the load in Activate from being written back or reported
			// as a change.
			if (value != measurement.DacOffset)
			{
				measurement.DacOffset = value;

				if (ValuesChanged != null)
				{
					ValuesChanged();
				}
			}
		}

		#region ICalibrationControl Members

		/// <summary>
		/// Activate calibration
		/// </summary>
		/// <param name="hardware"></param>
		public void Activate(IGeneralHardware hardware)
		{
			//get measurement
			measurement = Activate<IDacCalibration>(hardware);

			//set values
			adjustControlDac.Value = measurement.DacOffset;

			measurement.Start();

			adjustControlDac.Select();
		}

		/// <summary>
		/// Description
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return "Dac";
		}

		#endregion

		protected override void OnEventKeyDown(object sender, KeyEventArgs e)
		{
			base.OnEventKeyDown(sender, e);
		}
	}
}
