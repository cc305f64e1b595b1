/*
 * Holds the result of one percentile analysis. It keeps two arrays, one slot per configured
 * percentile, for the curve points and for their index points, along with display settings and
 * references to the raw spectra and per-frequency distributions that PercentileAnalysisLogicSingle
 * shares into it. The curve and index properties copy the lists under a lock on both get and set,
 * so callers never hold the stored lists. Assigning the curves, or a new value for HideCurve,
 * CurveColor or SmoothingIndex, raises PercentileAnalysisDataChanged. SaveData and LoadData write
 * and read the curves as XML, and GetOrderedData needs ListMaxMinList assigned before it is
 * called.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using ZenveNo.XmlTools;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZenveNo.HitRemCommon.PercentileAnalysis
{
    public class PercentileAnalysisDataSingle
    {
        #region fields

        /// <summary>
        /// One slot per percentile, in the order of the settings; a slot stays null until a curve
        /// is stored in it, and both the getter and SaveData treat a null slot as an empty curve.
        /// </summary>
        private List<XYPoint>[] listPercentileAnalyse;

        /// <summary>
        /// Same layout as listPercentileAnalyse, but holds the index points that
        /// PercentileAnalysisLogicSingle obtains through GetIndex.
        /// </summary>
        private List<XYPoint>[] listPercentileAnalysisIndexes;

        /// <summary>
        /// Fixed en-us culture so X and Y are written and parsed in the same decimal format on
        /// every machine, keeping saved data loadable under other regional settings.
        /// </summary>
        private readonly CultureInfo cu = new CultureInfo("en-us");

        private bool hideCurve;

        private int curveColor;

        /// <summary>
        /// Stays -1 until the PercentileAnalysisLogicSingle constructor stores the first index it
        /// computed.
        /// </summary>
        private int rawDataFirstIndex = -1;

        private int smoothingIndex;

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PercentileAnalysisDataSingle"/> class.
        /// </summary>
        public PercentileAnalysisDataSingle(PercentileAnalysisSettings percentileAnalysisSettings)
        {

            PercentileAnalysisSettings = percentileAnalysisSettings;

            // Both arrays are sized from the percentile count at construction; assigning different
            // settings later does not resize them.
            listPercentileAnalyse = new List<XYPoint>[percentileAnalysisSettings.Percentiles.Count];
            listPercentileAnalysisIndexes = new List<XYPoint>[percentileAnalysisSettings.Percentiles.Count];
        }

        #endregion


        #region properties

        /// <summary>
        /// Gets/Sets the percentile Analysis Settings.
        /// </summary>
        public PercentileAnalysisSettings PercentileAnalysisSettings { get; set; }

        ///<summary>
        ///List with the percentilecurves
        ///</summary>
        public IList<XYPoint>[] PercentileAnalysisList
        {
            // Builds a fresh array of fresh lists under the lock, so a caller can enumerate or
            // change the result while points keep being added; a null slot comes back as an empty
            // list.
            get
            {
                List<XYPoint>[] returnValue;
                lock (listPercentileAnalyse)
                {
                    returnValue = new List<XYPoint>[listPercentileAnalyse.Length];
                    for (int i = 0; i < listPercentileAnalyse.Length; i++)
                    {
                        returnValue[i] = new List<XYPoint>();
                        if (listPercentileAnalyse[i] != null)
                        {
                            returnValue[i].AddRange(listPercentileAnalyse[i]);
                        }
                    }
                }
                return returnValue;
            }

            // Copies every incoming list into a new array whose length follows value rather than
            // the percentile count, swaps it in under the lock, then raises
            // PercentileAnalysisDataChanged outside the lock on every assignment, even an
            // unchanged one.
            set
            {
                List<XYPoint>[] list;

                lock (listPercentileAnalyse)
                {
                    list = new List<XYPoint>[value.Length];
                    for (int i = 0; i < value.Length; i++)
                    {
                        list[i] = new List<XYPoint>();
                        list[i].AddRange(value[i]);
                    }
                    listPercentileAnalyse = list;
                }
                if (PercentileAnalysisDataChanged != null)
                {
                    PercentileAnalysisDataChanged();
                }
            }
        }

        ///<summary>
        ///List with the indexes to the percentilecurves
        ///</summary>
        public IList<XYPoint>[] PercentileAnalysisListIndexes
        {
            // Same copy-under-lock pattern as PercentileAnalysisList.
            get
            {
                List<XYPoint>[] returnValue;
                lock (listPercentileAnalysisIndexes)
                {
                    returnValue = new List<XYPoint>[listPercentileAnalysisIndexes.Length];
                    for (int i = 0; i < listPercentileAnalysisIndexes.Length; i++)
                    {
                        returnValue[i] = new List<XYPoint>();
                        if (listPercentileAnalysisIndexes[i] != null)
                        {
                            returnValue[i].AddRange(listPercentileAnalysisIndexes[i]);
                        }
                    }
                }
                return returnValue;
            }

            // Null entries become empty lists here; unlike PercentileAnalysisList, this setter
            // raises no change event.
            set
            {
                List<XYPoint>[] list;

                lock (listPercentileAnalysisIndexes)
                {
                    list = new List<XYPoint>[value.Length];
                    for (int i = 0; i < value.Length; i++)
                    {
                        list[i] = new List<XYPoint>();
                        if (value[i] != null)
                        {
                            list[i].AddRange(value[i]);
                        }
                    }
                    listPercentileAnalysisIndexes = list;
                }
            }
        }

        ///<summary>
        ///Hide the curve
        ///</summary>
        public bool HideCurve
        {
            // The event fires only when the value actually changes; assigning the current value
            // does nothing.
            set
            {
                if (hideCurve == value)
                {
                    return;
                }
                hideCurve = value;

                if (PercentileAnalysisDataChanged != null)
                {
                    PercentileAnalysisDataChanged();
                }
            }
            get { return hideCurve; }
        }

        ///<summary>
        ///Gets/Sets the curves color
        ///</summary>
        public int CurveColor
        {
            // Same change-only notification as HideCurve.
            set
            {
                if (curveColor == value)
                {
                    return;
                }
                curveColor = value;

                if (PercentileAnalysisDataChanged != null)
                {
                    PercentileAnalysisDataChanged();
                }
            }
            get { return curveColor; }
        }

        /// <summary>
        /// Returns a list with all the max and min values.
        /// </summary>
        public List<MaxAndMinList> ListMaxMinList { get; set; }


        /// <summary>
        /// Returns a list with all the Measurements
        /// </summary>
        public List<double[]> RawData { get; set; }


        /// <summary>
        /// Gets the raw data first index.
        /// </summary>
        public int RawDataFirstIndex
        {
            get { return rawDataFirstIndex; }
            set { rawDataFirstIndex = value; }
        }

        /// <summary>
        /// Gets the raw data time step.
        /// </summary>
        public double RawDataTimeStep
        {
            // Not stored per instance: always the constant length of one measurement.
            get { return VisibleSpeechConstants.SingleMeasurementLength; }
        }


        ///<summary>
        ///Gets/Sets the smoothing Index
        ///</summary>
        public int SmoothingIndex
        {
            // Notifies only on a real change, like HideCurve and CurveColor.
            set
            {
                if (smoothingIndex != value)
                {
                    smoothingIndex = value;
                    if (PercentileAnalysisDataChanged != null)
                    {
                        PercentileAnalysisDataChanged();
                    }
                }
            }
            get { return smoothingIndex; }
        }

        #endregion

        #region public functions

        /// <summary>
        /// Save data to xml file
        /// </summary>
        public void SaveData(XmlElement parent)
        {
            // Writes one PercentileCurveData element per slot, left empty for a null slot, so slot
            // order and count survive a save; each point becomes an XYData element with X and Y
            // text in the en-us format.
            foreach (List<XYPoint> curve in listPercentileAnalyse)
            {
                XmlElement percentileCurveData = XmlHelper.AddElement(parent, "PercentileCurveData");

                if (curve != null)
                {
                    foreach (XYPoint point in curve)
                    {
                        XmlElement xyData = XmlHelper.AddElement(percentileCurveData, "XYData");

                        XmlHelper.AddElement(xyData, "X", point.X.ToString(cu));
                        XmlHelper.AddElement(xyData, "Y", point.Y.ToString(cu));
                    }
                }
            }
        }

        /// <summary>
        /// Load data from xml file 
        /// </summary>
        public void LoadData(XmlElement parent)
        {
            // Rebuilds the slots from the PercentileCurveData elements in document order; a curve
            // saved from a null slot comes back as an empty list, which RemoveEmptyData can turn
            // back into a free slot.
            List<List<XYPoint>> curves = new List<List<XYPoint>>();

            XmlNodeList percentileCurveDatas = XmlHelper.SelectNodes(parent, "PercentileCurveData");

            foreach (XmlElement percentileCurveData in percentileCurveDatas)
            {
                List<XYPoint> list = new List<XYPoint>();
                curves.Add(list);
                XmlNodeList xyDatas = XmlHelper.SelectNodes(percentileCurveData, "XYData");
                foreach (XmlElement xyData in xyDatas)
                {
                    XYPoint xyPoint;

                    // Double.Parse throws on text that is not a number in the en-us format, so one
                    // bad value aborts the load before the stored curves are replaced.
                    xyPoint.X = Double.Parse(XmlHelper.SelectSingleNode(xyData, "X").InnerText, cu);
                    xyPoint.Y = Double.Parse(XmlHelper.SelectSingleNode(xyData, "Y").InnerText, cu);

                    list.Add(xyPoint);
                }
            }

            // The array is replaced by one sized from the number of stored curves, not from the
            // settings, and no PercentileAnalysisDataChanged is raised.
            listPercentileAnalyse = new List<XYPoint>[curves.Count];
            for (int i = 0; i < listPercentileAnalyse.Length; i++)
            {
                listPercentileAnalyse[i] = curves[i];
            }
        }

        /// <summary>
        /// Stores the given list, by reference, in the first null slot; when every slot is taken
        /// the curve is dropped without notice, and no change event is raised in either case.
        /// </summary>
        public void AddSinglePercentileCurve(List<XYPoint> curveData)
        {
            for (int i = 0; i < listPercentileAnalyse.Length; i++)
            {
                if (listPercentileAnalyse[i] == null)
                {
                    listPercentileAnalyse[i] = curveData;
                    break;
                }
            }
        }

        /// <summary>
        /// Turns empty curves back into null slots, which frees them for AddSinglePercentileCurve;
        /// null slots and non-empty curves are left unchanged.
        /// </summary>
        public void RemoveEmptyData()
        {
            for (int i = 0; i < listPercentileAnalyse.Length; i++)
            {
                if (listPercentileAnalyse[i] != null && listPercentileAnalyse[i].Count == 0)
                {
                    listPercentileAnalyse[i] = null;
                }
            }
        }


        /// <summary>
        /// Gets the raw data.
        /// </summary>
        /// <param name="frequency">The frequency.</param>
        public double[] GetRawData(float frequency)
        {
            // Maps the frequency to a column index, then returns that column from every stored
            // spectrum, oldest first; -1 means no match was found.
            int frequencyIndex = -1;

            if (this.PercentileAnalysisSettings.UseOnThirdOctaveAndOtherTimeWindow)
            {
                // Use 1/3-octave subdivision (and not normal fft)
                for (int i = 0; i < VisibleSpeechConstants.OneThirdOctaveFrequencies.Length; i++)
                {
                    // Exact equality with a table entry is required; any other frequency leaves
                    // the index at -1.
                    if (VisibleSpeechConstants.OneThirdOctaveFrequencies[i] == frequency)
                    {
                        frequencyIndex = i;
                    }
                }
            }
            else
            {
                // Use normal fft
                for (int i = 0; i < 500; i++)
                {
                    // Only exact multiples of 43 from 0 to 499 * 43 match, and their quotient
                    // becomes the column: 86 gives column 2, while 100 matches nothing and yields
                    // an empty array.
                    if (i * 43 == frequency)
                    {
                        frequencyIndex = i;
                    }
                }

            }
            // A frequency with no match, or no shared raw data, gives an empty array instead of an
            // exception.
            if (frequencyIndex == -1 || RawData == null)
            {
                return new double[0];
            }

            double[] returnVal = new double[RawData.Count];

            // Get all values at the frequencyIndex
            for (int i = 0; i < returnVal.Length; i++)
            {
                // Every stored spectrum must be longer than frequencyIndex.
                returnVal[i] = RawData[i][frequencyIndex];
            }
            return returnVal;
        }


        /// <summary>
        /// Gets the ordered data.
        /// </summary>
        /// <param name="frequency">The frequency.</param>
        public double[] GetOrderedData(float frequency)
        {
            // Exact frequency match against the shared distributions; ListMaxMinList must already
            // have been assigned by PercentileAnalysisLogicSingle.
            int index = ListMaxMinList.FindIndex(obj => obj.Frequency == frequency);
            if (index == -1)
            {
                // An unknown frequency falls back to the distribution at position 24, which needs
                // at least 25 distributions to exist.
                index = 24;
            }
            return ListMaxMinList[index].GetValues();
        }
        #endregion

        #region events

        /// <summary>
        /// Event for PercentileAnalysisDataChanged
        /// </summary>
        public event PercentileAnalysisDataChangedDelegate PercentileAnalysisDataChanged;
        #endregion
    }
}
