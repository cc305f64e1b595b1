/*
 * Simulates an acoustic reflex run on a timer. DoMeasurement first reports the pressure, then
 * steps the stimulus level from StartLevel to MaxLevel. For each level it raises ReflexStart, then
 * NewMeasurement every 20 ms through the stimulus and 500 ms of recovery, then EndOfSubReflex with
 * the detection verdict, the mean change while the stimulus was on, and the peak. Deflection turns
 * level and time into the modelled admittance change, and DetectionLimit gives the threshold the
 * peak is compared with. WaitForNextMeasurement paces the samples with a time that keeps counting
 * across levels, and a false return from it ends the run.
 */
using System;
using ZenveNo.GeneralHardware.Impedance;
using ZALNERO.Titan.Common.TitanHardware.Impedance;

namespace ZALNERO.Titan.Common.Simulated
{
    /// <summary>
    /// Simulated acoustic reflex test. For each stimulus level from StartLevel to MaxLevel the
    /// stimulus is played for OnTime and the simulated ear's admittance change is computed: none
    /// below its reflex threshold, growing with the level above it, rising after a short latency
    /// while the stimulus is on and fading once it stops.
    /// </summary>
    internal class ReflexMeasurement : MeasurementBase, IReflexMeasurement
    {
        private const int TimeInterval = 20; // ms between samples
        private const int RecoveryTime = 500; // ms recorded after the stimulus

        /// <summary>
        /// The simulated ear: reflex threshold (dB), latency and time constants of the muscle
        /// (ms), growth of the admittance change above threshold (ml per dB) and its largest
        /// value (ml).
        /// </summary>
        private const double ReflexThreshold = 85;
        private const double Latency = 40;
        private const double RiseTime = 60;
        private const double FallTime = 80;
        /// <summary>
        /// With these values the change reaches MaximumReflex at 115 dB, since (115 - 85) · 0.004 =
        /// 0.12.
        /// </summary>
        private const double Growth = 0.004;
        private const double MaximumReflex = 0.12;

        private double probeLevel = 85;
        private double levelIncrement = 5;
        /// <summary>
        /// With the defaults the run visits 80, 85, 90, 95 and 100 dB; 80 and 85 give no change
        /// because they do not exceed the threshold.
        /// </summary>
        private double startLevel = 80;
        private double maxLevel = 100;
        private int onTime = 750;
        private double testPressure;
        private int tympFrequency = 226;
        private int stimulusFrequency = 1000;

        public ReflexMeasurement(SimulatedHardware hardware)
            : base(hardware)
        {
            ReflexType = ReflexType.ReflexAndDecayReflex;
            Sensitivity = AutoReflexSensitivity.Sensitivity20;
            DisplayOptions = new ReflexDisplay();
        }

        public override int MeasurementId
        {
            get { return 0x00020002; }
        }

        public override Type GetInterfaceType
        {
            get { return typeof(IReflexMeasurement); }
        }

        /// <summary>
        /// Every feature name is reported as supported.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            return true;
        }

        /// <summary>
        /// One sub-reflex per level; AutoStop ends the run at the first level with a reflex. A
        /// stop ends the run early but still ends the measurement.
        /// </summary>
        protected override void DoMeasurement()
        {
            // Without SetPressureBeforeMeasuring every event of the run carries pressure 0,
            // whatever TestPressure holds.
            double pressure = SetPressureBeforeMeasuring ? testPressure : 0;
            if (ReflexPressureLevel != null)
            {
                ReflexPressureLevel(pressure);
            }

            // An increment of 0 measures the start level only.
            double step = levelIncrement > 0 ? levelIncrement : maxLevel - startLevel + 1;
            // elapsed is never reset between levels, so each level's waits continue from the
            // previous level's time; with onTime 750 a level adds 63 samples, 1260 ms.
            int elapsed = 0;
            bool stopped = false;
            // A StartLevel above MaxLevel skips the loop, so only the pressure event and the end
            // of the measurement are raised.
            for (double level = startLevel; level <= maxLevel && !stopped; level += step)
            {
                if (ReflexStart != null)
                {
                    ReflexStart(level, pressure);
                }

                // Example: at 95 dB the amplitude is (95 - 85) · 0.004 = 0.04 ml; at or below 85
                // dB it is 0.
                double amplitude = Math.Min(MaximumReflex, Math.Max(0, level - ReflexThreshold) * Growth);
                double sum = 0;
                double peak = 0;
                int samples = 0;
                // With onTime 750 the times run from 0 to 1250 ms, and those from 0 to 740 fall
                // while the stimulus is on.
                for (int time = 0; time <= onTime + RecoveryTime; time += TimeInterval)
                {
                    // The stop check comes before the sample is raised, so a stopped level raises
                    // no EndOfSubReflex and the outer loop ends through stopped.
                    if (!WaitForNextMeasurement(elapsed))
                    {
                        stopped = true;
                        break;
                    }
                    elapsed += TimeInterval;

                    double deflection = Deflection(amplitude, time);
                    // At a time equal to onTime the stimulus counts as off here, though Deflection
                    // still takes its rising branch for that time.
                    bool stimulusOn = time < onTime;
                    if (NewMeasurement != null)
                    {
                        NewMeasurement(time, deflection, stimulusOn ? level : 0, pressure);
                    }
                    if (stimulusOn)
                    {
                        sum += deflection;
                        samples++;
                    }
                    // The mean uses only stimulus-on samples, but the peak also spans the recovery
                    // samples.
                    peak = Math.Max(peak, deflection);
                }

                if (stopped)
                {
                    break;
                }

                // Example with onTime 750: at 90 dB the peak is just under 0.02 ml, so it counts
                // only at maximum sensitivity; at 95 dB it is nearly 0.04 ml and counts at either
                // limit.
                bool detected = peak >= DetectionLimit();
                if (EndOfSubReflex != null)
                {
                    EndOfSubReflex(detected, samples > 0 ? sum / samples : 0, peak);
                }
                if (detected && AutoStop)
                {
                    break;
                }
            }

            // running is cleared under a lock on this instance before MeasurementEnded on every
            // path, a stop included.
            lock (this)
            {
                running = false;
            }
            MeasurementEnded();
        }

        /// <summary>
        /// Admittance change (ml) at time (ms) after the stimulus started.
        /// </summary>
        private double Deflection(double amplitude, int time)
        {
            if (time < Latency)
            {
                return 0;
            }
            // The rise is held at its value when the stimulus ends, so the decay starts from where
            // the rise stopped. Example: amplitude 0.04 at time 100 gives 0.04 · (1 - e^-1) ≈
            // 0.0253 ml.
            double rise = 1 - Math.Exp(-(Math.Min(time, onTime) - Latency) / RiseTime);
            if (time <= onTime)
            {
                return amplitude * rise;
            }
            // Example: 80 ms after the stimulus ends the change has fallen to e^-1, about 37 %, of
            // its value at stimulus end.
            return amplitude * rise * Math.Exp(-(time - onTime) / FallTime);
        }

        /// <summary>
        /// Smallest change that counts as a reflex (ml): 0.02 ml, or 0.01 ml at maximum
        /// sensitivity.
        /// </summary>
        private double DetectionLimit()
        {
            return Sensitivity == AutoReflexSensitivity.Maximum ? 0.01 : 0.02;
        }

        #region IReflexMeasurement Members

        public ReflexType ReflexType { get; set; }

        public double TympLevel
        {
            get { return probeLevel; }
            set
            {
                // Both bounds are inclusive; a value outside 0 to 120 throws and leaves the
                // setting unchanged.
                if (value < 0) throw new ArgumentOutOfRangeException();
                if (value > 120) throw new ArgumentOutOfRangeException();
                probeLevel = value;
            }
        }

        public double LevelIncrement
        {
            get { return levelIncrement; }
            set
            {
                if (value < 0) throw new ArgumentOutOfRangeException();
                if (value > 120) throw new ArgumentOutOfRangeException();
                levelIncrement = value;
            }
        }

        public double StartLevel
        {
            get { return startLevel; }
            set
            {
                if (value < 0) throw new ArgumentOutOfRangeException();
                if (value > 120) throw new ArgumentOutOfRangeException();
                // StartLevel is not compared with MaxLevel here, so a start above the maximum is
                // accepted.
                startLevel = value;
            }
        }

        public double MaxLevel
        {
            get { return maxLevel; }
            set
            {
                if (value < 0) throw new ArgumentOutOfRangeException();
                if (value > 120) throw new ArgumentOutOfRangeException();
                maxLevel = value;
            }
        }

        public bool AutoStart { get; set; }

        public bool AutoStop { get; set; }

        public AutoReflexSensitivity Sensitivity { get; set; }

        public int OnTime
        {
            get { return onTime; }
            set
            {
                // With at least 250 ms the stimulus outlasts the 40 ms latency, so Deflection's
                // rise term never starts from a negative time.
                if (value < 250) throw new ArgumentOutOfRangeException();
                if (value > 30000) throw new ArgumentOutOfRangeException();
                onTime = value;
            }
        }

        public bool DriftCompensation { get; set; }

        public bool SetPressureBeforeMeasuring { get; set; }

        public double TestPressure
        {
            get { return testPressure; }
            set
            {
                if (value < -600) throw new ArgumentOutOfRangeException();
                if (value > 300) throw new ArgumentOutOfRangeException();
                testPressure = value;
            }
        }

        public int TympFrequency
        {
            get { return tympFrequency; }
            set
            {
                if (value < 226) throw new ArgumentOutOfRangeException();
                if (value > 2000) throw new ArgumentOutOfRangeException();
                tympFrequency = value;
            }
        }

        public ReflexStimulusType StimulusType { get; set; }

        public int StimulusFrequency
        {
            get { return stimulusFrequency; }
            set
            {
                if (value < 125) throw new ArgumentOutOfRangeException();
                if (value > 8000) throw new ArgumentOutOfRangeException();
                stimulusFrequency = value;
            }
        }

        public bool PressureCompensation { get; set; }

        public OutputType OutputType { get; set; }

        public bool AutomaticGainControl { get; set; }

        public IMultiReflexDisplay DisplayOptions { get; private set; }

        public bool PumpActiveBetweenreflexes { get; set; }

        public int SmoothingIndex { get; set; }

        public bool UseIntegrationInReflexdetection { get; set; }

        /// <summary>
        /// Raised per sample with the time since stimulus start (ms), the change (ml), the level
        /// while the stimulus is on or 0 after it, and the pressure.
        /// </summary>
        public event NewReflexMeasurementDelegate NewMeasurement;

        public event EndOfSubReflexDelegate EndOfSubReflex;

        public event ReflexPressureLevelDelegate ReflexPressureLevel;

        public event ReflexStartDelegate ReflexStart;

        #endregion
    }
}
