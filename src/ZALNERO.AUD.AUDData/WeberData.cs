/*
 * Holds a Weber test: an ear side and a list of points, at most one per frequency when points are
 * added through AddThreshold. AddThreshold and RemoveThreshold edit the list and raise
 * WeberDataChanged. LoadData and SaveData read and write the same XML layout, with numbers
 * formatted in en-us culture. Clone gives a writable deep copy of the points.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Linq;
using ZALNERO.AUD.AUDData.DataSets;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;

namespace ZALNERO.AUD.AUDData
{
    public class WeberData : TestData, ICloneable
    {
        // Fields
        private EarSide earside = EarSide.Both;
        /// <summary>
        /// AddThreshold keeps this list sorted by frequency through WeberPoint.CompareTo. LoadData
        /// appends points in document order and does not sort them.
        /// </summary>
        private List<WeberPoint> curve = new List<WeberPoint>();

        // Methods
        public WeberData(bool readOnly)
            : base(readOnly)
        {
        }

        /// <summary>
        /// Each point is cloned so edits to the copy do not reach this instance. MemberwiseClone
        /// copies the event field too, so the copy keeps the original's WeberDataChanged
        /// subscribers.
        /// </summary>
        public object Clone()
        {
            var data = (this.MemberwiseClone() as WeberData);
            data.readOnly = false;
            data.curve = new List<WeberPoint>();
            foreach (var point in this.curve)
            {
                data.curve.Add((WeberPoint)point.Clone());
            }
            return data;
        }

        /// <summary>
        /// Returns the first point with exactly this frequency, or null.
        /// </summary>
        public WeberPoint FindThreshold(int frequency)
        {
            return this.curve.FirstOrDefault(wp=>wp.Frequency==frequency);
        }

        /// <summary>
        /// An existing point at the same frequency is updated in place and the argument is not
        /// stored, so later edits to the argument do not reach the curve. Both paths raise Changed
        /// with the argument, never Added.
        /// </summary>
        public void AddThreshold(WeberPoint threshold)
        {
            var threshold2 = FindThreshold(threshold.Frequency);
            if (threshold2 != null)
            {
                threshold2.Intensity = threshold.Intensity;
                threshold2.Status = threshold.Status;
                threshold2.Input = threshold.Input;
                threshold2.Frequency = threshold.Frequency;
            }
            else
            {
                curve.Add(threshold);
                // Sorting after each insert keeps the curve in ascending frequency order.
                curve.Sort();
            }
            if (this.WeberDataChanged != null)
            {
                this.WeberDataChanged(this, WeberDataChangeType.Changed, threshold);
            }
        }

        /// <summary>
        /// Returns a deep copy whose readOnly flag is false.
        /// </summary>
        internal WeberData CloneAsWritable()
        {
            var data = (WeberData)Clone();
            data.readOnly = false;
            return data;
        }

        /// <summary>
        /// Returns false and raises no event when no point has this frequency.
        /// </summary>
        public bool RemoveThreshold(int frequency)
        {
            var weberPoint = FindThreshold(frequency);
            if (weberPoint != null)
            {
                this.curve.Remove(weberPoint);
                if (this.WeberDataChanged != null)
                {
                    this.WeberDataChanged(this, WeberDataChangeType.Removed, weberPoint);
                }
            }
            return (weberPoint != null);
        }

        /// <summary>
        /// Adds to the existing curve without clearing it and raises no events. Enum.Parse throws
        /// when the ear side or status text is not a member name.
        /// </summary>
        public override void LoadData(XmlElement root)
        {
            // en-us culture makes the period the decimal separator whatever the machine locale is.
            var invariantCulture = new CultureInfo("en-us");
            Earside = (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode(root, "Weber/EarSide").InnerText);
            var xmlNodeList = XmlHelper.SelectNodes(root, "Weber/WeberPoint");
            for (int i = 0; i < xmlNodeList.Count; i++)
            {
                var weberPoint = new WeberPoint();
                // Parsed as double and then truncated, so "1000.7" gives 1000.
                weberPoint.Frequency = (int)Double.Parse(XmlHelper.SelectSingleNode((XmlElement)xmlNodeList[i], "Frequency").InnerText, invariantCulture);
                weberPoint.Intensity = Double.Parse(XmlHelper.SelectSingleNode((XmlElement)xmlNodeList[i], "Intensity").InnerText, invariantCulture);
                weberPoint.Status = (ThresholdStatus)Enum.Parse(typeof(ThresholdStatus), XmlHelper.SelectSingleNode((XmlElement)xmlNodeList[i], "ThresholdStatus").InnerText);
                // Input is optional in the XML; when it is missing the point gets Undefined.
                if (XmlHelper.SelectSingleNode((XmlElement)xmlNodeList[i], "Input") != null)
                {
                    weberPoint.Input = (InputTypes)Enum.Parse(typeof(InputTypes), XmlHelper.SelectSingleNode((XmlElement)xmlNodeList[i], "Input").InnerText);
                }
                else
                {
                    weberPoint.Input = InputTypes.Undefined;
                }
                curve.Add(weberPoint);
            }
        }

        /// <summary>
        /// Adds one Weber element holding the ear side and a WeberPoint element per point in curve
        /// order, which LoadData can read back. It returns the element that was passed in, not the
        /// new child.
        /// </summary>
        public override XmlElement SaveData(XmlElement measuredElement)
        {
            var invariantCulture = new CultureInfo("en-us");
            var sourceNode = XmlHelper.AddElement(measuredElement, "Weber");
            XmlHelper.AddElement(sourceNode, "EarSide", Earside.ToString());
            foreach (var point in curve)
            {
                var newChild = XmlHelper.AddElement(sourceNode, "WeberPoint");
                XmlHelper.AddElement(newChild, "Frequency", point.Frequency.ToString(invariantCulture));
                XmlHelper.AddElement(newChild, "Intensity", point.Intensity.ToString(invariantCulture));
                XmlHelper.AddElement(newChild, "ThresholdStatus", point.Status.ToString());
                XmlHelper.AddElement(newChild, "Input", point.Input.ToString());
            }
            return measuredElement;
        }
        /// <summary>
        /// Removes every subscriber, for example before a clone is handed to new owners.
        /// </summary>
        internal void ResetEvent()
        {
            this.WeberDataChanged = null;
        }
        // Properties
        public IEnumerable<WeberPoint> Curve
        {
            get
            {
                // Returns the internal list itself, not a copy, so it reflects later adds and
                // removals.
                return this.curve;
            }
        }

        public EarSide Earside
        {
            get
            {
                return this.earside;
            }
            set
            {
                earside = value;
            }
        }

        public override TestType TestType
        {
            get
            {
                return TestType.Weber;
            }
        }

        public event WeberDataChangedDelegate WeberDataChanged;
    }


}
