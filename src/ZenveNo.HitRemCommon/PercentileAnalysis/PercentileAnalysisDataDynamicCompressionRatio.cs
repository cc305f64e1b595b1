/*
 * Holds the per-frequency dynamic compression ratios, together with the display and percentile
 * settings used to draw them, and announces changes through three events. Assigning the ratio
 * array compares it with the previous one index by index, raising a per-index event for each
 * differing value and then one collective change event. The first assignment instead raises only
 * the initialization event. The display and percentile properties raise the collective event only
 * when their value actually changes, while the two percentile index properties raise nothing.
 * Values are saved and loaded as XML text formatted with a fixed English culture, so the text does
 * not depend on the machine's culture.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using ZenveNo.XmlTools;

namespace ZenveNo.HitRemCommon.PercentileAnalysis
{
    public class PercentileAnalysisDataDynamicCompressionRatio
    {
        private bool dynamicCompressionRatiosInitialized;
        private double[] dynamicCompressionRatios;
        private bool hideCurve;
        private int curveColor;
        private bool show;
        private int upperPercentile;
        private int lowerPercentile;

        /// <summary>
        /// Fixes the number format, for example a period as the decimal separator, so that saved
        /// text reads back the same on any machine.
        /// </summary>
        private readonly CultureInfo cu = new CultureInfo("en-us");

        #region Properties

        public double[] DynamicCompressionRatios
        {
            get { return dynamicCompressionRatios; }
            set
            {
                // The previous array is kept only for comparison. Assigning while it is still
                // null, even assigning null, only marks the data initialized and raises no change
                // events.
                double[] oldRatios = dynamicCompressionRatios;
                dynamicCompressionRatios = value;

                if (oldRatios == null)
                {
                    DynamicCompressionRatiosInitialized = true;

                    return;
                }

                // Example: old {1.2, 0.8} and new {1.2, 0.9, 1.0} raise the per-index event once,
                // for index 1 with 0.9, and then the collective event once. Reassigning the same
                // array instance after changing it in place compares it with itself and raises
                // nothing.
                bool ratioChanged = dynamicCompressionRatios == null || dynamicCompressionRatios.Length != oldRatios.Length;
                int sharedLength = dynamicCompressionRatios == null ? 0 : Math.Min(oldRatios.Length, dynamicCompressionRatios.Length);
                // The loop runs over the indices both arrays share. A change of length, or null,
                // counts as a change, but entries beyond the shared length are not reported per
                // index.
                for (int i = 0; i < sharedLength; i++)
                {
                    if (dynamicCompressionRatios[i] != oldRatios[i])
                    {
                        if (DynamicCompressionRatioChangedEvent != null)
                        {
                            DynamicCompressionRatioChangedEvent(i, dynamicCompressionRatios[i]);
                        }

                        ratioChanged = true;
                    }
                }

                if (ratioChanged)
                {
                    if (DynamicCompressionRatiosChangedEvent != null)
                    {
                        DynamicCompressionRatiosChangedEvent();
                    }
                }
            }
        }

        /// <summary>
        /// The private setter is only ever called with true, so the initialization event fires at
        /// most once per object.
        /// </summary>
        public bool DynamicCompressionRatiosInitialized
        {
            get { return dynamicCompressionRatiosInitialized; }
            private set
            {
                if (dynamicCompressionRatiosInitialized == value) return;

                dynamicCompressionRatiosInitialized = value;

                if (DynamicCompressionRatiosInitializedEvent != null)
                {
                    DynamicCompressionRatiosInitializedEvent();
                }
            }
        }

        /// <summary>
        /// The two index properties choose which percentile curves the logic compares; unlike the
        /// properties below, they raise no event when changed.
        /// </summary>
        public int UpperPercentileIndex { get; set; }

        public int LowerPercentileIndex { get; set; }

        /// <summary>
        /// The display and percentile properties below share one pattern: an equal value returns
        /// early, while a new value is stored first and the collective event is raised afterwards,
        /// so handlers read the updated value.
        /// </summary>
        public bool HideCurve
        {
            get { return hideCurve; }
            set
            {
                if (hideCurve == value)
                {
                    return;
                }

                hideCurve = value;

                if (DynamicCompressionRatiosChangedEvent != null)
                {
                    DynamicCompressionRatiosChangedEvent();
                }
            }
        }

        public int CurveColor
        {
            get { return curveColor; }
            set
            {
                if (curveColor == value)
                {
                    return;
                }

                curveColor = value;

                if (DynamicCompressionRatiosChangedEvent != null)
                {
                    DynamicCompressionRatiosChangedEvent();
                }
            }
        }

        public bool Show
        {
            get { return show; }
            set
            {
                if (show == value)
                {
                    return;
                }

                show = value;

                if (DynamicCompressionRatiosChangedEvent != null)
                {
                    DynamicCompressionRatiosChangedEvent();
                }
            }
        }

        public int UpperPercentile
        {
            get { return upperPercentile; }
            set
            {
                if (upperPercentile == value)
                {
                    return;
                }

                upperPercentile = value;

                if (DynamicCompressionRatiosChangedEvent != null)
                {
                    DynamicCompressionRatiosChangedEvent();
                }
            }
        }

        public int LowerPercentile
        {
            get { return lowerPercentile; }
            set
            {
                if (lowerPercentile == value)
                {
                    return;
                }

                lowerPercentile = value;

                if (DynamicCompressionRatiosChangedEvent != null)
                {
                    DynamicCompressionRatiosChangedEvent();
                }
            }
        }

        /// <summary>
        /// Formats with the fixed culture, matching the text that SaveData writes.
        /// </summary>
        public string LowerPercentileAsString
        {
            get { return LowerPercentile.ToString(cu); }
        }

        public string UpperPercentileAsString
        {
            get { return UpperPercentile.ToString(cu); }
        }

        #endregion

        #region Methods

        public void SaveData(XmlElement parent)
        {
            XmlHelper.AddElement(parent, "Show", Show.ToString(cu).ToLower());
            XmlHelper.AddElement(parent, "LowerPercentileIndex", LowerPercentileIndex.ToString(cu));
            XmlHelper.AddElement(parent, "UpperPercentileIndex", UpperPercentileIndex.ToString(cu));
            XmlHelper.AddElement(parent, "LowerPercentile", LowerPercentile.ToString(cu));
            XmlHelper.AddElement(parent, "UpperPercentile", UpperPercentile.ToString(cu));
            // The ratios element is always written, and left empty when there are no ratios, so
            // LoadData finds it and reads a null array back as an empty one.
            XmlElement dynamicCompressionRatiosXmlElement = XmlHelper.AddElement(parent, "DynamicCompressionRatios");
            if (DynamicCompressionRatios == null)
            {
                return;
            }

            foreach (double dynamicCompressionRatio in DynamicCompressionRatios)
            {
                XmlHelper.AddElement(dynamicCompressionRatiosXmlElement, "Value", dynamicCompressionRatio.ToString(cu));
            }
        }

        public void LoadData(XmlElement parent)
        {
            // Each setter runs in turn, so handlers can receive events for Show and the
            // percentiles before the ratios are replaced. Text that does not parse throws and
            // leaves the fields already assigned changed.
            Show = bool.Parse(XmlHelper.SelectSingleNode(parent, "Show").InnerText);
            LowerPercentileIndex = int.Parse(XmlHelper.SelectSingleNode(parent, "LowerPercentileIndex").InnerText, cu);
            UpperPercentileIndex = int.Parse(XmlHelper.SelectSingleNode(parent, "UpperPercentileIndex").InnerText, cu);
            LowerPercentile = int.Parse(XmlHelper.SelectSingleNode(parent, "LowerPercentile").InnerText, cu);
            UpperPercentile = int.Parse(XmlHelper.SelectSingleNode(parent, "UpperPercentile").InnerText, cu);
            List<double> compressionRatios = new List<double>();

            XmlElement dynamicCompressionRatiosXmlElement = XmlHelper.SelectSingleNode(parent,
                "DynamicCompressionRatios");
            XmlNodeList valueXmlElements = XmlHelper.SelectNodes(dynamicCompressionRatiosXmlElement, "Value");
            foreach (XmlElement valueXmlElement in valueXmlElements)
            {
                compressionRatios.Add(double.Parse(valueXmlElement.InnerText, cu));
            }

            // Loading assigns a new array, so a stored list of a different length than the
            // current ratios is reported as a change by the setter.
            DynamicCompressionRatios = compressionRatios.ToArray();
        }

        #endregion

        #region Events

        public event DynamicCompressionRatiosInitializedDelegate DynamicCompressionRatiosInitializedEvent;

        public delegate void DynamicCompressionRatiosInitializedDelegate();

        /// <summary>
        /// Raised without arguments for any change that affects drawing: the ratios as a whole,
        /// visibility, color, or either percentile.
        /// </summary>
        public event DynamicCompressionRatiosChangedDelegate DynamicCompressionRatiosChangedEvent;

        public delegate void DynamicCompressionRatiosChangedDelegate();

        /// <summary>
        /// Raised once for each differing index that the old and new arrays share, before the
        /// collective event.
        /// </summary>
        public event DynamicCompressionRatioChangedDelegate DynamicCompressionRatioChangedEvent;

        public delegate void DynamicCompressionRatioChangedDelegate(int index, double ratio);

        #endregion
    }
}
