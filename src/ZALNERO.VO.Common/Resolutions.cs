/*
 * Names frame sizes as width by height, numbered 0 to 4 in declared order.
 */
namespace ZALNERO.VO.Common {
  public enum Resolutions: int {
    Res720x576 = 0,
    Res720x480,
    Res640x480,
    Res352x288,
    Res320x240       
  }
}
