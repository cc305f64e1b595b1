namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting
{
    /// <summary>
    /// Settings of the entertainment player control.
    /// </summary>
    public class EntertainmentControlSettings : ControlSettings
    {
        public string file = "";
    }
}
