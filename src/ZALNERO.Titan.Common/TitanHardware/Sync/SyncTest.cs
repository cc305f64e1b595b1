/*
 * Holds one test's id and the number of measurements the device data carries for it. The
 * measurement objects must be supplied through SetHardwareMeasurements before ProcessHardwareData,
 * which hands them and the reader to the device for decoding.
 */
using System;
using System.IO;
using ZenveNo.GeneralHardware.DeviceSync;
using ZenveNo.GeneralHardware;

namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
    internal class SyncTest : ITestData
	{
		private int testId;
        private Stream dataStream = new MemoryStream();

        private int measurementCount;
        private IMeasurement[] measurements;
        
        public SyncTest(int id, int measurementCount)
        {
            this.testId = id;
            this.measurementCount = measurementCount;
        }

        public void ProcessHardwareData(DeviceSync device, BinaryReader reader)
        {
            device.ProcessHardwareData(reader, measurements);
        }

        #region ITestData Members

        public int TestId { get { return testId; } }

		public int HardwareMeasurementsCount { get { return measurementCount; } }

        public void SetHardwareMeasurements(params IMeasurement[] measurements)
        {
            // The count must match exactly: with a measurementCount of 3, passing two measurements
            // throws.
            if (measurementCount != measurements.Length) 
                throw new ArgumentException(string.Format("Invalid number of measurements, {0} excepted, got {1}", measurementCount, measurements.Length));
            this.measurements = measurements;
        }

        #endregion
    }
}
