/*
 * Aggregates nine per-test result sets (tone, speech, MLD, SISI, Weber, QuickSIN, Hoertech
 * Oldenburger, Hughson-Westlake and tone decay) and forwards each set's DataSetChanged
 * notification as one DataChanged event. The constructor wires those subscriptions once. Most
 * property setters then pass new data into the existing set through RestoreData instead of
 * swapping the object, so that wiring stays attached. For each test kind, a Load method appends
 * entries parsed from Measured elements under a RecordedData element. The matching Save method
 * writes the same shape as Data/RecordedData under an XML document's root element, together with
 * an empty Settings element. Lookup helpers search the sets by ear side, frequency, condition or
 * plotted point, and Clone and CloneAsWritable build a fresh instance filled with copies of every
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ZALNERO.AUD.AUDData.DataSets;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;

namespace ZALNERO.AUD.AUDData
{
    public class TestDataSet : ICloneable
    {
        /// <summary>
        /// Backing delegate for the DataChanged event. It is null while nobody is subscribed, which
        /// is why FireDataChanged tests it before invoking.
        /// </summary>
        private DataChangedDelegate dataChangedHandlers;

        /// <summary>
        /// The only contained set whose property setter swaps the object itself, so its
        /// subscription has to be moved by hand in that setter.
        /// </summary>
        private ToneDecayData toneDecayData = new ToneDecayData(false);
        private ToneDataSet toneDataSet = new ToneDataSet();
        private SpeechDataSet speechDataSet = new SpeechDataSet();
        private MldDataSet mldDataSet = new MldDataSet();
        private SisiDataSet sisiDataSet = new SisiDataSet();
        private WeberDataSet weberDataSet = new WeberDataSet();
        private QuickSinDataSet quicksinDataList = new QuickSinDataSet();
        private HoertechOldenburgerDataSet hoertechOldenburgerDataSet = new HoertechOldenburgerDataSet();
        /// <summary>
        /// Receives only the non-Bekesy results read by LoadHughsonWestlakeAndBekesy.
        /// </summary>
        private AutoDataSet hughsonWestlakeDataSet = new AutoDataSet();

        /// <summary>
        /// Subscribing here, once per instance, is what turns a change in any of the nine sets into
        /// a DataChanged event on this object.
        /// </summary>
        public TestDataSet()
        {
            toneDecayData.DataSetChanged += FireDataChanged;
            toneDataSet.DataSetChanged += FireDataChanged;
            speechDataSet.DataSetChanged += FireDataChanged;
            mldDataSet.DataSetChanged += FireDataChanged;
            sisiDataSet.DataSetChanged += FireDataChanged;
            weberDataSet.DataSetChanged += FireDataChanged;
            quicksinDataList.DataSetChanged += FireDataChanged;
            hoertechOldenburgerDataSet.DataSetChanged += FireDataChanged;
            hughsonWestlakeDataSet.DataSetChanged += FireDataChanged;
        }

        /// <summary>
        /// Raised by every contained set's DataSetChanged. It carries no details about which set
        /// changed, so subscribers learn only that something did.
        /// </summary>
        void FireDataChanged()
        {
            if (dataChangedHandlers != null)
                dataChangedHandlers();
        }

        #region -- Data Objects --

        /// <summary>
        /// Checks the sets in a fixed order and returns true at the first one that holds entries.
        /// Tone decay data is not consulted, so a set holding only tone decay points reports false.
        /// </summary>
        public bool ContainData
        {
            get
            {
                if (ToneDataSet.Count != 0) return true;
                if (SpeechDataSet.Count != 0) return true;
                if (MLDDataSet.Count != 0) return true;
                if (SisiDataSet.Count != 0) return true;
                if (WeberDataSet.Count != 0) return true;
                // A count above zero is not enough for QuickSIN, because GetQuickSinData appends
                // entries on lookup. At least one entry must report HasData, so a list holding
                // only entries without data counts as empty.
                if (quicksinDataList.Count != 0) if (quicksinDataList.Any(c => c.HasData)) return true;
                if (HoertechOldenburgerDataSet.DataSet.Count != 0) return true;
                if (hughsonWestlakeDataSet.Count != 0) return true;
                return false;
            }
        }

        /// <summary>
        /// Unlike the other setters, this one replaces the object. It detaches FireDataChanged from
        /// the old instance and attaches it to the new one. A null value is accepted and simply
        /// leaves nothing subscribed.
        /// </summary>
        public ToneDecayData ToneDecayData
        {
            get => toneDecayData;
            set
            {
                if (toneDecayData != null)
                    toneDecayData.DataSetChanged -= FireDataChanged;
                toneDecayData = value;
                if (toneDecayData != null)
                    toneDecayData.DataSetChanged += FireDataChanged;
            }
        }

        public ToneDataSet ToneDataSet
        {
            get => toneDataSet;
            // The field keeps pointing at the set created in the constructor, which holds the
            // FireDataChanged subscription. The incoming set is only handed to its RestoreData.
            // The MLD, SISI, speech, Weber, QuickSIN and Hughson-Westlake setters follow the same
            // pattern.
            set => toneDataSet.RestoreData(value);
        }

        public MldDataSet MLDDataSet
        {
            get => mldDataSet;
            set => mldDataSet.RestoreData(value);
        }

        public SisiDataSet SisiDataSet
        {
            get => sisiDataSet;
            set => sisiDataSet.RestoreData(value);
        }

        public SpeechDataSet SpeechDataSet
        {
            get => speechDataSet;
            set => speechDataSet.RestoreData(value);
        }

        public WeberDataSet WeberDataSet
        {
            get => weberDataSet;
            set => weberDataSet.RestoreData(value);
        }

        public QuickSinDataSet QuickSinDataList
        {
            get => quicksinDataList;
            set => quicksinDataList.RestoreData(value);
        }

        /// <summary>
        /// No setter, so callers change this data through its DataSet collection, as the Load and
        /// Clone methods do.
        /// </summary>
        public HoertechOldenburgerDataSet HoertechOldenburgerDataSet
        {
            get => hoertechOldenburgerDataSet;
        }


        public AutoDataSet HughsonWestlakeDataSet
        {
            get => hughsonWestlakeDataSet;
            set => hughsonWestlakeDataSet.RestoreData(value);
        }

        #endregion


        /// <summary>
        /// ToneDecay maps to a list built by GetList. Any other type, including the Hughson-Westlake
        /// results, returns null.
        /// </summary>
        public System.Collections.IEnumerable DataList(TestType type)
        {
            switch (type)
            {
                case TestType.ToneDecay: return toneDecayData.GetList();
                case TestType.Tone: return toneDataSet;
                case TestType.MLD: return mldDataSet;
                case TestType.SISI: return sisiDataSet;
                case TestType.Speech: return speechDataSet;
                case TestType.Weber: return weberDataSet;
                case TestType.QuickSIN: return quicksinDataList;
                // Returns the inner DataSet collection rather than the wrapper object, matching
                // how ContainData and the Load method reach these entries.
                case TestType.HoertechOldenburger: return hoertechOldenburgerDataSet.DataSet;
                default: return null;
            }
        }

        /// <summary>
        /// Returns the first entry matching all four keys exactly, or null. Unlike the point-based
        /// overload below, EarSide.Undefined gets no special treatment here.
        /// </summary>
        public ToneData GetToneData(EarSide side, THCondidtion condition, ConductionTypes conduction, SubMeasurementTypes measurementtype)
        {
            foreach (ToneData data in toneDataSet)
                if (data.Earside == side && data.THCondition == condition && 
                    data.Conduction == conduction && data.SubMeasurementtype == measurementtype)
                    return data;
            return null;            
        }

        public IList<ToneData> GetToneData(EarSide earside, double frequency, double intensity)
        {
            // The frequency goes on the X axis and the intensity on the Y axis. Each entry's
            // FindThreshold is asked whether it has a threshold at that point.
            XYPoint pt = new XYPoint(frequency, intensity);

            // EarSide.Undefined acts as a wildcard, whether it is the requested side or stored on the
            // entry. The result is an empty list, never null, when nothing matches.
            return toneDataSet.Where(
                td => (td.Earside == earside || td.Earside == EarSide.Undefined || earside == EarSide.Undefined) && 
                td.FindThreshold(pt) != null).ToList();
        }


        #region -- Tone Data --

        /// <summary>
        /// Appends to the existing set without clearing it, so loading the same element twice
        /// yields duplicate entries.
        /// </summary>
        public void LoadToneData(XmlElement recordedElement)
        {
            XmlNodeList nodesMeasured = XmlHelper.SelectNodes(recordedElement, "Measured");

            foreach (XmlNode nMeasured in nodesMeasured)
            {
                this.ToneDataSet.Add(new ToneData((XmlElement)nMeasured, true));
            }
        }

        /// <summary>
        /// Writes Measured children directly under RecordedData, which is the layout LoadToneData
        /// selects from. Each entry fills its own Measured element through SaveData.
        /// </summary>
        public void SaveToneData(XmlDocument xmlDoc)
        {
            XmlElement settingsElement = xmlDoc.DocumentElement;
            XmlElement measureDataElement = XmlHelper.AddElement(settingsElement, "Data");
            XmlElement dataElement = XmlHelper.AddElement(measureDataElement, "RecordedData");
            XmlHelper.AddElement(dataElement, "Settings");

            foreach (ToneData data in this.ToneDataSet)
            {
                XmlElement measuredElement = XmlHelper.AddElement(dataElement, "Measured");
                data.SaveData(measuredElement);
            }
        }

        #endregion

        #region -- MLD Data --

        /// <summary>
        /// The loop does not stop at a match, so when several entries share a frequency, the last
        /// one wins. Frequencies are compared with exact double equality, so 1000.0 matches but
        /// 999.9999 does not.
        /// </summary>
        public MLDData GetMLDData(double frequency)
        {
            MLDData result = null;
            foreach (MLDData data in this.MLDDataSet)
                if (data.Frequency == frequency)
                    result = data;

            return result;
        }

        /// <summary>
        /// Each Measured element becomes one entry: it is created with the flag set to true, then
        /// filled by LoadData before being added.
        /// </summary>
        public void LoadMLDData(XmlElement recordedElement)
        {
            XmlNodeList nodesMeasured = XmlHelper.SelectNodes(recordedElement, "Measured");

            foreach (XmlNode nMeasured in nodesMeasured)
            {
                MLDData newMLDData = new MLDData(true);
                newMLDData.LoadData((XmlElement)nMeasured);
                this.MLDDataSet.Add(newMLDData);
            }
        }

        public void SaveMLDData(XmlDocument xmlDoc)
        {
            XmlElement settingsElement = xmlDoc.DocumentElement;
            XmlElement measureDataElement = XmlHelper.AddElement(settingsElement, "Data");
            XmlElement dataElement = XmlHelper.AddElement(measureDataElement, "RecordedData");
            XmlHelper.AddElement(dataElement, "Settings");

            foreach (MLDData data in this.MLDDataSet)
            {
                XmlElement measuredElement = XmlHelper.AddElement(dataElement, "Measured");
                data.SaveData(measuredElement);
            }
        }

        #endregion

        #region -- Speech Data

        /// <summary>
        /// Same as the five-key GetSpeechData overload but without the THCondition test. The first
        /// entry of any condition that matches the other four keys is returned.
        /// </summary>
        public SpeechData GetSpeechDataForTableUse(
            EarSide side, ConductionTypes conduction,
            SpeechMeasurementTypes measurementtype, SubMeasurementTypes measurementsubtype)
        
        {
            foreach (SpeechData data in this.SpeechDataSet)
                if (data.EarSide == side &&  data.Conduction == conduction && 
                     data.Measurementtype == measurementtype && data.SubMeasurementType == measurementsubtype)
                    return data;
            return null;
        }

        public SpeechData GetSpeechData(EarSide side, THCondidtion condition, 
            ConductionTypes conduction,SpeechMeasurementTypes measurementtype, 
            SubMeasurementTypes measurementsubtype)
        {
            foreach (SpeechData data in this.SpeechDataSet)
                if (data.EarSide == side && data.THCondition == condition &&
                    data.Conduction == conduction && data.Measurementtype == measurementtype &&
                    data.SubMeasurementType == measurementsubtype)
                    return data;
            return null;
        }

        /// <summary>
        /// Unlike the tone lookup, this returns null rather than an empty list when nothing
        /// matches, so callers must null-check. Intensity is truncated by the int cast, so 42.7 is
        /// searched as 42. FindPoint signals no match with int.MinValue.
        /// </summary>
        public IList<SpeechData> GetSpeechData(EarSide earside, double intensity, int score)
        {
            List<SpeechData> result = null;

            foreach (SpeechData td in speechDataSet.Where(
                td => 
                    td.EarSide == earside && 
                    td.FindPoint((int)intensity, score) != int.MinValue))
            {
                if (result == null) result = new List<SpeechData>();
                result.Add(td);
            }

            return result;
        }

        /// <summary>
        /// No ear-side filter: every entry is tested, with the margins passed on to FindPoint. Like
        /// the overload above, the result is null when no entry matches.
        /// </summary>
        public IList<SpeechData> GetSpeechData(double intensity, int score, int intensityMargin, int scoreMargin)
        {
            List<SpeechData> result = null;

            foreach (SpeechData td in speechDataSet.Where(
                td =>
                    td.FindPoint((int)intensity, score, intensityMargin, scoreMargin) != int.MinValue))
            {
                if (result == null) result = new List<SpeechData>();
                result.Add(td);
            }

            return result;
        }

        public void LoadSpeechData(XmlElement recordedElement)
        {
            XmlNodeList nodesMeasured = XmlHelper.SelectNodes(recordedElement, "Measured");

            foreach (XmlNode nMeasured in nodesMeasured)
            {
                //Retrive setting parameter and data element
                EarSide earSide = (EarSide)Enum.Parse(typeof(EarSide),
                    XmlHelper.SelectSingleNode((XmlElement)nMeasured, "Speech/Earside").InnerText);

                THCondidtion condition = (THCondidtion)Enum.Parse(typeof(THCondidtion),
                    XmlHelper.SelectSingleNode((XmlElement)nMeasured, "Speech/THCondidtion").InnerText);

                ConductionTypes conduction = (ConductionTypes)Enum.Parse(typeof(ConductionTypes),
                    XmlHelper.SelectSingleNode((XmlElement)nMeasured, "Speech/ConductionTypes").InnerText);

                // When the Ch2Earside node is absent, the value stays as the enum cast of -1. Each
                // optional node is looked up twice: once for the presence test and once for the
                // text.
                Ch2EarSide ch2EarSide = (Ch2EarSide)(-1);
                if (XmlHelper.SelectSingleNode((XmlElement)nMeasured, "Speech/Ch2Earside") != null)
                    ch2EarSide = (Ch2EarSide)Enum.Parse(typeof(Ch2EarSide),
                    XmlHelper.SelectSingleNode((XmlElement)nMeasured, "Speech/Ch2Earside").InnerText);

                // Optional channel ear sides fall back to EarSide.Undefined, and the channel-2
                // conduction falls back to ConductionTypes.None, when their nodes are missing.
                EarSide earSideInCh1 = EarSide.Undefined;
                if (XmlHelper.SelectSingleNode((XmlElement)nMeasured, "Speech/EarsideInCh1") != null)
                    earSideInCh1 = (EarSide)Enum.Parse(typeof(EarSide),
                    XmlHelper.SelectSingleNode((XmlElement)nMeasured, "Speech/EarsideInCh1").InnerText);

                EarSide earSideInCh2 = EarSide.Undefined;
                if (XmlHelper.SelectSingleNode((XmlElement)nMeasured, "Speech/EarsideInCh2") != null)
                    earSideInCh2 = (EarSide)Enum.Parse(typeof(EarSide),
                    XmlHelper.SelectSingleNode((XmlElement)nMeasured, "Speech/EarsideInCh2").InnerText);

                ConductionTypes conductionCh2 = ConductionTypes.None;
                if (XmlHelper.SelectSingleNode((XmlElement)nMeasured, "Speech/ConductionTypesCh2") != null)
                    conductionCh2 = (ConductionTypes)Enum.Parse(typeof(ConductionTypes),
                        XmlHelper.SelectSingleNode((XmlElement)nMeasured, "Speech/ConductionTypesCh2").InnerText);

                // The constructor receives zero for the measurement type and subtype. The same
                // Measured element is then passed to LoadData.
                SpeechMeasurementTypes measurementType = (SpeechMeasurementTypes)0;
                SubMeasurementTypes subMeasurementType = (SubMeasurementTypes)0;

                SpeechData newSpeechData = new SpeechData(earSide, earSideInCh1, earSideInCh2, ch2EarSide, condition, conduction, 
                    conductionCh2, measurementType, subMeasurementType, true);
                newSpeechData.LoadData((XmlElement)nMeasured);

                speechDataSet.Add(newSpeechData);
            }
        }

        public void SaveSpeechData(XmlDocument xmlDoc)
        {
            XmlElement settingsElement = xmlDoc.DocumentElement;
            XmlElement measureDataElement = XmlHelper.AddElement(settingsElement, "Data");
            XmlElement dataElement = XmlHelper.AddElement(measureDataElement, "RecordedData");
            XmlHelper.AddElement(dataElement, "Settings");

            foreach (SpeechData data in this.SpeechDataSet)
            {
                XmlElement measuredElement = XmlHelper.AddElement(dataElement, "Measured");
                data.SaveData(measuredElement);
            }
        }

        #endregion

        #region -- SISI --

        /// <summary>
        /// Filters by both frequency and ear side. If several entries match, the loop keeps the
        /// last one. The result is null when none match.
        /// </summary>
        public SisiData GetSISIData(double frequency, EarSide side)
        {
            SisiData result = null;

            foreach (SisiData sd in this.SisiDataSet.Where(sd => sd.Frequency == frequency && sd.EarSide == side))
            {
                result = sd;
            }

            return result;
        }

        public List<string> GetSISIDataForPrint()
        {
            // Fixed print grid of 11 frequencies in Hz. The result always has 22 strings: indexes
            // 0 to 10 are left-ear results and 11 to 21 are right-ear results.
            int[] freqs = new int[] { 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000 };
            List<string> results = new List<string>();

            SisiData sd;

            foreach (int freq in freqs)
            {
                sd = sisiDataSet.FirstOrDefault(q => q.Frequency == freq && q.EarSide == EarSide.Left);
                // The int frequency is compared with the entry's frequency, and the first match
                // per ear is used. A missing result yields an empty string, so a left-ear entry at
                // 1000 alone gives a result at index 4 and empty strings everywhere else.
                results.Add(sd != null ? sd.Result.ToString() : string.Empty);
            }

            foreach (int freq in freqs)
            {
                sd = sisiDataSet.FirstOrDefault(q => q.Frequency == freq && q.EarSide == EarSide.Right);
                results.Add(sd != null ? sd.Result.ToString() : string.Empty);
            }

            return results;
        }

        /// <summary>
        /// Matches on frequency only, whatever the ear side. Only the first match is removed, so
        /// with left and right entries at the same frequency, one call removes one of them. Returns
        /// false when none matches.
        /// </summary>
        public bool RemoveSISIData(double frequency)
        {
            SisiData sd = sisiDataSet.FirstOrDefault(sd2 => sd2.Frequency == frequency);

            if (sd == null) return false;

            this.SisiDataSet.Remove(sd);
            return true;
        }

        public void LoadSISIData(XmlElement recordedElement)
        {
            XmlNodeList nodesMeasured = XmlHelper.SelectNodes(recordedElement, "Measured");

            foreach (XmlNode nMeasured in nodesMeasured)
            {
                // Unlike the tone, MLD and speech loaders, this constructs each entry with the
                // flag set to false.
                SisiData newSISIData = new SisiData(false);
                newSISIData.LoadData((XmlElement)nMeasured);

                this.SisiDataSet.Add(newSISIData);
            }
        }

        public void SaveSISIData(XmlDocument xmlDoc)
        {
            XmlElement settingsElement = xmlDoc.DocumentElement;
            XmlElement measureDataElement = XmlHelper.AddElement(settingsElement, "Data");
            XmlElement dataElement = XmlHelper.AddElement(measureDataElement, "RecordedData");
            XmlHelper.AddElement(dataElement, "Settings");

            foreach (SisiData data in this.SisiDataSet)
            {
                XmlElement measuredElement = XmlHelper.AddElement(dataElement, "Measured");
                data.SaveData(measuredElement);
            }
        }

        #endregion

        #region -- Weber --

        public void LoadWeberData(XmlElement recordedElement)
        {
            XmlNodeList nodesMeasured = XmlHelper.SelectNodes(recordedElement, "Measured");

            // With no Measured elements, nothing is added, so an empty record does not create a
            // Weber entry.
            if (nodesMeasured.Count == 0) return;

            // All Measured elements are fed through LoadData into this single object. One load
            // therefore adds exactly one WeberData, no matter how many elements were read.
            WeberData weberDataNew = new WeberData(true);
            foreach (XmlNode nMeasured in nodesMeasured)
                weberDataNew.LoadData((XmlElement)nMeasured);
            
            this.WeberDataSet.Add(weberDataNew);
        }

        public void SaveWeberData(XmlDocument xmlDoc)
        {
            XmlElement settingsElement = xmlDoc.DocumentElement;
            XmlElement measureDataElement = XmlHelper.AddElement(settingsElement, "Data");
            XmlElement dataElement = XmlHelper.AddElement(measureDataElement, "RecordedData");
            XmlHelper.AddElement(dataElement, "Settings");

            foreach (WeberData data in this.WeberDataSet)
            {
                XmlElement measuredElement = XmlHelper.AddElement(dataElement, "Measured");
                data.SaveData(measuredElement);
            }
        }

        #endregion

        #region -- QuickSin --

        /// <summary>
        /// Several entries may share an ear side. The method returns true if any of them reports
        /// HasData, and false for an empty list.
        /// </summary>
        public bool HasQuickSin(EarSide earSide)
        {
            foreach (QuickSinData data in quicksinDataList)
            {
                if (data.EarSide != earSide) continue;
                if (data.HasData) return true;
            }

            return false;
        }

        /// <summary>
        /// Searches every entry for the ear side, not just the first, and asks each one whether it
        /// has the named track.
        /// </summary>
        public bool HasQuickSinTrack(EarSide earside, String trackName)
        {
            foreach (QuickSinData data in quicksinDataList)
            {
                if (data.EarSide != earside) continue;
                if (data.Has(trackName)) return true;
            }

            return false;
        }

        /// <summary>
        /// The lookup mutates the list: when no entry exists for the side, a new one is created
        /// with the flag set to false, appended and returned. The result is therefore never null,
        /// and repeated calls for that side return the same appended entry.
        /// </summary>
        public QuickSinData GetQuickSinData(EarSide earSide)
        {
            foreach (QuickSinData data in quicksinDataList)
            {
                if (data.EarSide != earSide) continue;
                return data;
            }

            QuickSinData qData = new QuickSinData(earSide, false);
            quicksinDataList.Add(qData);
            return qData; 
        }

        public void LoadQuickSinData(XmlElement recordedElement)
        {
            // QuickSIN entries sit one level deeper, as QuickSin children of Measured. The ear
            // side is read from each entry's Earside child before it is constructed, and
            // Enum.Parse throws if that text is not a member.
            XmlNodeList nodesMeasured = XmlHelper.SelectNodes(recordedElement, "Measured/QuickSin");
            foreach (XmlNode nMeasured in nodesMeasured)
            {
                EarSide earSide = (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode((XmlElement)nMeasured, "Earside").InnerText);
                QuickSinData qSinData = new QuickSinData(earSide, true);

                qSinData.LoadData((XmlElement)nMeasured);
                QuickSinDataList.Add(qSinData);
            }
        }

        public void SaveQuickSinData(XmlDocument xmlDoc)
        {
            XmlElement settingsElement = xmlDoc.DocumentElement;
            XmlElement measureDataElement = XmlHelper.AddElement(settingsElement, "Data");
            XmlElement dataElement = XmlHelper.AddElement(measureDataElement, "RecordedData");
            XmlHelper.AddElement(dataElement, "Settings");
            // Unlike the other Save methods, a single Measured element and a single Calculated
            // element are shared. Every saved entry writes into both.
            XmlElement measuredElement = XmlHelper.AddElement(dataElement, "Measured");
            XmlElement calculatedElement = XmlHelper.AddElement(dataElement, "Calculated");

            foreach (QuickSinData data in this.QuickSinDataList)
            {
                // Entries without data are skipped, so placeholders appended by GetQuickSinData
                // are not written.
                if (data.HasData)
                    data.SaveData(measuredElement, calculatedElement);
            }
        }

        #endregion

        #region -- Hughson-Westlake and Bekesy --

        public void LoadHughsonWestlakeAndBekesy(XmlElement recordedElement)
        {
            XmlNodeList nodesMeasured = XmlHelper.SelectNodes(recordedElement, "Measured");

            foreach (XmlNode nMeasured in nodesMeasured)
            {
                AutoData newAutoData = new AutoData((XmlElement)nMeasured, true);
                // Every Measured element is parsed, but Bekesy results are dropped here and not
                // stored anywhere in this object. Only Hughson-Westlake results reach the set.
                if (!newAutoData.IsBekesy) hughsonWestlakeDataSet.Add(newAutoData);
            }
        }

        public void SaveHughsonWestlakeAndBekesy(XmlDocument xmlDoc)
        {
            XmlElement settingsElement = xmlDoc.DocumentElement;
            XmlElement measureDataElement = XmlHelper.AddElement(settingsElement, "Data");
            XmlElement dataElement = XmlHelper.AddElement(measureDataElement, "RecordedData");
            XmlHelper.AddElement(dataElement, "Settings");

            foreach (AutoData data in this.HughsonWestlakeDataSet)
            {
                XmlElement measuredElement = XmlHelper.AddElement(dataElement, "Measured");
                data.SaveData(measuredElement);
            }
        }



        #endregion

        #region -- Hoertech Oldenburger --

        public void LoadHoertechOldenburgerData(XmlElement xmlElement)
        {
            // Selects HoertechOldenburger elements nested under Measured. Each one is loaded into
            // a new entry created with the flag set to true.
            XmlNodeList nodesMeasured =
                XmlHelper.SelectNodes(xmlElement, "Measured/HoertechOldenburger");

            foreach (XmlNode nMeasured in nodesMeasured)
            {
                HoertechOldenburgerData newConfSpData = new HoertechOldenburgerData(true);

                newConfSpData.LoadData((XmlElement)nMeasured);
                HoertechOldenburgerDataSet.DataSet.Add(newConfSpData);
            }
        }

        public void SaveHoertechOldenburgerData(XmlDocument xmlDocument)
        {
            XmlElement settingsElement = xmlDocument.DocumentElement;
            XmlElement measureDataElement = XmlHelper.AddElement(settingsElement, "Data");
            XmlElement dataElement = XmlHelper.AddElement(measureDataElement, "RecordedData");
            XmlHelper.AddElement(dataElement, "Settings");

            foreach (HoertechOldenburgerData data in HoertechOldenburgerDataSet.DataSet)
            {
                XmlElement measuredElement = XmlHelper.AddElement(dataElement, "Measured");
                data.SaveData(measuredElement);
            }
        }

        #endregion

        public object Clone()
        {
            // A fresh instance, so its constructor wiring is its own and it starts with no
            // DataChanged subscribers. The source's handlers are not carried over.
            TestDataSet result = new TestDataSet();

            // The constructor's sets are filled rather than replaced, so they keep the
            // subscriptions that raise DataChanged.

            // Each entry is copied, through its own Clone where it has one, so the result does not
            // hold the source's entry objects.
            foreach (ToneData td in ToneDataSet)
                result.toneDataSet.Add((ToneData)td.Clone());

            foreach (SpeechData sd in SpeechDataSet)
                result.speechDataSet.Add((SpeechData)sd.Clone());

            foreach (MLDData mData in MLDDataSet)
                result.mldDataSet.Add((MLDData)mData.Clone());

            foreach (SisiData sisid in SisiDataSet)
                result.sisiDataSet.Add((SisiData)sisid.Clone());

            foreach (WeberData wd in WeberDataSet)
                result.weberDataSet.Add((WeberData)wd.Clone());

            foreach (QuickSinData qd in QuickSinDataList)
                result.quicksinDataList.Add((QuickSinData)qd.Clone());

            // Tone decay is rebuilt point by point. Each point's left and right values are
            // re-added under its frequency with AddValueType, rather than by cloning the
            // container.
            foreach (ToneDecayPoint tdp in toneDecayData.GetList())
            {
                result.toneDecayData.AddValueType(tdp.Frequency, EarSide.Left, tdp.Left);
                result.toneDecayData.AddValueType(tdp.Frequency, EarSide.Right, tdp.Right);
            }

            // A new entry carries the source's ReadOnly flag and its Blob value. CloneAsWritable
            // instead forces ReadOnly to false.
            foreach (HoertechOldenburgerData hd in HoertechOldenburgerDataSet.DataSet)
                result.hoertechOldenburgerDataSet.DataSet.Add(new HoertechOldenburgerData(hd.ReadOnly) { Blob = hd.Blob });

            foreach (AutoData ad in HughsonWestlakeDataSet)
                result.hughsonWestlakeDataSet.Add((AutoData)ad.Clone());

            return result;
        } // end clone

        public TestDataSet CloneAsWritable()
        {
            TestDataSet result = new TestDataSet();

            // Tone entries are collected in a separate set and handed to RestoreData, instead of
            // being added one by one as the speech, MLD, SISI and Weber copies are.
            ToneDataSet newToneDataSet = new ToneDataSet();
            foreach (ToneData td in ToneDataSet)
                newToneDataSet.Add(td.CloneAsWritable());
            result.toneDataSet.RestoreData(newToneDataSet);

            foreach (SpeechData sd in SpeechDataSet)
                result.speechDataSet.Add(sd.CloneAsWritable());

            foreach (MLDData mData in MLDDataSet)
                result.mldDataSet.Add(mData.CloneAsWritable());

            foreach (SisiData sisid in SisiDataSet)
                result.sisiDataSet.Add(sisid.CloneAsWritable());

            foreach (WeberData wd in WeberDataSet)
                result.weberDataSet.Add(wd.CloneAsWritable());

            // QuickSIN entries are copied with Clone, not CloneAsWritable, so they keep whatever
            // flags the source entries have.
            foreach (QuickSinData qd in QuickSinDataList)
                result.quicksinDataList.Add((QuickSinData)qd.Clone());

            foreach (ToneDecayPoint tdp in toneDecayData.GetList())
            {
                result.toneDecayData.AddValueType(tdp.Frequency, EarSide.Left, tdp.Left);
                result.toneDecayData.AddValueType(tdp.Frequency, EarSide.Right, tdp.Right);
            }

            foreach (HoertechOldenburgerData hd in HoertechOldenburgerDataSet.DataSet)
                result.hoertechOldenburgerDataSet.DataSet.Add(new HoertechOldenburgerData(false) { Blob = hd.Blob });

            // This goes through the property setter, which calls RestoreData on the existing field
            // with an empty set. The field itself is not replaced.
            result.HughsonWestlakeDataSet = new AutoDataSet();
            // The variable is typed as ToneDataSet but holds an AutoDataSet. The compiler accepts
            // this only because AutoDataSet derives from ToneDataSet. The writable copies are
            // collected here and then restored into the result's set.
            ToneDataSet newHdDataSet = new AutoDataSet();
            foreach (AutoData ad in HughsonWestlakeDataSet)
                newHdDataSet.Add(ad.CloneAsWritable());
            result.hughsonWestlakeDataSet.RestoreData(newHdDataSet);

            return result;
        }

        public event DataChangedDelegate DataChanged
        {
            // Handlers are kept in dataChangedHandlers, which FireDataChanged invokes for every change in a
            // contained set.
            add => this.dataChangedHandlers = (DataChangedDelegate)Delegate.Combine(this.dataChangedHandlers, value);
            // Delegate.Remove drops the last matching occurrence of the handler and leaves the
            // list unchanged if the handler is absent. Removing the last handler leaves null,
            // which FireDataChanged checks for.
            remove => this.dataChangedHandlers = (DataChangedDelegate)Delegate.Remove(this.dataChangedHandlers, value);
        }

        /// <summary>
        /// This leaves this object's DataChanged subscribers in dataChangedHandlers untouched.
        /// </summary>
        public void ResetEvets()
        {
            // Covers the tone decay, tone, speech, MLD, SISI, Weber and QuickSIN sets. The
            // Hoertech Oldenburger and Hughson-Westlake sets are not called here.
            toneDecayData.ResetEvents();
            toneDataSet.ResetEvents();
            speechDataSet.ResetEvents();
            mldDataSet.ResetEvents();
            sisiDataSet.ResetEvents();
            weberDataSet.ResetEvents();
            quicksinDataList.ResetEvents();
        }
    }
}
