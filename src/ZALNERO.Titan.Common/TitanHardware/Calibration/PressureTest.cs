/*
 * Runs a manual pressure test on the device's tympanometry pump over the standard communication
 * link. Start sends the desired pressure and pump speed with an on flag. It checks the reply
 * status and registers GetPressure for tympanometer data events, so each incoming reading is
 * raised through NewMeasurement. While running, a new DesiredPressure is sent to the device at
 * once. CurrentPressure instead polls the sensor chosen by the shoulder box state, and only when
 * the test is stopped.
 */
using System;
using ZenveNo.GeneralHardware.Impedance.Calibration;
using StandardCommunication = ZenveNo.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    class PressureTest : MeasurementBase, IPressureTest
    {
        /// <summary>
        /// Value last requested. Start and the DesiredPressure setter send it truncated to a short,
        /// so 150.7 goes out as 150.
        /// </summary>
        double desiredPressure;
        /// <summary>
        /// Starts as the hardware's link and is replaced by the link passed to Start;
        /// DesiredPressure and CurrentPressure send through it.
        /// </summary>
        StandardCommunication.IStandardCommunication comm;        
        /// <summary>
        /// Sensor number polled by CurrentPressure: 1 when the shoulder box is disconnected, 2
        /// otherwise.
        /// </summary>
        int currentSensor;
        

        public PressureTest(IHardware hardware) : base(hardware)
        {
            var probeShoulderBoxStatus = hardware.GetInterface<ZenveNo.GeneralHardware.Auxiliary.IProbeShoulderBoxStatus>();
            // Subscribed for the object's lifetime so that currentSensor follows plugging and
            // unplugging of the shoulder box.
            probeShoulderBoxStatus.ProbeShoulderBoxStatusChanged += new ZenveNo.GeneralHardware.Auxiliary.ProbeShoulderBoxStatusChangedDelegate(calibrationSetup_ProbeShoulderBoxStatusChanged);

            this.currentSensor = probeShoulderBoxStatus.ShoulderBoxStatus == ZenveNo.GeneralHardware.Auxiliary.ShoulderBoxStatus.Disconnected ? 1 : 2;

            this.comm = hardware.Communication;
        }

        void calibrationSetup_ProbeShoulderBoxStatusChanged(bool probeStatusOn, bool shoulderBoxStatusOn)
        {            
            // Only the shoulder box flag matters here; the probe flag is ignored.
            this.currentSensor = shoulderBoxStatusOn ? 2 : 1;
        }

        #region IPressureTest-Members

        public ZenveNo.GeneralHardware.Impedance.TympPumpSpeed PumpSpeed
        {
            get;set;
        }

        public double DesiredPressure
        {
            get
            {
                return this.desiredPressure;
            }
            set
            {
                this.desiredPressure = value;
                // When stopped, the value is only stored and goes out with the next Start.
                if (this.running)
                {                    
                    // Same three-short layout as Start: on flag 1, pressure, pump speed.
                    var p = new StandardCommunication.Parameters();
                    p.Write((short)1);
                    p.Write((short)this.desiredPressure);
                    p.Write((short)this.PumpSpeed);

                    this.comm.SendCommand((ushort)Command.SetTympPressureManual, ref p);
                }
            }
        }

        /// <summary>
        /// Starts with an empty handler, so GetPressure can raise it without a null check.
        /// </summary>
        public event Action<double> NewMeasurement = (param0) => { };

        public int CurrentPressure
        {
            get
            {
                // A direct sensor query is refused while tympanometer events are streaming from a
                // running test.
                if (running)
                {
                    throw new Exception("Can not be read while the measurement is running.");
                }

                StandardCommunication.Parameters p = new StandardCommunication.Parameters();
                p.Write((ushort)(this.currentSensor));
                p.Write((ushort)1);
                comm.SendCommand((ushort)Command.GetPressureSensorValue, ref p);
                // The reading is the short at byte offset 4 of the reply, after the sensor number
                // and the count written above.
                p.Position = 4;
                return p.ReadInt16();
            }
        }

        public bool UseExpansionChamber
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public void Ventilate()
        {
            throw new NotSupportedException();
        }

        #endregion

        #region ICalibrationMeasurement-Members

        /// <summary>
        /// "SensorType" is the only feature this measurement reports as supported.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            switch (name)
            {
                case "SensorType": return true;
            }
            return false;
        }

        public override Type GetInterfaceType
        {
            get
            {
                return typeof(IPressureTest);
            }
        }

        public override int MeasurementId
        {
            get
            {
                return (int)(ZenveNo.GeneralHardware.Hardware.Measurements.PressureTest);
            }
        }        

        protected override void Start(StandardCommunication.IStandardCommunication comm, bool commandLogMode)
        {
            // Kept so that later DesiredPressure changes go out on the same link the test was
            // started on.
            this.comm = comm;
            StandardCommunication.Parameters p = new StandardCommunication.Parameters();
            p.Write((short)1);
            p.Write((short)this.desiredPressure);
            p.Write((short)this.PumpSpeed);
            comm.SendCommand((ushort)Command.SetTympPressureManual, ref p);
            comm.SetEventReceiver((ushort)ZenveNo.GeneralHardware.StandardCommunicationEvents.TympometerData, GetPressure);
            // After SendCommand, p holds the reply: a nonzero first short is an error code, and
            // the following short is put in the message. running is set only when the status is
            // zero.
            if (p.ReadInt16() != 0)
            {
                throw new Exception("Failer in start of presssureTest: " + p.ReadInt16());
            }
            running = true;                        
        }

        protected override void Stop(StandardCommunication.IStandardCommunication comm)
        {
            StandardCommunication.Parameters p = new StandardCommunication.Parameters();
            // An on flag of 0 and a pressure of 0 switch the pump off. Clearing the receiver stops
            // further NewMeasurement events.
            p.Write((short)0);
            p.Write((short)0);
            p.Write((short)this.PumpSpeed);
            comm.SendCommand((ushort)Command.SetTympPressureManual, ref p);
            comm.SetEventReceiver((ushort)ZenveNo.GeneralHardware.StandardCommunicationEvents.TympometerData, null);
            running = false;
        }

        protected override void ProcessHardwareMeasurement(System.IO.BinaryReader reader, byte version)
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }

        #endregion

        private void GetPressure(ushort command, StandardCommunication.Parameters parameters, System.IO.Stream stream, int length)
        {
            // Each tympanometer event carries the pressure as its first short, and it is passed to
            // subscribers as a double.
            this.NewMeasurement(parameters.Read<short>());
        }        
    }
}
