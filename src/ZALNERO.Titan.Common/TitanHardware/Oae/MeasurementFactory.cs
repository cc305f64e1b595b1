/*
 * Hands out OAE objects by requested interface type. GetInterface returns shared instances: the
 * one DPOAE standard held by this factory and the calibration norms singleton. CreateMeasurement
 * builds a new transducer calibration, DP-gram or DP I/O measurement on each call, each bound to
 * the hardware given to the constructor.
 */
using System;

namespace ZALNERO.Titan.Common.TitanHardware.Oae
{
    internal class MeasurementFactory : ZenveNo.GeneralHardware.IMeasurementFactory
    {
        private readonly IHardware hardware;
        private readonly DpoaeStandard standard = new DpoaeStandard();
        private readonly ZenveNo.GeneralHardware.OAE.Calibration.ICalibrationNorms calibrationNorms = ZALNERO.Titan.Common.TitanHardware.Calibration.CalibrationNorms.Instance;

        public MeasurementFactory(IHardware hardware)
        {
            this.hardware = hardware;
        }

        #region IMeasurementFactory Members

        public T GetInterface<T>()
        {
            Type t = typeof(T);
            if (t == typeof(ZenveNo.GeneralHardware.OAE.Calibration.IDpoaeStandard))
                return (T)(object)standard;
            if (t == typeof(ZenveNo.GeneralHardware.OAE.Calibration.ICalibrationNorms))
                return (T)(object)calibrationNorms;
            // Any other type gives default(T), which is null for interface types.
            return default(T);
        }

        public T CreateMeasurement<T>()
        {
            Type t = typeof(T);

            if (t == typeof(ZenveNo.GeneralHardware.OAE.Calibration.ITransducerCalibration))
                return (T)(object)new Calibration.TransducerCalibration(hardware);

            if (typeof(T) == typeof(ZenveNo.GeneralHardware.OAE.IDpGramMeasurement))
                return (T)(Object)new DpGramMeasurement(hardware);
                
            if (typeof(T) == typeof(ZenveNo.GeneralHardware.OAE.IDpIoMeasurement))
                return (T)(Object)new DpIoMeasurement(hardware);

            return default(T);
        }

        #endregion
    }
}
