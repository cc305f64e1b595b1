// Stand-in for the outside licensed fitting prescription library (ZenveNo.FittingPrescription): the DSL m[i/o] settings; it computes no targets.
using System.Collections.Generic;

namespace ZenveNo.FittingPrescription
{
    /// <summary>
    /// The settings of the DSL m[i/o] prescription.
    /// </summary>
    public class Settings_DSL_MIO : FittingPrescriptionSettings
    {
        private IList<ThressholdPoint> correction_nHLeHL = new List<ThressholdPoint>();

        public CircuitTypeDSL_mi_o CircuitType { get; set; }

        public EnvironmentTypeDSL_mi_o EnvironmentType { get; set; }

        /// <summary>
        /// The correction from nHL to eHL thresholds, per frequency.
        /// </summary>
        public IList<ThressholdPoint> Correction_nHLeHL
        {
            get { return correction_nHLeHL; }
            set { correction_nHLeHL = value; }
        }
    }
}
