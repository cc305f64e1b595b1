using System.Windows.Forms;

namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting
{
    /// <summary>
    /// Stands in a loaded view for a display control until the screen is built: it keeps the
    /// control's name (Name) and settings (xmlControl); the main control replaces it by the real
    /// control.
    /// </summary>
    public class UIControlSettings : UserControl
    {
        public object xmlControl;
    }
}
