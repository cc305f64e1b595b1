namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting
{
    /// <summary>
    /// Settings of the ETF perforated graphs control.
    /// </summary>
    public class ETF2ControlSettings : ControlSettings
    {
        public bool showLeft = true;
        public bool showRight = true;
        public bool showSelected = true;
    }
}
