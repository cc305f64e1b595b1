/*
 * Holds tympanogram display settings: the gradient display mode, which is TPP unless changed, and
 * the four bounds of the normative box, which start at zero.
 */
namespace ZALNERO.Titan.Common.TitanHardware.Impedance {
	using ZenveNo.GeneralHardware.Impedance;
    using ZenveNo.StandardCommunication;

    internal class TympDisplay : ITympDisplay {

		public TympDisplay() {
            GradientDisplay = TympGradientDisplay.TPP;
		}

		public TympGradientDisplay GradientDisplay { get; set; }

		public double NormativBoxXMax { get; set; }

		public double NormativBoxXMin { get; set; }

		public double NormativBoxYMax { get; set; }

		public double NormativBoxYMin { get; set; }
	}
}
