/*
 * Switches the unit's DSP between calibration firmware and impedance firmware, and writes
 * calibration data to flash. A boot counts as finished when CalibrationSetup raises its probe and
 * shoulder box status event: the handler sets bootDone, and the boot methods poll that flag for up
 * to ten seconds. Save waits on calibrationWritten, which is set by the CalibrationDataSaved event
 * receiver that Connect registers and Disconnect removes. Save therefore needs Connect first;
 * otherwise the wait always lasts the full ten seconds.
 */
namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    using System;
    using System.Diagnostics;
    using System.Threading;
    using ZenveNo.GeneralHardware;
    using ZenveNo.GeneralHardware.Auxiliary;
    using ZenveNo.GeneralHardware.Common.Calibration;
    using ZenveNo.GeneralHardware.Impedance;
    using ZenveNo.StandardCommunication;
    using System.IO;

    internal class CalibrationManager : ICalibrationManager
    {
        #region Fields

        private IHardware hardware;
        private CalibrationSetup calibrationSetup;
        /// <summary>
        /// The boot methods clear this flag just before sending BootDsp, so an earlier status event
        /// is not taken as the new boot. BootDone sets it from the event callback.
        /// </summary>
        private bool bootDone;
        /// <summary>
        /// BootDone also reads this flag to decide whether to send the follow-up flash command.
        /// </summary>
        private bool calibrationModeOn;
        /// <summary>
        /// This is a manual-reset event: it stays signalled until Save resets it at the start of
        /// the next save.
        /// </summary>
        private ManualResetEvent calibrationWritten = new ManualResetEvent(false);

        #endregion

        #region Constructors

        public CalibrationManager(IHardware hardware)
        {
            this.hardware = hardware;
            calibrationSetup = new CalibrationSetup(hardware);
            // Every status change is treated as boot completion, whatever the probe and shoulder
            // box flags say.
            calibrationSetup.ProbeShoulderBoxStatusChanged +=new ProbeShoulderBoxStatusChangedDelegate(BootDone);
        }
        #endregion

        #region ICalibrationManager Members

        public CalibrationSetup CalibrationSetup
        {
            get { return calibrationSetup; }
        }

        public void Connect()
        {
            // The setup is loaded before the saved-event receiver is registered.
            calibrationSetup.Load();

            hardware.Communication.SetEventReceiver((ushort)Events.CalibrationDataSaved,
                new NewEventDelegate(CalibrationDataSaved));
        }

        public void Disconnect()
        {
            hardware.Communication.RemoveEventReceiver((ushort)Events.CalibrationDataSaved);
        }


        /// <summary>
        /// The flag is stored before the connection-type check, so BootDone acts on it even when no
        /// boot is sent.
        /// </summary>
        public void SetCalibrationMode(bool calibrationModeOn)
        {
            this.calibrationModeOn = calibrationModeOn;

            IGeneralHardware generalHardware = hardware as IGeneralHardware;

            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            // Hardware that is not IGeneralHardware is always rebooted. If the boot is not seen
            // within ten seconds, DspNotBootedException is thrown.
            if (generalHardware != null)
            {
                // Over USB the flag is stored but the DSP is not rebooted; the simulated hardware
                // has no DSP to reboot (its IBoot only records the group).
                if (generalHardware.ConnectionType == ConnectionType.Usb ||
                    generalHardware.ConnectionType == ConnectionType.Simulated)
                {
                    return;
                }
            }

            if (calibrationModeOn)
            {
                BootDspForCalibration();
            }
            else
            {
                BootDspForImp();
            }
            stopWatch.Stop();
        }

        public void Import(System.Xml.XmlElement root, ImportExportOption options)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public System.Xml.XmlDocument Export(ImportExportOption options)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Export(System.Xml.XmlElement target, ImportExportOption options)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// The unit is told to reload its calibration data first, so that the setup reads the
        /// reloaded values.
        /// </summary>
        public void Reload()
        {
            ZenveNo.StandardCommunication.Parameters parameters = new Parameters();

            hardware.Communication.SendCommand((UInt16)Command.ReloadCalibrationData, ref parameters);

            calibrationSetup.Load();
        }

        public void Save()
        {
            // Any flags left from an earlier save are cleared. CalibrationDataSaved only adds
            // flags with |=.
            ErrorCodeSave = ErrorCodeSave.None;

            // The reset must happen before the flash command is sent. Otherwise the signal from a
            // previous save would end the wait at once.
            calibrationWritten.Reset();

            ZenveNo.StandardCommunication.Parameters parameters = new Parameters();
            parameters.Write(TitanHardware.WriteRawDate(DateTime.Now));
            hardware.Communication.SendCommand((UInt16)Command.SetTimeOfCalibration, ref parameters);

            parameters.Clear();
            parameters.Write((Int16)0);
            parameters.Write((Int16)1);
            // The (0, 1) pair starts the flash write. The (1, 0) pair sent after the wait is the
            // same pair the boot path sends after a calibration boot.
            hardware.Communication.SendCommand((UInt16)Command.LoadFlashWithCalibDataFromDSP, ref parameters);

            // The result of WaitOne is ignored. If no saved event arrives within ten seconds, Save
            // goes on and throws only if an error flag was already set.
            calibrationWritten.WaitOne(10000, false);

            parameters.Clear();
            parameters.Write((Int16)1);
            parameters.Write((Int16)0);
            hardware.Communication.SendCommand((UInt16)Command.LoadFlashWithCalibDataFromDSP, ref parameters);

            if (ErrorCodeSave != ErrorCodeSave.None)
            {
                throw new IOException("Error saving data: " + ErrorCodeSave.ToString());
            }
        }

        public ErrorCodeSave ErrorCodeSave
        {
            get;
            set;
        }

        public CalibrationLoadFailed CalibrationLoadFailed
        {
            get;
            set;
        }

        public event ExternalDataSaveDelegate ExternalDataSave;

        #endregion

        #region Private methods

        private void BootDspForCalibration()
        {
            calibrationSetup.BootedWithCalibrationFirmware();

            // Boot completion is polled every millisecond for up to ten seconds.
            bootDone = false;
            // Boot DSP with calibration firmware
            Parameters parameters = new Parameters();
            parameters.Write((byte)BootProgram.Calibration);

            hardware.Communication.SendCommand((UInt16)Command.BootDsp, ref parameters);

            DateTime timeout = DateTime.Now.AddSeconds(10);
            while ((!bootDone) && (timeout > DateTime.Now))
            {
                Thread.Sleep(1);
            }

            if (!bootDone)
            {
                throw new DspNotBootedException("Calibration Mode");
            }

            parameters.Clear();
            parameters = new Parameters();
            parameters.Write((Int16)1);
            parameters.Write((Int16)0);
            // In calibration mode, BootDone also sends this command from the event callback, so
            // the unit receives it twice.
            hardware.Communication.SendCommand((UInt16)Command.LoadFlashWithCalibDataFromDSP, ref parameters);
        }

        private void BootDspForImp()
        {
            calibrationSetup.BootedWithImpFirmware();

            bootDone = false;
            // Boot DSP with IMP firmware
            Parameters parameters = new Parameters();
            parameters.Write((byte)BootProgram.Impedance);
            hardware.Communication.SendCommand((UInt16)Command.BootDsp, ref parameters);

            DateTime timeout = DateTime.Now.AddSeconds(10);
            while ((!bootDone) && (timeout > DateTime.Now))
            {
                Thread.Sleep(1);
            }

            if (!bootDone)
            {
                throw new DspNotBootedException("Imp Mode");
            }
        }

        /// <summary>
        /// The probe and shoulder box arguments are ignored. CalibrationSetup keeps its own status,
        /// which CalibrationDataSaved reads.
        /// </summary>
        private void BootDone(bool probeStatusOn, bool shoulderBoxStatusOn)
        {
            bootDone = true;

            if (calibrationModeOn)
            {
                Parameters parameters = new Parameters();
                parameters.Write((Int16)1);
                parameters.Write((Int16)0);

                hardware.Communication.SendCommand((UInt16)Command.LoadFlashWithCalibDataFromDSP, ref parameters);
            }
        }

        /// <summary>
        /// The event data holds four Int16 values in this order: overall result, shoulder box code,
        /// probe code and cable code. The event is always set at the end, whether or not an error
        /// was found, which releases the wait in Save.
        /// </summary>
        private void CalibrationDataSaved(UInt16 command, Parameters parameters, System.IO.Stream data,
            int dataLength)
        {
            short result = parameters.ReadInt16();

            short shoulderBoxErrorCode = parameters.ReadInt16();
            short probeErrorCode = parameters.ReadInt16();

            short cableErrorCode = parameters.ReadInt16();

            // The unit codes are checked only when the result is nonzero. An error is counted only
            // for a unit that is present: the probe and shoulder box by their status flags, the
            // cable unless its type is Disconnected, Unknown or ProbeOnly. For example, result 1
            // with the shoulder box on and code 3, and a cable code of 2 with type ProbeOnly,
            // gives only ShoulderBox.
            if (result != 0)
            {
                if (calibrationSetup.ProbeStatusOn)
                {
                    if (probeErrorCode != 0)
                    {
                        ErrorCodeSave |= ErrorCodeSave.Probe;
                    }
                }

                if (calibrationSetup.ShoulderBoxStatusOn)
                {
                    if (shoulderBoxErrorCode != 0)
                    {
                        ErrorCodeSave |= ErrorCodeSave.ShoulderBox;
                    }
                }

                if (cableErrorCode != 0)
                {
                    switch (calibrationSetup.CableType)
                    {
                        case CableType.Disconnected:
                        case CableType.Unknown:
                        case CableType.ProbeOnly:
                            break;

                        default:
                            ErrorCodeSave |= ErrorCodeSave.Cable;
                            break;
                    }
                }
            }

            calibrationWritten.Set();
        }
        #endregion
    }
}
