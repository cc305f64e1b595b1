/*
 * Hidden manual settings panel with no controls of its own; its constructor sets controlHeight to
 * zero.
 */
using System.Windows.Forms;

namespace ZALNERO.Titan.Suite.Impedance.ManualSettings
{
    public partial class ManualETF1Settings : ManualUserControl
    {
        public ManualETF1Settings()
        {
            InitializeComponent();
            this.controlHeight = 0;
            this.Visible = false;
        }
    }
}
