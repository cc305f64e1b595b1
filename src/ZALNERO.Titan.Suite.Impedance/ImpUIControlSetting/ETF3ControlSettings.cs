namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting
{
    /// <summary>
    /// Settings of the ETF tube function graphs control.
    /// </summary>
    public class ETF3ControlSettings : ControlSettings
    {
        public bool showLeft = true;
        public bool showRight = true;
        public bool showSelected = true;
    }
}
