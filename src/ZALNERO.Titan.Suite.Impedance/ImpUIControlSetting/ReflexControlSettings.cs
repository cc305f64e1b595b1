namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting
{
    /// <summary>
    /// Settings of the reflex matrix control.
    /// </summary>
    public class ReflexControlSettings : ControlSettings
    {
        public bool showLeft = true;
        public bool showRight = true;
        public bool showSelectedEar = true;
    }
}
