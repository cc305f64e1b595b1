/*
 * Runs a continuous volume test. Start sends TestVolume with a flag of 1 and the test frequency,
 * then registers newVolumeData for VolumeData events. Each event is decoded into phase, volume and
 * a probe status, and the result is passed on through EarVolumeMeasurement. Stop sends TestVolume
 * with a flag of 0 and no frequency. Frequency defaults to 226 Hz and can be set directly or
 * through Start(int).
 */
using System;
using System.IO;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.GeneralHardware.Impedance.Calibration;
using ZenveNo.StandardCommunication;
using MeasurementInterface = ZenveNo.GeneralHardware.Impedance.Calibration.IVolumeTest;
using ZenveNo.GeneralHardware.Auxiliary;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    internal class VolumeTest : MeasurementBase, IVolumeTest
    {
        public int Frequency { get; set; }

        public event VolumeDataDelegate EarVolumeMeasurement = delegate { };
        public event Action<double> PhaseMeasurement = delegate { };

        public VolumeTest(IHardware hardware)
            : base(hardware)
        {
            Frequency = 226;
        }

        /// <summary>
        /// No feature name is reported as supported.
        /// </summary>
        public override bool GetFeatureSupported(string name)
        {
            return false;
        }

        public override Type GetInterfaceType
        {
            get { return typeof(MeasurementInterface); }
        }

        public override int MeasurementId
        {
            get { return 1073872902; }
        }

        /// <summary>
        /// Stores the frequency before calling the base Start, so it is in place when the
        /// TestVolume command reads Frequency as it is built.
        /// </summary>
        public void Start(int frequency)
        {
            Frequency = frequency;
            Start();
        }

        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            Parameters param = new Parameters();
            param.Write((short)1);
            // Written as a 16-bit value, so the frequency must fit in a short.
            param.Write((short)Frequency);
            comm.SendCommand((ushort)Command.TestVolume, ref param);
            // From here on, every VolumeData event on this communication object is routed to
            // newVolumeData.
            comm.SetEventReceiver((ushort)Events.VolumeData, newVolumeData);
        }

        protected override void Stop(IStandardCommunication comm)
        {
            Parameters param = new Parameters();
            param.Write((short)0);
            comm.SendCommand((ushort)Command.TestVolume, ref param);
        }

        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }

        /// <summary>
        /// Reads the event payload in a fixed order: a float phase, a float volume and a 16-bit
        /// device status, so the reads must match the payload layout.
        /// </summary>
        private void newVolumeData(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            // The raw phase is divided by 1000, so a raw 1500 becomes 1.5.
            double phase = parameters.Read<float>() / 1000d;
            double volume = parameters.Read<float>();
            ZenveNo.GeneralHardware.Auxiliary.ProbeStatus probeStatus;
            switch ((ZALNERO.Titan.Common.TitanHardware.ProbeStatus)parameters.ReadUInt16())
            {
                // Samples with an Error or TestEnd status are dropped without raising any event.
                case ZALNERO.Titan.Common.TitanHardware.ProbeStatus.Error:
                case ZALNERO.Titan.Common.TitanHardware.ProbeStatus.TestEnd:
                    return;
                case ZALNERO.Titan.Common.TitanHardware.ProbeStatus.Blocked:
                    probeStatus = ZenveNo.GeneralHardware.Auxiliary.ProbeStatus.ProbeTipBlocked;
                    break;
                // Three device states collapse into the single in-ear status; any status not
                // listed here maps to Unknown and is still reported.
                case ZALNERO.Titan.Common.TitanHardware.ProbeStatus.InEar:
                case ZALNERO.Titan.Common.TitanHardware.ProbeStatus.Testing:
                case ZALNERO.Titan.Common.TitanHardware.ProbeStatus.Seal:
                    probeStatus = ZenveNo.GeneralHardware.Auxiliary.ProbeStatus.ProbeTipInEar;
                    break;
                case ZALNERO.Titan.Common.TitanHardware.ProbeStatus.Pumpleaking:
                    probeStatus = ZenveNo.GeneralHardware.Auxiliary.ProbeStatus.ProbeTipLeaking;
                    break;
                case ZALNERO.Titan.Common.TitanHardware.ProbeStatus.EarWax:
                    probeStatus = ZenveNo.GeneralHardware.Auxiliary.ProbeStatus.ProbeTipCloggged;
                    break;
                default:
                    probeStatus = ZenveNo.GeneralHardware.Auxiliary.ProbeStatus.Unknown;
                    break;
            }
            EarVolumeMeasurement(phase, volume, probeStatus);
        }
    }
}
