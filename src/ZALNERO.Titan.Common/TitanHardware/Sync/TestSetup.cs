/*
 * Holds a test's measurement list for writing a setup to the device; WriteSetup passes the list to
 * the device, which writes into the given stream.
 */
using System.IO;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.DeviceSync;

namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
	internal class TestSetup :
		ITestSetup
	{
		private int id;
		private Stream setupStream = new MemoryStream();
        /// <summary>
        /// Starts empty, so MeasurementsCount is 0 and WriteSetup passes an empty array until
        /// measurements are set; SetHardwareMeasurements makes no count check.
        /// </summary>
        private IMeasurement[] measurements = new IMeasurement[0];

		public TestSetup(int id)
		{
			this.id = id;
		}

        public Stream SetupStream { get { return setupStream; } }

        public int MeasurementsCount { get { return measurements.Length; } }

		public void WriteSetup(DeviceSync device, Stream stream)
		{
			device.WriteSetup(stream, measurements);
		}


        #region ITestSetup Members

        public int Id { get { return id; } }

        public void SetHardwareMeasurements(params IMeasurement[] measurements)
        {
            this.measurements = measurements;
        }

        #endregion
    }
}
