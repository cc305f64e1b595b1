
/*
 * Builds a set of up to six calibration pages for one device, each created only when its support
 * flag is true, and exposes them as an ICalibrationGroup. The parameterless constructor enables
 * all six.
 */
namespace ZenveNo.UI.CalibrationUi.Hardware
{
	/// <summary>
	/// Represents HIT & REM hardware calibration
	/// </summary>
	public class HardwareCalibration : ICalibrationGroup
	{

		#region Fields

		DacCalibration dacCalibration;
		InputCalibration inputCalibration;
		OutputCalibration outputCalibration;
		MonitorCalibration monitorCalibration;
		TalkbackCalibration talkbackCalibration;
		BatteryCalibration batteryCalibration;
		#endregion

		#region Ctor

		/// <summary>
		/// Constructor
		/// </summary>
		public HardwareCalibration()
			: this(true, true, true, true, true, true)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public HardwareCalibration(bool supportsDac, bool supportsInput, bool supportsOutput, bool supportsMonitor, bool supportsTalkback, bool supportsBattery)
		{
			// A disabled page stays null, and Controls uses that null to leave it out.
			if (supportsDac)
			{
				dacCalibration = new DacCalibration();
			}

			if (supportsInput)
			{
				inputCalibration = new InputCalibration();
			}

			if (supportsOutput)
			{
				outputCalibration = new OutputCalibration();
			}

			if (supportsMonitor)
			{
				monitorCalibration = new MonitorCalibration();
			}

			if (supportsTalkback)
			{
				talkbackCalibration = new TalkbackCalibration();
			}

			if (supportsBattery)
			{
				batteryCalibration = new BatteryCalibration();
			}
		}
		#endregion

		#region ICalibrationGroup Members

		/// <summary>
		/// Калибравки, входящие в группу
		/// </summary>
		public System.Collections.Generic.IEnumerable<ICalibrationControl> Controls
		{
			// Yields the created pages lazily in a fixed order: Dac, Input, Output, Monitor,
			// Talkback, Battery. Each enumeration returns the same instances made in the
			// constructor, and with every flag false the sequence is empty. For example, flags
			// (false, true, false, false, true, false) give Input then Talkback.
			get
			{
				if (dacCalibration != null) yield return dacCalibration;
				if (inputCalibration != null) yield return inputCalibration;
				if (outputCalibration != null) yield return outputCalibration;
				if (monitorCalibration != null) yield return monitorCalibration;
				if (talkbackCalibration != null) yield return talkbackCalibration;
				if (batteryCalibration != null) yield return batteryCalibration;
			}
		}
		#endregion

		/// <summary>
		/// Description
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return "Hardware";
		}
	}
}
