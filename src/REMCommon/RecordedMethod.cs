/*
 * How a curve's data was obtained; NotSpecified is -1, so default(RecordedMethod) is Measured.
 */
namespace REMCommon
{
  public enum RecordedMethod
  {
    NotSpecified = -1,
    Measured = 0,
    TransferedFromOppositeEar = 1,
    TransferedFromHistoricSession = 2,
    Predicted = 3,
    Edited = 4,
    ManualyEntered = 5,
    SimulatedHardware = 6,
    Calculated = 7
  }
}
