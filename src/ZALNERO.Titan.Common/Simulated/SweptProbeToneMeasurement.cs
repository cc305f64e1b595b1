/*
 * Simulates a swept probe-tone measurement on the simulated hardware. DoMeasurement steps through
 * frequencies, either linearly or over the OctaveFrequencies table. For each frequency,
 * SendMeasurement produces a noisy impedance and a phase curve centred on a fixed crossover
 * frequency, then raises NewMeasurement. Between points, the base class's WaitForNextMeasurement
 * paces the sweep with a growing time value and can end it early. After the loop,
 * SweptProbeToneResult reports the crossover, running is cleared and MeasurementEnded is called;
 * the property setters store values with no range checks.
 */
using System;
using System.Collections.Generic;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance;
using ZALNERO.Titan.Common.Simulated;

namespace ZALNERO.Titan.Common.Simulated
{
    class SweptProbeToneMeasurement : MeasurementBase, ISweptProbeToneMeasurement
    {
        private int startFrequency = 200;
        private int stopFrequency = 1000;
        /// <summary>
        /// Added to the elapsed time handed to WaitForNextMeasurement after each point.
        /// </summary>
        private int measureTime = 10;

        private int linearResolution = 5;
        private int octaveResolution = 12;

        private double testPressure = 0;
        private SweepType sweepType = SweepType.Linear;
        
        /// <summary>
        /// Set to 400 at the start of every run; SendMeasurement centres the phase curve on it and
        /// the result event reports it.
        /// </summary>
        private int crossOverFrequency;
        /// <summary>
        /// Backing delegates for NewMeasurement (ib) and SweptProbeToneResult (ic), replaced
        /// atomically by the event accessors below.
        /// </summary>
        private NewSweptProbeToneMeasurementDelegate ib;
        private SweptProbeToneResultDelegate ic;
 
        // Simulation specific
        private const double baseImpedance = 2.0;
        private const double maxDeviation = 0.1;
        private Random random;


        public SweptProbeToneMeasurement(SimulatedHardware hardware) :
            base(hardware)
        {
            // Seeded from the low 32 bits of the current time's binary form, so separate instances
            // give different noise.
            random = new Random((int)DateTime.Now.ToBinary());
        }

        public override int MeasurementId
        {
            get { return (int)ZenveNo.GeneralHardware.Hardware.Measurements.SweptProbeTone; }
        }

        public override Type GetInterfaceType
        {
            get { return typeof(ISweptProbeToneMeasurement); }
        }

        /// <summary>
        /// Only the two pressure names and SweepSpeed report support; Frequency and any other name
        /// return false.
        /// </summary>
        public override bool GetFeatureSupported(String name)
        {
            switch (name)
            {
                case "StartPressure":
                case "EndPressure":
                case "SweepSpeed":
                    return true;
                case "Frequency":
                    return false;
                default:
                    return false;
            }
        }

        protected override void DoMeasurement()
        {
            // Must be assigned before the first SendMeasurement, which reads it for the phase.
            crossOverFrequency = 400;

            int time = 0;
            if (sweepType == SweepType.Linear)
            {
                // The stop frequency is exclusive: with the defaults 200, 1000 and 5 the points
                // are 200, 205 … 995, 160 in all.
                for (int frequency = startFrequency; frequency < stopFrequency;
                    frequency += linearResolution)
                {
                    SendMeasurement(frequency);

                    // A false return ends the sweep early, but the result event and
                    // MeasurementEnded below still run.
                    if (WaitForNextMeasurement(time) == false) break;

                    time += measureTime;
                }
            }
            else
            {
                // BinarySearch needs the table sorted ascending; a miss returns the complement of
                // the insertion index, so start becomes the first entry at or above
                // startFrequency.
                int start = OctaveFrequencies.Frequencies.BinarySearch(startFrequency);
                if (start < 0)
                    start = ~start;
                int stop = OctaveFrequencies.Frequencies.BinarySearch(stopFrequency);
                // For a miss, ~stop is the index of the first larger entry, so one less gives the
                // last entry at or below stopFrequency. Both ends are therefore inclusive; a stop
                // below every entry becomes -1 and no point is sent.
                if (stop < 0)
                    stop = ~stop - 1;

                for (int i = start; i <= stop; ++i)
                {
                    SendMeasurement(OctaveFrequencies.Frequencies[i]);

                    if (WaitForNextMeasurement(time) == false) break;

                    time += measureTime;
                }
            }

            // Fires once per run, also after an early stop.
            if (ic != null)
                ic(crossOverFrequency);

            // running is cleared under a lock on this before MeasurementEnded is called.
            lock (this) running = false;
            MeasurementEnded();
        }

        public double Pressure
        {
            get { return testPressure; }
            set { testPressure = value; }
        }

        public int StartFrequency
        {
            get { return startFrequency; }
            set { startFrequency = value; }
        }

        public int StopFrequency
        {
            get { return stopFrequency; }
            set { stopFrequency = value; }
        }

        public int MeasuringTime
        {
            get { return measureTime; }
            set { measureTime = value; }
        }

        public SweepType SweepType
        {
            get { return sweepType; }
            set { sweepType = value; }
        }

        public int LinearResolution
       {
          get { return linearResolution; }
          set{linearResolution = value;}
        }

        ///<summary>Number of steps per octave.</summary>
        public int OctaveResolution
        {
          get { return octaveResolution; }
          set{octaveResolution = value;}
        }

        /// <summary>Raised for each new data point of the measurement.</summary>
        public event NewSweptProbeToneMeasurementDelegate NewMeasurement
        {
            // Lock-free subscribe: combine the handler with a snapshot of ib, and install the
            // result with CompareExchange only if ib still equals the snapshot, otherwise retry.
            // This way concurrent adds and removes are not lost; the other accessors follow the
            // same pattern.
            add
            {
                NewSweptProbeToneMeasurementDelegate oldHandler, newHandler;
                do
                {
                    oldHandler = ib;
                    newHandler = (NewSweptProbeToneMeasurementDelegate)Delegate.Combine(oldHandler, value);
                }
                while (oldHandler != System.Threading.Interlocked.CompareExchange(ref ib, newHandler, oldHandler));
            }
            remove
            {
                NewSweptProbeToneMeasurementDelegate oldHandler, newHandler;
                do
                {
                    oldHandler = ib;
                    newHandler = (NewSweptProbeToneMeasurementDelegate)Delegate.Remove(oldHandler, value);
                }
                while (oldHandler != System.Threading.Interlocked.CompareExchange(ref ib, newHandler, oldHandler));
            }
        }

        /// <summary>Raised when the result has been calculated.</summary>
        public event SweptProbeToneResultDelegate SweptProbeToneResult
        {
            add
            {
                SweptProbeToneResultDelegate oldHandler, newHandler;
                do
                {
                    oldHandler = ic;
                    newHandler = (SweptProbeToneResultDelegate)Delegate.Combine(oldHandler, value);
                }
                while (oldHandler != System.Threading.Interlocked.CompareExchange(ref ic, newHandler, oldHandler));
            }
            remove
            {
                SweptProbeToneResultDelegate oldHandler, newHandler;
                do
                {
                    oldHandler = ic;
                    newHandler = (SweptProbeToneResultDelegate)Delegate.Remove(oldHandler, value);
                }
                while (oldHandler != System.Threading.Interlocked.CompareExchange(ref ic, newHandler, oldHandler));
            }
        }


        private void SendMeasurement(int frequency)
        {
            // r1 is uniform in [-1, 1), so the impedance falls in [1.9, 2.1) around baseImpedance.
            double r1 = random.NextDouble() * 2.0 - 1.0;
            double rndImpedance = r1 * maxDeviation + baseImpedance;

            // The phase runs from near +π well below the crossover, through 0 at it, to near -π
            // well above it; for example 420 Hz with crossover 400 gives -2·atan(1) ≈ -1.571.
            double phase = -2.0 * Math.Atan((frequency - crossOverFrequency) / 20.0);

            if (ib != null)
                ib(frequency, rndImpedance, phase);
        }
    }
}
