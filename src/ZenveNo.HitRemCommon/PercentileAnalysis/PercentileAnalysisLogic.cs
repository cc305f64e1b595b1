/*
 * Turns each pair of reference and measured level arrays into updated percentile curves, then
 * derives the compression ratios and the gain from those curves. Two single-series logic objects,
 * one per series, write into the reference and measurement data of a shared
 * PercentileAnalysisData, and this class reads their curves and raw data back from it. AddData
 * sets the order: both series are updated first, because the ratios and the gain are computed from
 * their results.
 */
using System;
using ZenveNo.GeneralSuiteAndModuleInterface;
using System.Collections.Generic;

namespace ZenveNo.HitRemCommon.PercentileAnalysis
{
    public class PercentileAnalysisLogic
    {
        private readonly PercentileAnalysisLogicSingle logicReference;
        private readonly PercentileAnalysisLogicSingle logicMeasurement;
        private readonly PercentileAnalysisData percentileAnalysisData;

        public PercentileAnalysisLogic(PercentileAnalysisData percentileAnalysisData, int startFreq, int stopFreq,
                                       double fftStep)
        {
            this.percentileAnalysisData = percentileAnalysisData;
            logicReference = new PercentileAnalysisLogicSingle(percentileAnalysisData.DataReference, startFreq,
                                                               stopFreq, fftStep);
            logicMeasurement = new PercentileAnalysisLogicSingle(percentileAnalysisData.DataMeasurement, startFreq,
                                                                 stopFreq, fftStep);
        }

        #region Properties

        public PercentileAnalysisLogicSingle LogicReference
        {
            get { return logicReference; }
        }

        public PercentileAnalysisLogicSingle LogicMeasurement
        {
            get { return logicMeasurement; }
        }

        #endregion

        public void AddData(double[] referenceLevels, double[] measuredLevels)
        {
            logicReference.AddData(referenceLevels);
            logicMeasurement.AddData(measuredLevels);
            UpdateDynamicCompressionRatios();
            UpdateGain();
        }

        private void UpdateDynamicCompressionRatios()
        {
            // Ratios are computed only when both flags are on in the settings held by the data
            // object; otherwise the previous ratios stay in place.
            if (!percentileAnalysisData.PercentileAnalysisSettings.ShowDynamicCompressionRatio)
            {
                return;
            }

            if (!percentileAnalysisData.PercentileAnalysisSettings.UseOnThirdOctaveAndOtherTimeWindow)
            {
                return;
            }

            List<XYPoint>[] referenceList =
                (List<XYPoint>[]) percentileAnalysisData.DataReference.PercentileAnalysisList;

            List<XYPoint>[] measurementList =
                (List<XYPoint>[]) percentileAnalysisData.DataMeasurement.PercentileAnalysisList;

            // Empty first curves mean there is no data yet. The percentile indexes must lie within
            // both arrays, and each measurement curve needs at least as many points as the first
            // reference curve.
            if (referenceList[0].Count == 0 || measurementList[0].Count == 0) return;

            int lowerPercentileIndex = percentileAnalysisData.DataDynamicCompressionRatio.LowerPercentileIndex;
            int upperPercentileIndex = percentileAnalysisData.DataDynamicCompressionRatio.UpperPercentileIndex;

            double[] compressionRatios = new double[referenceList[0].Count];
            for (int i = 0; i < compressionRatios.Length; i++)
            {
                double deltaReference = referenceList[upperPercentileIndex][i].Y -
                                        referenceList[lowerPercentileIndex][i].Y;
                double deltaMeasurement = measurementList[upperPercentileIndex][i].Y -
                                          measurementList[lowerPercentileIndex][i].Y;
                // Divides the reference spread by the measured spread: a reference of 70 - 40 = 30
                // and a measurement of 65 - 50 = 15 give 2.0, rounded to two decimals. A zero
                // measured spread yields infinity or NaN, which is stored unchanged.
                double compressionRatio = deltaReference/deltaMeasurement;

                compressionRatio = Math.Round(compressionRatio, 2);
                compressionRatios[i] = compressionRatio;
            }

            // Assigning a new array lets the ratio object compare it with the old values and raise
            // its change events.
            percentileAnalysisData.DataDynamicCompressionRatio.DynamicCompressionRatios = compressionRatios;
        }

        private void UpdateGain()
        {
            List<XYPoint>[] referenceList =
                (List<XYPoint>[]) percentileAnalysisData.DataReference.PercentileAnalysisList;

            // Gain depends on different percentile so create a double array
            List<XYPoint>[] gainList = new List<XYPoint>[referenceList.Length];
            for (int i = 0; i < gainList.Length; i++)
            {
                gainList[i] = new List<XYPoint>();
            }

            // The same column offset, taken from the reference data, indexes both raw data sets,
            // and row k of one set pairs with row k of the other.
            int referenceRawDataFirstIndex = percentileAnalysisData.DataReference.RawDataFirstIndex;

            for (int i = 0; i < referenceList.Length; i++)
            {
                List<XYPoint> points = referenceList[i];

                for (int j = 0; j < points.Count; j++)
                {
                    double value = points[j].Y;
                    List<int> indexList = new List<int>();

                    int currentIndex = 0;
                    foreach (double[] dataSet in percentileAnalysisData.DataReference.RawData)
                    {
                        double dataSetValue = dataSet[j + referenceRawDataFirstIndex];
                        // Averages the raw rows whose reference level lies within 3 of the curve
                        // value, bounds included. For a curve value of 60 and rows at 58, 61 and
                        // 70, rows 0 and 1 match, and measured values of 63 and 65 give 5 and 4,
                        // averaging 4.5.
                        if (dataSetValue <= value + 3 && dataSetValue >= value - 3)
                        {
                            indexList.Add(currentIndex);
                        }
                        currentIndex++;
                    }

                    int count = indexList.Count;
                    double sum = 0;
                    foreach (int index in indexList)
                    {
                        double referenceDataValue =
                            percentileAnalysisData.DataReference.RawData[index][j + referenceRawDataFirstIndex];
                        double measurementDataValue =
                            percentileAnalysisData.DataMeasurement.
                                                            RawData[index][j + referenceRawDataFirstIndex];

                        sum += measurementDataValue - referenceDataValue;
                    }

                    sum /= count;

                    // NaN, whether from no matching row (0 divided by 0) or from NaN levels, is
                    // stored as -20.
                    if (double.IsNaN(sum))
                    {
                        sum = -20;
                    }

                    gainList[i].Add(new XYPoint(referenceList[i][j].X, sum));
                }
            }

            // The new lists replace the previous gain whole, one per reference percentile curve.
            // This step runs whatever the compression ratio settings are.
            percentileAnalysisData.DataGain.PercentileAnalysisList = gainList;
        }
    }
}
