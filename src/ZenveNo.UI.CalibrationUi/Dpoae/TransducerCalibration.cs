/*
 * Runs a transducer calibration screen: choosing an output rebuilds the tone list for that
 * output's transducer type, and choosing a tone stops the measurement, sets its signal and
 * frequency and restarts it. After each restart the damping control and labels are refreshed from
 * the measurement. The measurement pushes microphone gain to the meter and range changes to the
 * damping control's text. Activate must run before any handler, because every handler uses the
 * hardware interfaces it stores. ValuesChanged is raised whenever a selection, a damping edit or
 * an upload of defaults changes the calibration.
 */
using System;
using System.Windows.Forms;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.GeneralHardware.OAE;
using ZenveNo.GeneralHardware.OAE.Calibration;
using ZenveNo.Logic.Tools;
using ZenveNo.UI.CalibrationUi.Properties;

namespace ZenveNo.UI.CalibrationUi.Dpoae
{
  public partial class TransducerCalibration : CalibrationControl, ICalibrationControl
  {
    private ITransducerCalibration measurement;
    private IDpoaeStandard standard;
    /// <summary>
    /// Format template taken from the label's resource text and filled in with the measured
    /// calibration level.
    /// </summary>
    private readonly string calibrationLevelText;
    /// <summary>
    /// Set while code writes the damping control, so its ValueChanged handler does not write the
    /// value back to the measurement.
    /// </summary>
    private bool updating;
    private IDpoaeSetup setup;
    private IProbeShoulderBoxStatus probeShoulderBoxStatus;
    private TransducerType transducerType;
    private OutputTransducer outputTransducer = OutputTransducer.IpsilateralGenerator;
    /// <summary>
    /// Format template taken from the label's resource text and filled in with the stored
    /// microphone gain.
    /// </summary>
    private readonly string storedMicFormat;

    public TransducerCalibration()
    {
      InitializeComponent();
      // Both label templates are read after InitializeComponent has applied the resource texts,
      // and before either label is overwritten.
      storedMicFormat = labelStoredMic.Text;
      RegisterAutoSelectComboBoxes(
        adjustControlDamping, comboBoxSignal, comboBoxOutput);
      calibrationLevelText = labelCalibrationLevel.Text;
      EnumWrapper<OutputTransducer>.SetResourceManager(Resources.ResourceManager);
    }

    public TransducerCalibration(string discription)
      : this()
    {
      instructionsControl.Text = discription;

    }

    #region ICalibrationControl Members

    /// <summary>
    /// SetupOutputs runs last because selecting the first output starts a measurement through the
    /// interfaces stored above.
    /// </summary>
    public void Activate(IGeneralHardware hardware)
    {
      measurement = Activate<ITransducerCalibration>(hardware);
      standard = hardware.GetInterface<IDpoaeStandard>();
      setup = hardware.GetInterface<IDpoaeSetup>();
      probeShoulderBoxStatus = hardware.GetInterface<IProbeShoulderBoxStatus>();
      probeShoulderBoxStatus.ProbeShoulderBoxStatusChanged += Setup_ProbeShoulderBoxStatusChanged;
      measurement.ProbeMichrophoneResult += measurement_ProbeMichrophoneResult;
      measurement.ProbeMichrophoneGainOutOfRange += measurement_ProbeMichrophoneGainOutOfRangeDelegate;
      measurement.CalibrationValueRangeChanged += measurement_CalibrationValueRangeChanged;
      SetupOutputs();
    }

    public override void Deactivate()
    {
      probeShoulderBoxStatus.ProbeShoulderBoxStatusChanged -= Setup_ProbeShoulderBoxStatusChanged;
      base.Deactivate();
    }

    public event ValuesChangedDelegate ValuesChanged;

    #endregion
    public override string ToString()
    {
      return "Transducer Calibration";
    }

    /// <summary>
    /// Selecting index 0 fires comboBoxSignal_SelectedIndexChanged, which restarts the measurement
    /// with the first frequency.
    /// </summary>
    void SetupSignalList()
    {
      comboBoxSignal.Items.Clear();
      foreach (var frequency in standard.GetFrequencies(outputTransducer, transducerType, SignalType.Tone))
        comboBoxSignal.Items.Add(new SignalWrapper(SignalType.Tone, frequency));
      comboBoxSignal.SelectedIndex = 0;
    }

    /// <summary>
    /// The status event can arrive off the UI thread, so the call is queued onto it before the
    /// output list is rebuilt.
    /// </summary>
    void Setup_ProbeShoulderBoxStatusChanged(bool probeStatusOn, bool shoulderBoxStatusOn)
    {
      if (InvokeRequired)
      {
        BeginInvoke(new ProbeShoulderBoxStatusChangedDelegate(Setup_ProbeShoulderBoxStatusChanged), probeStatusOn, shoulderBoxStatusOn);
        return;
      }
      SetupOutputs();
    }

    void comboBoxOutput_SelectedIndexChanged(object sender, EventArgs e)
    {
      outputTransducer = ((EnumWrapper<OutputTransducer>)comboBoxOutput.SelectedItem).Value;
      transducerType = setup[outputTransducer];
      // The measurement is stopped before its output changes, and the signal list is rebuilt for
      // the new transducer type.
      measurement.Stop();
      measurement.Output = outputTransducer;
      SetupSignalList();
    }

    void comboBoxSignal_SelectedIndexChanged(object sender, EventArgs e)
    {
      var wrapper = (SignalWrapper)comboBoxSignal.SelectedItem;
      if (wrapper == null)
        return;
      measurement.Stop();
      measurement.Signal = wrapper.Signal;
      measurement.Frequency = wrapper.Frequency;
      // NaN clears the level before Start, which is expected to set it again for the label below.
      measurement.CalibrationLevel = double.NaN;

      try
      {
        measurement.Start();
        labelStoredMic.Text = string.Format(storedMicFormat, measurement.Gain);
        // The control's Maximum takes the measurement's minimum and its Minimum takes the maximum,
        // so the range is reversed, matching the designer's Maximum -15 and Minimum 15.
        adjustControlDamping.Maximum = measurement.MinCalibrationValue;
        adjustControlDamping.Minimum = measurement.MaxCalibrationValue;
        updating = true;
        adjustControlDamping.Value = measurement.CalibrationValue;
        updating = false;
        labelCalibrationLevel.Text = string.Format(calibrationLevelText, measurement.CalibrationLevel);
      }
      catch (ArgumentOutOfRangeException)
      {
        var minimumValue = measurement.MinCalibrationValue;
        var maxValue = measurement.MaxCalibrationValue;
        var currentValue = measurement.CalibrationValue;
        if (currentValue > maxValue)
          currentValue = maxValue;
        else if (currentValue < minimumValue)
          currentValue = minimumValue;
        else
          throw;
        measurement.CalibrationValue = currentValue;
        comboBoxOutput_SelectedIndexChanged(null, null);
      }
      if (ValuesChanged != null)
        ValuesChanged();
    }

    void adjustControlDamping_ValueChanged(object sender, EventArgs e)
    {
      if (updating)
        return;
      var damping = adjustControlDamping.Value;
      // The 0.0001 tolerance skips values the measurement already holds; for example, 2.00005
      // against a stored 2.0 writes nothing.
      if (Math.Abs(damping - measurement.CalibrationValue) > 0.0001)
      {
        measurement.CalibrationValue = damping;
        if (ValuesChanged != null)
          ValuesChanged();
      }
    }

    protected override void BeforeAutoSelectComboBox()
    {
      CalculateGain();
    }

    void buttonUploadDefaultsProbe_Click(object sender, EventArgs e)
    {
      setup.SetDefaultCalibrations(measurement.Output);
      // The signal handler is reused to restart the measurement, so the control and labels show
      // the uploaded defaults.
      comboBoxSignal_SelectedIndexChanged(null, null);
      if (ValuesChanged != null)
        ValuesChanged();
    }

    void measurement_ProbeMichrophoneResult(double gain)
    {
      meterControlMicLevel.Value = gain;
    }

    /// <summary>
    /// The limit is kept in the control's Tag, and its text shows whether the value is below,
    /// within or above the norm.
    /// </summary>
    void measurement_CalibrationValueRangeChanged(ErrorRange errorRange, double limit)
    {
      adjustControlDamping.Tag = limit;
      adjustControlDamping.Text = GetAdjustText(errorRange);
    }

    private string GetAdjustText(ErrorRange errorRange)
    {
      switch (errorRange)
      {
        case (ErrorRange.None):
          return Properties.Resources.ValueWithInNorm;
        case (ErrorRange.Low):
          return Properties.Resources.ValueBelowNorm;
        case (ErrorRange.High):
          return Properties.Resources.ValueAboveNorm;
        default:
          throw new ArgumentException();

      }
    }

    void measurement_ProbeMichrophoneGainOutOfRangeDelegate(ErrorRange errorRange, double limit)
    {
      MessageBox.Show(string.Format(GetMessage(errorRange), limit), Properties.Resources.Warning);
    }

    /// <summary>
    /// ErrorRange.None has no message and throws, so this warning event is expected only with Low
    /// or High.
    /// </summary>
    private static string GetMessage(ErrorRange erroRange)
    {
      switch (erroRange)
      {
        case (ErrorRange.Low):
          return Properties.Resources.WarningGainIsToLow;
        case (ErrorRange.High):
          return Properties.Resources.WarningGainIsToHigh;
        default:
          throw new ArgumentException();
      }
    }

    void buttonCalculateGain_Click(object sender, EventArgs e)
    {
      CalculateGain();
    }

    private void CalculateGain()
    {
      measurement.CalculateGain();
      labelStoredMic.Text = string.Format(storedMicFormat, measurement.Gain);
    }

    /// <summary>
    /// Lists only outputs whose transducer type is defined. With none, the whole control is
    /// disabled. Otherwise the first entry is selected, which runs
    /// comboBoxOutput_SelectedIndexChanged and starts a measurement.
    /// </summary>
    void SetupOutputs()
    {
      comboBoxOutput.Items.Clear();
      foreach (OutputTransducer output in setup.SupportedOutputs)
      {
        TransducerType transducerType = setup[output];
        if (transducerType != TransducerType.Undefined)
          comboBoxOutput.Items.Add(
            new EnumWrapper<OutputTransducer>(output));
      }
      if (comboBoxOutput.Items.Count == 0)
      {
        Enabled = false;
        return;
      }
      Enabled = true;
      comboBoxOutput.SelectedIndex = 0;
      adjustControlDamping.Select();
    }

  }

  /// <summary>
  /// Combo box item for one tone frequency. Only Tone can be shown; ToString throws for any other
  /// signal type, and Tone with 1000 displays as "Tone 1000 Hz".
  /// </summary>
  class SignalWrapper
  {
    private readonly SignalType signal;
    private readonly int frequency;
    public SignalWrapper(SignalType signal, int frequency)
    {
      this.signal = signal;
      this.frequency = frequency;
    }

    public SignalType Signal
    {
      get { return signal; }
    }

    public int Frequency
    {
      get { return frequency; }
    }

    public override string ToString()
    {
      string template;
      switch (signal)
      {
        case SignalType.Tone:
          template = "Tone {0} Hz";
          break;
        default:
          throw new ArgumentException();
      }
      return string.Format(template, frequency);
    }
  }

}
