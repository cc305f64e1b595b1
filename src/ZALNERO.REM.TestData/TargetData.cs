using System;
using System.Collections.Generic;
using System.Xml;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using REMCommon;

namespace ZALNERO.REM.TestData
{
    /// <summary>
    /// A target curve of one ear and input level, as the prescription gave it for a test type
    /// (for example the REIG or REAR target at 65 dB), stored with the session.
    /// </summary>
    public class TargetData
    {
        private readonly REMTestType testType;
        private readonly EarSide earSide;
        private readonly int inputLevel;
        private IList<XYPoint> targetDataList = new List<XYPoint>();

        public TargetData(REMTestType testType, EarSide earSide, int inputLevel)
        {
            this.testType = testType;
            this.earSide = earSide;
            this.inputLevel = inputLevel;
        }

        /// <summary>
        /// Reads a Target element as SaveData writes it.
        /// </summary>
        public TargetData(XmlElement targetElement)
            : this((REMTestType)Enum.Parse(typeof(REMTestType), XmlHelper.SelectSingleNode(targetElement, "TestType").InnerText),
                   (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode(targetElement, "EarSide").InnerText),
                   int.Parse(XmlHelper.SelectSingleNode(targetElement, "InputLevel").InnerText))
        {
            foreach (XmlElement element in XmlHelper.SelectNodes(targetElement, "XYData"))
            {
                targetDataList.Add(new XYPoint(XmlConvert.ToDouble(XmlHelper.SelectSingleNode(element, "X").InnerText),
                                               XmlConvert.ToDouble(XmlHelper.SelectSingleNode(element, "Y").InnerText)));
            }
        }

        public REMTestType TestType
        {
            get { return testType; }
        }

        public EarSide EarSide
        {
            get { return earSide; }
        }

        /// <summary>
        /// The input level in dB SPL the target is for (0 for a target of every level).
        /// </summary>
        public int InputLevel
        {
            get { return inputLevel; }
        }

        /// <summary>
        /// The target points (frequency in Hz, level in dB).
        /// </summary>
        public IList<XYPoint> TargetDataList
        {
            get { return targetDataList; }
            set { targetDataList = value; }
        }

        /// <summary>
        /// The label of the target curve, for example "Target 65 dB".
        /// </summary>
        public string TargetHandle()
        {
            return REMCommon.Properties.Resource.textTargetShort + " " + inputLevel + " " + REMCommon.Properties.Resource.textDB;
        }

        /// <summary>
        /// Writes the target as a Target element under root.
        /// </summary>
        public XmlElement SaveData(XmlElement root)
        {
            XmlElement targetElement = XmlHelper.AddElement(root, "Target");
            XmlHelper.AddElement(targetElement, "TestType", testType.ToString());
            XmlHelper.AddElement(targetElement, "EarSide", earSide.ToString());
            XmlHelper.AddElement(targetElement, "InputLevel", inputLevel.ToString());
            foreach (XYPoint point in targetDataList)
            {
                XmlElement element = XmlHelper.AddElement(targetElement, "XYData");
                XmlHelper.AddElement(element, "X", XmlConvert.ToString(point.X));
                XmlHelper.AddElement(element, "Y", XmlConvert.ToString(point.Y));
            }
            return targetElement;
        }
    }
}
