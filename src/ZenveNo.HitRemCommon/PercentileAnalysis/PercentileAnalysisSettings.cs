using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Xml;
using ZenveNo.XmlTools;

namespace ZenveNo.HitRemCommon.PercentileAnalysis
{
    /// <summary>
    /// Which percentiles of the level distribution are analysed and how: the percentiles in
    /// ascending order, 1/3-octave bands with the merged time window or plain FFT lines, the
    /// whole measurement or a sliding window, and the two percentiles whose spreads give the
    /// dynamic compression ratio. Every change raises PropertyChanged.
    /// </summary>
    public class PercentileAnalysisSettings : ICloneable, INotifyPropertyChanged
    {
        private readonly CultureInfo cu = new CultureInfo("en-us");

        private List<int> percentiles = new List<int> { 30, 65, 99 };
        private bool analyseFullMeasurement;
        private bool useOnThirdOctaveAndOtherTimeWindow = true;
        private bool showDynamicCompressionRatio;
        private bool showPeaksAndValleys;
        private int dynamicCompressionRatioLowerPercentile = 30;
        private int dynamicCompressionRatioUpperPercentile = 99;

        #region Properties

        /// <summary>
        /// The percentiles, lowest first; curve i of an analysis belongs to Percentiles[i].
        /// </summary>
        public List<int> Percentiles
        {
            get { return percentiles; }
            set
            {
                percentiles = value;
                OnPropertyChanged("Percentiles");
            }
        }

        /// <summary>
        /// True: every spectrum of the measurement goes into the distributions. False: only the
        /// most recent ones (a sliding window).
        /// </summary>
        public bool AnalyseFullMeasurement
        {
            get { return analyseFullMeasurement; }
            set
            {
                if (analyseFullMeasurement == value) return;
                analyseFullMeasurement = value;
                OnPropertyChanged("AnalyseFullMeasurement");
            }
        }

        /// <summary>
        /// True: spectra are merged pairwise into the longer time window and summed into
        /// 1/3-octave bands. False: the FFT lines are analysed as they come.
        /// </summary>
        public bool UseOnThirdOctaveAndOtherTimeWindow
        {
            get { return useOnThirdOctaveAndOtherTimeWindow; }
            set
            {
                if (useOnThirdOctaveAndOtherTimeWindow == value) return;
                useOnThirdOctaveAndOtherTimeWindow = value;
                OnPropertyChanged("UseOnThirdOctaveAndOtherTimeWindow");
            }
        }

        public bool ShowDynamicCompressionRatio
        {
            get { return showDynamicCompressionRatio; }
            set
            {
                if (showDynamicCompressionRatio == value) return;
                showDynamicCompressionRatio = value;
                OnPropertyChanged("ShowDynamicCompressionRatio");
            }
        }

        public bool ShowPeaksAndValleys
        {
            get { return showPeaksAndValleys; }
            set
            {
                if (showPeaksAndValleys == value) return;
                showPeaksAndValleys = value;
                OnPropertyChanged("ShowPeaksAndValleys");
            }
        }

        /// <summary>
        /// The lower of the two percentiles whose spreads make the dynamic compression ratio.
        /// </summary>
        public int DynamicCompressionRatioLowerPercentile
        {
            get { return dynamicCompressionRatioLowerPercentile; }
            set
            {
                if (dynamicCompressionRatioLowerPercentile == value) return;
                dynamicCompressionRatioLowerPercentile = value;
                OnPropertyChanged("DynamicCompressionRatioLowerPercentile");
            }
        }

        public int DynamicCompressionRatioUpperPercentile
        {
            get { return dynamicCompressionRatioUpperPercentile; }
            set
            {
                if (dynamicCompressionRatioUpperPercentile == value) return;
                dynamicCompressionRatioUpperPercentile = value;
                OnPropertyChanged("DynamicCompressionRatioUpperPercentile");
            }
        }

        /// <summary>
        /// The position of the lower ratio percentile in Percentiles, that is the index of its
        /// curve; -1 when it is not among the percentiles.
        /// </summary>
        public int DynamicCompressionRatioLowerPercentileIndex
        {
            get { return percentiles.IndexOf(dynamicCompressionRatioLowerPercentile); }
        }

        public int DynamicCompressionRatioUpperPercentileIndex
        {
            get { return percentiles.IndexOf(dynamicCompressionRatioUpperPercentile); }
        }

        public string DynamicCompressionRatioLowerPercentileAsString
        {
            get { return dynamicCompressionRatioLowerPercentile.ToString(cu); }
        }

        public string DynamicCompressionRatioUpperPercentileAsString
        {
            get { return dynamicCompressionRatioUpperPercentile.ToString(cu); }
        }

        #endregion

        #region XML

        /// <summary>
        /// Reads what GetAsXML writes. Without an element (null) the settings stay as they are;
        /// missing flags keep their current values.
        /// </summary>
        public void LoadFromXML(XmlElement parent)
        {
            if (parent == null)
            {
                return;
            }

            XmlNodeList percentileNodes = XmlHelper.SelectNodes(parent, "Percentiles/Percentile");
            List<int> list = new List<int>();
            foreach (XmlElement node in percentileNodes)
            {
                list.Add(int.Parse(node.InnerText, cu));
            }
            Percentiles = list;

            AnalyseFullMeasurement = bool.Parse(XmlHelper.ReadValue(parent, "AnalyseFullMeasurement", AnalyseFullMeasurement.ToString().ToLower()));
            UseOnThirdOctaveAndOtherTimeWindow = bool.Parse(XmlHelper.ReadValue(parent, "UseOnThirdOctaveAndOtherTimeWindow", UseOnThirdOctaveAndOtherTimeWindow.ToString().ToLower()));
            ShowDynamicCompressionRatio = bool.Parse(XmlHelper.ReadValue(parent, "ShowDynamicCompressionRatio", ShowDynamicCompressionRatio.ToString().ToLower()));
            ShowPeaksAndValleys = bool.Parse(XmlHelper.ReadValue(parent, "ShowPeaksAndValleys", ShowPeaksAndValleys.ToString().ToLower()));
            DynamicCompressionRatioLowerPercentile = int.Parse(XmlHelper.ReadValue(parent, "DynamicCompressionRatioLowerPercentile", DynamicCompressionRatioLowerPercentileAsString), cu);
            DynamicCompressionRatioUpperPercentile = int.Parse(XmlHelper.ReadValue(parent, "DynamicCompressionRatioUpperPercentile", DynamicCompressionRatioUpperPercentileAsString), cu);
        }

        /// <summary>
        /// Writes the settings as child elements of parent.
        /// </summary>
        public void GetAsXML(XmlElement parent)
        {
            XmlElement percentilesElement = XmlHelper.AddElement(parent, "Percentiles");
            foreach (int percentile in percentiles)
            {
                XmlHelper.AddElement(percentilesElement, "Percentile", percentile.ToString(cu));
            }
            XmlHelper.AddElement(parent, "AnalyseFullMeasurement", AnalyseFullMeasurement.ToString().ToLower());
            XmlHelper.AddElement(parent, "UseOnThirdOctaveAndOtherTimeWindow", UseOnThirdOctaveAndOtherTimeWindow.ToString().ToLower());
            XmlHelper.AddElement(parent, "ShowDynamicCompressionRatio", ShowDynamicCompressionRatio.ToString().ToLower());
            XmlHelper.AddElement(parent, "ShowPeaksAndValleys", ShowPeaksAndValleys.ToString().ToLower());
            XmlHelper.AddElement(parent, "DynamicCompressionRatioLowerPercentile", DynamicCompressionRatioLowerPercentileAsString);
            XmlHelper.AddElement(parent, "DynamicCompressionRatioUpperPercentile", DynamicCompressionRatioUpperPercentileAsString);
        }

        #endregion

        /// <summary>
        /// The copy has its own percentile list and no PropertyChanged subscribers.
        /// </summary>
        public object Clone()
        {
            PercentileAnalysisSettings clone = (PercentileAnalysisSettings)MemberwiseClone();
            clone.percentiles = new List<int>(percentiles);
            clone.PropertyChanged = null;
            return clone;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
