using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpCommon
{
    public class WBAPredictorDataHolder
    {
    }
}
