namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting
{
    /// <summary>
    /// Settings of the swept probe tone graph control.
    /// </summary>
    public class SweptProbeControlSettings : ControlSettings
    {
        public bool showLeft = true;
        public bool showRight = true;
        public bool showSelected = true;
    }
}
