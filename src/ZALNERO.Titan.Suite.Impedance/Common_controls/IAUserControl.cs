using System.Windows.Forms;

namespace ZALNERO.Titan.Suite.Impedance.Common_controls
{
    /// <summary>
    /// Base of the impedance module's user controls.
    /// </summary>
    public class IAUserControl : UserControl
    {
        public Control GetControl()
        {
            return this;
        }
    }
}
