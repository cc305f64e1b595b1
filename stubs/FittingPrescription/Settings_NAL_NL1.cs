// Stand-in for the outside licensed fitting prescription library (ZenveNo.FittingPrescription): the NAL-NL1 settings; it computes no targets.
namespace ZenveNo.FittingPrescription
{
    /// <summary>
    /// The settings of the NAL-NL1 prescription.
    /// </summary>
    public class Settings_NAL_NL1 : FittingPrescriptionSettings
    {
        public int WideBandCompressionThresshold { get; set; }

        public TubingNAL_NL1 Tubing { get; set; }

        public LimitNAL_NL1 Limit { get; set; }

        public bool UseBCValues { get; set; }
    }
}
