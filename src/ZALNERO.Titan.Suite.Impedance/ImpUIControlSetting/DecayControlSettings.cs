namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting
{
    /// <summary>
    /// Settings of the reflex decay graphs control.
    /// </summary>
    public class DecayControlSettings : ControlSettings
    {
        public bool showLeft = true;
        public bool showRight = true;
        public bool showSelectedEar = true;
    }
}
