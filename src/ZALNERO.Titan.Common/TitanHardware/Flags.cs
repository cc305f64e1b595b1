/*
 * Short get/set and on/off codes; Set equals On, Get equals Off.
 */
namespace ZALNERO.Titan.Common.TitanHardware {
  static class Flags {
    public const short Get  = 0;
    public const short Set  = 1;
    public const short On   = 1;
    public const short Off  = 0;
  }
}
