/*
 * Simulates a manually driven tympanometry measurement. The pressure moves toward a requested
 * target, and each step reports a value read from a stored pressure-to-volume curve. The
 * constructor builds the curve interpolation and applies the pump speed, which sets the pause
 * between steps. Each DoMeasurement run picks a random offset and scale so that successive runs
 * resemble different ears. It then loops until WaitForNextMeasurement returns false, moving the
 * current pressure by at most Resolution per step. Callers steer the sweep by setting
 * DesiredPressure while the run is active.
 */
using System;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.MathTools;
using ZALNERO.Titan.Common.TitanHardware;
using ZALNERO.Titan.Common.TitanHardware.Impedance;

namespace ZALNERO.Titan.Common.Simulated
{
    internal class ManualTympMeasurement : MeasurementBase, IManualTympMeasurement
    {
        /// <summary>
        /// Set only through DesiredPressure, which clamps it between minPressure and maxPressure.
        /// </summary>
        private double desiredPressure;
        /// <summary>
        /// Starts at 0 and is not reset between runs, so a new run continues from the pressure the
        /// last one reached.
        /// </summary>
        private double currentPressure;
        private double minPressure = -400;
        private double maxPressure = 300;
        /// <summary>
        /// Reset to 0.8 at the start of every run.
        /// </summary>
        private double hfScale;

        /// <summary>
        /// The x axis of the interpolation, paired index by index with testTympVolume. The largest
        /// volume, 5.777, sits at -23.
        /// </summary>
        private readonly double[] testTympPressure =
            {
                340, 330, 320, 310, 300, 294, 283, 273, 263, 253, 243, 233, 222, 212, 202,
                191, 181, 171, 161, 151, 141, 130, 120, 110, 99, 89, 79, 69, 59, 49,
                38, 28, 18, 7, -3, -13, -23, -33, -43, -54, -64, -74, -85, -95, -105,
                -115, -125, -135, -146, -156, -166, -177, -187, -197, -207, -217, -227, -238, -248, -258,
                -269, -279, -289, -299, -309, -319, -330, -340, -350, -361, -371, -381, -391, -401, -411,
                -422, -432, -442, -453, -463, -474, -484, -494, -505, -515, -525, -536, -546, -556, -566,
                -576, -586, -600, -610, -620, -630
            };

        private readonly double[] testTympVolume =
            {
                1.37, 1.37, 1.37, 1.37, 1.370666667, 1.3685, 1.3805, 1.399, 1.41075, 1.4185, 1.42475, 1.431,
                1.43775, 1.44325, 1.44975, 1.45875, 1.467, 1.474, 1.482, 1.49075, 1.4985, 1.50875, 1.52325,
                1.53725, 1.5525, 1.57025, 1.589, 1.6105, 1.6315, 1.65925, 1.6985, 1.74375, 1.806,
                1.9335, 2.159, 2.942, 5.777, 4.023, 2.833, 2.406, 2.198, 2.101, 1.996, 1.915, 1.84825,
                1.79225, 1.745, 1.7135, 1.689, 1.66325, 1.64175, 1.629, 1.62, 1.61, 1.60275, 1.599,
                1.5945, 1.5835, 1.564, 1.545, 1.533, 1.52075, 1.50525, 1.4905, 1.47725, 1.46525,
                1.45275, 1.44125, 1.43025, 1.41525, 1.40075, 1.3905, 1.381, 1.36975, 1.35475, 1.3395,
                1.32675, 1.3125, 1.2985, 1.2855, 1.27, 1.256, 1.245, 1.23125, 1.21625, 1.20325,
                1.1915, 1.181, 1.16925, 1.15725, 1.14575, 1.136666667, 1.1, 1.1, 1.1, 1.1
            };

        private readonly Interpolation interpolation;
        private Random random;
        private TympPumpSpeed pumpSpeed = TympPumpSpeed.Medium;
        /// <summary>
        /// The constructor overwrites this through the PumpSpeed setter, so the effective starting
        /// value is 5, not 3.
        /// </summary>
        private double pauseTime = 3;

        /// <summary>
        /// The largest pressure change per step, limited to 1 to 10 by the Resolution setter.
        /// </summary>
        private double resolution = 10;

        public ManualTympMeasurement(SimulatedHardware hardware)
            : base(hardware)
        {
            AutoStart = false;

            interpolation = new Interpolation(testTympPressure, testTympVolume, 3);

            // Assigning through the property runs the setter's switch, so pauseTime matches the
            // Medium speed.
            PumpSpeed = pumpSpeed;
        }

        public override int MeasurementId { get { return 0x00020001; } }

        public override Type GetInterfaceType
        {
            get { return typeof(IManualTympMeasurement); }
        }

        /// <summary>
        /// Only StartPressure, EndPressure and SweepSpeed report true; every other name, including
        /// Frequency, reports false.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            switch (name)
            {
                case "StartPressure":
                case "EndPressure":
                case "SweepSpeed":
                    return true;

                case "Frequency":
                    return false;
            }
            return false;
        }

        protected override void DoMeasurement()
        {
            // Seeds from the clock, so each run gets a different simulated ear. The explicit cast
            // keeps only the low 32 bits of the binary value.
            random = new Random((int)DateTime.Now.ToBinary());
            hfScale = 0.8;

            // A value in [-50, 50) that shifts the curve along the pressure axis. The peak then
            // appears at a current pressure of -23 minus this value, somewhere between about -73
            // and 27.
            double badness = random.NextDouble() * 100 - 50;

            //Simulate that some ears may be better then others.
            double goodness = random.NextDouble() / 2 + 0.5;

            double time = 0;
            while (WaitForNextMeasurement((int)time))
            {
                // Each step adds pauseTime × resolution ms. At the default speed and resolution
                // that is 5 × 10 = 50 ms, and on Slow it is 10 × 10 = 100 ms.
                time += pauseTime * resolution;
                double delta = Math.Abs(currentPressure - desiredPressure);
                // While holding at the target, time and the start time are reset and no sample is
                // raised, so the next movement starts timing from 0 again.
                if (delta < 0.00001)
                {
                    time = 0;
                    ResetStartTime();

                    continue;
                }
                // The last step is shortened so the target is reached exactly. Going from 0 to -25
                // at resolution 10 gives -10, -20, then -25.
                double step = delta < resolution ? delta : resolution;
                if (desiredPressure > currentPressure)
                {
                    currentPressure += step;
                }
                else
                {
                    currentPressure -= step;
                }
                // With badness 0 and goodness 1, a pressure of -23 gives 0.8 × 5.777 / 10 ≈ 0.46
                // at the peak.
                double hf = goodness*hfScale*interpolation[currentPressure + badness]/10;
                if (NewMeasurement != null)
                {
                    NewMeasurement(currentPressure, hf, 0);
                }
            }

            // The running flag is cleared under the lock once the wait loop ends.
            lock (this)
            {
                running = false;
            }
        }

        #region ManualTympMeasurement Members

        private int probeFrequency = 226;
        private double stimulusLevel = 85;

        public double StimulusLevel
        {
            get { return stimulusLevel; }
            set
            {
                // The accepted range is 0 to 120 inclusive, with a default of 85.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                if (value > 120)
                {
                    throw new ArgumentOutOfRangeException();
                }
                stimulusLevel = value;
            }
        }

        public int ProbeFrequency
        {
            get { return probeFrequency; }
            set
            {
                // The accepted range is 226 to 2000 inclusive.
                if (value < 226)
                {
                    throw new ArgumentOutOfRangeException();
                }
                if (value > 2000)
                {
                    throw new ArgumentOutOfRangeException();
                }
                probeFrequency = value;
            }
        }

        public double MinPressure
        {
            get { return minPressure; }
            set
            {
                // The accepted range is -600 to 300 inclusive. Changing the limits does not
                // re-clamp a DesiredPressure that was already set.
                if (value < -600)
                {
                    throw new ArgumentOutOfRangeException();
                }
                if (value > 300)
                {
                    throw new ArgumentOutOfRangeException();
                }
                minPressure = value;
            }
        }

        public double MaxPressure
        {
            get { return maxPressure; }
            set
            {
                if (value < -600)
                {
                    throw new ArgumentOutOfRangeException();
                }
                if (value > 300)
                {
                    throw new ArgumentOutOfRangeException();
                }
                maxPressure = value;
            }
        }

        public double DesiredPressure
        {
            get { return desiredPressure; }
            set
            {
                // Out-of-range values are clamped instead of rejected. With the default limits,
                // setting -500 stores -400 and setting 350 stores 300.
                if (value > maxPressure)
                {
                    desiredPressure = maxPressure;
                }
                else
                {
                    if (value < minPressure)
                    {
                        desiredPressure = minPressure;
                    }
                    else
                    {
                        desiredPressure = value;
                    }
                }
            }
        }

        public TympPumpSpeed PumpSpeed
        {
            get { return pumpSpeed; }
            set
            {
                pumpSpeed = value;
                lock (this)
                {
                    // Slow maps to 10, Fast to 3, and Medium or any other value to 5. The lock
                    // keeps the switch from running alongside other code that locks on this
                    // instance.
                    switch (pumpSpeed)
                    {
                        case TympPumpSpeed.Slow: 
                            pauseTime = 10;
                            break;
                        case TympPumpSpeed.Fast:
                            pauseTime = 3;
                            break;
                        default:
                            pauseTime = 5;
                            break;
                    }
                }
            }
        }

        public int PumpSpeedValue
        {
            // Both reading and writing throw NotSupportedException.
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public double Resolution
        {
            get { return resolution; }
            set
            {
                // The accepted range is 1 to 10 inclusive.
                if (value < 1)
                {
                    throw new ArgumentOutOfRangeException();
                }
                if (value > 10)
                {
                    throw new ArgumentOutOfRangeException();
                }
                resolution = value;
            }
        }

        public void Halt()
        {
            // Stop is expected to make WaitForNextMeasurement return false, which ends the
            // DoMeasurement loop.
            Stop();
        }

        #region events
        public event NewTympMeasurementDelegate NewMeasurement;

        public event TympPressureDelegate PressureMeasurement;

        public event Action<double> PeakPressureResult;

        public event TympResultDelegate TympResult;

        public event Action<double> EarVolumeMeasurement;
        #endregion
        
        /// <summary>
        /// Set to false in the constructor.
        /// </summary>
        public bool AutoStart { get; set; }
        
        public bool ExpansionChamber
        {
            // Always reports false, and setting it throws.
            get { return false; }
            set { throw new NotSupportedException(); }
        }

        public PressureValueType AfterMeasurementPressureType
        {
            // Both reading and writing throw NotSupportedException.
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }
        #endregion
    }
}
