/*
 * Drives one tube transducer calibration screen, set up at construction for the left side (400 Hz
 * transducers, blue curve) or the right side (226 Hz transducers, red curve). Activate binds the
 * screen to the hardware's ITubeCalibration, fills the output list with the outputs the hardware
 * supports and pushes the chosen type, output and reference transducer into the measurement.
 * Start, stop, delete and type changes all end in SetCurveData, which redraws the stored
 * calibration curve. Live points and the end signal come through measurement events, which may
 * arrive off the UI thread and are re-posted before use. Deactivate unhooks the events, stops,
 * saves and drops the measurement, so Activate must run again before the controls are used.
 */
namespace ZenveNo.UI.CalibrationUi.HitRem
{
    using System;
    using System.Windows.Forms;

    using ZenveNo.GeneralHardware;
    using ZenveNo.GeneralHardware.HitRem;
    using ZenveNo.GeneralHardware.HitRem.Calibration;
    using ZenveNo.Logic.Tools;
    using ZenveNo.UI.CalibrationUi.Properties;

    /// <summary>
    /// Interface control of the tube transducer calibration
    /// </summary>
    public partial class TubeCalibration : CalibrationControl, ICalibrationControl
    {
        /// <summary>
        /// Set by Activate and cleared by Deactivate; every handler and helper below reads it
        /// without a null check except measurement_EndMeasurement.
        /// </summary>
        private ITubeCalibration measurement;

        /// <summary>
        /// Hands the project resource manager to EnumWrapper for both transducer enums once, before
        /// any instance builds its combo items.
        /// </summary>
        static TubeCalibration()
        {
            EnumWrapper<OutputTransducer>.SetResourceManager(Resources.ResourceManager);
            EnumWrapper<InputTransducer>.SetResourceManager(Resources.ResourceManager);
        }

        /// <summary>
        /// Title of the calibration
        /// </summary>
        private string title;

        /// <summary>
        /// True if this is of the left tube
        /// </summary>
        private bool leftSide;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="leftSide">True if left tube</param>
        public TubeCalibration(bool leftSide)
        {
            // Must run first, because the combo boxes and graph used below are created there.
            this.InitializeComponent();

            this.leftSide = leftSide;

            // Only the type list is filled here, so it keeps its selection across later Activate
            // calls, unlike the output list.
            comboBoxType.Items.Clear();
            if (leftSide)
            {
                comboBoxType.Items.Add(new EnumWrapper<InputTransducer>(InputTransducer.TubeInSitu400Hz));
                comboBoxType.Items.Add(new EnumWrapper<InputTransducer>(InputTransducer.CouplerPreRecorded400Hz));
                graph.SetupGraph(new PreRecordedCouplerSetup(Colors.Blue));
                this.title = Resources.HitRem_TubeLeft;
            }
            else
            {
                comboBoxType.Items.Add(new EnumWrapper<InputTransducer>(InputTransducer.TubeInSitu226Hz));
                comboBoxType.Items.Add(new EnumWrapper<InputTransducer>(InputTransducer.CouplerPreRecorded226Hz));
                graph.SetupGraph(new PreRecordedCouplerSetup(Colors.Red));
                this.title = Resources.HitRem_TubeRight;

            }
        }

        /// <summary>
        /// Activate this calibration
        /// </summary>
        /// <param name="hardware"></param>
        public void Activate(ZenveNo.GeneralHardware.IGeneralHardware hardware)
        {
            // The fresh measurement object is stored before anything below talks to it.
            this.measurement = this.Activate<ITubeCalibration>(hardware);

            // Clearing the items leaves SelectedIndex at -1, so the first branch below runs and
            // selecting index 0 fires the handler; at least one output must be supported, or index
            // 0 does not exist.
            comboBoxOutput.Items.Clear();
            this.AddIfSupported(hardware, OutputTransducer.ReceiverCoupler);
            this.AddIfSupported(hardware, OutputTransducer.ReceiverInSitu1);
            this.AddIfSupported(hardware, OutputTransducer.ReceiverInSitu2);
            this.AddIfSupported(hardware, OutputTransducer.Actuator1);
            this.AddIfSupported(hardware, OutputTransducer.Actuator2);
            if (this.comboBoxOutput.SelectedIndex == -1)
            {
                this.comboBoxOutput.SelectedIndex = 0;
            }
            else
            {
                // Passing null for both arguments is fine because the handler reads only the combo
                // box.
                this.comboBoxOutput_SelectedIndexChanged(null, null);
            }

            // Subscribing before the type is applied means events raised by the Stop and Save in
            // the type handler reach this control.
            this.measurement.NewMeasurement += new FrequencyMeasurementDelegate(this.measurement_NewMeasurement);
            this.measurement.EndMeasurement += new EndMeasurementDelegate(this.measurement_EndMeasurement);

            if (this.leftSide)
            {
                // The left side measures against RefYP and the right side against RefYQ.
                this.measurement.RefenceTransducer = InputTransducer.RefYP;
            }
            else
            {
                this.measurement.RefenceTransducer = InputTransducer.RefYQ;
            }

            // On first activation the type list has no selection and setting index 0 fires the
            // handler; on later activations the old selection stays, so the handler is called
            // directly to stop, save and configure the new measurement object.
            if (this.comboBoxType.SelectedIndex == -1)
            {
                this.comboBoxType.SelectedIndex = 0;
            }
            else
            {
                this.comboBoxType_SelectedIndexChanged(null, null);
            }

            InputTransducer measuringTransducer = (InputTransducer)(EnumWrapper<InputTransducer>)this.comboBoxType.SelectedItem;
            this.measurement.MeasuringTransducer = measuringTransducer;

            // Puts keyboard focus on Start so the user can begin at once.
            this.buttonStart.Select();
        }

        private void AddIfSupported(IGeneralHardware hardware, OutputTransducer outputTransducer)
        {
            // The feature key is the enum type's full name plus the member name, for example
            // "<full name of OutputTransducer>.Actuator1"; only members the hardware reports as
            // supported reach the list.
            string featurePath = typeof(OutputTransducer).FullName + "." + outputTransducer.ToString();
            if (hardware.GetFeatureSupported(featurePath))
            {
                comboBoxOutput.Items.Add(new EnumWrapper<OutputTransducer>(outputTransducer));
            }
        }

        /// <summary>
        /// Indicate that we're no longer working with this calibration.
        /// </summary>
        public override void Deactivate()
        {
            //We are no longer interested in these events.
            this.measurement.NewMeasurement -= new FrequencyMeasurementDelegate(this.measurement_NewMeasurement);
            // Unhooking before Stop keeps new event calls from reaching this control, though calls
            // already queued by BeginInvoke still run later.
            this.measurement.EndMeasurement -= new EndMeasurementDelegate(this.measurement_EndMeasurement);

            // Stop also redraws the stored curve and re-enables Start before the data is saved.
            this.Stop();
            this.measurement.Save();

            // Cleared last so the queued end call sees null and returns.
            this.measurement = null;

            base.Deactivate();
        }

        /// <summary>
        /// Values in the calibration has changed.
        /// </summary>
        public event ValuesChangedDelegate ValuesChanged;

        /// <summary>
        /// ToString
        /// </summary>
        /// <returns>The title</returns>
        public override string ToString()
        {
            return this.title;
        }

        /// <summary>
        /// New points has been measured. Add them to the graph.
        /// </summary>
        /// <param name="frequency"></param>
        /// <param name="referenceLevel"></param>
        /// <param name="measuredLevel"></param>
        private void measurement_NewMeasurement(int frequency, double referenceLevel, double measuredLevel)
        {
            // Points can arrive off the UI thread, so the handler re-posts itself before touching
            // the graph.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new FrequencyMeasurementDelegate(this.measurement_NewMeasurement), new object[] { frequency, referenceLevel, measuredLevel });
                return;
            }

            // Only points from 100 to 10000 Hz inclusive are plotted, so an 80 Hz point is
            // dropped, but the graph is still refreshed.
            if (frequency >= 100 && frequency <= 10000)
            {
                this.graph.AddPointToCurve1(frequency, measuredLevel, true);
            }
            this.graph.NotifyDataChanged();
        }

        /// <summary>
        /// Called when the measurements has been completed.
        /// </summary>
        /// <param name="errorCode"></param>
        private void measurement_EndMeasurement(int errorCode)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EndMeasurementDelegate(this.measurement_EndMeasurement), new object[] { errorCode });
                return;
            }

            // The queued call can run after Deactivate has released the measurement.
            if (this.measurement == null)
            {
                return;
            }

            // errorCode is not examined; the end of any run re-enables Start and shows the stored
            // curve.
            this.buttonStart.Enabled = true;
            this.SetCurveData();

            // Listeners are told only after the curve has been redrawn.
            if (this.ValuesChanged != null)
            {
                this.ValuesChanged();
            }
            this.buttonDeleteLocal.Enabled = measurement.IsLocalData;
        }

        /// <summary>
        /// Stop the measurement
        /// </summary>
        private void Stop()
        {
            // Used by Deactivate; leaves the screen showing the stored curve with Start enabled.
            this.measurement.Stop();
            this.SetCurveData();

            this.buttonStart.Enabled = true;
        }

        /// <summary>
        /// Start has been clicked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event parameters</param>
        private void buttonStart_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing first lets the live points from measurement_NewMeasurement build up on
                // an empty graph.
                this.graph.ClearData();
                this.measurement.Start();
                // Start stays disabled until the end event or Stop re-enables it; if Start throws,
                // this line is skipped and the button stays enabled.
                this.buttonStart.Enabled = false;
            }
            catch (Exception)
            {
                // On failure the stored curve is shown again in place of the cleared graph.
                this.SetCurveData();
            }
        }

        /// <summary>
        /// Delete local data has been clicked.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event parameters</param>
        private void buttonDeleteLocal_Click(object sender, EventArgs e)
        {
            // Any running measurement is stopped before its local data is deleted.
            this.measurement.Stop();
            this.measurement.DeleteLocalData();
            this.SetCurveData();
            this.buttonDeleteLocal.Enabled = measurement.IsLocalData;
        }

        /// <summary>
        /// Active transducer type has changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event parameters</param>
        private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            InputTransducer measuringTransducer = (InputTransducer)(EnumWrapper<InputTransducer>)this.comboBoxType.SelectedItem;

            // The running measurement is stopped and saved while the previous transducer is still
            // set, so its data is kept before the switch.
            this.measurement.Stop();
            this.measurement.Save();
            this.measurement.MeasuringTransducer = measuringTransducer;
            switch (measuringTransducer)
            {
                case InputTransducer.TubeInSitu400Hz:
                case InputTransducer.TubeInSitu226Hz:
                    this.instructionsControl.Text = Resources.HitRemInstr_TubeInsitu;
                    break;
                case InputTransducer.CouplerPreRecorded400Hz:
                case InputTransducer.CouplerPreRecorded226Hz:
                    this.instructionsControl.Text = Resources.HitRemInstr_TubeSpl;
                    break;
            }
            // Redraws the stored curve of the newly chosen transducer.
            this.SetCurveData();
        }

        /// <summary>
        /// Get the calibration curve from the calibration object and add this to the graph
        /// </summary>
        private void SetCurveData()
        {
            this.graph.ClearData();            
            // A null curve leaves the graph empty but still refreshed.
            double[] points = this.measurement.CalibrationCurve;
            if (points != null)
            {
                // Frequencies and CalibrationCurve are read as parallel arrays: points[j] belongs
                // to frequencies[j], and the loop runs over the frequency count, so the curve must
                // be at least that long.
                int[] frequencies = this.measurement.Frequencies;

                for (int i = frequencies.Length, j = 0; j < i; j++)
                {
                    int frequency = frequencies[j];
                    // The same 100 to 10000 Hz window as the live points, so stored and live
                    // curves cover the same range.
                    if (frequency >= 100 && frequency <= 10000)
                    {
                        this.graph.AddPointToCurve1(frequency, points[j], false);
                    }
                }
            }

            this.graph.NotifyDataChanged();
            // Every redraw also refreshes whether local data can be deleted.
            this.buttonDeleteLocal.Enabled = measurement.IsLocalData;
        }

        /// <summary>
        /// Key event in child control.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        protected override void OnEventKeyDown(object sender, KeyEventArgs e)
        {            
            // Adds nothing; key handling is left to the base control.
            base.OnEventKeyDown(sender, e);
        }

        private void comboBoxOutput_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Called directly with null arguments from Activate, so it must read only the combo
            // box; the selected item must be an EnumWrapper of OutputTransducer.
            measurement.OutputTransducer = (OutputTransducer)(EnumWrapper<OutputTransducer>)this.comboBoxOutput.SelectedItem;
        }
    }
}
