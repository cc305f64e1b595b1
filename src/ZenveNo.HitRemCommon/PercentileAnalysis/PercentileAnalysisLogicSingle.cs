/*
 * Turns a stream of spectra into percentile curves over a frequency range and publishes them into
 * a PercentileAnalysisDataSingle. The constructor shares its raw-spectrum list and per-frequency
 * distribution list with that data object and records the first raw-data index. Each AddData call
 * keeps 280 values. In plain FFT mode it passes them straight to AddDataOrg; in one-third-octave
 * mode it converts them to linear GOK values for an FFTWindowConverter, whose NewDataReady event
 * feeds AddDataOrg. AddDataOrg stores the spectrum, adds each value to the distribution for its
 * frequency, rebuilds every curve from scratch and assigns the results to the data object, which
 * raises its change event.
 */
using System.Collections.Generic;
using System;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZenveNo.HitRemCommon.PercentileAnalysis
{
    public class PercentileAnalysisLogicSingle
    {
        #region fields

        /// <summary>
        /// Copied from the settings at construction, so later changes to the settings' percentile
        /// list do not reach this instance.
        /// </summary>
        private readonly int[] percentiles;

        /// <summary>
        /// Working curves, cleared and refilled on every measurement; AddMeasurementData hands them
        /// to the data object at the end, and the data object stores copies.
        /// </summary>
        private readonly List<XYPoint>[] percentileCurves;

        private readonly List<XYPoint>[] percentileCurvesIndexes;

        private readonly int startFrequency;

        private readonly int stopFrequency;

        /// <summary>
        /// Taken from AnalyseFullMeasurement and passed to every new MaxAndMinList.
        /// </summary>
        private readonly bool unlimited;

        /// <summary>
        /// Spacing of the FFT bins: bin i stands for frequency i * fftStep.
        /// </summary>
        private readonly double fftStep;



        private readonly PercentileAnalysisDataSingle percentileAnalysisData;

        /// <summary>
        /// Shared by reference with the data object, which reads it in GetOrderedData. Entries are
        /// added in spectrum order on the first measurement, and AddMeasurementData treats entry i
        /// + 1 as the next frequency above entry i.
        /// </summary>
        private readonly List<MaxAndMinList> listMaxMinList = new List<MaxAndMinList>();

        private readonly double[] outputFrequencies = VisibleSpeechConstants.OneThirdOctaveFrequencies;


        /// <summary>
        /// Null until the first measurement arrives; its length then follows that measurement.
        /// </summary>
        private double[] inputFrequencies;

        /// <summary>
        /// For each one-third-octave centre, the last input bin whose frequency lies strictly below
        /// it, or 0 if none does.
        /// </summary>
        private int[] outputFrequencyLeftNeighbor;

        /// <summary>
        /// Shared by reference with the data object as RawData, oldest spectrum first.
        /// </summary>
        private readonly List<double[]> rawData = new List<double[]>();
        private readonly FFTWindowConverter fftConverter = new FFTWindowConverter();
        private readonly Dictionary<double, double> oneThirdOctaveLowerLimit = VisibleSpeechConstants.DictionaryOneThirdOctaveLowerLimits;
        private readonly Dictionary<double, double> oneThirdOctaveUpperLimit = VisibleSpeechConstants.DictionaryOneThirdOctaveUpperLimits;

        #endregion


        #region constructor

        public PercentileAnalysisLogicSingle(PercentileAnalysisDataSingle percentileAnalysisData, int startFreq, int stopFreq, double fftStep)
        {
            this.percentileAnalysisData = percentileAnalysisData;

            PercentileAnalysisSettings percentileAnalysisSettings = percentileAnalysisData.PercentileAnalysisSettings;

            percentiles = new int[percentileAnalysisSettings.Percentiles.Count];

            for (int i = 0; i < percentileAnalysisSettings.Percentiles.Count; i++)
            {
                percentiles[i] = percentileAnalysisSettings.Percentiles[i];
            }

            percentileCurves = new List<XYPoint>[percentileAnalysisSettings.Percentiles.Count];
            percentileCurvesIndexes = new List<XYPoint>[percentileAnalysisSettings.Percentiles.Count];

            startFrequency = startFreq;
            stopFrequency = stopFreq;
            unlimited = percentileAnalysisSettings.AnalyseFullMeasurement;
            this.fftStep = fftStep;
            if (percentileAnalysisData.PercentileAnalysisSettings.UseOnThirdOctaveAndOtherTimeWindow)
            {
                // Only in one-third-octave mode does the converter feed AddDataOrg; in plain FFT
                // mode AddData calls AddDataOrg directly.
                fftConverter.NewDataReady += AddDataOrg;
            }

            // The data object receives these same list instances, so it sees every later update
            // without another assignment.
            percentileAnalysisData.ListMaxMinList = listMaxMinList;
            percentileAnalysisData.RawData = rawData;

            // Get the first index of raw data
            int firstIndex = -1;
            if (percentileAnalysisData.PercentileAnalysisSettings.UseOnThirdOctaveAndOtherTimeWindow)
            {
                // Use 1/3-octave subdivision (and not normal fft)
                for (int i = 0; i < outputFrequencies.Length; i++)
                {
                    if (outputFrequencies[i] >= startFrequency)
                    {
                        firstIndex = i;
                        break;
                    }
                }
            }
            else
            {
                // Use normal fft
                for (int j = 0; j < 500; j++)
                {
                    // Finds the first bin at or above startFrequency: with fftStep 43 and a start
                    // of 100, bin 3 (129) is the first.
                    if (j * fftStep >= startFrequency)
                    {
                        firstIndex = j;
                        break;
                    }
                }
            }
            // The stored index is one below that first match, so 2 in the example above; if
            // nothing reaches startFrequency the index stays -1 and is stored as -2.
            firstIndex--;
            percentileAnalysisData.RawDataFirstIndex = firstIndex;
        }
        #endregion

        #region public functions

        public void AddData(double[] valuesss)
        {
            // Only the first 280 values are used; the input must hold at least that many, and any
            // extra values are ignored.
            double[] values = new double[280];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = valuesss[i];
            }

            if (inputFrequencies == null)
            {
                CalculateInputFrequencies(values.Length);
            }

            if (percentileAnalysisData.PercentileAnalysisSettings.UseOnThirdOctaveAndOtherTimeWindow)
            {
                // The converter works on linear values, so the dB spectrum is converted first;
                // results come back through NewDataReady, which the constructor wired to
                // AddDataOrg.
                double[] valuesGok = ToGok(values);
                fftConverter.AddMeasurement(valuesGok);
            }
            else
            {
                AddDataOrg(values);
            }
        }

        public void AddDataOrg(double[] values)
        {

            if (inputFrequencies == null)
            {
                CalculateInputFrequencies(values.Length);
            }
            double[] resultSpectrum;
            if (percentileAnalysisData.PercentileAnalysisSettings.UseOnThirdOctaveAndOtherTimeWindow)
            {
                // In this mode the values arrive as linear GOK values from the converter; they are
                // grouped into bands and converted back to dB before being stored.
                double[] spectrumGok = ConvertToOneThirdOctave(values);
                resultSpectrum = FromGok(spectrumGok);
            }
            else
            {
                resultSpectrum = values;
            }

            rawData.Add(resultSpectrum);
            if (!percentileAnalysisData.PercentileAnalysisSettings.AnalyseFullMeasurement)
            {
                // Outside full-measurement mode, rawData is trimmed from the front until it holds
                // no more than the first distribution's MaxInQue entries; before any distribution
                // exists, nothing is trimmed.
                while (listMaxMinList.Count > 0 && rawData.Count > listMaxMinList[0].MaxInQue)
                {
                    rawData.RemoveAt(0);
                }
            }

            for (int i = 0; i < resultSpectrum.Length; i++)
            {
                int freqNr = i;

                int index;

                if (percentileAnalysisData.PercentileAnalysisSettings.UseOnThirdOctaveAndOtherTimeWindow)
                {
                    // Distributions are matched by exact frequency: the band centre in
                    // one-third-octave mode, and bin index times fftStep otherwise.
                    index = listMaxMinList.FindIndex(obj => obj.Frequency == outputFrequencies[freqNr]);
                }
                else
                {
                    index = listMaxMinList.FindIndex(obj => obj.Frequency == freqNr * fftStep);
                }
                // A frequency with no distribution gets a new one seeded with this value, so the
                // first measurement creates one distribution per spectrum element.
                if (index == -1)
                {
                    MaxAndMinList maxAndMinList;
                    if (percentileAnalysisData.PercentileAnalysisSettings.UseOnThirdOctaveAndOtherTimeWindow)
                    {
                        maxAndMinList = new MaxAndMinList(outputFrequencies[freqNr], unlimited);
                    }
                    else
                    {
                        maxAndMinList = new MaxAndMinList(freqNr * fftStep, unlimited);
                    }
                    maxAndMinList.AddValue(resultSpectrum[i]);
                    listMaxMinList.Add(maxAndMinList);
                }
                else
                {
                    listMaxMinList[index].AddValue(resultSpectrum[i]);
                }
            }

            // Curves are rebuilt from all distributions on every measurement rather than updated
            // point by point.
            ClearPercentileCurves();

            AddMeasurementData();
        }
        #endregion

        #region private functions

        /// <summary>
        /// Convert the decibel values to GOK (math.pow(10, vaule/20)) (to prepare for averaging)
        /// </summary>
        private static double[] ToGok(double[] values)
        {
            // Element-wise dB to linear conversion, for example 20 dB gives 10 and 0 dB gives 1.
            double[] newValues = new double[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                newValues[i] = ToGok(values[i]);
            }
            return newValues;
        }

        /// <summary>
        /// Convert a decibel value to GOK (math.Pow(10, value/20))
        /// </summary>
        private static double ToGok(double value)
        {
            return Math.Pow(10.0, value / 20.0);
        }

        /// <summary>
        /// Convert a GOK value to decibel (20*math.Log10(value))
        /// </summary>
        private static double FromGok(double value)
        {
            // Inverse of ToGok: 10 gives 20 dB, and a value of 0 gives negative infinity.
            return 20 * Math.Log10(value);
        }

        /// <summary>
        /// Convert a spectrum of GOK values to a spectrum of dB values
        /// </summary>
        private static double[] FromGok(double[] values)
        {
            double[] newValues = new double[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                newValues[i] = FromGok(values[i]);
            }
            return newValues;
        }

        /// <summary>
        /// For each band centre, takes the RMS of the input bins from floor(lower limit / fftStep)
        /// to floor(upper limit / fftStep), inclusive. For example, limits of 90 and 180 with
        /// fftStep 43 give bins 2 to 4, so the band value is sqrt((a² + b² + c²) / 3).
        /// </summary>
        private double[] ConvertToOneThirdOctave(double[] rawCurve)
        {
            double[] oneThirdOctaveValues = new double[outputFrequencies.Length];

            for (int i = 0; i < oneThirdOctaveValues.Length; i++)
            {
                double curFreq = outputFrequencies[i];
                // Every band centre must be a key in both limit dictionaries, or the lookup throws
                // KeyNotFoundException.
                double lowerLimit = oneThirdOctaveLowerLimit[curFreq];
                double upperLimit = oneThirdOctaveUpperLimit[curFreq];

                int lowerIndex = (int)Math.Floor(lowerLimit / fftStep);
                int upperIndex = (int)Math.Floor(upperLimit / fftStep);

                double sum = 0;
                for (int j = lowerIndex; j <= upperIndex; j++)
                {
                    // Squares are averaged so the band value is the RMS of the linear bin values;
                    // the upper index must stay inside rawCurve.
                    sum += rawCurve[j] * rawCurve[j];
                }
                var n = upperIndex - lowerIndex + 1;
                sum = sum / n;
                oneThirdOctaveValues[i] = Math.Sqrt(sum);
            }
            return oneThirdOctaveValues;
        }

        /// <summary>
        /// Runs once, from whichever of AddData or AddDataOrg sees the first measurement.
        /// </summary>
        private void CalculateInputFrequencies(int length)
        {
            inputFrequencies = new double[length];
            for (int i = 0; i < length; i++)
            {
                inputFrequencies[i] = i * fftStep;
            }
            outputFrequencyLeftNeighbor = new int[outputFrequencies.Length];
            for (int i = 0; i < outputFrequencies.Length; i++)
            {
                double value = outputFrequencies[i];
                for (int j = 0; j < inputFrequencies.Length; j++)
                {
                    // There is no break, so the loop keeps the last bin still below the centre: a
                    // centre of 100 with fftStep 43 gives bin 2 (86).
                    if (value > inputFrequencies[j])
                    {
                        outputFrequencyLeftNeighbor[i] = j;
                    }
                }
            }
        }

        /// <summary>
        /// Calculates the Percentile Curve 
        /// </summary>
        private void AddMeasurementData()
        {
            // Walks the distributions in list order and pairs each with the next. Each pair falls
            // into one of three cases: it straddles startFrequency, it straddles stopFrequency, or
            // the frequency lies inside the range. With fftStep 43, start 100 and stop 1000, the
            // 86/129 pair yields a point interpolated at 100, bins 129 through 946 add their own
            // points, and the 989/1032 pair adds 989 plus a point interpolated at 1000.
            for (int i = 0; i < listMaxMinList.Count; i++)
            {

                double currentFrequency = listMaxMinList[i].Frequency;

                // Used as the next frequency when the current entry is the last one.
                double nextFrequency = 10001;

                MaxAndMinList maxMin = listMaxMinList[i];
                MaxAndMinList nextMaxMin = null;

                if (i + 1 < listMaxMinList.Count)
                {
                    nextMaxMin = listMaxMinList[i + 1];
                    nextFrequency = listMaxMinList[i + 1].Frequency;
                }

                // A frequency exactly equal to startFrequency skips this case and is added by the
                // last case instead; entering here resets every curve, so only points from this
                // pair onward remain.
                if (currentFrequency < startFrequency && nextFrequency > startFrequency)
                {
                    for (int j = 0; j < percentiles.Length; j++)
                    {
                        if (percentileCurves[j] == null)
                        {
                            percentileCurves[j] = new List<XYPoint>();
                        }
                        else
                        {
                            lock (percentileCurves[j])
                                percentileCurves[j].Clear();
                        }
                        if (percentileCurvesIndexes[j] == null)
                        {
                            percentileCurvesIndexes[j] = new List<XYPoint>();
                        }
                        else
                        {
                            lock (percentileCurvesIndexes[j])
                                percentileCurvesIndexes[j].Clear();
                        }
                    }

                    for (int j = 0; j < percentiles.Length; j++)
                    {
                        int percentile = percentiles[j];

                        // The start point goes into the value curves only; the index curves get no
                        // interpolated entry.
                        XYPoint p1 = new XYPoint(currentFrequency, maxMin.GetValue(percentile));
                        XYPoint p2 = new XYPoint(nextFrequency, nextMaxMin.GetValue(percentile));

                        double interpolatedValue = REMCommon.REMUtility.Interpolate(p1, p2, startFrequency);

                        AddXYPoint(percentileCurves[j], startFrequency, interpolatedValue);
                    }
                }
                else if (nextMaxMin != null && currentFrequency < stopFrequency && nextFrequency > stopFrequency)
                {
                    // Adds the last in-range distribution itself, then a point interpolated at
                    // stopFrequency; later entries lie above stopFrequency and add nothing.
                    for (int j = 0; j < percentiles.Length; j++)
                    {
                        AddXYPoint(percentileCurves[j], currentFrequency, listMaxMinList[i].GetValue(percentiles[j]));
                        AddXYPoint(percentileCurvesIndexes[j], currentFrequency, listMaxMinList[i].GetIndex(percentiles[j]));

                        XYPoint p1 = new XYPoint(currentFrequency, listMaxMinList[i].GetValue(percentiles[j]));
                        // Cannot run off the list: this branch is entered only when a next
                        // distribution exists.
                        XYPoint p2 = new XYPoint(nextFrequency, listMaxMinList[i + 1].GetValue(percentiles[j]));

                        double interpolatedValue = REMCommon.REMUtility.Interpolate(p1, p2, stopFrequency);

                        AddXYPoint(percentileCurves[j], stopFrequency, interpolatedValue);
                    }
                }
                else if (currentFrequency >= startFrequency && currentFrequency <= stopFrequency)
                {
                    // Inclusive at both ends; the value point and the index point are added
                    // together.
                    for (int j = 0; j < percentiles.Length; j++)
                    {
                        AddXYPoint(percentileCurves[j], currentFrequency, listMaxMinList[i].GetValue(percentiles[j]));
                        AddXYPoint(percentileCurvesIndexes[j], currentFrequency, listMaxMinList[i].GetIndex(percentiles[j]));
                    }
                }

            }

            // Put the lists in the structure
            percentileAnalysisData.PercentileAnalysisList = percentileCurves;
            // The curve setter above raises PercentileAnalysisDataChanged before this line runs,
            // so handlers of that event still see the previous index lists.
            percentileAnalysisData.PercentileAnalysisListIndexes = percentileCurvesIndexes;
        }

        /// <summary>
        /// A null list is ignored; the add runs under a lock on the list itself.
        /// </summary>
        private static void AddXYPoint(IList<XYPoint> iList, double kFrequency, double value)
        {
            if (iList == null)
            {
                return;
            }
            lock (iList)
                iList.Add(new XYPoint(kFrequency, value));
        }

        /// <summary>
        /// Leaves every slot holding an empty list, so each slot can receive the points that
        /// AddMeasurementData adds next.
        /// </summary>
        private void ClearPercentileCurves()
        {
            for (int i = 0; i < percentileCurves.Length; i++)
            {
                if (percentileCurves[i] == null)
                {
                    percentileCurves[i] = new List<XYPoint>();
                }
                else
                {
                    percentileCurves[i].Clear();
                }

                if (percentileCurvesIndexes[i] == null)
                {
                    percentileCurvesIndexes[i] = new List<XYPoint>();
                }
                else
                {
                    percentileCurvesIndexes[i].Clear();
                }
            }
        }

        #endregion
    }
}
