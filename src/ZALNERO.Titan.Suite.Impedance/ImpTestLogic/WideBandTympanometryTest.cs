/*
 * Runs a wideband tympanometry measurement on the hardware and gathers its results into the
 * current test data. RunTest adds a new result matrix for the current ear, writes the settings
 * into the hardware measurement and starts it. The hardware then raises events, and the handlers
 * fill the last result matrix with pressure points, tympanogram values for each frequency, ear
 * volume, raw clicks and calibration clicks, taking one shared lock for each write. When the
 * measurement ends without error the data are smoothed, the observer is told the test is done, and
 * under a research licence the curves are written to a text file. SetTestSettings has to come
 * before InitTest, InitHardwareMeasurements and SetTestData, because they read the stored
 * settings, and RunTest reads the settings that SetTestData handed to the test data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using ZALNERO.Titan.Suite.Impedance.Properties;
using ZenveNo.GeneralHardware.Impedance.WBT;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.GeneralHardware;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZenveNo.StandardCommunication;
using System.Globalization;
using Resources = ZALNERO.Titan.Suite.Impedance.Properties.Resources;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// This class implements the wideband tympanometry test. Apart from well known methods
    /// (InitTest(), CreateMeasurement(), RunTest(), Stop(), SetTestSettings(TestSettings ts), 
    /// SetTestData(TestData td)(, ToString()) class contains event handlers methods for all 
    /// wide band tympanometry delegates.
    /// </summary>
    public class WideBandTympanometryTest : Test
    {
        /// <summary>
        /// Object that enables interaction with wideband tympanometry measurement
        /// </summary>
        private IWideBandTympMeasurement hwMeas;

        /// <summary>
        /// WbtSettings for this wbt test
        /// </summary>
        private WideBandTympanometrySettings testSettings;
        /// <summary>
        /// When true, hwMeas_NewMeasurement still stores each pressure point but skips the observer
        /// refresh. Nothing shown here sets it, so it keeps its default of false.
        /// </summary>
        private bool suspendUpdate;
        /// <summary>
        /// Shared by every handler that writes to the last result matrix, and by SetTestData and
        /// Stop. Hardware events therefore never interleave with each other or with a swap of the
        /// test data.
        /// </summary>
        private object lockObject = new object();
        /// <summary>
        /// Class constructor
        /// </summary>
        public WideBandTympanometryTest()
        {
            // The type tag is fixed at construction, so it is set before the base class or the
            // observer asks for it.
            this.testType = TestType.WideBandTympanometry;
        }

        /// <summary>
        /// Initializes the test.
        /// </summary>
        public override void InitTest()
        {
            // The order matters: InitMeasurement returns at once while hwMeas is null, and only
            // CreateMeasurement assigns hwMeas. Without hardware both calls do nothing.
            this.CreateMeasurement();
            this.InitMeasurement();
        }


        /// <summary>
        /// Initializes test parameters
        /// </summary>
        private void InitMeasurement()
        {
            //Common

            if (hwMeas == null) return;
            // The normative box limits always come from the 226 Hz normative settings, whatever
            // tympanometry frequency is selected below.
            this.hwMeas.MaxComplianceNormBox = testSettings.NormativeBoxSettings226Hz.NormativeBoxMaxVolume;
            this.hwMeas.MaxPressureNormBox = testSettings.NormativeBoxSettings226Hz.NormativeBoxMaxPressure;
            this.hwMeas.MinComplianceNormBox = testSettings.NormativeBoxSettings226Hz.NormativeBoxMinVolume;
            this.hwMeas.MinPressureNormBox = testSettings.NormativeBoxSettings226Hz.NormativeBoxMinPRessure;
            // The fixed 1/24 octave resolution matches the resolution of 24 that RunTest uses to
            // size the frequency axis of the result matrix, so the two must change together.
            this.hwMeas.OctaveResolution = OctaveResolution.OctaveFraction24;
            this.hwMeas.PostMeasurementPressure = 0;
            this.hwMeas.PostMeasurementpressureMode = PostMeasurementPressureMode.Leave;
            // The pump speed and the frequency go through the converters below. A value the
            // converters do not know falls back to Slow or to the first tympanometry frequency.
            this.hwMeas.PumpSpeed = ConvertPumpSpeed(testSettings.PumpSpeed);
            this.hwMeas.SaveCurve = testSettings.Save3DTCurve;
            this.hwMeas.StartPressure = testSettings.StartPressure;
            this.hwMeas.StopPressure = testSettings.StopPressure;
            this.hwMeas.TympFrequency = ConvertTympFrequency(testSettings.Frequency_First_Tymp);
            // The age category is read again on every call, so a change to the client between runs
            // takes effect. The three youngest categories map to Age0To2 and any other category
            // maps to Age2Up.
            switch (LogicManager.Instance().GetClientAgeCategory())
            {
                case AgeCategory.Neonate0m3m:
                case AgeCategory.Young3m6m:
                case AgeCategory.Infant7m24m:
                    this.hwMeas.ClientAge = ZenveNo.GeneralHardware.Impedance.WBT.Age.Age0To2;
                    break;
                default:
                    this.hwMeas.ClientAge = ZenveNo.GeneralHardware.Impedance.WBT.Age.Age2Up;
                    break;

            }
            // This check overrides the SaveCurve value assigned a few lines earlier. Without the
            // ResearchData licence the curve is never saved, whatever Save3DTCurve says.
            if (LicenseHolder.Instance().HasLicense(TestType.ResearchData))
                this.hwMeas.SaveCurve = testSettings.Save3DTCurve;
            else
                this.hwMeas.SaveCurve = false;
            // The sub-index is reset so that the StartTest, SubTestStart and TestDone calls to the
            // observer all report sub-test 0.
            this.subIndex = 0;
        }


        /// <summery>
        /// Initialize hardware measurement (only if HardwareBridge is used and not in detached mode)
        /// </summery>
        /// <returns> this function returns a list of Hardware Measurements, Null if not HardwareBridge or in detached mode</returns>
        public override List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData)
        {
            // Without hardware this returns null instead of an empty list. Otherwise the list
            // always holds exactly one newly created measurement.
            if (hardware == null) return null;
                List<IMeasurement> measurements = new List<IMeasurement>();
            
                IWideBandTympMeasurement hwMeasWBT;
                // This measurement is separate from hwMeas, and no event handlers are attached to
                // it here, so its events do not reach the handlers in this class.
                hwMeasWBT = hardware.CreateMeasurement<IWideBandTympMeasurement>();
                // The setup mirrors InitMeasurement with two differences: SaveCurve is not set,
                // and AutoStart is taken from the AutoRun setting.
                hwMeasWBT.MaxComplianceNormBox = testSettings.NormativeBoxSettings226Hz.NormativeBoxMaxVolume;
                hwMeasWBT.MaxPressureNormBox = testSettings.NormativeBoxSettings226Hz.NormativeBoxMaxPressure;
                hwMeasWBT.MinComplianceNormBox = testSettings.NormativeBoxSettings226Hz.NormativeBoxMinVolume;
                hwMeasWBT.MinPressureNormBox = testSettings.NormativeBoxSettings226Hz.NormativeBoxMinPRessure;
                hwMeasWBT.OctaveResolution = OctaveResolution.OctaveFraction24;
                hwMeasWBT.PostMeasurementPressure = 0;
                hwMeasWBT.PostMeasurementpressureMode = PostMeasurementPressureMode.Leave;
                hwMeasWBT.PumpSpeed = ConvertPumpSpeed(testSettings.PumpSpeed);
                hwMeasWBT.StartPressure = testSettings.StartPressure;
                hwMeasWBT.StopPressure = testSettings.StopPressure;
                hwMeasWBT.TympFrequency = ConvertTympFrequency(testSettings.Frequency_First_Tymp);
                hwMeasWBT.AutoStart = testSettings.AutoRun;
                switch (LogicManager.Instance().GetClientAgeCategory())
                {
                    case AgeCategory.Neonate0m3m:
                    case AgeCategory.Young3m6m:
                    case AgeCategory.Infant7m24m:
                        hwMeasWBT.ClientAge = ZenveNo.GeneralHardware.Impedance.WBT.Age.Age0To2;
                        break;
                    default:
                        hwMeasWBT.ClientAge = ZenveNo.GeneralHardware.Impedance.WBT.Age.Age2Up;
                        break;

                }
                // The sub-index is reset here as well, so observer calls that follow refer to
                // sub-test 0.
                this.subIndex = 0;
                measurements.Add(hwMeasWBT);
            return measurements;
        }


        /// <summary>
        /// Converts the wide band tymp frequency.
        /// </summary>
        /// <param name="tympFrequency">The tymp frequency.</param>
        /// <returns></returns>
        private WideBandTympFrequency ConvertTympFrequency(WBTSingleTympFrequency tympFrequency)
        {
            // Each fixed frequency maps to one hardware tympanometry frequency. Any value not
            // listed falls through to the same result as WBTF226.
            switch (tympFrequency)
            {
                case WBTSingleTympFrequency.WBTAdultAbsorbance:
                    return WideBandTympFrequency.WBT_TympanometryFrequency2;

                case WBTSingleTympFrequency.WBTF226:
                    return WideBandTympFrequency.WBT_TympanometryFrequency1;

                case WBTSingleTympFrequency.WBTF678:
                    return WideBandTympFrequency.WBT_TympanometryFrequency6;

                case WBTSingleTympFrequency.WBTF800:
                    return WideBandTympFrequency.WBT_TympanometryFrequency8;

                case WBTSingleTympFrequency.WBTF1000:
                    return WideBandTympFrequency.WBT_TympanometryFrequency10;

                case WBTSingleTympFrequency.WBTChildAbsorbance:
                    return WideBandTympFrequency.WBT_TympanometryFrequency11;

                // The resonance choice depends on the client's age at call time. For a client in
                // Infant7m24m it returns the same value as WBTChildAbsorbance, and for an adult it
                // returns the same value as WBTAdultAbsorbance.
                case WBTSingleTympFrequency.ResonanceFrequency:
                    {
                        AgeCategory age = LogicManager.Instance().GetClientAgeCategory();
                        switch (age)
                        {
                            case AgeCategory.Neonate0m3m:
                            case AgeCategory.Young3m6m:
                            case AgeCategory.Infant7m24m:
                                {
                                    return WideBandTympFrequency.WBT_TympanometryFrequency11;
                                }
                            default:
                                {
                                    return WideBandTympFrequency.WBT_TympanometryFrequency2;
                                }
                        }
                    }

                default:
                    return WideBandTympFrequency.WBT_TympanometryFrequency1;
            }
        }

        /// <summary>
        /// Converts the type of the pump speed.
        /// </summary>
        /// <param name="pumpSpeed">The pump speed.</param>
        /// <returns></returns>
        private TympPumpSpeed ConvertPumpSpeed(PumpSpeed pumpSpeed)
        {
            // The four speeds map one to one, with PumpSpeedFast2 becoming Maximum. Any other
            // value falls back to Slow.
            switch (pumpSpeed)
            {
                case PumpSpeed.PumpSpeedSlow:
                    return TympPumpSpeed.Slow;

                case PumpSpeed.PumpSpeedMedium:
                    return TympPumpSpeed.Medium;

                case PumpSpeed.PumpSpeedFast:
                    return TympPumpSpeed.Fast;

                case PumpSpeed.PumpSpeedFast2:
                    return TympPumpSpeed.Maximum;

                default:
                    return TympPumpSpeed.Slow;
            }
        }

        /// <summary>
        /// Create measurement for wide band tymp measurement with delegates
        /// </summary>
        private void CreateMeasurement()
        {
            // Without hardware, hwMeas and measurement keep their previous values, so RunTest and
            // Stop then work with whatever measurement was there before.
            if (hardware == null) return;
            hwMeas = hardware.CreateMeasurement<IWideBandTympMeasurement>();
            // The base-class measurement field points at the same object. RunTest starts it
            // through this field and Stop checks and stops it through this field.
            measurement = hwMeas;
            // Every call creates a new hardware measurement and subscribes all eight handlers to
            // that new object only.
            hwMeas.NewMeasurement += new NewWideBandTympMeasurementDelegate(hwMeas_NewMeasurement);
            hwMeas.NewTympValues += new WideBandTymp3DtValueDelegate(hwMeas_NewTympValues);
            hwMeas.EndMeasurement += new EndMeasurementDelegate(hwMeas_EndMeasurement);
            hwMeas.EarVolume += new TympEarVolumeDelegate(hwMeas_EarVolume);
            hwMeas.ClearData += new ClearWideBandTympData(hwMeas_ClearData);
            hwMeas.NewWBTDataValues += new WideBandTympanometryDataDelegate(hwMeas_NewWBTDataValues);
            hwMeas.NewRawClick += new WideBandTympanometryRawClickDelegate(hwMeas_NewRawClick);
            hwMeas.NewCalibrationClickData += new NewCalibrationClickData(hwMeas_NewCalibrationClickData);
        }

        /// <summary>
        /// handles hwMeas_NewRawClick event
        /// </summary>
        /// <param name="click">raw click</param>
        /// <param name="pressure">sysem pressure</param>
        private void hwMeas_NewRawClick(int[] click, int pressure)
        {
            // Events that arrive before SetTestData has supplied test data are dropped.
            if (testData == null)
                return;
            lock (this.lockObject)
            {
                WideBandTympanometryTestData data = (WideBandTympanometryTestData)testData;
                // Each click is appended, together with its pressure, to the newest result matrix,
                // which is the one RunTest added for this run.
                data.LastResultData().AddRawClick(click, pressure);
            }
        }

        /// <summary>
        /// handles hwMeas_NewCalibrationClickData event
        /// </summary>
        /// <param name="clickData">calibration click</param>
        /// <param name="largeDiameter">large diameter</param>
        /// <param name="longTube">long tube</param>
        /// <param name="tubeDiameter">diameter</param>
        /// <param name="probeSN">serial number</param>
        /// <param name="hwVersion">hw version</param>
        /// <param name="fwVersion">fw version</param>
        private void hwMeas_NewCalibrationClickData(int[] clickData, bool largeDiameter, bool longTube, float tubeDiameter, int probeSN, short hwVersion, short fwVersion)
        {
            if (testData == null)
                return;
            lock (this.lockObject)
            {
                WideBandTympanometryTestData data = (WideBandTympanometryTestData)testData;
                // The probe serial number and the firmware and hardware versions are overwritten
                // by every calibration event, so the last event wins.
                data.LastResultData().ProbeSN = probeSN;
                data.LastResultData().FwVersion = fwVersion;
                data.LastResultData().HwVersion = hwVersion;
                // Only one tube-diameter slot is updated per event, chosen by largeDiameter. The
                // other slot keeps its earlier value.
                if (largeDiameter)
                    data.LastResultData().LargeTubeDiameter = tubeDiameter;
                else
                    data.LastResultData().SmallTubeDiameter = tubeDiameter;

                // Each sample is appended to one of four lists, chosen by the pair (longTube,
                // largeDiameter). SaveResearchData reads these lists back through
                // CalibrationClick(long, large).
                foreach (Int32 i in clickData)
                    data.LastResultData().AddCalibrationClickValue(i, longTube, largeDiameter);
            }
        }

        /// <summary>
        /// Handles event for new data values during measurement
        /// </summary>
        /// <param name="resonanceFrequency">Resonance frequency of maximal absorbance</param>
        /// <param name="earVolume">Equivalent ambient volume, cm^3</param>
        /// <param name="absorbancePeakPressure">Peak pressure of maximal absorbance, daPa</param>
        private void hwMeas_NewWBTDataValues(int resonanceFrequency, double earVolume, int absorbancePeakPressure)
        {
            if (testData == null)
                return;
            lock (this.lockObject)
            {
                WideBandTympanometryTestData data = (WideBandTympanometryTestData)testData;
                // These three scalar results are overwritten each time the event fires, so the
                // matrix keeps the latest values.
                data.LastResultData().EarVolume = earVolume;
                data.LastResultData().ResonanceFrequency = resonanceFrequency;
                data.LastResultData().PeakPressure = absorbancePeakPressure;

                // send neutral tymp data
                if (earSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left)
                    LogicManager.Instance().NeutralTympLeft = absorbancePeakPressure;
                else
                    LogicManager.Instance().NeutralTympRight = absorbancePeakPressure;
            }

        }

        /// <summary>
        /// Handles event for new 3DT data for all frequencies during measurement
        /// </summary>
        /// <param name="data">New wideband tympanometry tympanogram data in 3DT curve format</param>
        void hwMeas_NewTympValues(WideBandTymp3DtValues data)
        {
            if (testData == null)
                return;
            lock (this.lockObject)
            {
                WideBandTympanometryTestData wbtTestData = (WideBandTympanometryTestData)this.testData;
                WideBandTympTestDataMatrix matrix = wbtTestData.LastResultData();

                // Values are sorted into a slot by the frequency tag. The tags 226, 678, 800 and
                // 1000 and the marker 123456 each have a slot, and data with any other tag are
                // ignored. For example, a tag of 800 writes WbtValues800Hz.
                if (data.TympFrequency == 226)
                {
                    // The gradient type comes from the test settings, not from the hardware data.
                    // SaveResearchData later uses it to decide whether to write the pressure
                    // gradient or the volume gradient.
                    matrix.WbtValues226Hz.Gradient = testSettings.Gradient;
                    matrix.WbtValues226Hz.Compliance = data.Compliance;
                    matrix.WbtValues226Hz.VolumeGradient = data.GradientVolume;
                    matrix.WbtValues226Hz.PressureGradient = data.GradientPressure;
                    matrix.WbtValues226Hz.TympPeakPressure = data.PeakPressure;
                }
                else if (data.TympFrequency == 678)
                {
                    matrix.WbtValues678Hz.Gradient = testSettings.Gradient;
                    matrix.WbtValues678Hz.Compliance = data.Compliance;
                    matrix.WbtValues678Hz.VolumeGradient = data.GradientVolume;
                    matrix.WbtValues678Hz.PressureGradient = data.GradientPressure;
                    matrix.WbtValues678Hz.TympPeakPressure = data.PeakPressure;
                }
                else if (data.TympFrequency == 800)
                {
                    matrix.WbtValues800Hz.Gradient = testSettings.Gradient;
                    matrix.WbtValues800Hz.Compliance = data.Compliance;
                    matrix.WbtValues800Hz.VolumeGradient = data.GradientVolume;
                    matrix.WbtValues800Hz.PressureGradient = data.GradientPressure;
                    matrix.WbtValues800Hz.TympPeakPressure = data.PeakPressure;
                }
                else if (data.TympFrequency == 1000)
                {
                    matrix.WbtValues1000Hz.Gradient = testSettings.Gradient;
                    matrix.WbtValues1000Hz.Compliance = data.Compliance;
                    matrix.WbtValues1000Hz.VolumeGradient = data.GradientVolume;
                    matrix.WbtValues1000Hz.PressureGradient = data.GradientPressure;
                    matrix.WbtValues1000Hz.TympPeakPressure = data.PeakPressure;
                }
                else if (data.TympFrequency == 123456)
                {
                    matrix.WbtValuesResonanceFrequency.Gradient = testSettings.Gradient;
                    matrix.WbtValuesResonanceFrequency.Compliance = data.Compliance;
                    matrix.WbtValuesResonanceFrequency.VolumeGradient = data.GradientVolume;
                    matrix.WbtValuesResonanceFrequency.PressureGradient = data.GradientPressure;
                    matrix.WbtValuesResonanceFrequency.TympPeakPressure = data.PeakPressure;
                }
            }
        }

        /// <summary>
        /// Handles event to clear the data
        /// </summary>
        private void hwMeas_ClearData()
        {
            if (testData == null)
                return;
            lock (this.lockObject)
            {
                WideBandTympanometryTestData wbtTestData = (WideBandTympanometryTestData)this.testData;
                // Only the newest result matrix is cleared, and earlier results stay as they were.
                wbtTestData.LastResultData().ClearData();
                // The observer is refreshed while the lock is still held, so it is told about the
                // cleared data before another handler can add new points.
                testObserver.DataReady(0);
            }
        }

        /// <summary>
        /// Handles the event for ear volume during measurement
        /// </summary>
        /// <param name="volume">The volume in cm^3</param>
        private void hwMeas_EarVolume(double volume)
        {
            if (testData == null)
                return;
            lock (this.lockObject)
            {
                WideBandTympanometryTestData data = (WideBandTympanometryTestData)this.testData;
                WideBandTympTestDataMatrix matrix = data.LastResultData();
                // The same EarVolume field is also set by hwMeas_NewWBTDataValues, so the later of
                // the two events decides the stored value.
                matrix.EarVolume = volume;
            }

        }

        /// <summary>
        /// Handles the event for measurement end
        /// </summary>
        /// <param name="errorCode">Measurement error code; zero value means no error</param>
        private void hwMeas_EndMeasurement(int errorCode)
        {
            // A nonzero code is only reported. Smoothing, TestDone and the research-file export
            // run only when the code is zero.
            if (errorCode != 0)
            {
                MessageHandler.Instance().Report(errorCode, null);
            }
            else
            {
                lock (this.lockObject)
                {
                    WideBandTympanometryTestData data = (WideBandTympanometryTestData)this.testData;
                    // Smoothing runs before TestDone, so the observer and the exported file both
                    // see the smoothed data.
                    data.LastResultData().Smooth();
                    this.testObserver.TestDone(testIndex, subIndex);
                    // The file is written while the lock is held, so no late hardware event can
                    // change the matrix during the export.
                    this.SaveResearchData();
                }
            }
        }

        /// <summary>
        /// Handles the event for new data at a single pressure during measurement
        /// </summary>
        /// <param name="data">New wideband tympanometry data for one pressure point</param>
        private void hwMeas_NewMeasurement(WideBandTympSinglePressure data)
        {
            if (testData == null)
                return;
            lock (this.lockObject)
            {
                WideBandTympanometryTestData wbtTestData = (WideBandTympanometryTestData)this.testData;
                // Each event adds one pressure point with the compliance and phase for every
                // tympanometry frequency, the two absorbance curves, and the full absorbance
                // spectrum at that pressure.
                wbtTestData.LastResultData().AddNewData(data.Pressure,
                    data.Compliance226Hz, data.Compliance678Hz, data.Compliance800Hz, data.Compliance1000Hz, data.ComplianceResonanceFrequency,
                    data.Phase226Hz, data.Phase678Hz, data.Phase800Hz, data.Phase1000Hz, data.PhaseResonanceFrequency,
                    data.Absorbance226_2k, data.Absorbance795_2k, data.Frequencies, data.Absorbances, data.BulkData, false);
                // The client's age category is written to the matrix again with every point, so
                // the matrix keeps the category that was current at the last point.
                wbtTestData.LastResultData().AgeCategory = LogicManager.Instance().GetClientAgeCategory();
            }
            // The observer is notified outside the lock. Bulk-data points are stored but do not
            // trigger a refresh, and neither do points that arrive while suspendUpdate is true.
            if (!suspendUpdate && !data.BulkData)
                testObserver.DataReady(0);
        }

        /// <summary>
        /// Writes the newest result as lines of the form name.FIELD = value; with bracketed arrays.
        /// Only EndMeasurement calls it, while holding the lock.
        /// </summary>
        private void SaveResearchData()
        {

            // Both the Save3DTCurve setting and the ResearchData licence are needed. If either is
            // missing, no folder is created and no file is written.
            if (testSettings.Save3DTCurve && LicenseHolder.Instance().HasLicense(TestType.ResearchData))
            {
                String folder = testSettings.SaveDirectory;
                // The save folder is created even when there turns out to be nothing to save.
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);
                WideBandTympanometryTestData data = (WideBandTympanometryTestData)this.testData;
                WideBandTympTestDataMatrix res = data.LastResultData();
                // With no pressure points there is nothing to write. This check also guarantees
                // that records is at least 1, which the array writers below need because they read
                // index records minus one.
                if (res.Pressures.Count == 0)
                    return;

                DateTime dateTime = System.DateTime.Now;
                String month;
                // Each date and time part is padded to two digits. For example, a month of 3
                // becomes "03", while 11 stays "11".
                if (dateTime.Month < 10)
                    month = "0" + dateTime.Month;
                else
                    month = dateTime.Month.ToString();
                String day;
                if (dateTime.Day < 10)
                    day = "0" + dateTime.Day;
                else
                    day = dateTime.Day.ToString();
                String hour;
                if (dateTime.Hour < 10)
                    hour = "0" + dateTime.Hour;
                else
                    hour = dateTime.Hour.ToString();
                String minuteString;
                if (dateTime.Minute < 10)
                    minuteString = "0" + dateTime.Minute;
                else
                    minuteString = dateTime.Minute.ToString();
                String second;
                if (dateTime.Second < 10)
                    second = "0" + dateTime.Second;
                else
                    second = dateTime.Second.ToString();

                // The timestamp is laid out as year_MM_DD__hh_mm_ss. Because the name changes
                // every second, each export gets its own file.
                String sTempFileName = dateTime.Year + "_" + month + "_" + day + "__" + hour + "_" + minuteString + "_" + second;
                sTempFileName = sTempFileName.Replace(":", "_");
                sTempFileName = sTempFileName.Replace("-", "_");
                sTempFileName = sTempFileName.Replace('\\', '_');
                // The same name is the prefix of every field written below and is part of the file
                // name, which becomes File_WB3DT_<timestamp>.m inside the save folder.
                String fileName = "WB3DT_" + sTempFileName;

                // The false argument makes the writer overwrite a file of the same name instead of
                // appending to it. The path is joined with a backslash.
                StreamWriter sw = new StreamWriter(folder + "\\File_" + fileName + ".m", false);
                // Every number is formatted with en-US culture, so a period is always the decimal
                // sign and commas only ever separate array elements, whatever the system locale
                // is.
                CultureInfo ci = new CultureInfo("en-US");

                // The frequency count sets the width of the absorbance matrix and the length of
                // the peak and ambient arrays. The variable is reused later for the lengths of the
                // calibration clicks.
                int records = res.Pressures.Count;
                int absorbanceResolution = res.Frequencies.Count;
                Object softwareVersion;
                try
                {
                    // If the key is missing, OpenSubKey returns null and GetValue throws. That,
                    // like any other failure here, is caught and the version is written as
                    // "Debug".
                    Microsoft.Win32.RegistryKey kSubKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                      String.Format("SOFTWARE\\ZALNERO\\{0}\\", ImpCommon.ImpConstants.SuiteName));
                    softwareVersion = kSubKey.GetValue("InstallVersion");
                }
                catch
                {
                    softwareVersion = "Debug";
                }
                sw.WriteLine(fileName + ".SOFTWARE_VERSION = " + "'" + softwareVersion.ToString() + "';");
                // The client's birth date and age are read from LogicManager when the file is
                // saved, not when the measurement was taken.
                Age age = LogicManager.Instance().GetClientAge();
                sw.WriteLine(fileName + ".CLIENT_BIRTH_YEAR = " + age.DateOfBirth.Year.ToString() + ";");
                sw.WriteLine(fileName + ".CLIENT_BIRTH_MONTH = " + age.DateOfBirth.Month.ToString() + ";");
                sw.WriteLine(fileName + ".CLIENT_BIRTH_DAY = " + age.DateOfBirth.Day.ToString() + ";");
                sw.WriteLine(fileName + ".CLIENT_AGE_YEAR = " + age.Year.ToString() + ";");
                sw.WriteLine(fileName + ".CLIENT_AGE_MONTH = " + age.Month.ToString() + ";");
                sw.WriteLine(fileName + ".CLIENT_AGE_DAY = " + age.Day.ToString() + ";");
                sw.WriteLine(fileName + ".SELECTED_AGE_CATEGORY = " + "'" + LogicManager.Instance().GetClientAgeCategory().ToString() + "';");
                sw.WriteLine(fileName + ".EAR_SIDE = " + "'" + res.EarSide.ToString() + "';");
                // Every one-dimensional array is written the same way: the first count minus one
                // values, each followed by a comma, then the last value and the closing bracket.
                // So every array must hold at least one value.
                sw.Write(fileName + ".PRESSURE = [");
                for (int i = 0; i < records - 1; i++)
                {
                    sw.Write(res.Pressures[i].ToString(ci) + ", ");
                }
                sw.Write(res.Pressures[records - 1].ToString(ci) + "];\n");


                sw.Write(fileName + ".FREQ = [");
                // The frequency list has to hold at least one value here, because its last element
                // is read at index count minus one.
                for (int i = 0; i < absorbanceResolution - 1; i++)
                {
                    sw.Write(res.Frequencies[i].ToString("F2", ci) + ", ");
                }
                sw.Write(res.Frequencies[absorbanceResolution - 1].ToString("F2", ci) + "];\n");


                // One bracketed row is written per pressure point, with one value per frequency.
                // For 2 pressures and 3 frequencies the output is [[a, b, c], then a newline, then
                // [d, e, f]], and the matrix is closed by ]; on its own line.
                sw.Write(fileName + ".ABSORBANCE = [");
                for (int i = 0; i < records; i++)
                {
                    sw.Write("[");
                    for (int j = 0; j < absorbanceResolution - 1; j++)
                    {
                        sw.Write(res.Absorbances[i][j].ToString("F3", ci) + ", ");
                    }
                    if (i == records - 1)
                        sw.Write(res.Absorbances[i][absorbanceResolution - 1].ToString("F3", ci) + "]\n");
                    else
                        sw.Write(res.Absorbances[i][absorbanceResolution - 1].ToString("F3", ci) + "], \n");
                }
                sw.Write("];\n");

                // The scalar values are written without a format string, so they keep full
                // precision instead of the fixed decimals used for the curves.
                sw.WriteLine(fileName + ".EQUIVALENT_EAR_VOLUME = " + res.EarVolume.ToString(ci) + ";");
                sw.WriteLine(fileName + ".RESONANCE_FREQUENCY = " + res.ResonanceFrequency.ToString(ci) + ";");
                sw.WriteLine(fileName + ".PEAK_PRESSURE = " + res.PeakPressure.ToString(ci) + ";");
                // Each frequency gets the same block: the compliance and phase curves with three
                // decimals, then compliance, gradient type, gradient, peak pressure and volume.
                sw.Write(fileName + ".TYMP_Y_226_Hz = [");
                for (int i = 0; i < records - 1; i++)
                    sw.Write(res.Compliance226Hz[i].ToString("F3", ci) + ", ");
                sw.Write(res.Compliance226Hz[records - 1].ToString("F3", ci) + "];\n");
                sw.Write(fileName + ".TYMP_PHASE_226_Hz = [");
                for (int i = 0; i < records - 1; i++)
                    sw.Write(res.Phase226Hz[i].ToString("F3", ci) + ", ");
                sw.Write(res.Phase226Hz[records - 1].ToString("F3", ci) + "];\n");
                sw.WriteLine(fileName + ".COMPLIANCE_226_Hz = " + res.WbtValues226Hz.Compliance.ToString(ci) + ";");
                sw.WriteLine(fileName + ".GRADIENT_TYPE_226_Hz = " + "'" + res.WbtValues226Hz.Gradient.ToString() + "';");
                // The gradient type stored by hwMeas_NewTympValues decides which value is written:
                // Pressure gives PressureGradient, and any other type gives VolumeGradient.
                if (res.WbtValues226Hz.Gradient == Gradient.Pressure)
                    sw.WriteLine(fileName + ".GRADIENT_226_Hz = " + res.WbtValues226Hz.PressureGradient.ToString(ci) + ";");
                else
                    sw.WriteLine(fileName + ".GRADIENT_226_Hz = " + res.WbtValues226Hz.VolumeGradient.ToString(ci) + ";");
                sw.WriteLine(fileName + ".PEAK_PRESSURE_226_Hz = " + res.WbtValues226Hz.TympPeakPressure.ToString(ci) + ";");
                sw.WriteLine(fileName + ".VOLUME_226_Hz = " + res.WbtValues226Hz.Volume.ToString(ci) + ";");

                sw.Write(fileName + ".TYMP_Y_678_Hz = [");
                for (int i = 0; i < records - 1; i++)
                    sw.Write(res.Compliance678Hz[i].ToString("F3", ci) + ", ");
                sw.Write(res.Compliance678Hz[records - 1].ToString("F3", ci) + "];\n");
                sw.Write(fileName + ".TYMP_PHASE_678_Hz = [");
                for (int i = 0; i < records - 1; i++)
                    sw.Write(res.Phase678Hz[i].ToString("F3", ci) + ", ");
                sw.Write(res.Phase678Hz[records - 1].ToString("F3", ci) + "];\n");
                sw.WriteLine(fileName + ".COMPLIANCE_678_Hz = " + res.WbtValues678Hz.Compliance.ToString(ci) + ";");
                sw.WriteLine(fileName + ".GRADIENT_TYPE_678_Hz = " + "'" + res.WbtValues678Hz.Gradient.ToString() + "';");
                if (res.WbtValues678Hz.Gradient == Gradient.Pressure)
                    sw.WriteLine(fileName + ".GRADIENT_678_Hz = " + res.WbtValues678Hz.PressureGradient.ToString(ci) + ";");
                else
                    sw.WriteLine(fileName + ".GRADIENT_678_Hz = " + res.WbtValues678Hz.VolumeGradient.ToString(ci) + ";");
                sw.WriteLine(fileName + ".PEAK_PRESSURE_678_Hz = " + res.WbtValues678Hz.TympPeakPressure.ToString(ci) + ";");
                sw.WriteLine(fileName + ".VOLUME_678_Hz = " + res.WbtValues678Hz.Volume.ToString(ci) + ";");

                sw.Write(fileName + ".TYMP_Y_800_Hz = [");
                for (int i = 0; i < records - 1; i++)
                    sw.Write(res.Compliance800Hz[i].ToString("F3", ci) + ", ");
                sw.Write(res.Compliance800Hz[records - 1].ToString("F3", ci) + "];\n");
                sw.Write(fileName + ".TYMP_PHASE_800_Hz = [");
                for (int i = 0; i < records - 1; i++)
                    sw.Write(res.Phase800Hz[i].ToString("F3", ci) + ", ");
                sw.Write(res.Phase800Hz[records - 1].ToString("F3", ci) + "];\n");
                sw.WriteLine(fileName + ".COMPLIANCE_800_Hz = " + res.WbtValues800Hz.Compliance.ToString(ci) + ";");
                sw.WriteLine(fileName + ".GRADIENT_TYPE_800_Hz = " + "'" + res.WbtValues800Hz.Gradient.ToString() + "';");
                if (res.WbtValues800Hz.Gradient == Gradient.Pressure)
                    sw.WriteLine(fileName + ".GRADIENT_800_Hz = " + res.WbtValues800Hz.PressureGradient.ToString(ci) + ";");
                else
                    sw.WriteLine(fileName + ".GRADIENT_800_Hz = " + res.WbtValues800Hz.VolumeGradient.ToString(ci) + ";");
                sw.WriteLine(fileName + ".PEAK_PRESSURE_800_Hz = " + res.WbtValues800Hz.TympPeakPressure.ToString(ci) + ";");
                sw.WriteLine(fileName + ".VOLUME_800_Hz = " + res.WbtValues800Hz.Volume.ToString(ci) + ";");

                sw.Write(fileName + ".TYMP_Y_1000_Hz = [");
                for (int i = 0; i < records - 1; i++)
                    sw.Write(res.Compliance1000Hz[i].ToString("F3", ci) + ", ");
                sw.Write(res.Compliance1000Hz[records - 1].ToString("F3", ci) + "];\n");
                sw.Write(fileName + ".TYMP_PHASE_1000_Hz = [");
                for (int i = 0; i < records - 1; i++)
                    sw.Write(res.Phase1000Hz[i].ToString("F3", ci) + ", ");
                sw.Write(res.Phase1000Hz[records - 1].ToString("F3", ci) + "];\n");
                sw.WriteLine(fileName + ".COMPLIANCE_1000_Hz = " + res.WbtValues1000Hz.Compliance.ToString(ci) + ";");
                sw.WriteLine(fileName + ".GRADIENT_TYPE_1000_Hz = " + "'" + res.WbtValues1000Hz.Gradient.ToString() + "';");
                if (res.WbtValues1000Hz.Gradient == Gradient.Pressure)
                    sw.WriteLine(fileName + ".GRADIENT_1000_Hz = " + res.WbtValues1000Hz.PressureGradient.ToString(ci) + ";");
                else
                    sw.WriteLine(fileName + ".GRADIENT_1000_Hz = " + res.WbtValues1000Hz.VolumeGradient.ToString(ci) + ";");
                sw.WriteLine(fileName + ".PEAK_PRESSURE_1000_Hz = " + res.WbtValues1000Hz.TympPeakPressure.ToString(ci) + ";");
                sw.WriteLine(fileName + ".VOLUME_1000_Hz = " + res.WbtValues1000Hz.Volume.ToString(ci) + ";");

                sw.Write(fileName + ".TYMP_Y_RESONANCE = [");
                for (int i = 0; i < records - 1; i++)
                    sw.Write(res.ComplianceResonanceFrequency[i].ToString("F3", ci) + ", ");
                sw.Write(res.ComplianceResonanceFrequency[records - 1].ToString("F3", ci) + "];\n");
                sw.Write(fileName + ".TYMP_PHASE_RESONANCE = [");
                for (int i = 0; i < records - 1; i++)
                    sw.Write(res.PhaseResonanceFrequency[i].ToString("F3", ci) + ", ");
                sw.Write(res.PhaseResonanceFrequency[records - 1].ToString("F3", ci) + "];\n");
                sw.WriteLine(fileName + ".COMPLIANCE_RESONANCE = " + res.WbtValuesResonanceFrequency.Compliance.ToString(ci) + ";");
                sw.WriteLine(fileName + ".GRADIENT_TYPE_RESONANCE = " + "'" + res.WbtValuesResonanceFrequency.Gradient.ToString() + "';");
                if (res.WbtValuesResonanceFrequency.Gradient == Gradient.Pressure)
                    sw.WriteLine(fileName + ".GRADIENT_RESONANCE = " + res.WbtValuesResonanceFrequency.PressureGradient.ToString(ci) + ";");
                else
                    sw.WriteLine(fileName + ".GRADIENT_RESONANCE = " + res.WbtValuesResonanceFrequency.VolumeGradient.ToString(ci) + ";");
                sw.WriteLine(fileName + ".PEAK_PRESSURE_RESONANCE = " + res.WbtValuesResonanceFrequency.TympPeakPressure.ToString(ci) + ";");
                sw.WriteLine(fileName + ".VOLUME_RESONANCE = " + res.WbtValuesResonanceFrequency.Volume.ToString(ci) + ";");

                // The absorbance block follows the age category in the settings, not the client
                // category written in SELECTED_AGE_CATEGORY. The three youngest categories export
                // Absorbance795_2k with WbtValuesChild, and all others export Absorbance226_2k
                // with WbtValuesAdult.
                AgeCategory ageCO = testSettings.AgeCategory;
                switch (ageCO)
                {
                    case AgeCategory.Neonate0m3m:
                    case AgeCategory.Young3m6m:
                    case AgeCategory.Infant7m24m:
                        {
                            sw.Write(fileName + ".TYMP_ABSORBANCE = [");
                            for (int i = 0; i < records - 1; i++)
                                sw.Write(res.Absorbance795_2k[i].ToString("F3", ci) + ", ");
                            sw.Write(res.Absorbance795_2k[records - 1].ToString("F3", ci) + "];\n");
                            sw.WriteLine(fileName + ".COMPLIANCE_ABSORBANCE = " + res.WbtValuesChild.Compliance.ToString(ci) + ";");
                            sw.WriteLine(fileName + ".GRADIENT_TYPE_ABSORBANCE = " + "'" + res.WbtValuesChild.Gradient.ToString() + "';");
                            if (res.WbtValuesChild.Gradient == Gradient.Pressure)
                                sw.WriteLine(fileName + ".GRADIENT_ABSORBANCE = " + res.WbtValuesChild.PressureGradient.ToString(ci) + ";");
                            else
                                sw.WriteLine(fileName + ".GRADIENT_ABSORBANCE = " + res.WbtValuesChild.VolumeGradient.ToString(ci) + ";");
                            sw.WriteLine(fileName + ".PEAK_PRESSURE_ABSORBANCE = " + res.WbtValuesChild.TympPeakPressure.ToString(ci) + ";");
                            sw.WriteLine(fileName + ".VOLUME_ABSORBANCE = " + res.WbtValuesChild.Volume.ToString(ci) + ";");
                        }
                        break;
                    default:
                        {
                            sw.Write(fileName + ".TYMP_ABSORBANCE = [");
                            for (int i = 0; i < records - 1; i++)
                                sw.Write(res.Absorbance226_2k[i].ToString("F3", ci) + ", ");
                            sw.Write(res.Absorbance226_2k[records - 1].ToString("F3", ci) + "];\n");
                            sw.WriteLine(fileName + ".COMPLIANCE_ABSORBANCE = " + res.WbtValuesAdult.Compliance.ToString(ci) + ";");
                            sw.WriteLine(fileName + ".GRADIENT_TYPE_ABSORBANCE = " + "'" + res.WbtValuesAdult.Gradient.ToString() + "';");
                            if (res.WbtValuesAdult.Gradient == Gradient.Pressure)
                                sw.WriteLine(fileName + ".GRADIENT_ABSORBANCE = " + res.WbtValuesAdult.PressureGradient.ToString(ci) + ";");
                            else
                                sw.WriteLine(fileName + ".GRADIENT_ABSORBANCE = " + res.WbtValuesAdult.VolumeGradient.ToString(ci) + ";");
                            sw.WriteLine(fileName + ".PEAK_PRESSURE_ABSORBANCE = " + res.WbtValuesAdult.TympPeakPressure.ToString(ci) + ";");
                            sw.WriteLine(fileName + ".VOLUME_ABSORBANCE = " + res.WbtValuesAdult.Volume.ToString(ci) + ";");
                        }
                        break;
                }
                // The peak-pressure and ambient absorbance spectra are sized by the frequency
                // count, not by the number of pressure points.
                sw.Write(fileName + ".ABS_PEAK = [");
                for (int i = 0; i < absorbanceResolution - 1; i++)
                    sw.Write(res.AbsorbancePeakPressure[i].ToString("F3", ci) + ", ");
                sw.Write(res.AbsorbancePeakPressure[absorbanceResolution - 1].ToString("F3", ci) + "];\n");
                sw.Write(fileName + ".ABS_AMBIENT = [");
                for (int i = 0; i < absorbanceResolution - 1; i++)
                    sw.Write(res.AbsorbanceZeroPressure[i].ToString("F3", ci) + ", ");
                sw.Write(res.AbsorbanceZeroPressure[absorbanceResolution - 1].ToString("F3", ci) + "];\n");
                sw.WriteLine(fileName + ".PROBE_SN = " + res.ProbeSN.ToString(ci) + ";");
                sw.WriteLine(fileName + ".FIRMWARE_VERSION = " + res.FwVersion.ToString(ci) + ";");
                sw.WriteLine(fileName + ".HARDWARE_VERSION = " + res.HwVersion.ToString(ci) + ";");

                // The record count is reused for the raw clicks, and RawPressures is indexed with
                // that same count. Nothing is written when no raw clicks were received.
                records = res.RawClicks.Count;
                if (records > 0)
                {
                    sw.Write(fileName + ".RAW_PRESSURE = [");
                    for (int i = 0; i < records - 1; i++)
                    {
                        sw.Write(res.RawPressures[i].ToString("F2", ci) + ", ");
                    }
                    sw.Write(res.RawPressures[records - 1].ToString("F2", ci) + "];\n");
                    sw.Write(fileName + ".RAW_CLICK = [");
                    for (int i = 0; i < records; i++)
                    {
                        // Each raw click row is written at its own length, so the rows do not all
                        // need the same number of samples.
                        int n = res.RawClicks[i].Count;
                        sw.Write("[");
                        for (int j = 0; j < n - 1; j++)
                        {
                            sw.Write(res.RawClicks[i][j].ToString("F3", ci) + ", ");
                        }
                        if (i == records - 1)
                            sw.Write(res.RawClicks[i][n - 1].ToString("F3", ci) + "]\n");
                        else
                            sw.Write(res.RawClicks[i][n - 1].ToString("F3", ci) + "], \n");
                    }
                    sw.Write("];\n");
                }

                // The large-diameter pair is written only when the long large-diameter click holds
                // exactly 2048 samples. The short click of that diameter is then written at
                // whatever length it has.
                if (res.CalibrationClick(true, true).Count == 2048)
                {
                    absorbanceResolution = res.CalibrationClick(true, true).Count;
                    sw.Write(fileName + ".CALIBRATION_CLICK_LONG_LARGE = [");
                    for (int i = 0; i < absorbanceResolution - 1; i++)
                    { sw.Write(res.CalibrationClick(true, true)[i].ToString(ci) + ", "); }
                    sw.Write(res.CalibrationClick(true, true)[absorbanceResolution - 1].ToString(ci) + "];\n");
                    absorbanceResolution = res.CalibrationClick(false, true).Count;
                    sw.Write(fileName + ".CALIBRATION_CLICK_SHORT_LARGE = [");
                    for (int i = 0; i < absorbanceResolution - 1; i++)
                    { sw.Write(res.CalibrationClick(false, true)[i].ToString(ci) + ", "); }
                    sw.Write(res.CalibrationClick(false, true)[absorbanceResolution - 1].ToString(ci) + "];\n");
                }

                // The small-diameter pair follows the same rule, tested on the long small-diameter
                // click.
                if (res.CalibrationClick(true, false).Count == 2048)
                {
                    absorbanceResolution = res.CalibrationClick(true, false).Count;
                    sw.Write(fileName + ".CALIBRATION_CLICK_LONG_SMALL = [");
                    for (int i = 0; i < absorbanceResolution - 1; i++)
                    { sw.Write(res.CalibrationClick(true, false)[i].ToString(ci) + ", "); }
                    sw.Write(res.CalibrationClick(true, false)[absorbanceResolution - 1].ToString(ci) + "];\n");
                    absorbanceResolution = res.CalibrationClick(false, false).Count;
                    sw.Write(fileName + ".CALIBRATION_CLICK_SHORT_SMALL = [");
                    for (int i = 0; i < absorbanceResolution - 1; i++)
                    { sw.Write(res.CalibrationClick(false, false)[i].ToString(ci) + ", "); }
                    sw.Write(res.CalibrationClick(false, false)[absorbanceResolution - 1].ToString(ci) + "];\n");
                }
                // Closing the writer flushes the buffered text to the file.
                sw.Close();


            }

        }

        /// <summary>
        /// Sets the test settings.
        /// </summary>
        /// <param name="ts">The test settings</param>
        public override void SetTestSettings(TestSettings ts)
        {
            // The cast throws an InvalidCastException if a different settings type is passed in.
            this.testSettings = (WideBandTympanometrySettings)ts;
        }

        /// <summary>
        /// Sets the test data.
        /// </summary>
        /// <param name="td">The test data.</param> 
        public override void SetTestData(TestData td)
        {
            lock (this.lockObject)
            {
                // The swap and the hand-over of the settings happen under the lock, so a hardware
                // handler never sees new test data that does not yet have its settings.
                this.testData = td;
                // These are the settings that RunTest later reads back through GetTestSettings, to
                // get the start and stop pressure for the new matrix.
                this.testData.SetTestSettings(testSettings);
            }
        }

        public override TestSettings GetTestSettings()
        {
            return testSettings;
        }

        /// <summary>
        /// Runs test
        /// </summary>
        public override void RunTest()
        {
            // Without test data the run is skipped entirely, and the observer gets no StartTest
            // call.
            if (testData == null)
                return;

            // Only the earlier results for the ear being tested are deselected. Results for the
            // other ear keep their selection.
            foreach (WideBandTympTestDataMatrix resultDataMatrix in ((WideBandTympanometryTestData)testData).Results)
                if (resultDataMatrix.EarSide == earSide)
                    resultDataMatrix.Deselect();

            WideBandTympanometryTestData wbtTestData = (WideBandTympanometryTestData)this.testData;
            WideBandTympTestDataMatrix matrix = new WideBandTympTestDataMatrix();
            var freqToAlgConverter = new AbsorbanceAndFrequencyConverter();
            // A resolution of 24 matches OctaveFraction24 in InitMeasurement. The converter works
            // out the frequency axis, and its length sizes the new matrix.
            int frequencyResolution = 24;
            double[] frequencies;
            freqToAlgConverter.CalculateFrequenciesForOctaveAveraging(frequencyResolution, out frequencies);
            // The matrix is sized with the frequency count, a fixed 122, and the start and stop
            // pressures from the settings held by the test data.
            matrix.Initialize(frequencies.Length, 122, ((WideBandTympanometrySettings)wbtTestData.GetTestSettings()).StartPressure, ((WideBandTympanometrySettings)wbtTestData.GetTestSettings()).StopPressure);
            matrix.EarSide = earSide;
            // The new matrix is added before the measurement starts, so every handler's
            // LastResultData call refers to this run.
            wbtTestData.AddNewResult(matrix);
            // The hardware parameters are applied again on every run, so changes to the settings
            // or to the client's age take effect.
            InitMeasurement();

            // The observer is told the test has started before Start is called, so it gets this
            // call even when Start then throws.
            this.testObserver.StartTest(testIndex, subIndex);
            this.testObserver.SubTestStart(subIndex);
            try
            {
                measurement.Start();
            }
            catch (MeasurementRunningException exc)
            {
                MessageHandler.Instance().Report(Resources.str_MeasurementRunning,
                                MessagePriority.Critical, exc);
            }
            catch (HardwareErrorException exc)
            {
                MessageHandler.Instance().Report(Resources.str_HardwareError,
                  MessagePriority.Critical, exc);
            }
            catch (CommandFailedException cfe)
            {
                // Failures whose low 16 bits equal 8 are reported with a specific code. For
                // example, 0x02020008 masked with 0xFFFF gives 8 and is reported as code 3, and
                // 0x02010008 is reported as code 4. Any other code with those low bits leaves the
                // Error's code at its default.
                if ((cfe.ErrorCode & (uint)0x0000ffff) == 8)
                {
                    Error error = new Error();
                    error.exception = cfe;
                    error.messagePriority = MessagePriority.Critical;
                    if (cfe.ErrorCode == 0x02020008)
                        error.errorCode = 3;
                    else if (cfe.ErrorCode == 0x02010008)
                        error.errorCode = 4;
                    MessageHandler.Instance().Report(error);
                }
                else if ((cfe.ErrorCode & 0xFFFF0000) == 0x04060000 || (cfe.ErrorCode & 0xFFFF0000) == 0x04050000)
                {
                    Error error = new Error();
                    error.exception = cfe;
                    error.messagePriority = MessagePriority.Critical;
                    error.errorCode = 8;
                    MessageHandler.Instance().Report(error);
                }
                else
                    MessageHandler.Instance().Report(Resources.str_Unknow_Error,
                        MessagePriority.Critical, cfe, (int)cfe.ErrorCode);
            }

        }

        /// <summary>
        /// Converts test type to string
        /// </summary>
        /// <returns>String representation of this class</returns>
        public override string ToString()
        {
            // Returns a fixed name, whatever the settings or state of the test.
            return "WideBandTympLogic";
        }

        /// <summary>
        /// Stops measrement
        /// </summary>
        public override void Stop()
        {
            // Nothing happens unless a measurement exists and is running.
            if (measurement != null && measurement.Running)
            {
                if (testData != null)
                {
                    lock (this.lockObject)
                    {
                        WideBandTympanometryTestData data = (WideBandTympanometryTestData)this.testData;
                        // The result is flagged as stopped early before the hardware is told to
                        // stop, so the flag is already set when the end event arrives.
                        data.LastResultData().PrematureStopped = true;
                    }
                }
                measurement.Stop();
            }

        }

        // this is not really needed but seems like a good practice for the future
        public override void RunManualTest()
        {
            // The sub-index is reset before RunTest, so the observer calls made during the manual
            // run report sub-test 0.
            this.subIndex = 0;
            this.RunTest();
        }

        // this is not really needed but seems like a good practice for the future
        public override void StopManualTest()
        {
            this.Stop();
        }
    }

}
