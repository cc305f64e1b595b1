namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting
{
    /// <summary>
    /// Settings of the wide band tympanometry screen control.
    /// </summary>
    public class WideBandTympanometryControlSettings : ControlSettings
    {
        public bool showLeft = true;
        public bool showRight = true;
        public bool showSelectedEar = true;
    }
}
