/*
 * User control that shows a labelled text box for a test name.
 */
using System.Windows.Forms;
namespace TESettingsUI
{
    public partial class SOAEControl : UserControl
    {
        public SOAEControl()
        {
            // Creates and positions the label and text box before the control is used.
            InitializeComponent();
        }
    }
}
