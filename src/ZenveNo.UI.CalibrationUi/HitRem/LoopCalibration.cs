/*
 * Calibrates a loop input for one transducer, or marks it as uncalibrated. The constructor picks
 * the title and instructions from the transducer. Activate binds the measurement, applies the
 * transducer and sets the checkbox from whether the stored calibration value is 0.
 * UpdateMeasurementStatus then either stops the measurement at value 0, or starts it with the
 * adjuster showing the stored value. Adjuster edits are written back and reported through
 * ValuesChanged.
 */
namespace ZenveNo.UI.CalibrationUi.HitRem
{
  using System;
  using System.Windows.Forms;

  using GeneralHardware;
  using GeneralHardware.HitRem;
  using GeneralHardware.HitRem.Calibration;
  using Properties;

  public partial class LoopCalibration : CalibrationControl, ICalibrationControl
  {
    private ILoopCalibration measurement;
    private readonly string title;
    private readonly InputTransducer inputTransducer;
    private ValuesChangedDelegate valuesChanged;

    public LoopCalibration (InputTransducer inputTransducer)
    {
      InitializeComponent();

      this.inputTransducer = inputTransducer;

      // Only Testbox, FreeField and Tmfs are mapped. For any other transducer, title stays null
      // and the instructions keep their designer text.
      switch (inputTransducer)
      {
        case InputTransducer.Testbox:
          title = Resources.HitRem_LoopTestbox;
          instructionsControl.Text = Resources.HitRemInstr_LoopTestbox;
          break;

        case InputTransducer.FreeField:
          title = Resources.HitRem_LoopFF;
          instructionsControl.Text = Resources.HitRemInstr_LoopFF;
          break;

        case InputTransducer.Tmfs:
          title = Resources.HitRem_LoopTmfs;
          instructionsControl.Text = Resources.HitRemInstr_LoopTmfs;
          break;
      }
    }

    public void Activate(IGeneralHardware hardware)
    {
      measurement = Activate<ILoopCalibration> (hardware);

      measurement.InputTransducer = inputTransducer;

      var basicCalibration = measurement.CalibrationValue;

      // A value of 0 marks the input as uncalibrated. The explicit call below is needed because
      // Checked raises CheckedChanged only when its value actually changes.
      checkBoxUncalibrated.Checked = (basicCalibration == 0);

      UpdateMeasurementStatus();
    }

    public event ValuesChangedDelegate ValuesChanged
    {
      add
      {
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
      return title;
    }

    private void adjustControl_ValueChanged(object sender, EventArgs e)
    {
      // Convert.ToInt16 rounds half to even. The comparison stops the reload in
      // UpdateMeasurementStatus from writing the value again or raising ValuesChanged.
      var newCalibrationValue = Convert.ToInt16 (adjustControl.Value);

      if (newCalibrationValue != measurement.CalibrationValue)
      {
        measurement.CalibrationValue = newCalibrationValue;

        if (valuesChanged != null)
        {
          valuesChanged();
        }
      }
    }

    private void checkBoxUncalibrated_CheckedChanged (object sender, EventArgs e)
    {
      UpdateMeasurementStatus();

      if (valuesChanged != null)
      {
        valuesChanged();
      }
    }

    private void UpdateMeasurementStatus()
    {
      // There is nothing to drive until Activate has bound a measurement.
      if (measurement == null)
      {
        return;
      }

      if (checkBoxUncalibrated.Checked)
      {
        measurement.Stop();

        // This stores the 0 marker that Activate reads back as uncalibrated.
        measurement.CalibrationValue = 0;
      }
      else
      {
        if (measurement.CalibrationValue == 0)
        {
          // Leaving the uncalibrated state with a stored 0 starts from 12500, which is the
          // adjuster's designer default.
          measurement.CalibrationValue = 12500;
        }

        adjustControl.Value = measurement.CalibrationValue;

        measurement.Start();

        adjustControl.Select();
      }

      adjustControl.Enabled = !checkBoxUncalibrated.Checked;
    }

    protected override void OnEventKeyDown (object sender, KeyEventArgs e)
    {
      base.OnEventKeyDown (sender, e);
    }
  }
}
