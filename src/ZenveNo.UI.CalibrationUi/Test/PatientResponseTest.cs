using System.Windows.Forms;
using System.ComponentModel;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Audiometer;
using ZenveNo.GeneralHardware.Auxiliary;
using Key = ZenveNo.GeneralHardware.Audiometer.Key;

namespace ZenveNo.UI.CalibrationUi.Test
{
  /// <summary>
  /// User control to test the patient response buttons
  /// </summary>
  [ToolboxItem(false)]
  public partial class PatientResponseTest : UserControlBase, ICalibrationControl
  {
    private IAudiometer audiometer;     // audiometer hardware control
    private ILedControl ledControl;     // button hardware control

    /// <summary>
    /// Patient response test
    /// </summary>
    public PatientResponseTest()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Tool tip text
    /// </summary>
    /// <returns>tool tip text</returns>
    public override string ToString()
    {
      return "Patient response";
    }

    #region ICalibrationControl Members
    /// <summary>
    /// Activate the control
    /// </summary>
    /// <param name="hardware">all used hardware</param>
    public void Activate(IGeneralHardware hardware)
    {
      // instanciate the measurements
      audiometer = hardware.CreateMeasurement<IAudiometer>();
      ledControl = hardware.GetInterface<ILedControl>();

      // register patient response handler
      audiometer.OnPatientResponse += audiometer_OnPatientResponse;
    }

    /// <summary>
    /// Deactivate the control
    /// </summary>
    public void Deactivate()
    {
      // unregister patient response handler
      if (audiometer != null)
      {
        // If Deactivate runs before Activate, audiometer is still null and there is nothing to
        // unregister.
        audiometer.OnPatientResponse -= audiometer_OnPatientResponse;
      }
    }

    /// <summary>
    /// The visible user interface component
    /// </summary>
    public Control Ui
    {
      get
      {
        // The control itself is the page shown for this calibration step.
        return this;
      }
    }

    /// <summary>
    /// Values has changed event 
    /// </summary>
    public event ValuesChangedDelegate ValuesChanged;
    #endregion

    #region audiometer
    /// <summary>
    /// Patient response has changed
    /// </summary>
    /// <param name="response">response</param>
    private void audiometer_OnPatientResponse(PatientResponse response)
    {
      // The audiometer event can arrive off the GUI thread. BeginInvoke re-queues this same
      // handler on the GUI thread without blocking the caller, and InvokeRequired is then false
      // there.
      if (InvokeRequired)
      {  // enter the GUI thread
        BeginInvoke(new PatientResponseDelegate(audiometer_OnPatientResponse), new object[] { response });
        return;
      }
      // Each lamp is visible only between its On and Off responses. Both lamps start hidden, and
      // any other response value is ignored.
      switch (response)
      {
        case PatientResponse.LeftOn:
          statusLedLeft.Visible = true;
          break;
        case PatientResponse.LeftOff:
          statusLedLeft.Visible = false;
          break;
        case PatientResponse.RightOn:
          statusLedRight.Visible = true;
          break;
        case PatientResponse.RightOff:
          statusLedRight.Visible = false;
          break;
      }
    }

    /// <summary>
    /// Get the diode for a specific key
    /// </summary>
    /// <param name="key">key</param>
    /// <returns>diode or -1</returns>
    private static int GetDiode(Key key)
    {
      switch (key)
      {
        case Key.LeftTrigger:
          return 61;
        case Key.RightTrigger:
          return 60;
        case Key.PatientSwitch:
          return 62;
        case Key.ExternalTrigger:
          return 63;
      }
      // Keys other than the four listed have no diode and give -1.
      return -1;
    }
    #endregion
  }
}
