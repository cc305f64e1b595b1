/*
 * Holds a named test's settings as an XML-serializable object, writing the TestName element before
 * the Settings element. The common settings are either built from a test type and protocol or
 * passed in whole. Equality is decided by serializing both objects and comparing the XML text, so
 * two instances are equal exactly when the serializer writes the same string for them. The class
 * also sorts XY points by X.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Serialization;
using System.Xml;
using ZALNERO.DPOAE.DPCommon;
using ZenveNo.Logic.Tools;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.DPOAE.Data.DPSettings
{
    [Serializable(), XmlRoot("Test")]
    public class TestSettings : IEquatable<TestSettings>
    {
        private string testName;

        [XmlElement("Settings", Order = 1)]
        public CommonSettings CommonSettings { get; set; }
        [XmlElement("TestName", Order = 0)]
        public string TestName
        {
            get { return testName; }
            set { testName = value; }
        }

        /// <summary>
        /// Selection sort by ascending X into a new list; the input is copied and left unchanged,
        /// and an empty input gives an empty list. For X values 3, 1, 2 the passes pick 1, then 2,
        /// then 3.
        /// </summary>
        public List<XYPoint> SortXYPointList(IList<XYPoint> input)
        {
            List<XYPoint> remaining = new List<XYPoint>(input);

            List<XYPoint> result = new List<XYPoint>();
            while (remaining.Count > 0)
            {
                // Start value: the first remaining point, so the chosen minimum is always an
                // element of remaining and is removed from it on every pass.
                XYPoint min = remaining[0];
                foreach (XYPoint val in remaining)
                {//finde das kleinste Element
                    // Strict less-than keeps the first of several equal X values, so ties leave in
                    // input order.
                    if (val.X < min.X)
                    {
                        min = val;
                    }
                };
                result.Add(min);
                remaining.Remove(min);
            }
            return result;
        }

        public TestSettings(TestType testType, ProtocolType protocolType)
        {
            this.testName = "";
            this.CommonSettings = new CommonSettings(testType, protocolType);
            this.CommonSettings.AutoRun = true;
        }
        public TestSettings(CommonSettings commonSettings, string testName)
        {
            this.testName = testName;
            this.CommonSettings = commonSettings;            
        }

        public TestSettings(TestType testType)
            : this(testType, (ProtocolType)(-1))
        {
        }
        /// <summary>
        /// XmlSerializer needs this parameterless constructor; CommonSettings stays null until
        /// deserialization or a caller sets it.
        /// </summary>
        public TestSettings()
        {
        }
        #region IEquatable<TestSettings> Members

        public bool Equals(TestSettings other)
        {
            if (other == null)
                return false;

            string reference = Serializer<TestSettings>.GetXml(this);
            string comparer = Serializer<TestSettings>.GetXml(other);

            return reference.Equals(comparer);
        }

        #endregion
        public override string ToString()
        {
            return testName;
        }

        /// <summary>
        /// MemberwiseClone is shallow, so the copy shares the same CommonSettings object.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        public XmlElement GetSettingsAsXml(XmlElement element, bool append)
        {
            return null;
        }
    }
}
