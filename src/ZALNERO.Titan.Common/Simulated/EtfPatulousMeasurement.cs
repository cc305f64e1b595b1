using System;
using ZenveNo.GeneralHardware.Impedance;

namespace ZALNERO.Titan.Common.Simulated
{
    /// <summary>
    /// Simulated Eustachian tube test for a patulous tube: the change of the admittance from its
    /// resting value at ambient pressure while the patient breathes, which moves the ear drum with
    /// each breath because the tube stays open.
    /// </summary>
    internal class EtfPatulousMeasurement : MeasurementBase, IEtfPatulousMeasurement
    {
        private const int TimeInterval = 50; // ms between samples

        /// <summary>
        /// How far each breath moves the admittance (ml) and how long one breath takes (ms).
        /// </summary>
        private const double BreathingSwing = 0.08;
        private const double BreathPeriod = 4000;

        private int duration = 40000;
        private readonly Random random = new Random((int)DateTime.Now.ToBinary());

        public EtfPatulousMeasurement(SimulatedHardware hardware)
            : base(hardware)
        {
        }

        public override int MeasurementId
        {
            get { return 0x00020006; }
        }

        public override Type GetInterfaceType
        {
            get { return typeof(IEtfPatulousMeasurement); }
        }

        public override bool GetFeatureSupported(string name)
        {
            return true;
        }

        /// <summary>
        /// One sample every TimeInterval for the whole duration; a stop ends the run early but
        /// still ends the measurement.
        /// </summary>
        protected override void DoMeasurement()
        {
            if (EtfPatulousMeasurementStart != null)
            {
                EtfPatulousMeasurementStart();
            }

            for (int time = 0; time <= duration; time += TimeInterval)
            {
                if (!WaitForNextMeasurement(time))
                {
                    break;
                }

                double admittance = BreathingSwing * Math.Sin(2 * Math.PI * time / BreathPeriod)
                    + 0.005 * (random.NextDouble() - 0.5);
                if (NewMeasurement != null)
                {
                    NewMeasurement(time, admittance);
                }
            }

            lock (this)
            {
                running = false;
            }
            MeasurementEnded();
        }

        public int Duration
        {
            get { return duration; }
            set
            {
                if (value < 1)
                {
                    throw new ArgumentOutOfRangeException();
                }
                if (value > 150000)
                {
                    throw new ArgumentOutOfRangeException();
                }
                duration = value;
            }
        }

        public bool AutoStart { get; set; }

        public event NewEtfPatulousMeasurementDelegate NewMeasurement;

        public event EtfPatulousMeasurementStartDelegate EtfPatulousMeasurementStart;
    }
}
