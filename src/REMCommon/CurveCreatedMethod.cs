/*
 * Holds display texts for how a curve was created, read from the Resource class when the struct's
 * static fields first initialize; the fields are static and writable.
 */
using REMCommon.Properties;

namespace REMCommon
{
  public struct CurveCreatedMethod
  {
    public static string Measured = Resource.textMeasured;
    public static string TransferedFromOppositeEar = Resource.textTransferedFromOppositeEar;
    public static string TransferedFromHistoricSession = Resource.textTransferedFromHistoricSession;
    public static string Predicted = Resource.textPredicted;
    public static string ManualyEntered = Resource.textManualyEntered;
    public static string Calculated = Resource.textManualyEntered;
  }
}
