/*
 * Declares a callback type that receives one TestData object.
 */
namespace ZALNERO.VO.Data
{
    public delegate void ChangedDelegate(TestData obj);
}
