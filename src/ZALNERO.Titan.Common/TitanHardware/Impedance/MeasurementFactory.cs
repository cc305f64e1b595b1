/*
 * Hands out impedance calibration objects by interface type. GetInterface returns the same shared
 * standard and calibration-norms instances on every call, while CreateMeasurement builds a new
 * calibration object bound to the hardware each time.
 */
using ZALNERO.Titan.Common.TitanHardware.Impedance.Calibration;
using System;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
    class MeasurementFactory : ZenveNo.GeneralHardware.IMeasurementFactory
    {
        public MeasurementFactory(ZALNERO.Titan.Common.TitanHardware.IHardware hardware)
        {
            this.hardware = hardware; 
        }

        #region IMeasurementFactory Members

        public T GetInterface<T>()
        {
            Type t = typeof(T);

            // Types are compared exactly, so asking for a derived or concrete type returns
            // default(T), which is null for reference types.
            if (t == typeof(ZenveNo.GeneralHardware.Impedance.Calibration.IImpedanceStandard))
            {
                return (T)(object) standard;
            }
            else if (t == typeof(ZenveNo.GeneralHardware.Impedance.Calibration.ICalibrationNorms))
            {
                return (T)(object) calibrationNorms;
            }
            else
                return default(T);
        }


        public T CreateMeasurement<T>()
        {
            // Return true instance of T.
            Type t = typeof(T);

            if (t == typeof(ZenveNo.GeneralHardware.Impedance.Calibration.IProbeSpeakerCalibration))
            {
                return (T)(object)new ProbeSpeakerCalibration(hardware);
            }
            else if (t == typeof(ZenveNo.GeneralHardware.Impedance.Calibration.ITransducerCalibration))
            {
                return (T)(object)new TransducerCalibration(hardware);
            }
            else
                return default(T);
        }

        #endregion

        private readonly ZALNERO.Titan.Common.TitanHardware.IHardware hardware;
        /// <summary>
        /// Created once per factory and shared by every GetInterface call; the norms come from the
        /// CalibrationNorms singleton instance.
        /// </summary>
        private readonly ImpedanceStandard standard = new ImpedanceStandard();
        private readonly ZenveNo.GeneralHardware.Impedance.Calibration.ICalibrationNorms calibrationNorms = ZALNERO.Titan.Common.TitanHardware.Calibration.CalibrationNorms.Instance;
    }
}
