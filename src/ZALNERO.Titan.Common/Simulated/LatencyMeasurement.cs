/*
 * Simulates an acoustic reflex latency test by replaying one of two stored reflex curves in place
 * of real hardware readings. The constructor turns each curve row into an Interpolation over time.
 * Each DoMeasurement run steps through the configured duration, raising per-sample reflex events
 * and recording the first time the curve passes 30 as the latency. It then raises the latency
 * result, clears the running flag under a lock, calls MeasurementEnded and switches to the other
 * curve for the next run. The properties range-check their settings and throw
 * ArgumentOutOfRangeException outside those ranges.
 */
using System;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.MathTools;
using ZALNERO.Titan.Common.TitanHardware.Impedance;


namespace ZALNERO.Titan.Common.Simulated
{
    internal class LatencyMeasurement : MeasurementBase, ILatencyMeasurement
    {
        /// <summary>
        /// Spacing in ms used to lay out the stored curve samples, and half the step of the
        /// DoMeasurement loop, which adds it twice on each pass.
        /// </summary>
        private const int TimeInterval = 10; // ms
        /// <summary>
        /// Time in ms of the first step whose interpolated value exceeds 30; it is 0 when no step
        /// does, or when the wait stops the run first.
        /// </summary>
        private double latency;
        /// <summary>
        /// Index of the testReflex row the next run replays; it is 0 or 1 and flips after every
        /// run.
        /// </summary>
        private int measurementIndex;
        private double testPressure = 0;
        private ReflexStimulusType stimulusType;
        private OutputType outputType;

        public LatencyMeasurement(SimulatedHardware hardware) : base(hardware)
        {
            AutomaticLevelSearch = false;
            SetPressureBeforeMeasuring = false;

            // Field initializers have already run, so the curves are laid out against the default
            // duration of 1100 ms. They are built only here, so a later Duration change alters how
            // long the loop runs but not the time axis of the curves.
            SetData();

            DisplayOptions = new ZALNERO.Titan.Common.TitanHardware.Impedance.ReflexDisplay();
        }

        public override int MeasurementId { get { return 0x00020004; } }

        public override Type GetInterfaceType
        {
            get { return typeof(ILatencyMeasurement); }
        }

        /// <summary>
        /// Every feature name is reported as supported, whatever string is passed.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            return true;
        }

        protected override void DoMeasurement()
        {
            latency = 0;

            // Time advances by 20 ms per pass. With the default 1100 ms it visits 0, 20, …, 1100,
            // which is 56 samples, and 1100 is included because the bound is inclusive.
            for (int time = 0; time <= duration; time += TimeInterval, time += TimeInterval)
            {
                // A false result ends the sweep early, but the latency found so far is still
                // reported below.
                if (!WaitForNextMeasurement(time))
                {
                    break;
                }
                // The Interpolation indexer takes a time in ms, matching the x values built in
                // SetData.
                double res = interpolation[measurementIndex][time];
                // The check only fires while latency is still 0, so the first crossing wins. In
                // row 0 the samples go from 25.5 to 36 between about 81 and 91 ms. In row 1 they
                // go from 22 to 33.25 between about 50 and 61 ms.
                if (latency == 0 && res > 30)
                {
                    latency = time;
                }
                if (ReflexStart != null)
                {
                    // This is raised on every step, with the level field and a constant 12, not
                    // once per run.
                    ReflexStart(level, 12);
                }

                if (NewReflexMeasurement != null)
                {
                    // The curve value is divided by 1000 before it is passed on, while time stays
                    // in ms.
                    NewReflexMeasurement(time, res / 1000, Level, 0);
                }
            }
            if (NewMeasurement != null)
            {
                NewMeasurement(latency);
            }

            // The running flag is cleared under the same lock object before MeasurementEnded is
            // called.
            lock (this)
            {
                running = false;
            }
            MeasurementEnded();
            // Successive runs alternate between the two stored curves.
            measurementIndex = measurementIndex == 0 ? 1 : 0;
        }

        #region ILatencyMeasurement Members

        public bool SetPressureBeforeMeasuring
        {
            get;
            set;
        }

        public double TestPressure
        {
            get { return testPressure; }
            set
            {
                // The accepted range is -600 to 300 inclusive.
                if (value < -600)
                {
                    throw new ArgumentOutOfRangeException();
                }
                if (value > 300)
                {
                    throw new ArgumentOutOfRangeException();
                }
                testPressure = value;
            }
        }

        private int tympFrequency = 226;
        public int TympFrequency
        {
            get { return tympFrequency; }
            set
            {
                // The accepted range is 226 to 2000 inclusive, with a default of 226.
                if (value < 226)
                {
                    throw new ArgumentOutOfRangeException();
                }
                if (value > 2000)
                {
                    throw new ArgumentOutOfRangeException();
                }
                tympFrequency = value;
            }
        }

        private int stimulusFrequency = 500;
        public int StimulusFrequency
        {
            get { return stimulusFrequency; }
            set
            {
                // The accepted range is 125 to 8000 inclusive, with a default of 500.
                if (value < 125)
                {
                    throw new ArgumentOutOfRangeException();
                }
                if (value > 8000)
                {
                    throw new ArgumentOutOfRangeException();
                }
                stimulusFrequency = value;
            }
        }

        public ReflexStimulusType StimulusType
        {
            get { return stimulusType; }
            set { stimulusType = value; }
        }

        public bool PressureCompensation { get; set; }

        public OutputType OutputType
        {
            get { return outputType; }
            set { outputType = value; }
        }

        public bool AutomaticLevelSearch { get; set; }

        private double startSearchLevel = 80;
        public double StartSearchLevel
        {
            get { return startSearchLevel; }
            set
            {
                // The accepted range is 0 to 120 inclusive, with a default of 80.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                if (value > 120)
                {
                    throw new ArgumentOutOfRangeException();
                }
                startSearchLevel = value;
            }
        }

        private double maxSearchLevel = 100;
        public double MaxSearchLevel
        {
            get { return maxSearchLevel; }
            set
            {
                // The accepted range is 0 to 120 inclusive, with a default of 100.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                if (value > 120)
                {
                    throw new ArgumentOutOfRangeException();
                }
                maxSearchLevel = value;
            }
        }

        private double warningLevel = 200;
        public double SearchWarningLevel
        {
            get { return warningLevel; }
            set
            {
                // Only a lower bound of 0 is enforced, so the default of 200 lies above the 0 to
                // 120 range used by the other level settings.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                warningLevel = value;
            }
        }

        private double level = 90;
        public double Level
        {
            get { return level; }
            set
            {
                // The accepted range is 0 to 120 inclusive. DoMeasurement passes this value both
                // to ReflexStart, through the field, and to NewReflexMeasurement.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                if (value > 120)
                {
                    throw new ArgumentOutOfRangeException();
                }
                level = value;
            }
        }

        private int duration = 1100;
        public int Duration
        {
            get { return duration; }
            set
            {
                // The accepted range is 250 to 30000 ms inclusive. This bounds the number of
                // DoMeasurement steps, but the curves were already laid out for 1100 ms.
                if (value < 250)
                {
                    throw new ArgumentOutOfRangeException();
                }
                if (value > 30000)
                {
                    throw new ArgumentOutOfRangeException();
                }
                duration = value;
            }
        }

        public IReflexDisplay DisplayOptions { get; private set; }
        
        public bool AutomaticGainControl { get; set; }

        public int MeasurementCount
        {
            get
            {
                // Always 1, and setting it throws NotSupportedException.
                return 1;
            }
            set
            {
                throw new NotSupportedException("MeasurementCount is not supported by Titan");
            }
        }

        public int MeasurementPause { get; set; }

        #region events
        public event NewLatencyMeasurementDelegate NewMeasurement;
        
        public event NewReflexMeasurementDelegate NewReflexMeasurement;

        public event ReflexStartDelegate ReflexStart;

        public bool DriftCompensation { get; set; }

        public event Action<double> ActualPressureMeasured;

        public event Action<double> NewMeasurementCompliance;

        /// <summary>
        /// These events start with an empty handler, so they can be raised without subscribers and
        /// without a null check, unlike the other events here.
        /// </summary>
        public event Action<double, double, double, double> CompliancePhaseMeasured =
            delegate { };

        public event Action<double, double> BaseComplianceMeasured = delegate { };
        #endregion

        #endregion

        // 10 ms intervals, with size 110
        readonly double[,] testReflex =
            {
                {
                    0, 0, 0, 0.25, 1.25, 4, 9.25, 16.5, 25.5, 36, 47.25, 59, 
                    71, 82.5, 93, 102.5, 110.75, 117.25, 121.75, 124.75, 126.5, 126.75, 125.75, 123.75,
                    121.25, 118.75, 116, 113, 110.25, 108, 106, 104.25, 103, 102, 101, 100.25, 99.75, 99.25, 
                    99, 98.75, 98.25, 98, 97.75, 97.25, 97, 96.75, 96.25, 95.75, 95.25, 94.75, 94, 93.25, 
                    92.75, 92.25, 92, 92, 92, 92, 92, 92, 92, 92, 92, 91.75, 91, 89.75, 88, 86, 83.75, 81, 
                    77.75, 74.25, 70.75, 67, 63.25, 59.75, 56, 52, 48, 44, 40.25, 36.75, 33.25, 30.25, 27.75, 
                    25.25, 23, 21, 19.25, 18, 17, 16, 15, 14.25, 14, 13.75, 13.25, 13, 12.75, 12.25, 11.75, 
                    11.25, 11, 10.75, 10.25, 10, 10.25, 10.75, 11, 8.25 
                },
                 {
                     1.333333333, 2.25, 4.25, 7.75, 13.5, 22, 33.25, 46.75, 62.25, 79.25, 96.75, 114,
                     130.75, 146.25, 159.5, 170.5, 179, 184.5, 187.5, 188.25, 186.5, 183, 178.75, 174.25,
                     170, 166.25, 163.25, 161.25, 160.25, 160.25, 161, 162.25, 163.75, 165, 165.75, 166,
                     166, 165.5, 164, 162, 160, 158.25, 156.75, 155.25, 154, 153.25, 153, 153, 153.25, 154,
                     155, 156, 157, 158.25, 159.75, 160.75, 161.25, 161.75, 161.75, 161.25, 160.5, 159, 157,
                     154.5, 151, 147, 142.75, 137.75, 132, 125.75, 119, 112.25, 105.75, 99, 92, 85.25,
                     79.25, 73.75, 68.25, 63.25, 59, 55.25, 52, 49, 46, 43.25, 40.75, 38.25, 36, 34.25, 32.75,
                     31, 29.25, 28, 27, 25.75, 24.25, 23, 22, 21, 20, 19, 18, 17, 16, 14.75, 13.25, 11.75, 10.25, 7
                     }
            };

        void SetData()
        {
            // Each row becomes one Interpolation, with x holding sample times and y holding the
            // row's values.
            int measurements = testReflex.GetLength(1);
            var x = new double[measurements];
            var y = new double[measurements];

            interpolation = new Interpolation[testReflex.GetLength(0)];

            // (1100 + 10) / 110 columns gives about 10.09 ms per sample. The last sample then sits
            // at 109 × 10.09 ≈ 1100 ms, so the curve covers the whole default sweep.
            double timeInterval = ((double) duration + TimeInterval) / testReflex.GetLength(1);

            for (int n = 0; n < testReflex.GetLength(0); n++)
            {
                double time = 0;
                for (int i = 0; i < testReflex.GetLength(1); i++)
                {
                    x[i] = time;
                    y[i] = testReflex[n, i];
                    time += timeInterval;
                }
                interpolation[n] = new Interpolation(x, y, 3);
            }
        }

        private Interpolation[] interpolation;
        /// <summary>
        /// Defaults to true and is exposed through AutoStart.
        /// </summary>
        private bool autoRun = true; //set to false to allow manual starting
        #region IStartable

        public bool AutoStart 
        { 
            get 
            { 
                return autoRun; 
            } 
            set 
            { 
                autoRun = value; 
            } 
        }

        #endregion
    }
}
