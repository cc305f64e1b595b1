using System.Windows.Forms;
using ZenveNo.GeneralHardware;

namespace ZenveNo.UI.CalibrationUi
{
    /// <summary>
    /// A page of the calibration program: activated with the hardware when it is shown,
    /// deactivated when another page is chosen. ToString gives the page's name for its button.
    /// </summary>
    public interface ICalibrationControl
    {
        void Activate(IGeneralHardware hardware);

        void Deactivate();

        /// <summary>
        /// The control that shows the page.
        /// </summary>
        Control Ui { get; }

        /// <summary>
        /// The user changed a calibration value that is not yet saved on the device.
        /// </summary>
        event ValuesChangedDelegate ValuesChanged;
    }
}
