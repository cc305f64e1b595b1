/*
 * Keeps the tympanometry graph control's saved choices, one of the ControlSettings subtypes listed
 * for XML: Y and compensated shown, B and G hidden, ear Undefined by default.
 */
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting
{
    /// <summary>
    /// Settings of the tympanometry graph control.
    /// </summary>
    public class TympControlSettings : ControlSettings
    {
        public bool showY = true;
        public bool showB = false;
        public bool showG = false;
        public bool showCompensated = true;
        public bool isSPTPreTymp = false;
        public EarSide earSide = EarSide.Undefined;
    }
}
