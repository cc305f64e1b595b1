// Stand-in for the outside licensed fitting prescription library (ZenveNo.FittingPrescription): a threshold correction point.
namespace ZenveNo.FittingPrescription
{
    /// <summary>
    /// A correction at one frequency (Hz, dB).
    /// </summary>
    public class ThressholdPoint
    {
        public ThressholdPoint(double frequency, double level)
        {
            Frequency = frequency;
            Level = level;
        }

        public double Frequency { get; set; }

        public double Level { get; set; }
    }
}
