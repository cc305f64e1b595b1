/*
 * Runs a pressure-sweep admittance test on the Titan device. Start registers data and done
 * handlers and sends the start pressure, the duration in seconds and the start mode. The device
 * then pushes admittance and pressure samples, two per event, to NewMeasurement. The done event
 * delivers three open and three closed result points and then ends the measurement.
 * ProcessHardwareMeasurement rebuilds the same sequence from a stored binary record. Result points
 * whose scaled admittance equals EtfNoData are not reported, and Pause, Resume, Halt and setting
 * InitialEndingPumpSpeed throw NotSupportedException.
 */
using System;
using System.IO;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware
{
    class EtfPerforatedMeasurement : MeasurementBase, IEtfPerforatedMeasurement
    {
        /// <summary>
        /// Admittances are compared with this after scaling by ten, so a raw reading of 32700
        /// matches and that point is skipped.
        /// </summary>
        const int EtfNoData = 327000;

        double startPressure = 300;
        int duration = 40000;

        public EtfPerforatedMeasurement(TitanHardware hardware)
            : base(hardware)
        {
        }

        public override int MeasurementId => 131077;

        public override Type GetInterfaceType => typeof(IEtfPerforatedMeasurement);

        public override bool GetFeatureSupported(string name)
        {
            return true;
        }

        #region IMeasurement
        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            TitanHardware.SetEventReceiver(comm, Events.EtfPerforatedData, Event_PerforatedData);
            TitanHardware.SetEventReceiver(comm, Events.EtfPerforatedDone, Event_Done);

            Parameters parameters = new Parameters();
            // Start pressure is cast to short, which drops any fraction, and the duration goes out
            // in whole seconds (40000 becomes 40).
            parameters.Write((short)startPressure);
            parameters.Write((short)(duration / 1000));

            // Only command-log mode honours AutoStart; otherwise the device always starts
            // automatically.
            if (commandLogMode)
                parameters.Write((ushort)(AutoStart ? StartMode.Auto : StartMode.Manual));
            else
                parameters.Write((ushort)StartMode.Auto);

            TitanHardware.SendCommand(comm, Command.StartEtfPerforatedTest, ref parameters);
        }

        protected override void Stop(IStandardCommunication comm)
        {
            // Base teardown runs before the data and done receivers registered in Start are
            // removed.
            base.Stop(comm);

            TitanHardware.RemoveEventReceiver(comm, Events.EtfPerforatedData);
            TitanHardware.RemoveEventReceiver(comm, Events.EtfPerforatedDone);
        }

        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            startPressure = reader.ReadInt16();
            duration = reader.ReadInt16() * 1000;

            // Row 0 holds open pressures, row 1 open admittances, row 2 closed pressures and row 3
            // closed admittances, with one column per result point. The record stores them row by
            // row, twelve shorts in all.
            short[,] results = new short[4, 3];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 3; j++)
                    results[i, j] = reader.ReadInt16();
            }

            // Each of the count pairs is a raw value, passed unchanged as the second event
            // argument, then an admittance stored in tens (12 becomes 120).
            short count = reader.ReadInt16();
            if (NewMeasurement != null)
            {
                for (int i = 0; i < count; i++)
                {
                    double frequency = reader.ReadInt16();
                    int admittance = reader.ReadInt16() * 10;

                    NewMeasurement(admittance, frequency);
                }
            }

            // Column i pairs open point i with closed point i. Each is reported only when a
            // handler exists and its admittance is not EtfNoData.
            for (int i = 0; i < 3; i++)
            {
                int admittance = results[1, i] * 10;
                double pressure = results[0, i];
                if (EustaticTubeOpen != null && admittance != EtfNoData)
                    EustaticTubeOpen(admittance, pressure);

                admittance = results[3, i] * 10;
                pressure = results[2, i];
                if (EustaticTubeClosed != null && admittance != EtfNoData)
                    EustaticTubeClosed(admittance, pressure);
            }

            MeasurementEnded(ErrorCode.NoError);
        }

        #endregion

        #region IEtfPerforatedMeasurement members
        public double StartPressure
        {
            get { return startPressure; }
            set
            {
                // The accepted range is -600 to 300 inclusive; values outside it throw and leave
                // the stored pressure unchanged.
                if (value < -600)
                    throw new ArgumentOutOfRangeException();
                if (value > 300)
                    throw new ArgumentOutOfRangeException();
                startPressure = value;
            }
        }

        public int Duration
        {
            get { return duration; }
            set
            {
                // The accepted range is 1 to 150000 milliseconds inclusive.
                if (value < 1)
                    throw new ArgumentOutOfRangeException();
                if (value > 150000)
                    throw new ArgumentOutOfRangeException();
                duration = value;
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

        public void Halt()
        {
            throw new NotSupportedException();
        }

        public bool AutoStart { get; set; }

        public event NewEtfPerforatedMeasurementDelegate NewMeasurement;
        public event EustaticTubeOpenDelegate EustaticTubeOpen;
        public event EustaticTubeClosedDelegate EustaticTubeClosed;

        /// <summary>
        /// Each event holds two samples. Each sample is an unsigned admittance in tens followed by
        /// a signed pressure.
        /// </summary>
        void Event_PerforatedData(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            if (NewMeasurement != null)
            {
                int admittance = parameters.ReadUInt16() * 10;
                double grezPressure = parameters.ReadInt16();

                NewMeasurement(admittance, grezPressure);

                admittance = parameters.ReadUInt16() * 10;
                grezPressure = parameters.ReadInt16();

                NewMeasurement(admittance, grezPressure);
            }
        }

        void Event_Done(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            // The payload holds three result points, each given as open admittance and pressure
            // followed by closed admittance and pressure. They are read in that order even when no
            // handler is attached.
            for (int i = 0; i < 3; i++)
            {
                int admittance = parameters.ReadUInt16() * 10;
                double pressure = parameters.ReadInt16();
                if (EustaticTubeOpen != null && admittance != EtfNoData)
                    EustaticTubeOpen(admittance, pressure);

                admittance = parameters.ReadUInt16() * 10;
                pressure = parameters.ReadInt16();
                if (EustaticTubeClosed != null && admittance != EtfNoData)
                    EustaticTubeClosed(admittance, pressure);
            }

            MeasurementEnded(ErrorCode.NoError);
        }

        public bool TimeScaleWithPumping { get; set; }

        public int InitialEndingPumpSpeed
        {
            get { return 400; }
            set { throw new NotSupportedException("InitialEndingPumpSpeed is not supported by Titan"); }
        }

        public event Action<int, double> InitalEndingPumpEvent;
        #endregion
    }
}
