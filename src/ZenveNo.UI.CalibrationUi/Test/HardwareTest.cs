/*
 * Groups the hardware test panels into one calibration group and picks which panels exist from
 * capability flags. The parameterless constructor assumes battery, patient response and keyboard
 * support but no colored LED. Controls yields the attenuator test first, then each panel that was
 * created, in a fixed order.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ZenveNo.GeneralHardware.HitRem;
using ZenveNo.GeneralHardware.HitRem.Calibration;

namespace ZenveNo.UI.CalibrationUi.Test
{
    public class HardwareTest : ICalibrationGroup
    {
		private BatteryTest batteryTest;
		private PatientResponseKeyboardTest patientResponseKeyboardTest;
		private PatientResponseTest patientResponseTest;
		private ColoredDiodeTest coloredDiodeTest;

		public HardwareTest() : this(true, true, true, false) { }

		/// <summary>
		/// Always created, whatever the flags; a field initializer runs before the constructor
		/// body.
		/// </summary>
		private AttenuatorTest directOutputTest = new AttenuatorTest();

        public HardwareTest(bool supportsBattery, bool supportsPatientResponse, bool supportsKeyboard, bool supportsColoredLed)
        {
			if (supportsBattery)
			{
				batteryTest = new BatteryTest();
			}

			// Patient response with keyboard uses one combined test, while the keyboard flag alone
			// creates nothing.
			if (supportsPatientResponse && supportsKeyboard)
			{
				patientResponseKeyboardTest = new PatientResponseKeyboardTest(false, false);
			}
			else if (supportsPatientResponse)
			{
				patientResponseTest = new PatientResponseTest();
			}

			if (supportsColoredLed)
			{
				coloredDiodeTest = new ColoredDiodeTest();
			}
        }

		/// <summary>
		/// Yields between one and four controls, since at most one of the two patient response
		/// tests exists.
		/// </summary>
		public IEnumerable<ICalibrationControl> Controls
		{
			get
			{
				yield return directOutputTest;
				if (batteryTest != null) { yield return batteryTest; }
				if (patientResponseTest != null) { yield return patientResponseTest; }
				if (patientResponseKeyboardTest != null) { yield return patientResponseKeyboardTest; }
				if (coloredDiodeTest != null) { yield return coloredDiodeTest; }
			}
		}

        public override string ToString()
        {
            return "TEST";
        }
    }
}
