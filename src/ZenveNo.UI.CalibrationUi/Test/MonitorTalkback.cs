using ZenveNo.GeneralHardware.HardwareCalibration;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenveNo.UI.CalibrationUi.Test
{
  /// <summary>
  /// User control the level control for the internal monitor and the talkback
  /// </summary>
  [ToolboxItem(false)]
  public partial class MonitorTalkback : UserControlBase
  {
    private IAttenuatorTest attenuatorTest;       // attenuator test hardware

    /// <summary>
    /// Instantiate the class
    /// </summary>
    public MonitorTalkback()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Attenuator test hardware
    /// </summary>
    public IAttenuatorTest AttenuatorTest
    {
      set
      {
        attenuatorTest = value;
        // A null value only clears the field, and the sliders keep their previous values.
        if (attenuatorTest != null)
        {
          // The handlers are detached while the sliders are loaded, so setting Value does not
          // write straight back to the hardware. Removing and re-adding also prevents double
          // subscription when the property is set again.
          adjustControlMonitor.ValueChanged -= new EventHandler(adjustControlMonitor_ValueChanged);
          adjustControlTalkBack.ValueChanged -= new EventHandler(adjustControlTalkBack_ValueChanged);
          double monitorLevel = attenuatorTest.MonitorLevel;
          // A NaN monitor level is shown as 0. The talkback level is used as read.
          if (Double.IsNaN(monitorLevel))
            monitorLevel = 0;
          adjustControlMonitor.Value = monitorLevel;
          adjustControlMonitor.ValueChanged += new EventHandler(adjustControlMonitor_ValueChanged);
          adjustControlTalkBack.Value = attenuatorTest.TalkBackLevel;
          adjustControlTalkBack.ValueChanged += new EventHandler(adjustControlTalkBack_ValueChanged);
          // The talkback slider is hidden when the hardware reports the "Full TalkBack
          // InputControl" feature.
          adjustControlTalkBack.Visible =
            !attenuatorTest.GetFeatureSupported("Full TalkBack InputControl");
        }
      }
      get
      {
        return attenuatorTest;
      }
    }

    #region internal monitor level
    /// <summary>
    /// Internal monitor level changed
    /// </summary>
    /// <param name="sender">origin of the event</param>
    /// <param name="e">arguments for the event</param>
    private void adjustControlMonitor_ValueChanged(object sender, EventArgs e)
    {
      // Every slider change goes straight to the hardware, within the designer's 0–100 range.
      if (attenuatorTest != null)
        attenuatorTest.MonitorLevel = adjustControlMonitor.Value;
    }
    #endregion

    #region talkback level
    /// <summary>
    /// Talkback level changed
    /// </summary>
    /// <param name="sender">origin of the event</param>
    /// <param name="e">arguments for the event</param>
    private void adjustControlTalkBack_ValueChanged(object sender, EventArgs e)
    {
      if (attenuatorTest != null)
        attenuatorTest.TalkBackLevel = adjustControlTalkBack.Value;
    }
    #endregion
  }
}
