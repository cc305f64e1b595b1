/*
 * Shows three electrode impedance readings on a calibration page and keeps the hardware
 * measurement running only while the shoulder box status is on. Activate resets the labels,
 * creates the measurement, subscribes to the status and impedance events, then applies the current
 * status once. Deactivate unsubscribes and stops the measurement. Both handlers re-post themselves
 * to the UI thread with BeginInvoke before touching controls.
 */
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.ABRIS.Calibration;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.UI.CalibrationUi;
using System.Windows.Forms;
using Label = ZenveNo.UI.Label;
using GroupBox = ZenveNo.UI.GroupBox;
using Panel = ZenveNo.UI.Panel;

namespace ZALNERO.Titan.CalibrationTitan.Test {
  public partial class ElectrodeImpedanceTest : UserControlBase, ICalibrationControl {
    private IElectrodeImpedanceTest measurement;
    private IProbeShoulderBoxStatus probeShoulderBoxStatus;
    /// <summary>
    /// Designer label texts kept as format strings, so every update formats from the original text
    /// rather than from an already formatted one.
    /// </summary>
    private readonly string label1Text;
    private readonly string label2Text;
    private readonly string label3Text;

    public ElectrodeImpedanceTest() {
      InitializeComponent();
      label1Text=label1.Text;
      label2Text=label2.Text;
      label3Text=label3.Text;
    }

    public void Activate(IGeneralHardware hardware) {
      // Runs before the measurement exists and never touches it; it shows zero in all three labels
      // until the first reading arrives.
      measurement_NewImpedanceMeasured(0.0,0.0,0.0);
      measurement=hardware.CreateMeasurement<IElectrodeImpedanceTest>();
      probeShoulderBoxStatus=hardware.GetInterface<IProbeShoulderBoxStatus>();
      probeShoulderBoxStatus.ProbeShoulderBoxStatusChanged+=Setup_ProbeShoulderBoxStatusChanged;

      measurement.NewImpedanceMeasured+=measurement_NewImpedanceMeasured;
      // Applies the present status at once, so the measurement starts now if the shoulder box is
      // already on.
      Setup_ProbeShoulderBoxStatusChanged(probeShoulderBoxStatus.ProbeStatusOn,
        probeShoulderBoxStatus.ShoulderBoxStatusOn);
    }

    public void Deactivate() {
      probeShoulderBoxStatus.ProbeShoulderBoxStatusChanged-=Setup_ProbeShoulderBoxStatusChanged;
      measurement.NewImpedanceMeasured-=measurement_NewImpedanceMeasured;
      measurement.Stop();
    }

    public void Save() { }

    public Control Ui => this;

    public event ValuesChangedDelegate ValuesChanged;

    public override string ToString() {
      return "Electrode Imp. Test";
    }

    private void measurement_NewImpedanceMeasured(double r1, double r2, double r3) {
      if(InvokeRequired) {
        NewImpedanceMeasuredDelegate nested=measurement_NewImpedanceMeasured;
        BeginInvoke(nested, r1, r2, r3);
      } else if(r1==32767 || r2==32767 || r3==32767) {
        label1.Text=string.Format(label1Text, "-");
        label2.Text=string.Format(label2Text, "-");
        label3.Text=string.Format(label3Text, "-");
      } else {
        label1.Text=string.Format(label1Text, r1);
        label2.Text=string.Format(label2Text, r2);
        label3.Text=string.Format(label3Text, r3);
      }
    }

    private void Setup_ProbeShoulderBoxStatusChanged(bool probeStatusOn, bool shoulderBoxStatusOn) {
      if(InvokeRequired) {
        ProbeShoulderBoxStatusChangedDelegate nested=Setup_ProbeShoulderBoxStatusChanged;
        BeginInvoke(nested, probeStatusOn, shoulderBoxStatusOn);
      } else {
        // The electrodes are read through the shoulder box (the ABR preamplifier); without one the
        // page is disabled and the measurement stopped.
        Enabled=shoulderBoxStatusOn;
        // Checking Running keeps repeated "on" notifications from calling Start on a measurement
        // that is already running.
        if(!shoulderBoxStatusOn)
          measurement.Stop();
        else if(!measurement.Running)
          measurement.Start();
      }
    }
  }
}
