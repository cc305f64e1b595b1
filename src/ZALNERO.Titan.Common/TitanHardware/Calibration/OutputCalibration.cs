/*
 * Runs the output attenuator calibration as a measurement, using the SetAttenuatorCalibration
 * command with channel, level, offset, gain and distortion DAC value. Start turns calibration on,
 * reads the device's current offset, gain and distortion back, and replaces implausible ones with
 * defaults. After that, each property setter resends the full set through UpdateValues while a
 * connection is held. Stop sends the same layout with the on flags cleared and drops the
 * connection, after which setters only store values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.HardwareCalibration;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration {
    internal class OutputCalibration : MeasurementBase, IOutputCalibration {
        /// <summary>
        /// Set by Start and cleared by Stop. UpdateValues sends only while it is non-null.
        /// </summary>
        private IStandardCommunication comm;
        private int channel;
        private int level;
        private short offset;
        private float gain;
        private bool extendedRangeOn;
        private short distortionDacValue;

        public OutputCalibration(IHardware hardware)
            : base(hardware) {
            this.channel = 0;
            this.level = 0;
            // Extended range on matches the default level 0, since only level -20 turns it off.
            this.extendedRangeOn = true;
        }

        public int ChannelCount
        {
            get { return 2; }
        }

        public int Channel {
            get { return channel; }
            set {
                if (channel != value) {
                    channel = value;
                    // running comes from MeasurementBase. A new channel takes effect only by
                    // stopping and starting again.
                    if (running) {
                        Stop();
                        Start();
                    }
                }
            }
        }
        
        public int Level {
            get { return level; }
            set {
                // -20 is a special value: it is sent as level 0 with extended range off. Any other
                // level turns extended range back on.
                if (value == -20) {
                    level = 0;
                    extendedRangeOn = false;
                } else {
                    level = value;
                    extendedRangeOn = true;
                }
                UpdateValues();
            }
        }

        public short Offset {
            get { return offset; }
            set {
                offset = value;
                UpdateValues();
            }
        }

        public float Gain {
            get { return gain; }
            set {
                gain = value;
                UpdateValues();
            }
        }

        public short Thd {
		    get { return distortionDacValue; }
            set {
                distortionDacValue = value;
                UpdateValues();
            }
	    }

        public IEnumerable<short> OffsetLimits
        {
            get { throw new NotSupportedException(); }
        }

        public IEnumerable<float> GainLimits
        {
            get { throw new NotSupportedException(); }
        }
      
        public IEnumerable<short> ThdLimits
        {
            get { throw new NotSupportedException(); }
        }

        #region AbstractMeasurement implementation
        /// <summary>
        /// Thd is not reported as supported, even though it has a setter.
        /// </summary>
        public override bool GetFeatureSupported(string name) {
            switch (name) {
                case "Level":
                case "Offset":
                case "Gain":
                        return true;
                default:
                    return false;
            }
        }

        public override Type GetInterfaceType {
            get { return typeof(IOutputCalibration); }
        }

        public override int MeasurementId {
            get { return 0x40000002; }
        }
        #endregion

        #region MeasurementBase implementation
        protected override void Start(IStandardCommunication comm, bool commandLogMode) {
            this.comm = comm;
            Parameters parameters = new Parameters();
            parameters.Write((short)this.channel);
            parameters.Write((short)this.level);
            // This third short is 0 here but 1 in UpdateValues. The sixth short is 1 while
            // calibrating and 0 in Stop.
            parameters.Write((short)0);
            parameters.Write(this.offset);
            parameters.Write(this.gain);
            parameters.Write((short)1);
            parameters.Write(this.distortionDacValue);
            parameters.Write(this.extendedRangeOn);
            comm.SendCommand((ushort)Command.SetAttenuatorCalibration, ref parameters);
            // The reply is read from the same buffer after the call: two shorts are skipped, then
            // come offset, gain and distortion DAC value.
            parameters.ReadInt16();
            parameters.ReadInt16();
            offset = parameters.ReadInt16();
            bool changed = false;
            // Offset 0 or -1 becomes 3700, a gain of 0, NaN or infinity becomes -2, and a
            // distortion value outside 0..4096 becomes 2048.
            if (offset == 0 || offset == -1) {
                offset = 3700;
                changed = true;
            }
            gain = parameters.ReadSingle();
            if (gain == 0 || Single.IsNaN(gain) ||Single.IsInfinity(gain)) {
                gain = -2;
                changed = true;
            }
            distortionDacValue = parameters.ReadInt16();
            if (distortionDacValue < 0 || distortionDacValue > 4096) {
                distortionDacValue = 2048;
                changed = true;
            }
            // Replaced defaults are pushed back at once. comm is already set, so UpdateValues
            // sends them if still connected.
            if (changed) {
                UpdateValues();
            }
        }

        protected override void Stop(IStandardCommunication comm) {
            // The command is skipped when not running or disconnected, but comm is cleared either
            // way.
            if (running && comm.Connected) {
                Parameters parameters = new Parameters();
                parameters.Write((short)this.channel);
                parameters.Write((short)this.level);
                parameters.Write((short)0);
                parameters.Write(this.offset);
                parameters.Write(this.gain);
                parameters.Write((short)0);
                parameters.Write(this.distortionDacValue);
                parameters.Write(false);
                comm.SendCommand((ushort)Command.SetAttenuatorCalibration, ref parameters);
            }
            this.comm = null;
        }

        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version) {
            throw new NotSupportedException("The method or operation is not supported.");
        }
        #endregion

        /// <summary>
        /// Sends the full set with both flags at 1 and the current extended-range state. Does
        /// nothing between Stop and the next Start, or while disconnected.
        /// </summary>
        private void UpdateValues() {
            if (comm != null && comm.Connected) {
                Parameters parameters = new Parameters();

                parameters.Write((short)this.channel);
                parameters.Write((short)this.level);
                parameters.Write((short)1);
                parameters.Write(this.offset);
                parameters.Write(this.gain);
                parameters.Write((short)1);
                parameters.Write(this.distortionDacValue);
                parameters.Write(this.extendedRangeOn);
                comm.SendCommand((ushort)Command.SetAttenuatorCalibration, ref parameters);
            }
        }
    }
}
