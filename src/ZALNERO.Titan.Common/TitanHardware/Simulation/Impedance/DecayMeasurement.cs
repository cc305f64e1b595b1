/*
 * Simulates a measurement by replaying a stored two-row table as NewReflexMeasurement events every
 * 10 ms for Duration plus 2000 ms. After that it raises NewMeasurement with a per-row value and
 * ends the run. SetData turns each table row into an Interpolation over time, spreading the
 * samples across the run and fading those past Duration toward zero; the Duration setter rebuilds
 * them. A static index switches rows after each run. The range-checked properties are what the
 * base class copies onto a real measurement.
 */
using System;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.MathTools;
using ZALNERO.Titan.Common.Simulated;

namespace ZALNERO.Titan.Common.TitanHardware.Simulation.Impedance
{
    class DecayMeasurement : Simulated.MeasurementBase, IDecayMeasurement
    {
        #region Miembros privados

        /// <summary>
        /// The step in milliseconds between emitted samples. It also enters the sample spacing in
        /// SetData.
        /// </summary>
        private const int TimeInterval = 10;
        //Variables para las medidas en Simulación
        private readonly double[,] testReflex=
                        {
                            {	0.0f,	7.5f,	12.5f,	10.0f,	5.0f,	42.5f,	120.0f,	172.5f,	187.5f,	187.5f,	180.0f,	172.5f,	172.5f,	177.5f,	180.0f,	177.5f,	172.5f,	172.5f,	177.5f,	180.0f,	180.0f,	180.0f,	180.0f,	177.5f,	175.0f,	177.5f,	180.0f,	180.0f,	180.0f,	180.0f,	180.0f,	180.0f,	180.0f,	180.0f,	180.0f,	180.0f,	180.0f,	180.0f,	182.5f,	187.5f,	187.5f,	182.5f,	180.0f,	180.0f,	180.0f,	180.0f,	180.0f,	180.0f,	180.0f,	180.0f,	180.0f,	180.0f,	180.0f,	180.0f,	180.0f,	180.0f,	182.5f,	187.5f,	187.5f,	182.5f,	180.0f,	182.5f,	187.5f,	187.5f},
                            {	0.0f,	90.0f,	172.5f,	202.5f,	190.0f,	172.5f,	162.5f,	162.5f,	167.5f,	170.0f,	170.0f,	170.0f,	167.5f,	162.5f,	160.0f,	160.0f,	160.0f,	160.0f,	160.0f,	160.0f,	160.0f,	160.0f,	157.5f,	152.5f,	147.5f,	145.0f,	147.5f,	150.0f,	147.5f,	142.5f,	137.5f,	132.5f,	132.5f,	137.5f,	137.5f,	132.5f,	130.0f,	130.0f,	132.5f,	137.5f,	140.0f,	140.0f,	137.5f,	132.5f,	132.5f,	135.0f,	132.5f,	127.5f,	120.0f,	112.5f,	112.5f,	115.0f,	110.0f,	100.0f,	90.0f,	82.5f,	82.5f,	87.5f,	85.0f,	67.5f,	45.0f,	32.5f,	30.0f,	22.5f}
                        };
        /// <summary>
        /// One value per table row, raised through NewMeasurement when a run using that row ends.
        /// </summary>
        private readonly double[] testReflexDecay= { 0.0f, -36.0f };

        /// <summary>
        /// Static, so every instance shares it. Runs use row 0 and row 1 in turn, whichever
        /// instance starts them.
        /// </summary>
        private static int measurementIndex = 0;
        private double testPressure;
        private int tympFrequency = 226;
        private ReflexStimulusType stimulusType;
        private int stimulusFrequency = 500;
        private OutputType outputType;
        private double level = 90.0f;
        private int duration = 7000;
        private double startSearchLevel = 80.0f;
        private double maxSearchLevel = 120.0f;
        private double warningLevel = 200.0f;
        private Interpolation[] interpolation;
        private bool autoRun = true;

        #endregion
        public DecayMeasurement(SimulatedHardware hardware)
            : base(hardware)
        {
            // Builds the curves for the default Duration of 7000 ms before any run can read them.
            SetData();
            DisplayOptions = new Common.TitanHardware.Impedance.ReflexDisplay();
        }

        private void SetData()
        {
            double[] xData = new double[testReflex.GetLength(1)];
            double[] yData = new double[testReflex.GetLength(1)];
            interpolation = new Interpolation[testReflex.GetLength(0)];
            // Spreads the table's columns evenly over Duration plus 2000 ms plus one step.
            // Example: 64 columns with Duration 7000 give 9010 / 64 = 140.78125 ms between
            // samples.
            double inc = (duration + TimeInterval + 2000) / (double)testReflex.GetLength(1);
            for(int m = 0; m < testReflex.GetLength(0); m++)
            {
                double acc = 0;
                double mult = 1;
                for(int i = 0; i < testReflex.GetLength(1); i++)
                {
                    // Samples after Duration are scaled by |1 - sin(t/2000 * π/2)|, where t is the
                    // time past Duration, so they fall to zero 2000 ms later. Example: the last
                    // column sits at 63 * 140.78 ≈ 8869 ms, about 1869 ms past 7000, giving a
                    // factor of about 0.005.
                    if(acc > duration)
                        mult = Math.Abs(1 - Math.Sin((acc - duration) / 2000 * Math.PI / 2));
                    xData[i] = acc;
                    yData[i] = testReflex[m, i] * mult;
                    acc += inc;
                }
                // One Interpolation per row, indexed in the same order as testReflexDecay.
                interpolation[m] = new Interpolation(xData, yData, 3);
            }
        }

        #region Implementación de IDecayMeasurement

        public override int MeasurementId { get { return (int)ZenveNo.GeneralHardware.Hardware.Measurements.Decay; } }

        public override bool GetFeatureSupported(string name)
        {
            // Reports every feature name as supported.
            return true;
        }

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
                if(value < -600.0f)
                    throw new ArgumentOutOfRangeException();
                if(value > 300.0f)
                    throw new ArgumentOutOfRangeException();
                testPressure = value;
            }
        }
        public int TympFrequency
        {
            get { return tympFrequency; }
            set
            {
                if(value < 226)
                    throw new ArgumentOutOfRangeException();
                if(value > 2000)
                    throw new ArgumentOutOfRangeException();
                tympFrequency = value;
            }
        }
        public ReflexStimulusType StimulusType
        {
            get { return stimulusType; }
            set { stimulusType = value; }
        }
        public int StimulusFrequency
        {
            get { return stimulusFrequency; }
            set
            {
                if(value < 125)
                    throw new ArgumentOutOfRangeException();
                if(value > 8000)
                    throw new ArgumentOutOfRangeException();
                stimulusFrequency = value;
            }
        }
        public bool PressureCompensation
        {
            get;
            set;
        }
        public OutputType OutputType
        {
            get { return outputType; }
            set { outputType = value; }
        }
        public bool AutomaticLevelSearch
        {
            get;
            set;
        }
        public double StartSearchLevel
        {
            get { return startSearchLevel; }
            set
            {
                if(value < 0)
                    throw new ArgumentOutOfRangeException();
                if(value > 120.0f)
                    throw new ArgumentOutOfRangeException();
                startSearchLevel = value;
            }
        }
        public double MaxSearchLevel
        {
            get { return maxSearchLevel; }
            set
            {
                if(value < 0)
                    throw new ArgumentOutOfRangeException();
                if(value > 120.0f)
                    throw new ArgumentOutOfRangeException();
                maxSearchLevel = value;
            }
        }
        public double SearchWarningLevel
        {
            get { return warningLevel; }
            set
            {
                if(value < 0)
                    throw new ArgumentOutOfRangeException();
                warningLevel = value;
            }
        }
        public double Level
        {
            get { return level; }
            set
            {
                if(value < 0)
                    throw new ArgumentOutOfRangeException();
                if(value > 120.0)
                    throw new ArgumentOutOfRangeException();
                level = value;
            }
        }
        public int Duration
        {
            get { return duration; }
            set
            {
                if(value < 250)
                    throw new ArgumentOutOfRangeException();
                if(value > 30000)
                    throw new ArgumentOutOfRangeException();

                duration = value;
                // Rebuilds the curves so their time axis and fade match the new duration.
                SetData();
            }
        }
        public int OffTime
        {
            get;
            set;
        }
        public IReflexDisplay DisplayOptions
        {
            get;
            private set;
        }
        public bool AutomaticGainControl
        {
            get;
            set;
        }
        public bool DriftCompensation
        {
            get;
            set;
        }

        public override Type GetInterfaceType { get { return typeof(IDecayMeasurement); } }

        public event NewDecayMeasurementDelegate NewMeasurement;

        public event NewReflexMeasurementDelegate NewReflexMeasurement;

        public event ReflexStartDelegate ReflexStart;

        public event Action<double> ActualPressureMeasured;

        public event Action<double> NewMeasurementCompliance;

        /// <summary>
        /// Starts with an empty handler, so the delegate field is never null and SubscribeEvents
        /// forwards it with any added handlers.
        /// </summary>
        public event Action<double, double, double, double> CompliancePhaseMeasured =
            (param0, param1, param2, param3) => { };

        public event Action<double, double> BaseComplianceMeasured =
            (param0, param1) => { };
        #endregion

        protected override void DoMeasurement()
        {
            int currentTime;
            // Runs from 0 to Duration + 2000 inclusive in 10 ms steps. Example: Duration 7000
            // gives 901 samples at 0, 10, …, 9000 ms.
            for(currentTime = 0; currentTime <= duration + 2000; currentTime += TimeInterval)
            {
                // Leaves the loop once Stop signals quit. The end-of-run steps below still run.
                if(!WaitForNextMeasurement(currentTime))
                    break;

                // Samples the current row's curve at the current time, in milliseconds, and
                // divides the value by 1000 before passing it on.
                if(NewReflexMeasurement != null)
                    NewReflexMeasurement(currentTime, interpolation[measurementIndex][currentTime] / 1000, level, 0);
            }

            // Raised after the loop, including when Stop ended it early.
            if(NewMeasurement != null)
                NewMeasurement(testReflexDecay[measurementIndex]);

            // Cleared before MeasurementEnded, so handlers of that event already see Running as
            // false.
            lock(this)
                running = false;
            MeasurementEnded();

            // Switched only after the run ends, so the row stays fixed for the whole run and the
            // next run uses the other one.
            measurementIndex = (measurementIndex == 0 ? 1 : 0);
        }

        public bool AutoStart
        {
            get { return autoRun; }
            set { autoRun = value; }
        }

    }
}
