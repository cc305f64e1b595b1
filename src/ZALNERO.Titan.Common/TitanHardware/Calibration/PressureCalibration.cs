/*
 * Runs a one-shot pressure calibration check on the device. Start sends the selected sensor and
 * target pressure, reads the three sensor readings back from the reply, and reports the relevant
 * ones through PressureCalibrationResult. Each reported reading is checked against a fixed raw
 * window for that pressure, and the measurement ends with PressureNotConfirmed if a checked
 * reading falls outside it, else NoError. SensorType and CalibrationPressure must be set before
 * Start, since both go into the command. The whole exchange happens inside Start, so Stop does
 * nothing and streamed hardware data is not handled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.GeneralHardware.Impedance.Calibration;
using ZenveNo.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration {
    internal class PressureCalibration : MeasurementBase, IPressureCalibration {
        /// <summary>
        /// Starts at 0, a value the setter also accepts, so Start works even if the pressure is
        /// never set.
        /// </summary>
        private int calibrationPressure;

        public PressureCalibration(IHardware hardware)
            : base(hardware) {
        }

        /// <summary>
        /// AllSensors reads all three sensors in one pass.
        /// </summary>
        public IEnumerable<SensorType> SupportedSensors {
            get { return new[] { SensorType.PressSensorRightEar, SensorType.PressSensorLeftEar, SensorType.Fo35Sensor, SensorType.AllSensors }; }
        }

        public SensorType SensorType {
            get;
            set;
        }

        public int CalibrationPressure {
            get {
                return calibrationPressure;
            }
            set {
                // Only 0 and -200 are accepted, matching the two ranges in IsOutsideRange.
                if (value == 0 || value == -200) {
                    calibrationPressure = value;
                    return;
                }
                // The throw comes before any store, so a rejected value leaves the previous
                // pressure in place.
                throw new ArgumentOutOfRangeException("value", "CalibrationPressure must be 0 or -200");
            }
        }

        public event Action<SensorType, double> PressureCalibrationResult;

        #region AbstractMeasurement implementation
        /// <summary>
        /// Names must match exactly, with case. The two accepted pressure values count as features
        /// alongside the two setting names.
        /// </summary>
        public override bool GetFeatureSupported(string name) {
            switch (name) {
                case "SensorType":
                case "CalibrationPressure":
                case "0":
                case "-200":
                        return true;
                default:
                    return false;
            }
        }

        public override Type GetInterfaceType {
            get { return typeof(IPressureCalibration); }
        }

        public override int MeasurementId {
            get { return 0x40020003; }
        }
        #endregion

        protected override void Start(IStandardCommunication comm, bool commandLogMode) {
            Parameters parameters = new Parameters();
            parameters.Write((short)SensorType);
            // The target pressure goes as a signed short, so -200 is sent as a negative value.
            parameters.Write((short)calibrationPressure);
            // The reply is written back into parameters, which is why the reads below use the same
            // object.
            comm.SendCommand((ushort)Command.SetPressureCalibration, ref parameters);

            // The reply holds two skipped shorts, then right ear, left ear and Fo35 readings in
            // that order.
            parameters.ReadInt16();
            parameters.ReadInt16();
            short p1 = parameters.ReadInt16();
            short p2 = parameters.ReadInt16();
            short p3 = parameters.ReadInt16();
            // Without a subscriber no range check runs, and the measurement always ends with
            // NoError.
            if (PressureCalibrationResult != null) {
                // A SensorType outside these four cases reports nothing and falls through to
                // NoError.
                switch (SensorType) {
                    case SensorType.PressSensorRightEar:
                        // The reading is reported before the check, so listeners receive it even
                        // when the calibration then fails.
                        PressureCalibrationResult(SensorType, p1);
                        if (IsOutsideRange(calibrationPressure, p1)) {
                            MeasurementEnded(ErrorCode.PressureNotConfirmed);
                            return;
                        }
                        break;
                    case SensorType.PressSensorLeftEar:
                        PressureCalibrationResult(SensorType, p2);
                        if (IsOutsideRange(calibrationPressure, p2)) {
                            MeasurementEnded(ErrorCode.PressureNotConfirmed);
                            return;
                        }
                        break;
                    case SensorType.Fo35Sensor:
                        PressureCalibrationResult(SensorType, p3);
                        if (IsOutsideRange(calibrationPressure, p3)) {
                            MeasurementEnded(ErrorCode.PressureNotConfirmed);
                            return;
                        }
                        break;
                    case SensorType.AllSensors:
                        // All three readings are reported before the combined check, whatever its
                        // outcome.
                        PressureCalibrationResult(SensorType.PressSensorRightEar, p1);
                        PressureCalibrationResult(SensorType.PressSensorLeftEar, p2);
                        PressureCalibrationResult(SensorType.Fo35Sensor, p3);
                        // Fails if any one of the three sensors is out of range.
                        if (IsOutsideRange(calibrationPressure, p1, p2, p3)) {
                            MeasurementEnded(ErrorCode.PressureNotConfirmed);
                            return;
                        }
                        break;
                }
            }
            MeasurementEnded(ErrorCode.NoError);
        }

        /// <summary>
        /// Nothing is left running to stop, because the command and its reply complete inside
        /// Start.
        /// </summary>
        protected override void Stop(IStandardCommunication comm) {
        }

        /// <summary>
        /// Readings come from the command reply read in Start, not through this path.
        /// </summary>
        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version) {
            throw new NotSupportedException("The method or operation is not supported.");
        }

        /// <summary>
        /// Accepted raw windows are 2000..2400 at 0 and 1800..2200 at -200, inclusive. Any other
        /// pressure counts as out of range.
        /// </summary>
        private static bool IsOutsideRange(int calibrationPressure, params short[] values) {
            switch (calibrationPressure) {
                case 0:
                    // For example, at pressure 0 with AllSensors readings 2100, 2450 and 2300, the
                    // reading 2450 is above 2400, so Any returns true and the measurement fails.
                    return values.Any(value => value < 2000 || value > 2400);
                case -200:
                    // A reading of 2300 passes at pressure 0 but fails here, because it is above
                    // 2200.
                    return values.Any(value => value < 1800 || value > 2200);
                default:
                    return true;
            }
        }
    }
}
