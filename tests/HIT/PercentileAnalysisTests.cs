using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.HitRemCommon;
using ZenveNo.HitRemCommon.PercentileAnalysis;

namespace Tests.HIT
{
    /// <summary>
    /// The HIT/REM speech analysis (ZenveNo.HitRemCommon): percentile curves of made spectra, the dynamic
    /// compression ratio and gain derived from them, the frame merge, SPL to HL and smoothing.
    /// </summary>
    public class PercentileAnalysisTests
    {
        /// <summary>
        /// The level of the RMS of two levels a step apart, above the lower one.
        /// </summary>
        private static double Merged(double step)
        {
            return 10 * Math.Log10((1 + Math.Pow(10, step / 10)) / 2);
        }

        [Fact]
        public void PercentileCurvesAndCompressionRatioComeFromTheSpectra()
        {
            // 30th, 65th and 99th percentiles in 1/3-octave bands of pairwise merged frames; the
            // ratio compares the spread between the 30th and the 99th percentile.
            var settings = new PercentileAnalysisSettings { ShowDynamicCompressionRatio = true };
            var data = new PercentileAnalysisData(settings);
            var logic = new PercentileAnalysisLogic(data, 500, 4000, 43.0);

            // 51 flat spectra (280 FFT lines of 43 Hz): the reference rises 1 dB a frame from 40
            // dB, the aid's output 0.5 dB a frame from 60 dB (2:1 compression).
            for (int frame = 0; frame <= 50; frame++)
            {
                logic.AddData(Enumerable.Repeat(40.0 + frame, 280).ToArray(), Enumerable.Repeat(60.0 + frame / 2.0, 280).ToArray());
            }

            // 50 merged frames; the p-th percentile is the sorted value at 50 * p / 100 - 1.
            double reference = Merged(1);
            double measured = Merged(0.5);
            IList<XYPoint>[] referenceCurves = data.DataReference.PercentileAnalysisList;
            IList<XYPoint>[] measuredCurves = data.DataMeasurement.PercentileAnalysisList;
            Assert.Equal(500, referenceCurves[0].First().X);
            Assert.Equal(4000, referenceCurves[0].Last().X);
            Assert.All(referenceCurves[0], p => Assert.Equal(54 + reference, p.Y, 6));
            Assert.All(referenceCurves[1], p => Assert.Equal(72 + reference, p.Y, 6));
            Assert.All(referenceCurves[2], p => Assert.Equal(89 + reference, p.Y, 6));
            Assert.All(measuredCurves[0], p => Assert.Equal(67 + measured, p.Y, 6));
            Assert.All(measuredCurves[2], p => Assert.Equal(84.5 + measured, p.Y, 6));

            // (89 - 54) / (84.5 - 67)
            Assert.NotEmpty(data.DataDynamicCompressionRatio.DynamicCompressionRatios);
            Assert.All(data.DataDynamicCompressionRatio.DynamicCompressionRatios, ratio => Assert.Equal(2.0, ratio));

            // Gain at the 30th percentile: the frames whose reference lies within 3 dB of it (11
            // to 17) give 20 - j / 2 dB on average.
            Assert.NotEmpty(data.DataGain.PercentileAnalysisList[0]);
            Assert.All(data.DataGain.PercentileAnalysisList[0], p => Assert.Equal(13 + measured - reference, p.Y, 6));

            // Frame merge: each output is the RMS of two neighbouring frames.
            var merged = new List<double[]>();
            var converter = new FFTWindowConverter();
            converter.NewDataReady += merged.Add;
            converter.AddMeasurement(new[] { 3.0 });
            converter.AddMeasurement(new[] { 4.0 });
            converter.AddMeasurement(new[] { 0.0 });
            Assert.Equal(new[] { Math.Sqrt(12.5), Math.Sqrt(8) }, merged.Select(m => m[0]).ToArray());

            // SPL to HL: by a conversion table indexed by frequency, inside the audiometric range
            // (the end frequencies are left out); by the standard correction at 1000 Hz.
            double[] table = Enumerable.Repeat(10.0, 20001).ToArray();
            List<XYPoint> hearingLevels = HITREMTools.ConvertSPLtoHL(new[] { new XYPoint(125, 60), new XYPoint(1000, 60), new XYPoint(8000, 60) }, table);
            Assert.Equal(new[] { new XYPoint(1000, 50) }, hearingLevels);
            Assert.Equal(51.5, VisibleSpeechConstants.ConvertSPL2HL(new XYPoint(1000, 60)).Y, 6);

            // Smoothing keeps a flat curve flat and eases a step.
            var flat = new List<XYPoint>();
            var step = new List<XYPoint>();
            foreach (double frequency in new double[] { 200, 250, 315, 400, 500, 630, 800, 1000, 1250, 1600, 2000, 2500, 3150, 4000 })
            {
                flat.Add(new XYPoint(frequency, 70));
                step.Add(new XYPoint(frequency, frequency < 1000 ? 60 : 80));
            }
            var smoothed = new List<XYPoint>();
            HITREMTools.SmoothData(3, flat, ref smoothed);
            Assert.NotEmpty(smoothed);
            Assert.All(smoothed, p => Assert.Equal(70, p.Y, 6));
            HITREMTools.SmoothData(3, step, ref smoothed);
            double atStep = smoothed.First(p => p.X >= 1000).Y;
            Assert.True(atStep > 60 && atStep < 80, "smoothed level at the step: " + atStep);

            // A flat curve that reaches the first (63 Hz) or last (20000 Hz) frequency of the
            // table stays flat.
            foreach (double[] frequencies in new[] { new double[] { 63, 125, 250, 500, 1000 }, new double[] { 4000, 8000, 16000, 20000 } })
            {
                HITREMTools.SmoothData(3, frequencies.Select(f => new XYPoint(f, 70)).ToList(), ref smoothed);
                Assert.NotEmpty(smoothed);
                Assert.All(smoothed, p => Assert.Equal(70, p.Y, 6));
            }
        }
    }
}
