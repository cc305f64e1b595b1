// Stand-in for the outside licensed fitting prescription library (ZenveNo.FittingPrescription): the settings a prescription is computed from; it computes nothing.
namespace ZenveNo.FittingPrescription
{
    /// <summary>
    /// Settings shared by the prescriptions.
    /// </summary>
    public class FittingPrescriptionSettings
    {
        public VerificationSignal VerificationSignal { get; set; }
    }
}
