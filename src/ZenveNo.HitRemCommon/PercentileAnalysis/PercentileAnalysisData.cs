/*
 * Holds the reference, measurement and gain series of a percentile analysis together with the
 * dynamic compression ratio data, all built from one settings object at construction. Display
 * properties set here are pushed down to the series, so a value set on this object replaces the
 * values each series had. The frequencies offered for selection come from the first reference
 * percentile curve and are cached. Saving and loading walk the same child element names in the
 * same order, and loading goes through the property setters so that the pushed-down values are
 * refreshed as well.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;

namespace ZenveNo.HitRemCommon.PercentileAnalysis
{
    public class PercentileAnalysisData
    {
        private readonly PercentileAnalysisDataSingle dataReference;
        private readonly PercentileAnalysisDataSingle dataMeasurement;
        private readonly PercentileAnalysisDataSingle dataGain;

        private readonly PercentileAnalysisSettings settings;

        /// <summary>
        /// The constructor fills in its settings; because the object is brand new at that point, no
        /// handler is attached yet and the Show setter raises no event.
        /// </summary>
        private readonly PercentileAnalysisDataDynamicCompressionRatio dataDynamicCompressionRation =
            new PercentileAnalysisDataDynamicCompressionRatio();

        private int curveColor;
        private bool hideCurve;
        /// <summary>
        /// Filled on the first read of AvailableFrequencies. A null or empty array is rebuilt on
        /// the next read, while a non-empty one is kept for the life of this object.
        /// </summary>
        private double[] availableFrequenciesCache;
        private int smoothingIndex;

        #region Constructor

        public PercentileAnalysisData(PercentileAnalysisSettings percentileAnalysisSettings)
        {
            // The series and this object use the object returned by Clone, not the caller's
            // instance, and all three series share that one settings object. The compression ratio
            // values below are read from the caller's instance.
            settings = (PercentileAnalysisSettings) percentileAnalysisSettings.Clone();

            dataReference = new PercentileAnalysisDataSingle(settings);
            dataMeasurement = new PercentileAnalysisDataSingle(settings);
            dataGain = new PercentileAnalysisDataSingle(settings);
            DataDynamicCompressionRatio.Show = percentileAnalysisSettings.ShowDynamicCompressionRatio;
            dataDynamicCompressionRation.LowerPercentileIndex =
                percentileAnalysisSettings.DynamicCompressionRatioLowerPercentileIndex;
            dataDynamicCompressionRation.UpperPercentileIndex =
                percentileAnalysisSettings.DynamicCompressionRatioUpperPercentileIndex;
            dataDynamicCompressionRation.LowerPercentile =
                percentileAnalysisSettings.DynamicCompressionRatioLowerPercentile;
            dataDynamicCompressionRation.UpperPercentile =
                percentileAnalysisSettings.DynamicCompressionRatioUpperPercentile;
        }

        #endregion

        #region Properties

        public PercentileAnalysisSettings PercentileAnalysisSettings
        {
            get { return settings; }
        }

        public PercentileAnalysisDataSingle DataReference
        {
            get { return dataReference; }
        }

        public PercentileAnalysisDataSingle DataMeasurement
        {
            get { return dataMeasurement; }
        }

        public PercentileAnalysisDataSingle DataGain
        {
            get { return dataGain; }
        }

        public PercentileAnalysisDataDynamicCompressionRatio DataDynamicCompressionRatio
        {
            get { return dataDynamicCompressionRation; }
        }

        public bool HideCurve
        {
            get { return hideCurve; }
            set
            {
                hideCurve = value;

                // Only the three series receive the flag; the compression ratio object keeps its
                // own HideCurve value.
                DataReference.HideCurve = hideCurve;
                DataMeasurement.HideCurve = hideCurve;
                DataGain.HideCurve = hideCurve;
            }
        }

        public int CurveColor
        {
            get { return curveColor; }
            set
            {
                curveColor = value;

                DataReference.CurveColor = curveColor;
                DataMeasurement.CurveColor = curveColor;
                DataGain.CurveColor = curveColor;
            }
        }

        public double[] AvailableFrequencies
        {
            get
            {
                if (availableFrequenciesCache == null || availableFrequenciesCache.Length == 0)
                {
                    // When max and min lists are present, only frequencies of the first reference
                    // curve that also appear there are kept, in the curve's order. For example,
                    // curve points at 100, 125 and 160 with lists at 125, 160 and 200 give 125 and
                    // 160. Matching uses exact equality of the double values.
                    if (DataReference.ListMaxMinList != null)
                    {
                        List<double> maxMinList = new List<double>();
                        List<double> availableFreqs = new List<double>();
                        foreach (MaxAndMinList maxAndMinList in DataReference.ListMaxMinList)
                        {
                            maxMinList.Add(maxAndMinList.Frequency);
                        }

                        foreach (XYPoint point in (List<XYPoint>) dataReference.PercentileAnalysisList[0])
                        {
                            double freq = point.X;
                            if (maxMinList.Contains(freq))
                            {
                                availableFreqs.Add(freq);
                            }
                        }

                        availableFrequenciesCache = availableFreqs.ToArray();
                    }
                    else
                    {
                        // Without max and min lists, every X of the first reference curve is used,
                        // so the curve at index 0 must exist. An empty curve gives an empty array,
                        // which is rebuilt on each read.
                        List<XYPoint> percentileAnalysisList = (List<XYPoint>) dataReference.PercentileAnalysisList[0];
                        availableFrequenciesCache = new double[percentileAnalysisList.Count];
                        for (int i = 0; i < percentileAnalysisList.Count; i++)
                        {
                            availableFrequenciesCache[i] = percentileAnalysisList[i].X;
                        }
                    }
                }

                return availableFrequenciesCache;
            }
        }

        public int SmoothingIndex
        {
            get { return smoothingIndex; }
            set
            {
                smoothingIndex = value;

                // Only the reference and measurement series receive the index; the gain series
                // does not.
                dataReference.SmoothingIndex = value;
                dataMeasurement.SmoothingIndex = value;
            }
        }

        #endregion

        #region Save/Open XML

        public void SaveData(XmlElement parent)
        {
            // Booleans are written in lowercase, which bool.Parse in LoadData accepts.
            XmlHelper.AddElement(parent, "HideCurve", HideCurve.ToString().ToLower());
            XmlHelper.AddElement(parent, "CurveColor", CurveColor.ToString().ToLower());

            XmlElement percentileAnalysisDataReference = XmlHelper.AddElement(
                parent, "PercentileAnalysisDataReference");
            DataReference.SaveData(percentileAnalysisDataReference);

            XmlElement percentileAnalysisDataMeasurement = XmlHelper.AddElement(
                parent, "PercentileAnalysisDataMeasurement");
            DataMeasurement.SaveData(percentileAnalysisDataMeasurement);

            XmlElement percentileAnalysisDataGain = XmlHelper.AddElement(parent, "PercentileAnalysisDataGain");
            DataGain.SaveData(percentileAnalysisDataGain);

            XmlElement percentileAnalysisDataDynamicCompressionRation = XmlHelper.AddElement(
                parent, "PercentileAnalysisDataDynamicCompressionRatio");
            DataDynamicCompressionRatio.SaveData(percentileAnalysisDataDynamicCompressionRation);
        }

        public void LoadData(XmlElement parent)
        {
            // bool.Parse and int.Parse throw on text they cannot read. Assigning through the
            // setters pushes HideCurve and CurveColor down to the three series before each series
            // loads its own data.
            HideCurve = bool.Parse(XmlHelper.SelectSingleNode(parent, "HideCurve").InnerText);
            CurveColor = int.Parse(XmlHelper.SelectSingleNode(parent, "CurveColor").InnerText);

            XmlElement percentileAnalysisDataReference = XmlHelper.SelectSingleNode(
                parent, "PercentileAnalysisDataReference");
            DataReference.LoadData(percentileAnalysisDataReference);

            XmlElement percentileAnalysisDataMeasurement = XmlHelper.SelectSingleNode(
                parent, "PercentileAnalysisDataMeasurement");
            DataMeasurement.LoadData(percentileAnalysisDataMeasurement);

            XmlElement percentileAnalysisDataGain = XmlHelper.SelectSingleNode(parent, "PercentileAnalysisDataGain");
            DataGain.LoadData(percentileAnalysisDataGain);

            XmlElement percentileAnalysisDataDynamicCompressionRation = XmlHelper.SelectSingleNode(
                parent, "PercentileAnalysisDataDynamicCompressionRatio");
            DataDynamicCompressionRatio.LoadData(percentileAnalysisDataDynamicCompressionRation);
        }

        #endregion
    }
}
