/*
 * Stores which parts of a QuickSIN comparison view are shown, six flags plus a format name, as one
 * QuickSINComparisonMonitorSettings element. The parameterless constructor turns everything on
 * except the curve table and picks the format legal. The XML constructor sets no defaults and
 * takes every value from the element Save created, so all seven children must be present.
 */
using System;
using System.Xml;
using ZenveNo.StdModuleInterface.Tester;
using ZenveNo.XmlTools;

namespace ZALNERO.AUD.SettingsData.TesterSettings
{
    public class QuickSINComparisonMonitorSetting :ITesterSettings
    {
        public const string xmlName = "QuickSINComparisonMonitorSettings";

        public bool PartIcons { get; set; }
        public bool TotalIcons { get; set; }
        public bool Text { get; set; }
        public bool Params { get; set; }
        public bool Diagramm { get; set; }
        public bool ShowCurveTable { get; set; }
        public string Format { get; set; }

        public QuickSINComparisonMonitorSetting()
        {
            PartIcons = true;
            TotalIcons = true;
            Text = true;
            Params = true;
            Diagramm = true;
            ShowCurveTable = false;
            Format = "legal";
        }

        /// <summary>
        /// Nothing is defaulted here; every property comes from Load.
        /// </summary>
        public QuickSINComparisonMonitorSetting(System.Xml.XmlElement rootElement)
        {
            Load(rootElement);
        }

        #region ITesterSettings Members

        public void Load(System.Xml.XmlElement rootElement)
        {
            // XmlConvert.ToBoolean accepts only true, false, 1 and 0, which is why Save lowercases
            // the True and False that bool.ToString gives.
            PartIcons = System.Xml.XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(rootElement, "PartIcons").InnerText);
            TotalIcons = System.Xml.XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(rootElement, "TotalIcons").InnerText);
            Text = System.Xml.XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(rootElement, "Text").InnerText);
            Params = System.Xml.XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(rootElement, "Params").InnerText);
            Diagramm = System.Xml.XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(rootElement, "Diagramm").InnerText);
            ShowCurveTable = System.Xml.XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(rootElement, "ShowCurveTable").InnerText);
            // Format is taken as plain text, with no check against a set of names.
            Format = XmlHelper.SelectSingleNode(rootElement, "Format").InnerText;
        }

        public void Save(System.Xml.XmlElement rootElement)
        {
            // The child is named by xmlName because TesterSettingsCreator picks this class by that
            // element name.
            XmlElement subElement = XmlHelper.AddElement(rootElement, xmlName);

            XmlHelper.AddElement(subElement, "PartIcons", PartIcons.ToString().ToLower());
            XmlHelper.AddElement(subElement, "TotalIcons", TotalIcons.ToString().ToLower());
            XmlHelper.AddElement(subElement, "Text", Text.ToString().ToLower());
            XmlHelper.AddElement(subElement, "Params", Params.ToString().ToLower());
            XmlHelper.AddElement(subElement, "Diagramm", Diagramm.ToString().ToLower());
            XmlHelper.AddElement(subElement, "ShowCurveTable", ShowCurveTable.ToString().ToLower());
            XmlHelper.AddElement(subElement, "Format", Format);
        }

        #endregion
    }
}
