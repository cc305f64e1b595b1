/*
 * Simulates a tympanometry measurement by sweeping pressure from StartPressure to StopPressure in
 * Resolution steps. Each pressure's volume is read from an interpolation built over two tables of
 * test pressures and volumes. DoMeasurement scales every value by the probe-frequency ratio,
 * reports the first point as ear volume, raises NewMeasurement for each point and keeps the
 * highest value as the peak. After a complete sweep it derives a gradient and a half-width around
 * the peak, raises TympResult, clears running and calls MeasurementEnded. Property setters enforce
 * their ranges, while Halt, Pause and Resume are not supported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.MathTools;
using ZALNERO.Titan.Common.Simulated;
using ZALNERO.Titan.Common.TitanHardware.Impedance;

namespace ZALNERO.Titan.Common.TitanHardware.Simulation.Impedance
{
    /// <summary>
    /// Dummy tymp audiometry measurement class.
    /// </summary>
    internal class TympMeasurement : Simulated.MeasurementBase, ITympMeasurement
    {
        /// <summary>
        /// Test pressures used for the dummy measurement.
        /// </summary>
        private readonly double[] testTympPressure = new[]
        {
          340d,  330d,  320d,  310d,  300d,  294d,  283d,  273d,  263.0d,  253.0d,  243.0d,  233.0d,  222.0d,  212.0d,  202.0d,  191.0d,  181.0d,  171.0d,  161.0d,  151.0d,  141.0d,  130.0d,  120.0d,  110.0d,  99.0d,  89.0d,  79.0d,  69.0d,  59.0d,  49.0d,  38.0d,  28.0d,
           18.0d,  7.0d, -3.0d, -13.0d, -23.0d, -33.0d, -43.0d, -54.0d, -64.0d, -74.0d, -85.0d, -95.0d, -105d, -115d, -125d, -135d, -146d, -156d, -166d, -177d, -187d, -197d, -207d, -217d, -227d, -238d, -248d, -258.0d, -269d, -279.0d, -289d, -299d, -309d,
           -319.0d, -330d, -340d, -350d, -361.0d, -371d, -381d, -391d, -401d, -411d, -422d, -432d, -442d, -453d, -463d, -474d, -484d, -494d, -505d, -515d, -525d, -536d, -546d, -556d, -566d, -576d, -586d, -600d, -610d, -620d, -630d
        };
        /// <summary>
        /// Test volumes used for the dummy measurement.
        /// </summary>
        private readonly double[] testTympVolume = new[] { 1.37d, 1.37d, 1.37d, 1.37d, 1.370666667d, 1.3685d, 1.3805d, 1.399d, 1.41075d, 1.4185d, 1.42475d, 1.431d, 1.43775d, 1.44325d, 1.44975d, 1.45875d, 1.467d, 1.474d, 1.482d, 1.49075d, 1.4985d, 1.50875d, 1.52325d, 1.53725d, 1.5525d, 1.57025d, 1.589d, 1.6105d, 1.6315d, 1.65925d, 1.6985d, 1.74375d, 1.806d, 1.9335d, 2.159d, 2.942d, 5.777d, 4.023d, 2.833d, 2.406d, 2.198d, 2.101d, 1.996d, 1.915d, 1.84825d, 1.79225d, 1.745d, 1.7135d, 1.689d, 1.66325d, 1.64175d, 1.629d, 1.62d, 1.61d, 1.60275d, 1.599d, 1.5945d, 1.5835d, 1.564d, 1.545d, 1.533d, 1.52075d, 1.50525d, 1.4905d, 1.47725d, 1.46525d, 1.45275d, 1.44125d, 1.43025d, 1.41525d, 1.40075d, 1.3905d, 1.381d, 1.36975d, 1.35475d, 1.3395d, 1.32675d, 1.3125d, 1.2985d, 1.2855d, 1.27d, 1.256d, 1.245d, 1.23125d, 1.21625d, 1.20325d, 1.1915d, 1.181d, 1.16925d, 1.15725d, 1.14575d, 1.136666667d, 1.1d, 1.1d, 1.1d, 1.1d };

        /// <summary>
        ///  Tympanometry type parameter.
        /// </summary>
        private TympType tympType = TympType.Tympanometry;
        /// <summary>
        ///  Start pressure of the dummy measurement.
        /// </summary>
        private double startPressure = 300;
        /// <summary>
        ///  End pressure of the dummy measurement.
        /// </summary>
        private double stopPressure = -600;
        /// <summary>
        ///  Sweep speed of the dummy measurement.
        /// </summary>
        private TympPumpSpeed pumpSpeed = TympPumpSpeed.Automatic;
        /// <summary>
        ///  Number of the decadaPascal between the measurement points of the dummy measurement.
        /// </summary>
        private double resolution = 10.0;
        /// <summary>
        ///  Dummy proble tone frequency.
        /// </summary>
        private int probeFrequency = 226;
        /// <summary>
        /// Dummy stimulus level.
        /// </summary>
        private double stimulusLevel = 85.0;
        /// <summary>
        ///  Pressure after measurement.
        /// </summary>
        private double pressureAfterMeasurement;
        /// <summary>
        ///  Selected pressure compasation value. 
        /// </summary>
        private PressureValueType afterMeasurementPressureType = PressureValueType.UserDifined;
        /// <summary>
        /// Coefficient needed to convert the measurement values from 226 Hz calibration setting to a higher probe tone frequency.
        /// </summary>
        private double hfScale;
        /// <summary>
        /// Built once in the constructor from the two test tables; every volume in DoMeasurement,
        /// including the half-width search, is read through its indexer by pressure.
        /// </summary>
        private readonly Interpolation interpolation;
        private Random random;
        /// <summary>Raised for each meassured data point.</summary>
        private NewTympMeasurementDelegate ig;
        /// <summary>Raised when the tymp result has arived from DSP.</summary>
        private TympResultDelegate ih;
        /// <summary>Raised when the ear volume has arrived from DSP.</summary>
        private TympEarVolumeDelegate ie;
        /// <summary>Raised for each pressure change.</summary>
        private TympPressureDelegate ii;


        public TympMeasurement(SimulatedHardware hardware) : base(hardware)
        {
            // The pressure table is passed first and the volume table second; the third argument
            // is passed as given.
            interpolation = new Interpolation(testTympPressure, testTympVolume, 3);
            // DisplayOptions has a private setter, so this is the only place it is assigned.
            DisplayOptions = new TympDisplay();
        }

        public override int MeasurementId
        {
            get { return (int)ZenveNo.GeneralHardware.Hardware.Measurements.Tymp; }
        }

        public override Type GetInterfaceType
        {
            get { return typeof(ITympMeasurement); }
        }

        /// <summary>
        /// Unlike the swept probe-tone simulation, Frequency is reported as supported here.
        /// </summary>
        public override bool GetFeatureSupported(String name)
        {
            switch (name)
            {
                case "StartPressure":
                case "EndPressure":
                case "SweepSpeed":
                case "Frequency":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>Dummy measurement loop.</summary>
        protected override void DoMeasurement()
        {
            // Reseeded at the start of each run from the low 32 bits of the current time's binary
            // form.
            random = new Random((int)DateTime.Now.ToBinary());

            // Ratio to the 226 Hz base; for example a 678 Hz probe gives 3.0, tripling every
            // volume. The ProbeFrequency setter keeps this between 1 and about 8.85.
            hfScale = probeFrequency / 226.0;

            double pressureInterval;

            // pressureInterval is the time per daPa step: Fast gives 5, Slow 1, and anything else,
            // including Automatic, 3.
            switch (pumpSpeed)
            {
                case TympPumpSpeed.Fast: pressureInterval = 5.0; break;
                case TympPumpSpeed.Slow: pressureInterval = 1.0; break;
                default: pressureInterval = 3.0; break;
            }

            //radomize a little
            double pressureOffset = random.NextDouble() * 100.0 - 50.0;
            // pressureOffset above is uniform in [-50, 50) and amplitude is uniform in [0.5, 1.0);
            // only the descending sweep applies them.
            double amplitude = random.NextDouble() / 2.0 + 0.5;

            // a little schenanigans to simulate a peak
            double maxCompliance = double.MinValue;
            // Both start at double.MinValue so the first point taken replaces them.
            double peakPressure = double.MinValue;

            double totalMeasuringTime = 0.0;

            // Replaced by the first point's volume divided by hfScale.
            double equivalentVolume = 2.0;

            double volume;

            // Direction follows the order of the two pressures, and equal values take the
            // ascending branch with a single point. With the defaults 300 to -600 at 10 daPa, the
            // descending loop visits 300, 290 … -600, 91 points.
            if (stopPressure < startPressure)
            {
                for (double pressure = startPressure; pressure >= stopPressure; pressure -= resolution)
                {
                    // A false return abandons the run: running is cleared and the method returns
                    // without the result event or MeasurementEnded.
                    if (WaitForNextMeasurement((int)totalMeasuringTime) == false)
                    {
                        lock (this) running = false;
                        return;
                    }

                    // The lookup pressure is shifted by pressureOffset while the reported pressure
                    // is not, so the simulated peak moves by up to 50 daPa; amplitude and hfScale
                    // then scale the value.
                    volume = amplitude * hfScale * interpolation[pressure + pressureOffset];

                    // True only on the first pass, because the loop variable starts at exactly
                    // startPressure; dividing out hfScale stores the ear volume at the 226 Hz
                    // scale.
                    if (pressure == startPressure)
                    {
                        equivalentVolume = volume / hfScale;
                        if (ie != null)
                            ie(equivalentVolume);
                    }

                    // The strict comparison keeps the earliest pressure when several points share
                    // the maximum.
                    if (volume > maxCompliance)
                    {
                        maxCompliance = volume;
                        peakPressure = pressure;
                    }

                    if (ig != null)
                        ig(pressure, volume, 0.0);

                    // Elapsed time grows by pressureInterval × resolution per point; with
                    // Automatic and resolution 10 that is 30 per point.
                    totalMeasuringTime += pressureInterval * resolution;
                }
            }
            else
                for (double pressure = startPressure; pressure <= stopPressure; pressure += resolution)
                {
                    // Same early exit as the descending branch: no result event and no
                    // MeasurementEnded.
                    if (WaitForNextMeasurement((int)totalMeasuringTime) == false)
                    {
                        lock (this) running = false;
                        return;
                    }

                    // The ascending sweep reads the table directly, with neither pressureOffset
                    // nor amplitude.
                    volume = hfScale * interpolation[pressure];

                    if (pressure == startPressure)
                    {
                        equivalentVolume = volume / hfScale;
                        if (ie != null)
                            ie(equivalentVolume);
                    }

                    if (volume > maxCompliance)
                    {
                        maxCompliance = volume;
                        peakPressure = pressure;
                    }

                    if (ig != null)
                        ig(pressure, volume, 0.0);

                    totalMeasuringTime += pressureInterval * resolution;
                }

            // Peak has been measured. If pressure sweep continued after peak...
            if (ih != null)
            {
                // find peak half-width
                double volumeGradient = maxCompliance - (interpolation[peakPressure + 50.0] + interpolation[peakPressure - 50.0]) / 2.0;
                // volumeGradient above is the peak minus the mean of the table values 50 daPa
                // either side of peakPressure. result is the midpoint between the ear volume and
                // the peak at 226 Hz scale; for example peak 3.0, hfScale 1 and ear volume 1.4
                // give (3.0 - 1.4) / 2 + 1.4 = 2.2.
                double result = (maxCompliance / hfScale - equivalentVolume) / 2.0 + equivalentVolume;

                // Walks up from the peak in 1 daPa steps while the unscaled table value stays
                // above result, stopping at the higher of the two sweep ends at the latest.
                double upHalfWidth = peakPressure;
                while (interpolation[upHalfWidth] > result)
                {
                    ++upHalfWidth;
                    if (upHalfWidth >= startPressure && upHalfWidth >= stopPressure)
                        break;
                }

                // The upper edge is kept in downHalfWidth while the same walk repeats downward
                // from the peak, bounded by the lower sweep end.
                double downHalfWidth = upHalfWidth;
                upHalfWidth = peakPressure;
                while (interpolation[upHalfWidth] > result)
                {
                    --upHalfWidth;
                    if (upHalfWidth <= startPressure && upHalfWidth <= stopPressure)
                        break;
                }
                // Upper edge minus lower edge gives the width in daPa; for edges at 30 and -40 the
                // width is 70.
                downHalfWidth -= upHalfWidth;

                // The reported peak height is the peak value minus the ear volume.
                ih(peakPressure, maxCompliance - equivalentVolume, volumeGradient, downHalfWidth);
            }

            // Reached only after a complete sweep; running is cleared under a lock on this before
            // MeasurementEnded is called.
            lock (this) running = false;
            MeasurementEnded();
        }

        /// <summary>Type of the tymp measurement.</summary>
        public TympType TympType
        {
            get { return tympType; }
            set { tympType = value; }
        }

        /// <summary>Sound level of the stimulus tone.</summary>
        public double StimulusLevel
        {
            get { return stimulusLevel; }
            set
            {
                // Accepted range is 0 to 120 inclusive; anything else throws and leaves the stored
                // level unchanged.
                if (value < 0) throw new ArgumentOutOfRangeException();
                if (value > 120) throw new ArgumentOutOfRangeException();
                stimulusLevel = value;
            }
        }

        /// <summary>Frequency of the probe tone.</summary>
        public int ProbeFrequency
        {
            get { return probeFrequency; }
            set
            {
                // Accepted range is 226 to 2000 inclusive; the lower bound keeps hfScale at 1 or
                // more.
                if (value < 226) throw new ArgumentOutOfRangeException();
                if (value > 2000) throw new ArgumentOutOfRangeException();
                probeFrequency = value;
            }
        }

        /// <summary>Start pressure of the tymp measurement.</summary>
        public double StartPressure
        {
            get { return startPressure; }
            set
            {
                // Start, stop and after-measurement pressures all accept -600 to 300 inclusive, so
                // the default start of 300 sits at the upper limit.
                if (value < -600) throw new ArgumentOutOfRangeException();
                if (value > 300) throw new ArgumentOutOfRangeException();
                startPressure = value;
            }
        }

        /// <summary>Stop pressure of the tymp measurement.</summary>
        public double StopPressure
        {
            get { return stopPressure; }
            set
            {
                if (value < -600) throw new ArgumentOutOfRangeException();
                if (value > 300) throw new ArgumentOutOfRangeException();
                stopPressure = value;
            }
        }

        /// <summary>Speed of pumping during measurement.</summary>
        public TympPumpSpeed PumpSpeed
        {
            get { return pumpSpeed; }
            set { pumpSpeed = value; }
        }

        public int PumpSpeedValue { get; set; }

        /// <summary>Resolution between measuring points in decaPascals.</summary>
        /// <remarks>Smaller value do not give better test accuracy.</remarks>
        public double Resolution
        {
            get { return resolution; }
            set
            {
                // Accepted range is 1 to 10 inclusive; a positive step is what lets both sweep
                // loops move toward their end pressure.
                if (value < 1) throw new ArgumentOutOfRangeException();
                if (value > 10) throw new ArgumentOutOfRangeException();
                resolution = value;
            }
        }

        public void Halt()
        {
            // Halt, Pause and Resume always throw in this simulation.
            throw new NotSupportedException();
        }

        /// <summary>Type of pressure when ending measurement.</summary>
        public PressureValueType AfterMeasurementPressureType
        {
            get { return afterMeasurementPressureType; }
            set { afterMeasurementPressureType = value; }
        }

        /// <summary>Pressure after measurement.</summary>
        public double PressureAfterMeasurement
        {
            get { return pressureAfterMeasurement; }
            set
            {
                if (value < -600) throw new ArgumentOutOfRangeException();
                if (value > 300) throw new ArgumentOutOfRangeException();
                pressureAfterMeasurement = value;
            }
        }

        public ITympDisplay DisplayOptions { get; private set; }

        public int InitialEndingPumpSpeed { get; set; }

        /// <summary>Raised for first data point of the measurement.</summary>
        public event TympEarVolumeDelegate EarVolumeMeasurement
        {
            // Lock-free subscribe: combine the handler with a snapshot of ie, and install the
            // result with CompareExchange only if ie still equals the snapshot, otherwise retry.
            // This way concurrent adds and removes are not lost; the other accessors below follow
            // the same pattern.
            add
            {
                TympEarVolumeDelegate oldHandler, newHandler;
                do
                {
                    oldHandler = ie;
                    newHandler = (TympEarVolumeDelegate)Delegate.Combine(oldHandler, value);
                }
                while (oldHandler != System.Threading.Interlocked.CompareExchange(ref ie, newHandler, oldHandler));
            }
            remove
            {
                TympEarVolumeDelegate oldHandler, newHandler;
                do
                {
                    oldHandler = ie;
                    newHandler = (TympEarVolumeDelegate)Delegate.Remove(oldHandler, value);
                }
                while (oldHandler != System.Threading.Interlocked.CompareExchange(ref ie, newHandler, oldHandler));
            }
        }

        /// <summary>Raised for each new data point of the measurement.</summary>
        public event NewTympMeasurementDelegate NewMeasurement
        {
            add
            {
                NewTympMeasurementDelegate oldHandler, newHandler;
                do
                {
                    oldHandler = ig;
                    newHandler = (NewTympMeasurementDelegate)Delegate.Combine(oldHandler, value);
                }
                while (oldHandler != System.Threading.Interlocked.CompareExchange(ref ig, newHandler, oldHandler));
            }
            remove
            {
                NewTympMeasurementDelegate oldHandler, newHandler;
                do
                {
                    oldHandler = ig;
                    newHandler = (NewTympMeasurementDelegate)Delegate.Remove(oldHandler, value);
                }
                while (oldHandler != System.Threading.Interlocked.CompareExchange(ref ig, newHandler, oldHandler));
            }
        }

        /// <summary>Raised when a result has been calculated.</summary>
        public event TympResultDelegate TympResult
        {
            add
            {
                TympResultDelegate oldHandler, newHandler;
                do
                {
                    oldHandler = ih;
                    newHandler = (TympResultDelegate)Delegate.Combine(oldHandler, value);
                }
                while (oldHandler != System.Threading.Interlocked.CompareExchange(ref ih, newHandler, oldHandler));
            }
            remove
            {
                TympResultDelegate oldHandler, newHandler;
                do
                {
                    oldHandler = ih;
                    newHandler = (TympResultDelegate)Delegate.Remove(oldHandler, value);
                }
                while (oldHandler != System.Threading.Interlocked.CompareExchange(ref ih, newHandler, oldHandler));
            }
        }

        /// <summary>Should the measurement start right after app is open</summary>
        public bool AutoStart { get; set; }

        /// <summary>Raised for every pressure change.</summary>
        public event TympPressureDelegate PressureMeasurement
        {
            add
            {
                TympPressureDelegate oldHandler, newHandler;
                do
                {
                    oldHandler = ii;
                    newHandler = (TympPressureDelegate)Delegate.Combine(oldHandler, value);
                }
                while (oldHandler != System.Threading.Interlocked.CompareExchange(ref ii, newHandler, oldHandler));
            }
            remove
            {
                TympPressureDelegate oldHandler, newHandler;
                do
                {
                    oldHandler = ii;
                    newHandler = (TympPressureDelegate)Delegate.Remove(oldHandler, value);
                }
                while (oldHandler != System.Threading.Interlocked.CompareExchange(ref ii, newHandler, oldHandler));
            }
        }

        public void Pause()
        {
            throw new NotSupportedException();
        }

        public void Resume()
        {
            throw new NotSupportedException();
        }

        public bool AutoStopAfterPeak { get; set; }
    }
}
