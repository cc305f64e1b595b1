/*
 * Holds the settings for a standard curve calculation as public, writable fields: ear side,
 * azimuth angle, age and a flag for calculating both RECD and REUR.
 */
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.FittingPrescription;

namespace REMCommon
{
  public class StandardCurve
  {
    #region Members
    public EarSide EarSide;
    public AzimuthAngle AzimuthAngle;
    public Age Age;
    public bool CalculateCurveForBothRECDAndREUR;
    #endregion

    #region Constructors
    /// <summary>
    /// Defaults leave ear side and age undefined, with FortyFive azimuth and the flag true.
    /// </summary>
    public StandardCurve()
    {
      EarSide = EarSide.Undefined;
      AzimuthAngle = AzimuthAngle.FortyFive;
      Age = Age.Undef;
      CalculateCurveForBothRECDAndREUR = true;
    }

    public StandardCurve(EarSide earSide, AzimuthAngle azimuthAngle, Age age, bool calculateCurveForBothRECDAndREUR)
    {
      EarSide = earSide;
      AzimuthAngle = azimuthAngle;
      Age = age;
      CalculateCurveForBothRECDAndREUR = calculateCurveForBothRECDAndREUR;
    }

    #endregion
  }
}
