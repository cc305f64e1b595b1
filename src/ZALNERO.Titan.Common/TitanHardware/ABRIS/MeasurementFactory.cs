/*
 * Hands out ABR measurement objects and the shared ABR standard for one hardware instance. The
 * standard is parsed once, when the factory is built, and the same instance is returned for every
 * IAbrisStandard request. CreateMeasurement builds a new calibration or impedance test object on
 * each call.
 */
using System;
using ZenveNo.GeneralHardware;
using ZALNERO.Titan.Common.TitanHardware.ABRIS.Calibration;
using ZenveNo.GeneralHardware.ABRIS.Calibration;
using ZenveNo.GeneralHardware.ABRIS;

namespace ZALNERO.Titan.Common.TitanHardware.ABRIS
{
    internal class MeasurementFactory : IMeasurementFactory
    {
        private readonly IHardware hardware;
        private readonly AbrisStandard standard = new AbrisStandard();

        public MeasurementFactory(IHardware hardware)
        {
            this.hardware = hardware;
        }

        #region IMeasurementFactory Members

        public T GetInterface<T>()
        {
            Type type = typeof(T);

            if (type == typeof(IAbrisStandard)) { return (T)(object)standard; }

            // Any other interface yields default(T), which is null for reference types.
            return default(T);
        }

        public T CreateMeasurement<T>()
        {
            Type type = typeof(T);

            if (type == typeof(ITransducerCalibration)) { return (T)(object)new TransducerCalibration(hardware); }
            if (type == typeof(IElectrodeImpedanceTest)) { return (T)(object)new ElectrodeImpedanceTest(hardware); }


            return default(T);
        }

        #endregion
    }
}
