using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting
{
    /// <summary>
    /// Settings of the ETF non-perforated graphs control.
    /// </summary>
    public class ETF1ControlSettings : ControlSettings
    {
        public EarSide earSide = EarSide.Undefined;
    }
}
