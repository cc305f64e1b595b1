/*
 * Runs a timed admittance test on the Titan device. Start registers handlers for data, done and
 * DSP status events, then sends the start command with the duration and start mode. The device
 * then pushes samples two at a time to NewMeasurement, and a done event ends the run. A status
 * event with state zero raises EtfPatulousMeasurementStart. ProcessHardwareMeasurement rebuilds a
 * stored run from a binary record instead: it restores the duration and replays each sample before
 * ending the measurement.
 */
using System;
using System.IO;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware
{
    class EtfPatulousMeasurement : MeasurementBase, IEtfPatulousMeasurement
    {
        bool autoRun;
        /// <summary>
        /// Duration in milliseconds; the device receives it in whole seconds, so the default 40000
        /// goes out as 40.
        /// </summary>
        int duration = 40000;

        public EtfPatulousMeasurement(TitanHardware hardware)
            : base(hardware)
        {
        }

        public override int MeasurementId => 131078;

        public override Type GetInterfaceType => typeof(IEtfPatulousMeasurement);

        public override bool GetFeatureSupported(string name)
        {
            return true;
        }

        #region IMeasurement
        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            TitanHardware.SetEventReceiver(comm, Events.EtfPatulousData, Event_Data);
            TitanHardware.SetEventReceiver(comm, Events.EtfPatulousDone, Event_Done);
            TitanHardware.SetEventReceiver(comm, Events.DspStatusMode, Event_Start);

            Parameters parameters = new Parameters();
            // Integer division truncates, so 1500 becomes 1.
            parameters.Write((short)(duration / 1000));

            // In command-log mode the AutoStart setting picks auto or manual start; otherwise the
            // device is always told to start automatically.
            if (commandLogMode)
            {
                if (AutoStart)
                    parameters.Write((ushort)StartMode.Auto);
                else
                    parameters.Write((ushort)StartMode.Manual);
            }
            else
            {
                parameters.Write((ushort)StartMode.Auto);
            }

            TitanHardware.SendCommand(comm, Command.StartEtfPatulousTest, ref parameters);
        }

        protected override void Stop(IStandardCommunication comm)
        {
            // Removes the status receiver registered in Start, then hands the rest of teardown to
            // the base class.
            TitanHardware.RemoveEventReceiver(comm, Events.DspStatusMode);
            base.Stop(comm);
        }

        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            // The record holds the duration in seconds and a sample count, then count pairs. Each
            // pair is a frequency in thousandths (1500 reads as 1.5) and an admittance in tens (12
            // reads as 120).
            duration = reader.ReadInt16() * 1000;

            short count = reader.ReadInt16();
            if (NewMeasurement != null)
            {
                for (int i = 0; i < count; i++)
                {
                    double frequency = (double)reader.ReadInt16() / 1000;
                    int admittance = reader.ReadInt16() * 10;

                    NewMeasurement(admittance, frequency);
                }
            }

            MeasurementEnded(ErrorCode.NoError);
        }

        #endregion

        #region IEtfPatulous members
        public int Duration
        {
            get { return duration; }
            set
            {
                if (value < 1)
                    throw new ArgumentOutOfRangeException();
                if (value > 150000)
                    throw new ArgumentOutOfRangeException();
                duration = value;
            }
        }

        public event NewEtfPatulousMeasurementDelegate NewMeasurement;
        public event EtfPatulousMeasurementStartDelegate EtfPatulousMeasurementStart;

        /// <summary>
        /// Each data event carries two samples. Each sample is an unsigned admittance scaled by ten
        /// followed by a signed frequency in thousandths.
        /// </summary>
        void Event_Data(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            if (NewMeasurement != null)
            {
                int admittance = parameters.ReadUInt16() * 10;
                double frequency = (double)parameters.ReadInt16() / 1000;

                NewMeasurement(admittance, frequency);

                admittance = parameters.ReadUInt16() * 10;
                frequency = (double)parameters.ReadInt16() / 1000;

                NewMeasurement(admittance, frequency);
            }
        }

        void Event_Done(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            TitanHardware.SetEventReceiver(hardware.Communication, Events.DspStatusMode, null);
            MeasurementEnded(ErrorCode.NoError);
        }

        void Event_Start(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            // Only state 0 raises the start event; other status values are ignored.
            short state = parameters.Read<short>();
            if (state == 0)
            {
                if (EtfPatulousMeasurementStart != null)
                    EtfPatulousMeasurementStart();
            }
        }

        public bool AutoStart { get { return autoRun; } set { autoRun = value; } }
        #endregion
    }
}
