namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting
{
    /// <summary>
    /// Settings of the wide band 3D graph control.
    /// </summary>
    public class WideBandTymp3DControlSettings : ControlSettings
    {
        public bool showLeft = true;
        public bool showRight = true;
        public bool showSelectedEar = true;
    }
}
