using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.HitRem;
using ZenveNo.GeneralHardware.HitRem.Calibration;
using ZenveNo.Logic.Tools;
using ZenveNo.UI.CalibrationUi.Properties;

namespace ZenveNo.UI.CalibrationUi.HitRem
{
    /// <summary>
    /// The user interface controller for the measurement of a pre-recorded full range frequency response
    /// of a coupler
    /// </summary>
    public partial class PreRecordedCoupler : CalibrationControl, ICalibrationControl
    {
        static PreRecordedCoupler()
        {
            // Registered once per type, before any instance wraps InputTransducer values for the
            // combo box.
            EnumWrapper<InputTransducer>.SetResourceManager(Resources.ResourceManager);
        }

        IPreRecordedDataCalibration measurement;
        string title;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="leftSide">True if this is the left coupler, otherwise this is coupler for the right side</param>
        public PreRecordedCoupler(bool leftSide)
        {
            InitializeComponent();
            // Drop designer items. Each side offers exactly two transducers, and the side also
            // fixes the curve colour and the title.
            comboBoxType.Items.Clear();
            if (leftSide)
            {
                comboBoxType.Items.Add(new EnumWrapper<InputTransducer>(InputTransducer.CouplerLeftConsideringPresent));
                comboBoxType.Items.Add(new EnumWrapper<InputTransducer>(InputTransducer.CouplerLeftSplConsideringPresent));
                graph.SetupGraph(new PreRecordedCouplerSetup(Colors.Blue));
                title = Resources.HitRem_PreRecLeft;
            }
            else
            {
                comboBoxType.Items.Add(new EnumWrapper<InputTransducer>(InputTransducer.CouplerRightConsideringPresent));
                comboBoxType.Items.Add(new EnumWrapper<InputTransducer>(InputTransducer.CouplerRightSplConsideringPresent));
                graph.SetupGraph(new PreRecordedCouplerSetup(Colors.Red));
                title = Resources.HitRem_PreRecRight;
            }
        }

        /// <summary>
        /// Callback for when the user interface has been activate, only applicable to controls, not for the wizard steps.
        /// </summary>
        /// <param name="hardware">The hardware, which will be assigned to GeneralHardware.</param>
        public void Activate(IGeneralHardware hardware)
        {
            measurement = Activate<IPreRecordedDataCalibration>(hardware);
            measurement.NewSweepMeasurement += measurement_NewSweepMeasurement;
            measurement.EndMeasurement += measurement_EndMeasurement;

            // Selecting index 0 on first activation raises SelectedIndexChanged, which does the
            // setup. Later activations keep the index, so no event fires and the handler is called
            // directly.
            if (comboBoxType.SelectedIndex == -1)
            {
                comboBoxType.SelectedIndex = 0;
            }
            else
            {
                comboBoxType_SelectedIndexChanged(null, null);
            }

            buttonStart.Enabled = true;
            buttonStart.Select();
        }

        /// <summary>
        /// Callback for when the user interface should stop all measurement and deactivate.
        /// </summary>
        public override void Deactivate()
        {
            // Detach first. Stop then redraws the stored curve and re-enables Start itself.
            measurement.NewSweepMeasurement -= measurement_NewSweepMeasurement;
            measurement.EndMeasurement -= measurement_EndMeasurement;
            Stop();
            base.Deactivate();
        }

        /// <summary>
        /// This event is triggered when the control has received new data which may be interpreted as a change
        /// to IsComplete and GetValues
        /// </summary>
        public event ValuesChangedDelegate ValuesChanged;


        /// <summary>
        /// Retrieves the name of this wizard step
        /// </summary>
        /// <returns>The the full title of this wizard step</returns>
        public override string ToString()
        {
            return title;
        }

        void measurement_NewSweepMeasurement(int frequency, double referenceLevel, double measuredLevel)
        {
            // Points may arrive off the UI thread, so they are re-posted with BeginInvoke before
            // touching the graph.
            if (InvokeRequired)
            {
                BeginInvoke(new FrequencyMeasurementDelegate(measurement_NewSweepMeasurement), new object[] { frequency, referenceLevel, measuredLevel });
                return;
            }
            // Only 100 to 10000 Hz is plotted, the same band as SetCurveData. The value is
            // relative to the reference: measured 92.5 with reference 94 plots -1.5.
            if (frequency >= 100 && frequency <= 10000)
            {
                graph.AddPointToCurve1(frequency, measuredLevel - referenceLevel, false);
            }
            // Show the updated levels
            graph.NotifyDataChanged();
        }

        void measurement_EndMeasurement(int errorCode)
        {
            // The end of a measurement may be signalled off the UI thread, so it is re-posted with
            // BeginInvoke before touching controls.
            if (InvokeRequired)
            {
                BeginInvoke(new EndMeasurementDelegate(measurement_EndMeasurement), new object[] { errorCode });
            }
            else
            {
                buttonStart.Enabled = true;
                // Replace the live sweep points with the data now held by the measurement.
                SetCurveData();
                if (ValuesChanged != null)
                {
                    ValuesChanged();
                }
            }
        }


        void Stop()
        {
            measurement.Stop();
            SetCurveData();
            buttonStart.Enabled = true;
        }

        void buttonStart_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The graph is cleared so the sweep draws on an empty plot. If Start throws, the
                // stored curve is shown again.
                graph.ClearData();
                // Start is re-enabled by EndMeasurement or Stop.
                buttonStart.Enabled = false;
                measurement.Start();
            }
            catch (System.Exception)
            {
                SetCurveData();
                buttonStart.Enabled = true;
            }
        }

        void buttonDelete_Click(object sender, System.EventArgs e)
        {
            measurement.DeletePreRecordedData();
            // Stop redraws from PreRecordedData, so the graph shows the state after deletion.
            Stop();
            if (ValuesChanged != null)
            {
                ValuesChanged();
            }
        }

        void comboBoxType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Stop any running sweep before the transducer changes. The curve is redrawn for the
            // new selection at the end.
            Stop();
            var newInputTransducer = (InputTransducer)(EnumWrapper<InputTransducer>)comboBoxType.SelectedItem;
            measurement.InputTransducer = newInputTransducer;
            // Only the four coupler values are ever listed, so no default case is needed.
            switch (newInputTransducer)
            {
                case InputTransducer.CouplerLeftConsideringPresent:
                case InputTransducer.CouplerRightConsideringPresent:
                    instructionsControl.Text = Resources.HitRemInstr_PreMeasuredInsitu;
                    break;
                case InputTransducer.CouplerLeftSplConsideringPresent:
                case InputTransducer.CouplerRightSplConsideringPresent:
                    instructionsControl.Text = Resources.HitRemInstr_PreMeasuredSpl;
                    break;
            }
            SetCurveData();
        }

        void SetCurveData()
        {
            // Null data leaves an empty graph. Values are matched to Frequencies by index, so both
            // arrays must share the same order.
            graph.ClearData();
            double[] rawdata = measurement.PreRecordedData;
            if (rawdata != null)
            {
                int[] frequencies = measurement.Frequencies;
                for (int i = 0, n = frequencies.Length; i < n; ++i)
                {
                    int frequency = frequencies[i];
                    if (frequency >= 100 && frequency <= 10000)
                    {
                        graph.AddPointToCurve1(frequency, rawdata[i], false);
                    }
                }
            }
            graph.NotifyDataChanged();
        }

        /// <summary>
        /// Callback for when a parent user interface has received a key down event.
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="e">The keys that was pressed along with all state for controls like CTRL and SHIFT</param>
        protected override void OnEventKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            base.OnEventKeyDown(sender, e);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        System.ComponentModel.IContainer components;
    }
}
