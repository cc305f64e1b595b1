namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting
{
    /// <summary>
    /// Settings of the wide band tympanogram graph control.
    /// </summary>
    public class WBTTripleTympControlSettings : ControlSettings
    {
        public bool showLeft = true;
        public bool showRight = true;
        public bool showSelectedEar = true;
    }
}
