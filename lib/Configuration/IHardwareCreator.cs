namespace Configuration
{
    /// <summary>
    /// Creates the suite's device and its simulated stand-in.
    /// </summary>
    public interface IHardwareCreator
    {
        ZenveNo.GeneralHardware.IGeneralHardware CreateHardware(HardwareId hardwareId);
        ZenveNo.GeneralHardware.IGeneralHardware CreateSimulatedHardware();
    }
}
