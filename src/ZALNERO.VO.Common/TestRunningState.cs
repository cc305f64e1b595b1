/*
 * Two run states numbered 1 and 2, so the default value 0 matches neither.
 */
namespace ZALNERO.VO.Common {
  public enum TestRunningState {
    Started = 1,
    Stopped = 2
  };
}
