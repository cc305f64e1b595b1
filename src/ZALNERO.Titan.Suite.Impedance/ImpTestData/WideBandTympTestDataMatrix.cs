/*
 * Records a wide band tympanometry run as parallel per-pressure lists. Every AddNewData call
 * appends one value to each compliance, phase and band list and one absorbance row, so index i
 * means the same pressure point everywhere. Initialize clears the run and sets the pressure range
 * before points arrive. Smooth then averages the curves and derives the band results and the peak
 * and zero-pressure absorbance rows. Raw clicks, calibration clicks and view choices are kept
 * alongside the data. SaveToXML and LoadFromXML write and read all of it, with the list order
 * fixed by the Curves and CurveNames arrays.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// One wide band tympanometry run of an ear: for every pressure point the compliance and
    /// phase at the probe frequencies (226, 678, 800, 1000 Hz and the resonance frequency), the
    /// absorbance averaged over the adult (226 Hz - 2 kHz) and the child (795 Hz - 2 kHz) band and
    /// the absorbance at every frequency; the values of each tympanogram, the raw and calibration
    /// clicks, and how the screen shows the run.
    /// </summary>
    public class WideBandTympTestDataMatrix
    {
        /// <summary>
        /// Its Count is the number of recorded points (CurrentIndex), and Smooth uses its values to
        /// find the point nearest 0 daPa.
        /// </summary>
        private List<double> pressures = new List<double>();
        private List<double> compliance226Hz = new List<double>();
        private List<double> compliance678Hz = new List<double>();
        private List<double> compliance800Hz = new List<double>();
        private List<double> compliance1000Hz = new List<double>();
        private List<double> complianceResonanceFrequency = new List<double>();
        private List<double> phase226Hz = new List<double>();
        private List<double> phase678Hz = new List<double>();
        private List<double> phase800Hz = new List<double>();
        private List<double> phase1000Hz = new List<double>();
        private List<double> phaseResonanceFrequency = new List<double>();
        private List<double> absorbance226_2k = new List<double>();
        private List<double> absorbance795_2k = new List<double>();
        /// <summary>
        /// Taken once from the first non-null frequency array; every absorbance row is meant to be
        /// indexed by it.
        /// </summary>
        private List<double> frequencies = new List<double>();
        /// <summary>
        /// Holds one array per pressure point, in the same order as pressures.
        /// </summary>
        private List<double[]> absorbances = new List<double[]>();
        /// <summary>
        /// Both are empty until Smooth fills them; ClearData empties them again.
        /// </summary>
        private List<double> absorbancePeakPressure = new List<double>();
        private List<double> absorbanceZeroPressure = new List<double>();
        /// <summary>
        /// Raw clicks and rawPressures grow together through AddRawClick, independently of the
        /// per-point lists.
        /// </summary>
        private List<List<int>> rawClicks = new List<List<int>>();
        private List<double> rawPressures = new List<double>();
        private CalibrationClickData calibration = new CalibrationClickData();
        /// <summary>
        /// A new run starts selected; the load default is also true.
        /// </summary>
        private bool isSelected = true;

        /// <summary>
        /// NaN marks a volume or peak that was not measured. Each of the three graphs starts at
        /// zoom 1 with the compensated tympanogram shown.
        /// </summary>
        public WideBandTympTestDataMatrix()
        {
            EarSide = EarSide.Undefined;
            AgeCategory = AgeCategory.AllAges;
            EarVolume = double.NaN;
            PeakPressure = double.NaN;
            WbtValues226Hz = new WideBandTympTestResult();
            WbtValues678Hz = new WideBandTympTestResult();
            WbtValues800Hz = new WideBandTympTestResult();
            WbtValues1000Hz = new WideBandTympTestResult();
            WbtValuesResonanceFrequency = new WideBandTympTestResult();
            WbtValuesAdult = new WideBandTympTestResult();
            WbtValuesChild = new WideBandTympTestResult();
            ViewSettings1 = new WbtViewSettings();
            ViewSettings2 = new WbtViewSettings();
            ViewSettings3 = new WbtViewSettings();
            ZoomFactor1 = 1.0;
            ZoomFactor2 = 1.0;
            ZoomFactor3 = 1.0;
            ShowCompensatedTymp1 = true;
            ShowCompensatedTymp2 = true;
            ShowCompensatedTymp3 = true;
        }

        #region Run

        public EarSide EarSide { get; set; }
        public AgeCategory AgeCategory { get; set; }

        /// <summary>
        /// Pressure range (daPa) of the run.
        /// </summary>
        public int StartPressure { get; private set; }
        /// <summary>
        /// Set only by Initialize and LoadFromXML.
        /// </summary>
        public int StopPressure { get; private set; }

        public double EarVolume { get; set; }
        public int ResonanceFrequency { get; set; }

        /// <summary>
        /// Pressure (daPa) of the maximal absorbance.
        /// </summary>
        public double PeakPressure { get; set; }

        /// <summary>
        /// True while the device sends stored points in bulk.
        /// </summary>
        public bool BulkData { get; private set; }

        /// <summary>
        /// True when the run was stopped before the end of the sweep.
        /// </summary>
        public bool PrematureStopped { get; set; }

        /// <summary>
        /// Number of pressure points recorded.
        /// </summary>
        public int CurrentIndex
        {
            // Because it is the count of pressures, it also counts the entries in each other
            // per-point list that AddNewData fills.
            get { return pressures.Count; }
        }

        /// <summary>
        /// Prepares an empty run for the given number of frequencies and pressure points.
        /// </summary>
        public void Initialize(int frequencyCount, int pressureCount, int startPressure, int stopPressure)
        {
            // Clearing first means a reused matrix never mixes points from two runs; the range and
            // capacities are set after it.
            ClearData();
            StartPressure = startPressure;
            StopPressure = stopPressure;
            // Capacity only grows: for example, an existing capacity of 64 with pressureCount 40
            // stays 64. This avoids reallocations when a matrix is reused.
            frequencies.Capacity = Math.Max(frequencies.Capacity, frequencyCount);
            pressures.Capacity = Math.Max(pressures.Capacity, pressureCount);
        }

        /// <summary>
        /// Adds the values measured at one pressure point.
        /// </summary>
        public void AddNewData(double pressure,
            double c226, double c678, double c800, double c1000, double cResonance,
            double p226, double p678, double p800, double p1000, double pResonance,
            double abs226_2k, double abs795_2k, double[] absorbanceFrequencies, double[] absorbanceValues,
            bool bulkData, bool prematureStopped)
        {
            // Each list gets exactly one value per call, which keeps every index aligned across
            // the curves.
            pressures.Add(pressure);
            compliance226Hz.Add(c226);
            compliance678Hz.Add(c678);
            compliance800Hz.Add(c800);
            compliance1000Hz.Add(c1000);
            complianceResonanceFrequency.Add(cResonance);
            phase226Hz.Add(p226);
            phase678Hz.Add(p678);
            phase800Hz.Add(p800);
            phase1000Hz.Add(p1000);
            phaseResonanceFrequency.Add(pResonance);
            absorbance226_2k.Add(abs226_2k);
            absorbance795_2k.Add(abs795_2k);
            // Frequencies are taken from the first point that supplies them; arrays passed with
            // later points are ignored, so all rows must share that frequency axis.
            if (absorbanceFrequencies != null && frequencies.Count == 0)
                frequencies.AddRange(absorbanceFrequencies);
            // The row is copied, so the device reader can reuse its buffer. A null row is stored
            // as an empty array, and Absorbance then returns NaN for that point.
            absorbances.Add(absorbanceValues != null ? (double[])absorbanceValues.Clone() : new double[0]);
            // These flags hold the values passed with the last point only.
            BulkData = bulkData;
            PrematureStopped = prematureStopped;
        }

        /// <summary>
        /// Removes all measured values; the view choices stay.
        /// </summary>
        public void ClearData()
        {
            // Only measured values are reset. The ear side, age category, pressure range,
            // BulkData, the Wbt result objects, calibration and view settings are left unchanged.
            foreach (List<double> list in new[] { pressures, compliance226Hz, compliance678Hz, compliance800Hz, compliance1000Hz,
                complianceResonanceFrequency, phase226Hz, phase678Hz, phase800Hz, phase1000Hz, phaseResonanceFrequency,
                absorbance226_2k, absorbance795_2k, frequencies, absorbancePeakPressure, absorbanceZeroPressure, rawPressures })
                list.Clear();
            absorbances.Clear();
            rawClicks.Clear();
            EarVolume = double.NaN;
            PeakPressure = double.NaN;
            ResonanceFrequency = 0;
            PrematureStopped = false;
        }

        /// <summary>
        /// Smooths the curves with a three point moving average and takes the values of the
        /// absorbance tympanograms and the absorbance at the peak and at 0 daPa from the smoothed
        /// curves.
        /// </summary>
        public void Smooth()
        {
            // Phases and pressures are not smoothed. Each call smooths the listed curves again, so
            // calling Smooth twice averages them twice.
            foreach (List<double> list in new[] { compliance226Hz, compliance678Hz, compliance800Hz, compliance1000Hz,
                complianceResonanceFrequency, absorbance226_2k, absorbance795_2k })
                SmoothList(list);

            // A result of -1 means the band has no non-NaN value, and the band results are then
            // left as they were.
            int adultPeak = IndexOfMax(absorbance226_2k);
            int childPeak = IndexOfMax(absorbance795_2k);
            SetBandValues(WbtValuesAdult, absorbance226_2k, adultPeak);
            SetBandValues(WbtValuesChild, absorbance795_2k, childPeak);
            // The per-frequency results only get the ear volume here; only the two absorbance
            // bands get a compliance and peak pressure.
            foreach (WideBandTympTestResult result in new[] { WbtValues226Hz, WbtValues678Hz, WbtValues800Hz, WbtValues1000Hz, WbtValuesResonanceFrequency })
                result.Volume = EarVolume;

            absorbancePeakPressure.Clear();
            absorbanceZeroPressure.Clear();
            if (absorbances.Count > 0)
            {
                // The adult peak index is used as a row index, which relies on absorbances having
                // one row per pressure point, as AddNewData keeps.
                if (adultPeak >= 0)
                    absorbancePeakPressure.AddRange(absorbances[adultPeak]);
                int zero = 0;
                // Finds the pressure nearest 0 daPa, and the earlier point wins a tie. For
                // example, [-200, -100, 0, 100] gives index 2 and [-15, 15] gives index 0. With no
                // pressures at all, row 0 is used.
                for (int i = 1; i < pressures.Count; i++)
                {
                    if (Math.Abs(pressures[i]) < Math.Abs(pressures[zero]))
                        zero = i;
                }
                absorbanceZeroPressure.AddRange(absorbances[zero]);
            }
        }

        /// <summary>
        /// Copies the band's value and pressure at the peak into the result. The band and pressures
        /// must be parallel for pressures[peak] to match.
        /// </summary>
        private void SetBandValues(WideBandTympTestResult result, List<double> band, int peak)
        {
            result.Volume = EarVolume;
            if (peak < 0)
                return;
            result.Compliance = band[peak];
            result.TympPeakPressure = pressures[peak];
        }

        private static int IndexOfMax(List<double> list)
        {
            int index = -1;
            for (int i = 0; i < list.Count; i++)
            {
                // NaN values are skipped, and only a strictly larger value moves the index. For
                // example, [0.2, NaN, 0.5, 0.5] gives 2.
                if (!double.IsNaN(list[i]) && (index < 0 || list[i] > list[index]))
                    index = i;
            }
            return index;
        }

        private static void SmoothList(List<double> list)
        {
            // Fewer than three points cannot be averaged, so such curves are left as they are.
            if (list.Count < 3)
                return;
            // Averages are taken from the unsmoothed copy, and the end points are not changed. For
            // example, [1, 4, 1, 4] becomes [1, 2, 3, 4].
            double[] source = list.ToArray();
            for (int i = 1; i < source.Length - 1; i++)
                list[i] = (source[i - 1] + source[i] + source[i + 1]) / 3;
        }

        #endregion

        #region Curves

        /// <summary>
        /// These return the live lists, so a change through them changes the run itself.
        /// </summary>
        public List<double> Pressures { get { return pressures; } }
        public List<double> Compliance226Hz { get { return compliance226Hz; } }
        public List<double> Compliance678Hz { get { return compliance678Hz; } }
        public List<double> Compliance800Hz { get { return compliance800Hz; } }
        public List<double> Compliance1000Hz { get { return compliance1000Hz; } }
        public List<double> ComplianceResonanceFrequency { get { return complianceResonanceFrequency; } }
        public List<double> Phase226Hz { get { return phase226Hz; } }
        public List<double> Phase678Hz { get { return phase678Hz; } }
        public List<double> Phase800Hz { get { return phase800Hz; } }
        public List<double> Phase1000Hz { get { return phase1000Hz; } }
        public List<double> PhaseResonanceFrequency { get { return phaseResonanceFrequency; } }
        public List<double> Absorbance226_2k { get { return absorbance226_2k; } }
        public List<double> Absorbance795_2k { get { return absorbance795_2k; } }

        /// <summary>
        /// The frequencies (Hz) of the absorbance values.
        /// </summary>
        public List<double> Frequencies { get { return frequencies; } }

        /// <summary>
        /// The absorbance at every frequency, one array per pressure point.
        /// </summary>
        public List<double[]> Absorbances { get { return absorbances; } }

        /// <summary>
        /// Absorbance at the pressure point and the frequency; NaN outside the recorded values.
        /// </summary>
        public double Absorbance(int pressureIndex, int frequencyIndex)
        {
            // Both indices are checked, including the row's own length, because a row stored from
            // a null array is empty.
            if (0 <= pressureIndex && pressureIndex < absorbances.Count &&
                0 <= frequencyIndex && frequencyIndex < absorbances[pressureIndex].Length)
                return absorbances[pressureIndex][frequencyIndex];
            return double.NaN;
        }

        public int AbsorbanceCount
        {
            // This counts the frequency axis, not any single row; a row can be shorter, for
            // example an empty one.
            get { return frequencies.Count; }
        }

        /// <summary>
        /// The absorbance at every frequency at the peak of the adult absorbance tympanogram and
        /// at 0 daPa (set by Smooth).
        /// </summary>
        public List<double> AbsorbancePeakPressure { get { return absorbancePeakPressure; } }
        public List<double> AbsorbanceZeroPressure { get { return absorbanceZeroPressure; } }

        public WideBandTympTestResult WbtValues226Hz { get; set; }
        public WideBandTympTestResult WbtValues678Hz { get; set; }
        public WideBandTympTestResult WbtValues800Hz { get; set; }
        public WideBandTympTestResult WbtValues1000Hz { get; set; }
        public WideBandTympTestResult WbtValuesResonanceFrequency { get; set; }
        public WideBandTympTestResult WbtValuesAdult { get; set; }
        public WideBandTympTestResult WbtValuesChild { get; set; }

        #endregion

        #region Clicks

        /// <summary>
        /// The click is copied, and its int pressure is stored as a double so it can share the
        /// curve text format.
        /// </summary>
        public void AddRawClick(int[] click, int pressure)
        {
            rawClicks.Add(new List<int>(click));
            rawPressures.Add(pressure);
        }

        public List<List<int>> RawClicks { get { return rawClicks; } }
        public List<double> RawPressures { get { return rawPressures; } }

        /// <summary>
        /// The probe and calibration properties pass straight through to the calibration object.
        /// </summary>
        public int ProbeSN
        {
            get { return calibration.ProbeSN; }
            set { calibration.ProbeSN = value; }
        }

        public short FwVersion
        {
            get { return calibration.FwVersion; }
            set { calibration.FwVersion = value; }
        }

        public short HwVersion
        {
            get { return calibration.HwVersion; }
            set { calibration.HwVersion = value; }
        }

        public float LargeTubeDiameter
        {
            get { return calibration.LargeTubeDiameter; }
            set { calibration.LargeTubeDiameter = value; }
        }

        public float SmallTubeDiameter
        {
            get { return calibration.SmallTubeDiameter; }
            set { calibration.SmallTubeDiameter = value; }
        }

        public void AddCalibrationClickValue(int value, bool longTube, bool largeDiameter)
        {
            calibration.AddCalibrationClickValue(value, longTube, largeDiameter);
        }

        public List<int> CalibrationClick(bool longTube, bool largeDiameter)
        {
            return calibration.CalibrationClick(longTube, largeDiameter);
        }

        #endregion

        #region View

        /// <summary>
        /// The run shown for its ear.
        /// </summary>
        public bool IsSelected()
        {
            return isSelected;
        }

        public void Select()
        {
            isSelected = true;
        }

        public void Deselect()
        {
            isSelected = false;
        }

        public WBTSingleTympFrequency TympFreq1 { get; set; }
        public WBTSingleTympFrequency TympFreq2 { get; set; }
        public WBTSingleTympFrequency TympFreq3 { get; set; }
        public WbtViewSettings ViewSettings1 { get; set; }
        public WbtViewSettings ViewSettings2 { get; set; }
        public WbtViewSettings ViewSettings3 { get; set; }
        public double ZoomFactor1 { get; set; }
        public double ZoomFactor2 { get; set; }
        public double ZoomFactor3 { get; set; }
        public bool ShowCompensatedTymp1 { get; set; }
        public bool ShowCompensatedTymp2 { get; set; }
        public bool ShowCompensatedTymp3 { get; set; }

        #endregion

        #region XML

        /// <summary>
        /// The order must match Values(): the same index names the element each result is saved
        /// under.
        /// </summary>
        private static readonly string[] ValueNames = { "226Hz", "678Hz", "800Hz", "1000Hz", "ResonanceFrequency", "Adult", "Child" };

        private WideBandTympTestResult[] Values()
        {
            return new[] { WbtValues226Hz, WbtValues678Hz, WbtValues800Hz, WbtValues1000Hz, WbtValuesResonanceFrequency, WbtValuesAdult, WbtValuesChild };
        }

        /// <summary>
        /// The order must match CurveNames. Adding a curve means adding it to both arrays at the
        /// same index, or save and load pair lists with the wrong names.
        /// </summary>
        private List<double>[] Curves()
        {
            return new[] { pressures, compliance226Hz, compliance678Hz, compliance800Hz, compliance1000Hz, complianceResonanceFrequency,
                phase226Hz, phase678Hz, phase800Hz, phase1000Hz, phaseResonanceFrequency, absorbance226_2k, absorbance795_2k,
                frequencies, absorbancePeakPressure, absorbanceZeroPressure, rawPressures };
        }

        private static readonly string[] CurveNames = { "Pressures", "Compliance226Hz", "Compliance678Hz", "Compliance800Hz", "Compliance1000Hz",
            "ComplianceResonanceFrequency", "Phase226Hz", "Phase678Hz", "Phase800Hz", "Phase1000Hz", "PhaseResonanceFrequency",
            "Absorbance226_2k", "Absorbance795_2k", "Frequencies", "AbsorbancePeakPressure", "AbsorbanceZeroPressure", "RawPressures" };

        /// <summary>
        /// The element gets flags and values first, then the curves, the absorbance rows, the raw
        /// clicks, calibration, the seven results and the view choices. BulkData is not written.
        /// </summary>
        public void SaveToXML(XmlElement element)
        {
            TestSettings.Write(element, "EarSide", EarSide);
            TestSettings.Write(element, "AgeCategory", AgeCategory);
            TestSettings.Write(element, "StartPressure", StartPressure);
            TestSettings.Write(element, "StopPressure", StopPressure);
            TestSettings.Write(element, "EarVolume", EarVolume);
            TestSettings.Write(element, "ResonanceFrequency", ResonanceFrequency);
            TestSettings.Write(element, "PeakPressure", PeakPressure);
            TestSettings.Write(element, "PrematureStopped", PrematureStopped);
            TestSettings.Write(element, "IsSelected", isSelected);

            List<double>[] curves = Curves();
            for (int i = 0; i < curves.Length; i++)
                XmlHelper.AddElement(element, CurveNames[i], ResultData.ToText(curves[i]));
            // Rows are written as repeated "Absorbances" elements, and load rebuilds them in
            // document order.
            foreach (double[] row in absorbances)
                XmlHelper.AddElement(element, "Absorbances", ResultData.ToText(row));
            foreach (List<int> click in rawClicks)
                XmlHelper.AddElement(element, "RawClick", ResultData.ToText(click.ConvertAll(x => (double)x)));
            calibration.SaveToXML(element);

            WideBandTympTestResult[] values = Values();
            // Each result gets its own child element named "WbtValues" plus its label, for example
            // "WbtValues226Hz".
            for (int i = 0; i < values.Length; i++)
                values[i].SaveToXML(XmlHelper.AddElement(element, "WbtValues" + ValueNames[i]));

            TestSettings.Write(element, "TympFreq1", TympFreq1);
            TestSettings.Write(element, "TympFreq2", TympFreq2);
            TestSettings.Write(element, "TympFreq3", TympFreq3);
            ViewSettings1.SaveToXML(XmlHelper.AddElement(element, "ViewSettings1"));
            ViewSettings2.SaveToXML(XmlHelper.AddElement(element, "ViewSettings2"));
            ViewSettings3.SaveToXML(XmlHelper.AddElement(element, "ViewSettings3"));
            TestSettings.Write(element, "ZoomFactor1", ZoomFactor1);
            TestSettings.Write(element, "ZoomFactor2", ZoomFactor2);
            TestSettings.Write(element, "ZoomFactor3", ZoomFactor3);
            TestSettings.Write(element, "ShowCompensatedTymp1", ShowCompensatedTymp1);
            TestSettings.Write(element, "ShowCompensatedTymp2", ShowCompensatedTymp2);
            TestSettings.Write(element, "ShowCompensatedTymp3", ShowCompensatedTymp3);
        }

        public void LoadFromXML(XmlElement element)
        {
            EarSide = XmlHelper.ReadValue(element, "EarSide", EarSide.Undefined);
            AgeCategory = XmlHelper.ReadValue(element, "AgeCategory", AgeCategory.AllAges);
            StartPressure = XmlHelper.ReadValue(element, "StartPressure", 0);
            StopPressure = XmlHelper.ReadValue(element, "StopPressure", 0);
            EarVolume = XmlHelper.ReadValue(element, "EarVolume", double.NaN);
            ResonanceFrequency = XmlHelper.ReadValue(element, "ResonanceFrequency", 0);
            PeakPressure = XmlHelper.ReadValue(element, "PeakPressure", double.NaN);
            PrematureStopped = XmlHelper.ReadValue(element, "PrematureStopped", false);
            // A file without the flag loads as selected, matching a new run.
            isSelected = XmlHelper.ReadValue(element, "IsSelected", true);

            List<double>[] curves = Curves();
            for (int i = 0; i < curves.Length; i++)
            {
                // The lists are cleared and refilled in place, so references taken earlier through
                // the curve properties stay valid.
                curves[i].Clear();
                curves[i].AddRange(ResultData.ToList(XmlHelper.ReadValue(element, CurveNames[i], "")));
            }
            absorbances.Clear();
            foreach (XmlElement row in XmlHelper.SelectNodes(element, "Absorbances"))
                absorbances.Add(ResultData.ToList(row.InnerText).ToArray());
            rawClicks.Clear();
            foreach (XmlElement click in XmlHelper.SelectNodes(element, "RawClick"))
                rawClicks.Add(ResultData.ToList(click.InnerText).ConvertAll(x => (int)x));
            calibration.LoadFromXML(element);

            WideBandTympTestResult[] values = Values();
            for (int i = 0; i < values.Length; i++)
                values[i].LoadFromXML(XmlHelper.SelectSingleNode(element, "WbtValues" + ValueNames[i]));

            TympFreq1 = XmlHelper.ReadValue(element, "TympFreq1", WBTSingleTympFrequency.Undefined);
            TympFreq2 = XmlHelper.ReadValue(element, "TympFreq2", WBTSingleTympFrequency.Undefined);
            TympFreq3 = XmlHelper.ReadValue(element, "TympFreq3", WBTSingleTympFrequency.Undefined);
            // WbtViewSettings.LoadFromXML ignores a null element, so a missing "ViewSettings"
            // child keeps the current choices.
            ViewSettings1.LoadFromXML(XmlHelper.SelectSingleNode(element, "ViewSettings1"));
            ViewSettings2.LoadFromXML(XmlHelper.SelectSingleNode(element, "ViewSettings2"));
            ViewSettings3.LoadFromXML(XmlHelper.SelectSingleNode(element, "ViewSettings3"));
            // Missing zoom values fall back to 1, the constructor's default.
            ZoomFactor1 = XmlHelper.ReadValue(element, "ZoomFactor1", 1.0);
            ZoomFactor2 = XmlHelper.ReadValue(element, "ZoomFactor2", 1.0);
            ZoomFactor3 = XmlHelper.ReadValue(element, "ZoomFactor3", 1.0);
            ShowCompensatedTymp1 = XmlHelper.ReadValue(element, "ShowCompensatedTymp1", true);
            ShowCompensatedTymp2 = XmlHelper.ReadValue(element, "ShowCompensatedTymp2", true);
            ShowCompensatedTymp3 = XmlHelper.ReadValue(element, "ShowCompensatedTymp3", true);
        }

        #endregion
    }
}
