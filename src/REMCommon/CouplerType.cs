/*
 * Coupler kinds; Coupler_Undef is 0, so it is the default value.
 */
namespace REMCommon
{
  public enum CouplerType
  {
    Coupler_Undef = 0,
    Coupler_RealEar = 1,
    Coupler_2ccIEC126 = 2,
    Coupler_EarSimIEC711 = 3
  }
}
