namespace ZALNERO.Titan.Suite.Impedance.ManualSettings
{
    /// <summary>
    /// The settings panel of the wide band absorbance test in manual mode. The test has no manual
    /// settings, so, like the 3D tympanometry panel, it takes no room and is not shown.
    /// </summary>
    public class ManualWideBandAbsrobanceSettings : ManualUserControl
    {
        public ManualWideBandAbsrobanceSettings()
        {
            controlHeight = 0;
            Visible = false;
        }
    }
}
