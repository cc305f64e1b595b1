/*
 * Turns a hardware id into a hardware object: HardwareId.None yields PC-controlled hardware from
 * TitanHwCreator, and a separate call yields simulated hardware without taking any id.
 */
using Configuration;
using ZALNERO.Titan.Common.TitanHardware;

namespace TitanConfiguration
{
    public class HardwareCreator :IHardwareCreator
    {
        public ZenveNo.GeneralHardware.IGeneralHardware CreateHardware(HardwareId hardwareId)
        {
            switch (hardwareId)
            {
                case HardwareId.None: return TitanHwCreator.CreateHardware(PcConnectionType.PcControlled);
                default:
                    // Any other id throws, so callers must pass HardwareId.None.
                    throw new System.ArgumentException("Unsupported hardwareId");
            }
        }

        public ZenveNo.GeneralHardware.IGeneralHardware CreateSimulatedHardware()
        {
            return TitanHwCreator.CreateSimulatedHardware();
        }

    }
}
