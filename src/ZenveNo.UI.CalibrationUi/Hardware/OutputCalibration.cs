/*
 * Calibrates output channels one at a time on hardware that provides IOutputCalibration. Activate
 * binds and starts the measurement, lists the channels and selects the first one. Selecting a
 * channel switches the measurement to it and loads that channel's values into the four adjusters.
 * Adjuster edits are written back only when they differ from the measurement, and offset, Thd and
 * gain edits also notify ValuesChanged subscribers.
 */
namespace ZenveNo.UI.CalibrationUi.Hardware
{
  using System;
  using System.Windows.Forms;

  using GeneralHardware;
  using GeneralHardware.HardwareCalibration;

  public partial class OutputCalibration : CalibrationControl, ICalibrationControl
  {
    private IOutputCalibration measurement;
    /// <summary>
    /// The designer text is kept as a format string: {0} receives the 1-based channel number and
    /// {1} the matching HardwareNames.OutputMps entry.
    /// </summary>
    private readonly string instructionText;
    private ValuesChangedDelegate valuesChanged;

    public OutputCalibration()
    {
      InitializeComponent();

      instructionText = instructionsControl.Text;
    }

    public void Activate(IGeneralHardware hardware)
    {
      measurement = Activate<IOutputCalibration>(hardware);

      measurement.Start();

      comboBoxOutput.Items.Clear();

      for (var ii = 0; ii < measurement.ChannelCount; ii++)
      {
        comboBoxOutput.Items.Add(String.Format("Channel {0}", ii + 1));
      }

      // Items.Clear leaves the index at -1, so this assignment raises SelectedIndexChanged and
      // loads channel 0's values. With a ChannelCount of zero it throws
      // ArgumentOutOfRangeException.
      comboBoxOutput.SelectedIndex = 0;

      // Level is forced to 0 after the channel values are loaded. This writes 0 to the measurement
      // if the channel's stored level was different.
      adjustControlLevel.Value = 0;

      adjustControlOffset.Select();
    }

    public event ValuesChangedDelegate ValuesChanged
    {
      add
      {
        // Subscribes without a lock: the handler is combined onto a snapshot, and the result is
        // published only if the field still holds that snapshot. Otherwise it retries, so
        // concurrent subscribers are not lost.
        var snapshot = valuesChanged;
        ValuesChangedDelegate original;
        do
        {
          original = snapshot;
          var updated = (ValuesChangedDelegate) Delegate.Combine (original, value);
          snapshot = System.Threading.Interlocked.CompareExchange (ref valuesChanged, updated, original);
        } while (snapshot != original);
      }
      remove
      {
        var snapshot = valuesChanged;
        ValuesChangedDelegate original;
        do
        {
          original = snapshot;
          var updated = (ValuesChangedDelegate) Delegate.Remove (original, value);
          snapshot = System.Threading.Interlocked.CompareExchange (ref valuesChanged, updated, original);
        } while (snapshot != original);
      }
    }

    public override string ToString()
    {
      return "Output";
    }

    private void adjustControlLevel_ValueChanged(object sender, EventArgs e)
    {
      // Convert.ToInt32 rounds half to even, so -59.5 becomes -60. Unlike the other adjusters, a
      // level change raises no ValuesChanged.
      var newLevel = Convert.ToInt32 (adjustControlLevel.Value);

      if (newLevel != measurement.Level)
      {
        measurement.Level = newLevel;
      }
    }

    private void adjustControlOffset_ValueChanged(object sender, EventArgs e)
    {
      // The cast truncates, so 12000.7 becomes 12000. The comparison stops the reloads done on
      // channel selection from writing the same value back or raising ValuesChanged.
      var newOffset = (short) adjustControlOffset.Value;

      if (newOffset != measurement.Offset)
      {
        measurement.Offset = newOffset;

        if (valuesChanged != null)
        {
          valuesChanged();
        }
      }
    }

    private void adjustControlThd_ValueChanged(object sender, EventArgs e)
    {
      var newThd = (short) adjustControlThd.Value;

      if (newThd != measurement.Thd)
      {
        measurement.Thd = newThd;

        if (valuesChanged != null)
        {
          valuesChanged();
        }
      }
    }

    private void adjustControlGain_ValueChanged(object sender, EventArgs e)
    {
      var newGain = (float) adjustControlGain.Value;

      if (newGain != measurement.Gain)
      {
        measurement.Gain = newGain;

        if (valuesChanged != null)
        {
          valuesChanged();
        }
      }
    }

    private void comboBoxOutput_SelectedIndexChanged (object sender, EventArgs e)
    {
      var i = comboBoxOutput.SelectedIndex;

      // The channel is assigned before the property reads, so the values are read after the
      // switch.
      measurement.Channel = i;
      adjustControlLevel.Value = measurement.Level;
      adjustControlOffset.Value = measurement.Offset;
      adjustControlThd.Value = measurement.Thd;
      adjustControlGain.Value = measurement.Gain;

      instructionsControl.Text = String.Format(instructionText, i+1, HardwareNames.OutputMps[i]);
    }

    private void adjustControlGain_KeyDown (object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        switch (e.Modifiers)
        {
          case Keys.None:
            // Plain Enter on gain finishes a channel: it advances the channel list and returns
            // focus to offset, where the keyboard cycle starts.
            SelectNextComboItem (comboBoxOutput);
            adjustControlOffset.Select();
            break;

          case Keys.Shift:
            OnEventKeyDown (sender, e);
            break;    
        }
      }
    }

    private void adjustControlOffset_KeyDown (object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        switch (e.Modifiers)
        {
          case Keys.None:
            OnEventKeyDown (sender, e);
            break;

          case Keys.Shift:
            // Shift+Enter on offset goes back to the previous channel and focuses gain, the mirror
            // of plain Enter on gain.
            SelectPrevComboItem (comboBoxOutput);
            adjustControlGain.Select();
            break;    
        }
      }
    }

    protected override void OnEventKeyDown (object sender, KeyEventArgs e)
    {
      base.OnEventKeyDown (sender, e);
    }
  }
}
