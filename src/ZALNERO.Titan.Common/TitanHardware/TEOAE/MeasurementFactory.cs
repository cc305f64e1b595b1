/*
 * Builds measurement objects for the given hardware. Only ITeoaeCalibration is recognized, and any
 * other type, like every GetInterface call, yields default(T).
 */
namespace ZALNERO.Titan.Common.TitanHardware.TEOAE
{
	using System;
	using ZenveNo.GeneralHardware;
	using ZenveNo.GeneralHardware.TEOAE.Calibration;
	using ZALNERO.Titan.Common.TitanHardware.TEOAE.Calibration;

	internal class MeasurementFactory : IMeasurementFactory
	{
		private readonly GenericHardware hardware;

		public MeasurementFactory(GenericHardware hardware)
		{
			this.hardware = hardware;
		}

		public T GetInterface<T>()
		{
			return default(T);
		}

		public T CreateMeasurement<T>()
		{
			Type t = typeof(T);
			if (t == typeof(ITeoaeCalibration))
				return (T)(object)new TeoaeCalibration(hardware);
			return default(T);
		}
	}
}
