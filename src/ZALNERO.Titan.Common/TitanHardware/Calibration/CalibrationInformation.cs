/*
 * Reports when the unit was last calibrated by asking it for three stored timestamps and keeping
 * the earliest usable one. The next calibration date is either a value set through the property or
 * one year after that result. The calibration contact is only held in memory and is never sent to
 * or read from the unit.
 */
namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    using System;
    using ZenveNo.GeneralHardware.HardwareCalibration;
    using ZenveNo.StandardCommunication;

    internal class CalibrationInformation : ICalibrationInformation
    {
        private IHardware hardware;

        public CalibrationInformation(IHardware hardware)
        {
            this.hardware = hardware;
        }

        #region ICalibrationInformation Members

        public DateTime LastCalibrationDate
        {
            get 
            {
                // Every read of this property sends a new command; nothing is cached.
                Parameters parameters = new Parameters();
                hardware.Communication.SendCommand((UInt16)Command.GetTimeOfCalibration, ref parameters);

                // This fallback date is returned if the first timestamp cannot be read or decoded.
                // Each try block swallows any exception, so a short reply simply leaves the date
                // as it is.
                DateTime calibrationDate = new DateTime(1980, 1, 1);

                try
                {
                    DateTime correctElectricalCalibrationDate = TitanHardware.ReadRawDate(parameters.Read<UInt32>());
                    calibrationDate = correctElectricalCalibrationDate;
                }
                catch (Exception)
                {
                }

                try
                {
                    DateTime correctProbeCalibrationDate = TitanHardware.ReadRawDate(parameters.Read<UInt32>());
                    // A later timestamp replaces the date only if it is earlier and its year is
                    // after 2000. For example, 2021-05-10, then 2020-11-02, then a shoulder box
                    // date in 1999 gives 2020-11-02. If the first read failed, the date stays at
                    // 1980, because no date after 2000 is earlier than that.
                    if ((correctProbeCalibrationDate < calibrationDate) && (correctProbeCalibrationDate.Year > 2000))
                    {
                        calibrationDate = correctProbeCalibrationDate;
                    }

                }
                catch (Exception)
                {
                }

                try
                {
                    // This is the third 32-bit value in the reply. It is read after the first two
                    // even if either of them failed to decode.
                    DateTime shoulderBoxCalibrationDate = TitanHardware.ReadRawDate(parameters.Read<UInt32>());

                    if ((shoulderBoxCalibrationDate < calibrationDate) && (shoulderBoxCalibrationDate.Year > 2000))
                    {
                        calibrationDate = shoulderBoxCalibrationDate;
                    }
                }
                catch (Exception)
                {
                }

                return calibrationDate;
            }
        }

        public DateTime NextCalibrationDate
        {
            get
            {
                // Unless one was set: one year after the last calibration. AddYears moves a leap
                // day to the 28th of February. Every read queries the unit again.
                return nextCalibrationDate ?? LastCalibrationDate.AddYears(1);
            }
            set
            {
                nextCalibrationDate = value;
            }
        }

        /// <summary>
        /// This stays null until the setter runs. After that, the stored value is returned and
        /// LastCalibrationDate is no longer queried.
        /// </summary>
        private DateTime? nextCalibrationDate;

        /// <summary>
        /// The default is an empty string, not null.
        /// </summary>
        public string CalibrationContact { get; set; } = "";
        #endregion
    }
}
