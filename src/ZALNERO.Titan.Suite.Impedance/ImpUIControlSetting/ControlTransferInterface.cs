namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting
{
    /// <summary>
    /// A display control that hands its settings over to a view and takes them back.
    /// </summary>
    public interface ControlTransferInterface
    {
        void SetControlSettings(ControlSettings settings);
        ControlSettings GetControlSettings();
    }
}
