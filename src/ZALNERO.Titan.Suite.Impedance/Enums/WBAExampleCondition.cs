/*
 * Lists the example absorbance curves in a fixed order; NoExample is the first value, so it is the
 * default.
 */
namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The stored example absorbance curves.
    /// </summary>
    public enum WBAExampleCondition
    {
        NoExample,
        NormalMiddleEar,
        MiddleEarEffusion,
        NegativeMiddleEarPressure,
        Otosclerosis,
        OssicularDiscontinuity,
        Perforation,
        LooseProbeFit,
        BlockedCanalOrProbe
    }
}
