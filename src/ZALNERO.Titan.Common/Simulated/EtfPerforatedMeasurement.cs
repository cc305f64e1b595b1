using System;
using ZenveNo.GeneralHardware.Impedance;

namespace ZALNERO.Titan.Common.Simulated
{
    /// <summary>
    /// Simulated Eustachian tube test with a perforated ear drum. The pump builds up pressure in
    /// the middle ear towards the start pressure; when it reaches the simulated tube's opening
    /// pressure the tube opens, the pressure falls away until the tube closes again, and the pump
    /// builds up again, three times.
    /// </summary>
    internal class EtfPerforatedMeasurement : MeasurementBase, IEtfPerforatedMeasurement
    {
        private const int TimeInterval = 50; // ms between samples
        private const int Openings = 3;

        /// <summary>
        /// Pump speed (daPa per second) and how fast the pressure escapes through the open tube.
        /// </summary>
        private const double PumpRate = 100;
        private const double ReleaseRate = 600;

        /// <summary>
        /// Opening and closing pressure of the simulated tube as parts of the start pressure.
        /// </summary>
        private const double OpeningPart = 0.8;
        private const double ClosingPart = 0.25;

        private double startPressure = 300;
        private int duration = 40000;

        public EtfPerforatedMeasurement(SimulatedHardware hardware)
            : base(hardware)
        {
        }

        public override int MeasurementId
        {
            get { return 0x00020005; }
        }

        public override Type GetInterfaceType
        {
            get { return typeof(IEtfPerforatedMeasurement); }
        }

        public override bool GetFeatureSupported(string name)
        {
            return true;
        }

        /// <summary>
        /// One pressure sample every TimeInterval until the third closing or the end of the
        /// duration; a stop ends the run early but still ends the measurement.
        /// </summary>
        protected override void DoMeasurement()
        {
            double direction = startPressure < 0 ? -1 : 1;
            double openingPressure = startPressure * OpeningPart;
            double closingPressure = startPressure * ClosingPart;
            double pressure = 0;
            bool open = false;
            int openings = 0;

            for (int time = 0; time <= duration && openings < Openings; time += TimeInterval)
            {
                if (!WaitForNextMeasurement(time))
                {
                    break;
                }

                if (open)
                {
                    pressure -= direction * ReleaseRate * TimeInterval / 1000;
                    if (direction * pressure <= direction * closingPressure)
                    {
                        open = false;
                        openings++;
                        if (EustaticTubeClosed != null)
                        {
                            EustaticTubeClosed(time, pressure);
                        }
                    }
                }
                else
                {
                    pressure += direction * PumpRate * TimeInterval / 1000;
                    if (direction * pressure >= direction * openingPressure)
                    {
                        open = true;
                        if (EustaticTubeOpen != null)
                        {
                            EustaticTubeOpen(time, pressure);
                        }
                    }
                }

                if (NewMeasurement != null)
                {
                    NewMeasurement(time, pressure);
                }
            }

            lock (this)
            {
                running = false;
            }
            MeasurementEnded();
        }

        public double StartPressure
        {
            get { return startPressure; }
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
                startPressure = value;
            }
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

        /// <summary>
        /// The simulation cannot pause or resume, as the device class.
        /// </summary>
        public void Pause()
        {
            throw new NotSupportedException();
        }

        public void Resume()
        {
            throw new NotSupportedException();
        }

        public bool AutoStart { get; set; }

        public event NewEtfPerforatedMeasurementDelegate NewMeasurement;

        public event EustaticTubeOpenDelegate EustaticTubeOpen;

        public event EustaticTubeClosedDelegate EustaticTubeClosed;
    }
}
