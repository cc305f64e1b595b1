/*
 * Test running states; no member is 0, so the default is unnamed.
 */
namespace REMCommon
{
  public enum TestRunningState
  {
    Started = 1,
    Stopped = 2
  }
}
