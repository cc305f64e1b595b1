/*
 * Declares a query for middle ear pressure per ear side.
 */
namespace ZenveNo.GeneralSuiteAndModuleInterface.IMP
{
    public interface IPressureData
    {
        double MiddleEarPressure(EarSide side);
    }
}
