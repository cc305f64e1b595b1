/*
 * Runs a wide-band absorbance test on the hardware and collects what the probe reports into the
 * selected data line for the current ear. CreateMeasurement builds the hardware measurement and
 * hooks its events, InitMeasurement applies frequency range, pressure, age and curve-saving
 * settings, and RunTest adds a fresh data line and starts the measurement. The hardware then
 * raises separate events for absorbance, admittance, raw time clicks, calibration clicks and end
 * of measurement; each handler fills its part of the shared result data and sets one of four
 * flags. Once all four flags are set, SaveResearchData writes everything to a timestamped .m
 * script file. A second path, InitHardwareMeasurements, builds extra measurements for synchronised
 * data whose results go to the ear side's existing data line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using Microsoft.Win32;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.GeneralHardware.Impedance.WBT;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.StandardCommunication;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.Properties;
using Resources = ZALNERO.Titan.Suite.Impedance.Properties.Resources;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// Members used here but not declared here, such as hardware, measurement, testData,
    /// testObserver, testIndex, subIndex and earSide, come from the Test base class.
    /// </summary>
    public class WideBandAbsorbanceTest : Test
    {
        /// <summary>
        /// Hardware measurement owned by this test. CreateMeasurement also stores it in the base
        /// measurement field, so Start and Stop on the base reach the same object.
        /// </summary>
        private IWideBandAbsorbanceMeasurement hwMeas;
        private WideBandAbsorbanceSettings testSettings;
        /// <summary>
        /// Data line that receives incoming results. RunTest, the sync-data handler and
        /// PrepareSyncDataChangeSide replace it, so handlers always write to whichever line was set
        /// last.
        /// </summary>
        private WideBandAbsorbanceTestDataLine measurementList;
        /// <summary>
        /// Serialises the time-data append with the save it can trigger, because hardware events
        /// may arrive on other threads.
        /// </summary>
        private readonly object lockObject = new object();
        /// <summary>
        /// These four completion flags are each set by one hardware event handler. SaveResearchData
        /// writes only when all four are true, and CreateMeasurement and InitMeasurement reset them
        /// so a new run starts incomplete.
        /// </summary>
        private bool absData = false;
        private bool admData = false;
        private bool timeData = false;
        private bool clickData = false;
        /// <summary>
        /// Pressure sent to the hardware: the neutral tympanometric value for the current ear, or 0
        /// when the test does not run at peak pressure.
        /// </summary>
        private double testPressure;
        /// <summary>
        /// Symmetric 5x5 weight table indexed by offsets -2..2 plus 2. Smooth2D reads only the
        /// centre column (5, 12, 15, 12, 5), which sums to 49.
        /// </summary>
        private readonly double[,] factors = new double[,] {
            {2, 4, 5, 4, 2},
            {4, 9, 12, 9, 4},
            {5, 12, 15, 12, 5},
            {4, 9, 12, 9, 4},
            {2, 4, 5, 4, 2}
        };

        public WideBandAbsorbanceTest()
            : base()
        {
            // Marks this test as the wide-band absorbance type for the base class and its callers.
            this.testType = Enums.TestType.WideBandAbsorbance;
        }

        /* Public Methods */
        #region Public Methods

        public override void InitTest()
        {
            // CreateMeasurement must come first, because InitMeasurement does nothing while hwMeas
            // is still null.
            CreateMeasurement();
            InitMeasurement();
        }

        /// <summary>
        /// Copies the current settings onto hwMeas before a run. testSettings must already be set,
        /// because it is read without a null check.
        /// </summary>
        private void InitMeasurement()
        {
            // If there is no hardware measurement, nothing is configured and subIndex is left
            // unchanged.
            if (this.hwMeas != null)
            {
                absData = false;
                admData = false;
                timeData = false;
                clickData = false;
                // The same StartFrequency and StopFrequency are used later to filter the points
                // that come back from the hardware.
                this.hwMeas.StartFrequency = this.testSettings.StartFrequency;
                this.hwMeas.StopFrequency = this.testSettings.StopFrequency;
                // At peak pressure, the neutral tympanometric pressure for the ear chosen in
                // TestManager is used. For example, a Left ear takes neutralTympLeft, and every
                // other value takes neutralTympRight.
                if (this.testSettings.RunTestAtPeakPressure)
                {
                    if (TestManager.Instance().EarSide == EarSide.Left)
                        testPressure = LogicManager.Instance().neutralTympLeft;
                    else
                        testPressure = LogicManager.Instance().neutralTympRight;
                }
                else
                    testPressure = 0;

                this.hwMeas.Pressure = testPressure;
                // Maps the client's age category to the two hardware ages: Adult, Child1 and
                // Child2 become Adult, and every other category becomes Child.
                AgeCategory category = LogicManager.Instance().GetClientAgeCategory();
                if (category == Enums.AgeCategory.Adult || category == Enums.AgeCategory.Child1 || category == Enums.AgeCategory.Child2)
                    this.hwMeas.ClientAge = ZenveNo.GeneralHardware.Impedance.WBT.Age.Adult;
                else
                    this.hwMeas.ClientAge = ZenveNo.GeneralHardware.Impedance.WBT.Age.Child;

                // Curve saving on the hardware is turned on only when the ResearchData licence
                // exists, whatever the setting says.
                if (LicenseHolder.Instance().HasLicense(Enums.TestType.ResearchData))
                    this.hwMeas.SaveCurve = this.testSettings.SaveAbsorbanceCurve;
                else
                    this.hwMeas.SaveCurve = false;

                this.subIndex = 0;
            }
        }

        /// <summary>
        /// Builds the hardware measurement and subscribes the six result handlers. Calling it again
        /// subscribes a new object and leaves the old one's subscriptions in place.
        /// </summary>
        private void CreateMeasurement()
        {
            if (this.hardware != null)
            {
                absData = false;
                admData = false;
                timeData = false;
                clickData = false;
                // The flags are cleared again here, so a freshly created measurement cannot
                // inherit completion from an earlier one.
                this.hwMeas = this.hardware.CreateMeasurement<IWideBandAbsorbanceMeasurement>();
                // Keeps the base-class view of the same object, so that RunTest's Start call and
                // the running check in Stop act on hwMeas.
                this.measurement = (IMeasurement)this.hwMeas;
                ((IWideBandAbsorbanceMeasurement)hwMeas).NewMeasurement += new NewWideBandAbsorbanceMeasurement(hwMeas_NewMeasurement);
                // The remaining handlers each fill one part of measurementList.WBAResultData and
                // set their flag, or forward the reflex level.
                this.hwMeas.EndMeasurement += new EndMeasurementDelegate(hwMeas_EndMeasurement);
                this.hwMeas.NewAdmittanceData += new NewAdmittanceData(hwMeas_NewAdmittanceData);
                this.hwMeas.NewTimeData += new NewTimeData(hwMeas_NewTimeData);
                this.hwMeas.NewCalibrationClickData += new NewCalibrationClickData(hwMeas_NewCalibrationClickData);
                this.hwMeas.ReflexPressureLevel += new ReflexPressureLevelDelegate(hwMeas_ReflexPressureLevel);
            }
        }

        /// <summary>
        /// Forwards the hardware's reflex pressure level to subscribers, truncated to int. For
        /// example, 12.7 becomes 12.
        /// </summary>
        private void hwMeas_ReflexPressureLevel(double pressureLevel)
        {
            if (this.NewReflexPressureLevelEvent != null)
                this.NewReflexPressureLevelEvent((int)pressureLevel);
        }
        /// <summary>
        /// Stores probe identity and tube diameter, then appends the click samples to the list
        /// chosen by tube length and diameter. Clicks can arrive over several calls and build up
        /// until a list reaches 2048 samples.
        /// </summary>
        private void hwMeas_NewCalibrationClickData(int[] newClickData, bool largeDiameter, bool longTube, float tubeDiameter, int probeSN, short hwVersion, short fwVersion)
        {
            // Each call overwrites these probe values, so the file holds whatever the last
            // calibration event reported.
            measurementList.WBAResultData.ProbeSN = probeSN;
            measurementList.WBAResultData.FwVersion = fwVersion;
            measurementList.WBAResultData.HwVersion = hwVersion;

            // The diameter goes to the large slot or the small slot, and the other slot is left
            // unchanged.
            if (largeDiameter)
                measurementList.WBAResultData.LargeTubeDiameter = tubeDiameter;
            else
                measurementList.WBAResultData.SmallTubeDiameter = tubeDiameter;

            // Adds to the list selected by the longTube and largeDiameter pair, so the four lists
            // fill independently.
            foreach (int i in newClickData)
                measurementList.WBAResultData.AddCalibrationClickValue(i, longTube, largeDiameter);

            // Click data counts as complete once the long and short lists of one diameter both
            // hold exactly 2048 samples. For example, long-large 2048 and short-large 2048 is
            // enough even if both small lists are empty.
            if (((measurementList.WBAResultData.CalibrationClick(true, true).Count == 2048) && (measurementList.WBAResultData.CalibrationClick(false, true).Count == 2048))
                || ((measurementList.WBAResultData.CalibrationClick(true, false).Count == 2048) && (measurementList.WBAResultData.CalibrationClick(false, false).Count == 2048)))
            {
                clickData = true;
            }
        }

        /// <summary>
        /// Appends one block of raw time samples, marks time data complete when 32 blocks have been
        /// collected, and tries to save.
        /// </summary>
        private void hwMeas_NewTimeData(int[] newTimeData)
        {
            lock (this.lockObject)
            {
                measurementList.WBAResultData.AddTimeData(newTimeData);
                // Equality is tested, not "at least", so the flag is set only on the call that
                // brings the count to exactly 32.
                if (measurementList.WBAResultData.TimeData.Count == 32)
                {
                    timeData = true;
                }
                // The save runs inside the lock, so a concurrent time-data event cannot add blocks
                // while the file is being written.
                SaveResearchData();
            }
        }

        /// <summary>
        /// Replaces the admittance data with this delivery. Magnitudes go into the Y list and
        /// angles into the phase list, in the order received.
        /// </summary>
        private void hwMeas_NewAdmittanceData(double[] magnitude, double[] angle)
        {
            // Clearing first means a repeated delivery replaces the earlier values instead of
            // adding to them.
            measurementList.WBAResultData.ClearAdmittanceData();

            foreach (double d in magnitude)
                measurementList.WBAResultData.AddY(d);

            foreach (double d in angle)
                measurementList.WBAResultData.AddPhase(d);

            // A single call, even with empty arrays, marks admittance as complete.
            admData = true;
            SaveResearchData();
        }

        /// <summary>
        /// Handles the end of the measurement. A non-success code is reported, while success
        /// notifies the observer and resets the reflex level shown to subscribers to 0.
        /// </summary>
        private void hwMeas_EndMeasurement(int errorCode)
        {
            if (errorCode != (int)Codes.SUCCESS)
                MessageHandler.Instance().Report(errorCode, null);
            else
            {
                // Only a successful end reports TestDone for the current test and sub-test
                // indices.
                this.testObserver.TestDone(this.testIndex, this.subIndex);

                if (this.NewReflexPressureLevelEvent != null)
                    this.NewReflexPressureLevelEvent(0);
            }
            // Absorbance is marked complete even after an error code, so the save can still happen
            // if the other three data sets are present.
            absData = true;
            SaveResearchData();
        }

        /// <summary>
        /// Writes every collected data set to one .m script file of name = value; assignments. It
        /// runs only when curve saving is enabled, all four flags are set and the ResearchData
        /// licence exists. Several handlers call it, and the last one to complete its data triggers
        /// the write.
        /// </summary>
        private void SaveResearchData()
        {
            if (this.testSettings.SaveAbsorbanceCurve && absData && admData &&
                timeData && clickData && LicenseHolder.Instance().HasLicense(Enums.TestType.ResearchData))
            {
                // The save directory is created on first use.
                string path = this.testSettings.SaveDirectory;

                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);

                // Builds a zero-padded timestamp such as 2024_03_07__09_05_02 from a single
                // DateTime.Now read, so all parts refer to the same instant.
                DateTime tNow = DateTime.Now;

                string month;
                if (tNow.Month < 10)
                    month = "0" + tNow.Month;
                else
                    month = "" + tNow.Month;

                string hour;
                if (tNow.Hour < 10)
                    hour = "0" + tNow.Hour;
                else
                    hour = "" + tNow.Hour;

                string day;
                if (tNow.Day < 10)
                    day = "0" + tNow.Day;
                else
                    day = "" + tNow.Day;

                string minute;
                if (tNow.Minute < 10)
                    minute = "0" + tNow.Minute;
                else
                    minute = "" + tNow.Minute;

                string second;
                if (tNow.Second < 10)
                    second = "0" + tNow.Second;
                else
                    second = "" + tNow.Second;

                string time = "" + tNow.Year + "_" + month + "_" + day + "__" + hour + "_" + minute + "_" + second;
                time = time.Replace(':', '_');
                time = time.Replace('-', '_');
                time = time.Replace('\\', '_');
                time = time.Replace('/', '_');

                // The WBA_ prefix is used both in the file name and as the struct name that
                // prefixes every field in the file.
                string time2 = "WBA_" + time;

                // Passing false overwrites any existing file of the same name, which can only
                // happen when two saves fall in the same second.
                StreamWriter sw = new StreamWriter(path + @"\File_" + time2 + ".m", false);

                // en-US formatting makes sure decimals use a dot, whatever the machine's regional
                // settings.
                CultureInfo myCultureInfo = new CultureInfo("en-US");

                int length = measurementList.WBAResultData.DataList.Count;

                object ItemValue;
                try
                {
                    // The installed version is read from HKLM under the suite name. Any failure,
                    // including a missing key (OpenSubKey then returns null), falls back to the
                    // text Debug.
                    string ImpedanceVersionPath = string.Format(@"SOFTWARE\ZALNERO\{0}\", ImpConstants.SuiteName);

                    RegistryKey ImpedanceVersionKey = Registry.LocalMachine.OpenSubKey(ImpedanceVersionPath, false);

                    ItemValue = ImpedanceVersionKey.GetValue("InstallVersion");
                }
                catch
                {
                    ItemValue = "Debug";
                }


                // Client birth date, age, category and ear side are written as scalar and
                // quoted-string fields.
                sw.WriteLine(time2 + ".SOFTWARE_VERSION = '" + ItemValue + "';");
                Age age = LogicManager.Instance().GetClientAge();
                sw.WriteLine(time2 + ".CLIENT_BIRTH_YEAR = " + age.DateOfBirth.Year + ";");
                sw.WriteLine(time2 + ".CLIENT_BIRTH_MONTH = " + age.DateOfBirth.Month + ";");
                sw.WriteLine(time2 + ".CLIENT_BIRTH_DAY = " + age.DateOfBirth.Day + ";");
                sw.WriteLine(time2 + ".CLIENT_AGE_YEAR = " + age.Year + ";");
                sw.WriteLine(time2 + ".CLIENT_AGE_MONTH = " + age.Month + ";");
                sw.WriteLine(time2 + ".CLIENT_AGE_DAY = " + age.Day + ";");
                sw.WriteLine(time2 + ".SELECTED_AGE_CATEGORY = '" + LogicManager.Instance().GetClientAgeCategory().ToString() + "';");
                sw.WriteLine(time2 + ".EARSIDE = '" + measurementList.EarSide + "';");

                // Each array is written as its values separated by commas, with the last element
                // written separately so it closes the bracket. Frequencies use two decimals and
                // absorbance uses three.
                sw.Write(time2 + ".FREQ = [");
                for (int i = 0; i < (length - 1); i++)
                    sw.Write(measurementList.WBAResultData.DataList[i].X.ToString("F2", myCultureInfo) + ", ");
                sw.Write(measurementList.WBAResultData.DataList[length - 1].X.ToString("F2", myCultureInfo) + "];\n");


                sw.Write(time2 + ".ABS = [");
                for (int i = 0; i < (length - 1); i++)
                    sw.Write(measurementList.WBAResultData.DataList[i].Y.ToString("F3", myCultureInfo) + ", ");
                sw.Write(measurementList.WBAResultData.DataList[length - 1].Y.ToString("F3", myCultureInfo) + "];\n");


                // The magnitude count is also used for the angle array, so both are written with
                // the same number of elements.
                length = measurementList.WBAResultData.YAdmittance.Count;

                sw.Write(time2 + ".ADMITTANCE_MAG = [");
                for (int i = 0; i < (length - 1); i++)
                    sw.Write(measurementList.WBAResultData.YAdmittance[i].ToString("F3", myCultureInfo) + ", ");
                sw.Write(measurementList.WBAResultData.YAdmittance[length - 1].ToString("F3", myCultureInfo) + "];\n");


                sw.Write(time2 + ".ADMITTANCE_ANGLE = [");
                for (int i = 0; i < (length - 1); i++)
                    sw.Write(measurementList.WBAResultData.Phase[i].ToString("F3", myCultureInfo) + ", ");
                sw.Write(measurementList.WBAResultData.Phase[length - 1].ToString("F3", myCultureInfo) + "];\n");


                sw.WriteLine(time2 + ".PROBE_SN = " + measurementList.WBAResultData.ProbeSN.ToString(myCultureInfo) + ";");
                sw.WriteLine(time2 + ".FIRMWARE_VERSION = " + measurementList.WBAResultData.FwVersion.ToString(myCultureInfo) + ";");
                sw.WriteLine(time2 + ".HARDWARE_VERSION = " + measurementList.WBAResultData.HwVersion.ToString(myCultureInfo) + ";");

                // Writes one RAW_CLICK_j array per collected time block, numbered from 0, with
                // integers formatted in en-US culture.
                for (int j = 0; j < measurementList.WBAResultData.TimeData.Count; j++)
                {
                    length = measurementList.WBAResultData.GetTimeData(j).Count;
                    sw.Write(time2 + ".RAW_CLICK_" + j.ToString() + " = [");
                    for (int i = 0; i < (length - 1); i++)
                        sw.Write(measurementList.WBAResultData.GetTimeData(j)[i].ToString(myCultureInfo) + ", ");
                    sw.Write(measurementList.WBAResultData.GetTimeData(j)[length - 1].ToString(myCultureInfo) + "];\n");

                }

                // When the long-large list is full, both large-tube click lists and the large
                // diameter are written. Otherwise the small-tube pair and small diameter are
                // written, which matches the pair that set clickData.
                if (measurementList.WBAResultData.CalibrationClick(true, true).Count == 2048)
                {
                    sw.WriteLine(time2 + ".LARGE_DIAMETER = " + measurementList.WBAResultData.LargeTubeDiameter.ToString("F5", myCultureInfo) + ";");
                    length = measurementList.WBAResultData.CalibrationClick(true, true).Count;
                    sw.Write(time2 + ".CALIBRATION_CLICK_LONG_LARGE = [");
                    for (int i = 0; i < (length - 1); i++)
                        sw.Write(measurementList.WBAResultData.CalibrationClick(true, true)[i].ToString(myCultureInfo) + ", ");
                    sw.Write(measurementList.WBAResultData.CalibrationClick(true, true)[length - 1].ToString(myCultureInfo) + "];\n");

                    length = measurementList.WBAResultData.CalibrationClick(false, true).Count;
                    sw.Write(time2 + ".CALIBRATION_CLICK_SHORT_LARGE = [");
                    for (int i = 0; i < (length - 1); i++)
                        sw.Write(measurementList.WBAResultData.CalibrationClick(false, true)[i].ToString(myCultureInfo) + ", ");
                    sw.Write(measurementList.WBAResultData.CalibrationClick(false, true)[length - 1].ToString(myCultureInfo) + "];\n");
                }
                else
                {
                    sw.WriteLine(time2 + ".SMALL_DIAMETER = " + measurementList.WBAResultData.SmallTubeDiameter.ToString("F5", myCultureInfo) + ";");
                    length = measurementList.WBAResultData.CalibrationClick(true, false).Count;
                    sw.Write(time2 + ".CALIBRATION_CLICK_LONG_SMALL = [");
                    for (int i = 0; i < (length - 1); i++)
                        sw.Write(measurementList.WBAResultData.CalibrationClick(true, false)[i].ToString(myCultureInfo) + ", ");
                    sw.Write(measurementList.WBAResultData.CalibrationClick(true, false)[length - 1].ToString(myCultureInfo) + "];\n");

                    length = measurementList.WBAResultData.CalibrationClick(false, false).Count;
                    sw.Write(time2 + ".CALIBRATION_CLICK_SHORT_SMALL = [");
                    for (int i = 0; i < (length - 1); i++)
                        sw.Write(measurementList.WBAResultData.CalibrationClick(false, false)[i].ToString(myCultureInfo) + ", ");
                    sw.Write(measurementList.WBAResultData.CalibrationClick(false, false)[length - 1].ToString(myCultureInfo) + "];\n");
                }
                sw.Close();
            }
        }

        //Function for smoothing data
        private void Smooth2D(double[] original, ref double[] smooth)
        {
            // Weighted moving average over a window of up to five samples centred on i, using the
            // centre column of factors. Near the edges the window is cut and the weights are
            // renormalised by their own sum.
            for (int i = 0; i < original.Length; i++)
            {
                // Clamps the window to the array. For example, at i = 0 it covers indices 0..2.
                int start = Math.Max(0, i - 2);
                int stop = Math.Min(i + 2, original.Length - 1);
                double valueMul = 0;
                double valueDiv = 0;

                for (int j = start; j <= stop; j++)
                {
                    // Offset j - i runs from -2 to 2. At i = 0, offsets 0, 1, 2 give weights 15,
                    // 12, 5, which sum to 32.
                    double avFactor = AverageFactor(j - i, 0);
                    valueDiv += avFactor;
                    valueMul += avFactor * original[j];
                }

                // Dividing by the summed weights keeps a constant input unchanged. For example,
                // all 1.0 values give (15+12+5)/32 = 1.0 at the edge.
                smooth[i] = valueMul / valueDiv;
            }
        }

        /// <summary>
        /// Maps signed offsets in -2..2 to table indices 0..4. Offsets outside that range would
        /// fall outside the table.
        /// </summary>
        private double AverageFactor(int i, int j)
        {
            // For example, AverageFactor(-1, 0) reads factors[1, 2], which is 12.
            return factors[i + 2, j + 2];
        }

        /// <summary>
        /// Receives an absorbance result. It forwards the pressure difference, replaces the result
        /// data with the points inside the configured frequency range, and tells the observer that
        /// data is ready.
        /// </summary>
        private void hwMeas_NewMeasurement(double[] frequencies, double[] absorbance, double measuredPressure, int measuredClicks, int rejectedClicks, int pressureDifference)
        {
            // The pressure difference reaches subscribers before the data is stored.
            if (this.NewReflexPressureLevelEvent != null)
                this.NewReflexPressureLevelEvent(pressureDifference);
            // Locks on the data line itself, so this block and the time-data handler do not
            // exclude each other.
            lock (this.measurementList)
            {
                // Earlier absorbance points are discarded, so the line always shows only the
                // latest result.
                this.measurementList.WBAResultData.ClearResultData();
                this.measurementList.WBAResultData.Pressure = measuredPressure;
                this.measurementList.WBAResultData.MeasuredClicks = measuredClicks;
                this.measurementList.WBAResultData.RejectedClicks = rejectedClicks;

                for (int j = 0; j < frequencies.Length; j++)
                {
                    // Both range bounds are inclusive. For example, with a range of 250 to 8000,
                    // the points at 250 and 8000 are kept and a point at 200 is dropped.
                    if (frequencies[j] >= this.testSettings.StartFrequency && frequencies[j] <= this.testSettings.StopFrequency)
                    {
                        this.measurementList.WBAResultData.AddXYPoint(new XYPoint(frequencies[j], absorbance[j]));
                    }
                }

            }
            // The observer is told after the lock is released, with index 0.
            this.testObserver.DataReady(0);
        }

        /// <summary>
        /// The cast throws if the settings are not wide-band absorbance settings. These settings
        /// must be set before InitMeasurement, SaveResearchData or any frequency filtering runs.
        /// </summary>
        public override void SetTestSettings(TestSettings ts)
        {
            this.testSettings = (WideBandAbsorbanceSettings)ts;
        }

        public override TestSettings GetTestSettings()
        {
            return this.testSettings;
        }

        /// <summary>
        /// Pushes the current settings into the new test data, so SetTestSettings should be called
        /// first.
        /// </summary>
        public override void SetTestData(TestData td)
        {
            this.testData = td;
            testData.SetTestSettings(this.testSettings);
        }

        /// <summary>
        /// Wires the reflex-growth callbacks to this test's events. Any other info object is
        /// ignored.
        /// </summary>
        public override void SetTestInfo(object obj)
        {
            // Both the ToString text and the runtime type must match before the cast.
            if (obj.ToString() != "ReflexGrowthTestInfo")
                return;
            if (!(obj is ReflexGrowthTestInfo))
                return;
            ReflexGrowthTestInfo ti = (ReflexGrowthTestInfo)obj;

            // Add clears every earlier subscriber first, so only this info object's callbacks stay
            // attached. Any other task text removes them.
            if (ti.TaskDescription == "Add")
            {
                // Field-like events can be assigned null inside their own class, which drops all
                // handlers at once.
                this.NewReflexPressureLevelEvent = null;
                this.StartReflexPressureLevelEvent = null;

                NewReflexPressureLevelEvent += new NewReflexPressureLevelDelegate(ti.NewReflexPressureLevelDe);
                StartReflexPressureLevelEvent += new StartReflexPressureLevelDelegate(ti.StartReflexPressureLevelDe);
            }
            else
            {
                // Removal matches by the same target and method. The null checks only skip work
                // when nothing is subscribed.
                if (NewReflexPressureLevelEvent != null)
                    NewReflexPressureLevelEvent -= new NewReflexPressureLevelDelegate(ti.NewReflexPressureLevelDe);
                if (StartReflexPressureLevelEvent != null)
                    StartReflexPressureLevelEvent -= new StartReflexPressureLevelDelegate(ti.StartReflexPressureLevelDe);
            }
        }

        public event NewReflexPressureLevelDelegate NewReflexPressureLevelEvent;
        public event StartReflexPressureLevelDelegate StartReflexPressureLevelEvent;


        /// <summary>
        /// Starts a new run on the current ear. It adds a fresh data line, makes it the only
        /// selected line for that ear, applies the settings and starts the hardware, then converts
        /// the start failures it knows into user messages.
        /// </summary>
        public override void RunTest()
        {
            // A new line is added on every run, so earlier runs stay in the test data.
            WideBandAbsorbanceTestDataLine absorbanceDataLine = new WideBandAbsorbanceTestDataLine();
            ((WideBandAbsorbanceTestData)testData).AddTestDataLine(absorbanceDataLine);
            // Every existing line for the same ear is deselected, so only the new line ends up
            // selected.
            foreach (WideBandAbsorbanceTestDataLine wbtdl in ((WideBandAbsorbanceTestData)testData).WideBandTestDataLineList)
            {
                if (wbtdl.earSide == this.earSide)
                    wbtdl.Deselect();
            }
            // From here on, every hardware handler writes into this new line.
            measurementList = absorbanceDataLine;
            measurementList.Select();
            measurementList.EarSide = this.earSide;
            // InitMeasurement runs per run, so settings changed since InitTest take effect. It
            // also resets the completion flags and subIndex.
            InitMeasurement();

            // The observer hears of the start before the measurement starts, even when Start then
            // fails.
            this.testObserver.StartTest(this.testIndex, this.subIndex);
            this.testObserver.SubTestStart(this.subIndex);

            try
            {
                // Start failures are reported as critical messages and are not rethrown, so
                // RunTest returns normally.
                this.measurement.Start();
            }
            catch (MeasurementRunningException mre)
            {
                ImpCommon.MessageHandler.Instance().Report(Resources.str_MeasurementRunning, MessagePriority.Critical, mre);
            }
            catch (HardwareErrorException ex)
            {
                ImpCommon.MessageHandler.Instance().Report(Resources.str_HardwareError, MessagePriority.Critical, ex);
            }
            catch (CommandFailedException ex)
            {
                // When the low 16 bits mean invalid parameters, the full code is checked for a
                // probe serial mismatch or a tube diameter mismatch. For any other full code,
                // errorCode is not assigned here.
                if ((ex.ErrorCode & 0x0000FFFF) == (uint)CommandResultCode.INVALID_PARAMETERS)
                {
                    Error error = new Error();
                    error.exception = ex;
                    error.messagePriority = Enums.MessagePriority.Critical;
                    if (ex.ErrorCode == (uint)Error.ReportCodes.WIDE_BAND_PROBE_SN_MISMATCH)
                    {
                        error.errorCode = (int)Codes.PROBE_SN_MISMATCH;
                    }
                    else if (ex.ErrorCode == (uint)Error.ReportCodes.WIDE_BAND_LARGE_SMALL_TUBE_LARGE_DIAMETER_MISMATCH)
                    {
                        error.errorCode = (int)Codes.LARGE_SMALL_TUBE_LARGE_DIAMETER_MISMATCH;
                    }

                    ImpCommon.MessageHandler.Instance().Report(error);
                }
                else if (((ex.ErrorCode & 0xFFFF0000) == (uint)Error.ReportCodes.WIDE_BAND_PROBE_INVALID_PRESSURE_TEST) || ((ex.ErrorCode & 0xFFFF0000) == (uint)Error.ReportCodes.WIDE_BAND_PROBE_BAD_PRESSURE))
                {
                    // A wide-band pressure failure is recognised by its high 16 bits alone,
                    // whatever the low bits hold.
                    Error error = new Error();
                    error.exception = ex;
                    error.messagePriority = Enums.MessagePriority.Critical;

                    error.errorCode = (int)Codes.BAD_PRESSURE_TEST;

                    ImpCommon.MessageHandler.Instance().Report(error);
                }
                else
                {
                    // Any other command failure is reported as an unknown error together with its
                    // raw code.
                    ImpCommon.MessageHandler.Instance().Report(Resources.str_Unknow_Error, MessagePriority.Critical, ex, (int)ex.ErrorCode);
                }

            }
        }

        /// <summary>
        /// Fixed text used to identify this logic object.
        /// </summary>
        public override string ToString()
        {
            return "WideBandAbsorbanceLogic";
        }

        /// <summary>
        /// The running check applies only to the base measurement. The hardware measurement is then
        /// stopped whenever one exists.
        /// </summary>
        public override void Stop()
        {
            if (this.measurement != null)
            {
                if (this.measurement.Running == true)
                    this.measurement.Stop();
            }

            if (hwMeas != null)
                ((ZenveNo.GeneralHardware.IMeasurement)hwMeas).Stop();
        }

        /// <summary>
        /// A manual run resets the sub-test index and then follows the normal RunTest path.
        /// </summary>
        public override void RunManualTest()
        {
            this.subIndex = 0;
            this.RunTest();
        }

        public override void StopManualTest()
        {
            this.Stop();
        }

        /// <summary>
        /// Builds a separate hardware measurement for synchronised data. It is not stored in
        /// hwMeas, and its results go through the sync-data handlers. Returns null when there is no
        /// hardware.
        /// </summary>
        public override List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData)
        {
            if (this.hardware != null)
            {
                List<IMeasurement> hwMeasurements = new List<IMeasurement>();
                // Only the absorbance and end events are hooked, so admittance, time and click
                // data are not collected on this path and no research file is written.
                IWideBandAbsorbanceMeasurement absorbanceMeasurement = this.hardware.CreateMeasurement<IWideBandAbsorbanceMeasurement>();
                absorbanceMeasurement.NewMeasurement += new NewWideBandAbsorbanceMeasurement(hwMeasurement_NewMeasurementFromSyncData);
                absorbanceMeasurement.EndMeasurement += new EndMeasurementDelegate(hwMeas_EndMeasurementFromSyncData);
                absorbanceMeasurement.StartFrequency = this.testSettings.StartFrequency;
                absorbanceMeasurement.StopFrequency = this.testSettings.StopFrequency;
                // AutoStart follows the AutoRun setting, so the hardware may start this
                // measurement by itself.
                absorbanceMeasurement.AutoStart = this.testSettings.AutoRun;

                // testPressure is updated here only when the test runs at peak pressure. In the
                // other case the hardware is sent 0 and the field keeps its earlier value.
                if (this.testSettings.RunTestAtPeakPressure)
                {
                    if (TestManager.Instance().EarSide == EarSide.Left)
                        testPressure = LogicManager.Instance().neutralTympLeft;
                    else
                        testPressure = LogicManager.Instance().neutralTympRight;
                    absorbanceMeasurement.Pressure = testPressure;
                }
                else
                    absorbanceMeasurement.Pressure = 0;

                // The age comes from the test settings' AgeCategory, not from the client's
                // category as in InitMeasurement, using the same Adult and Child mapping.
                if (this.testSettings.AgeCategory == Enums.AgeCategory.Adult || this.testSettings.AgeCategory == Enums.AgeCategory.Child1 || this.testSettings.AgeCategory == Enums.AgeCategory.Child2)
                    absorbanceMeasurement.ClientAge = ZenveNo.GeneralHardware.Impedance.WBT.Age.Adult;
                else
                    absorbanceMeasurement.ClientAge = ZenveNo.GeneralHardware.Impedance.WBT.Age.Child;

                // The returned list always holds exactly one measurement.
                this.subIndex = 0;
                hwMeasurements.Add(absorbanceMeasurement);
                return hwMeasurements;
            }
            return null;
        }

        /// <summary>
        /// Reports only a failure code. A successful end does nothing on the sync path.
        /// </summary>
        private void hwMeas_EndMeasurementFromSyncData(int errorCode)
        {
            if (errorCode != (int)Codes.SUCCESS)
                MessageHandler.Instance().Report(errorCode, null);
        }

        /// <summary>
        /// Adds sync-data points to the existing line for the current ear, without clearing earlier
        /// points. The line is selected when the delivery holds any frequencies and deselected when
        /// it is empty.
        /// </summary>
        private void hwMeasurement_NewMeasurementFromSyncData(double[] frequencies, double[] absorbance, double measuredPressure, int measuredClicks, int rejectedClicks, int pressureDifference)
        {
            // The line is looked up by ear side each time, so PrepareSyncDataChangeSide must have
            // added a line for this ear first.
            measurementList = ((WideBandAbsorbanceTestData)testData).GetWideBandTestDataLineEarSide(this.earSide);

            measurementList.WBAResultData.Pressure = measuredPressure;

            // Uses the same inclusive frequency filter as hwMeas_NewMeasurement.
            for (int j = 0; j < frequencies.Length; j++)
            {
                if (frequencies[j] >= this.testSettings.StartFrequency && frequencies[j] <= this.testSettings.StopFrequency)
                {
                    measurementList.WBAResultData.AddXYPoint(new XYPoint(frequencies[j], absorbance[j]));
                }
            }

            // Selection follows the raw frequency count before filtering, so a delivery whose
            // points all fall outside the range still selects the line.
            if (frequencies.Length > 0)
                measurementList.Select();
            else
                measurementList.Deselect();
        }

        /// <summary>
        /// Switches the sync path to another ear by adding a new empty data line for it, which the
        /// sync handler then finds by ear side.
        /// </summary>
        public override void PrepareSyncDataChangeSide(EarSide eSide)
        {
            // The ear side is set first, because the new line takes its side from this test.
            this.earSide = eSide;
            subIndex = 0;
            measurementList = new WideBandAbsorbanceTestDataLine();
            this.measurementList.earSide = this.EarSide;
            // A clone of the settings is given to the test data, so later changes to this test's
            // settings do not change it.
            testData.SetTestSettings(testSettings.Clone());
            ((WideBandAbsorbanceTestData)testData).AddTestDataLine(measurementList);
        }
        #endregion
    }
}
