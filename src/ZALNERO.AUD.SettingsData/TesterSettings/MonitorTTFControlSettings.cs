/*
 * Persists one splitter position for a tester control. Save writes it inside a new
 * MonitorTTFControlSettings child, while Load, also called by the XML constructor, expects to be
 * handed that child and reads SplitterPosition from it.
 */
using System.Xml;
using ZenveNo.StdModuleInterface.Tester;
using ZenveNo.XmlTools;

namespace ZALNERO.AUD.SettingsData.TesterSettings
{
    public class MonitorTTFControlSettings : ITesterSettings
    {
        public const string xmlName = "MonitorTTFControlSettings";

        public int SplitterPosition { get; set; }

        public MonitorTTFControlSettings(int splitterPostion)
        {
            this.SplitterPosition = splitterPostion;
        }

        public MonitorTTFControlSettings(System.Xml.XmlElement rootElement)
        {
            Load(rootElement);
        }

       

        #region ITesterSettings Members

        public void Load(System.Xml.XmlElement rootElement)
        {
            // The element is required; text that is not an integer throws here, and so also from
            // the XML constructor.
            SplitterPosition = System.Xml.XmlConvert.ToInt32(XmlHelper.SelectSingleNode(rootElement, "SplitterPosition").InnerText);
        }

        public void Save(System.Xml.XmlElement rootElement)
        {
            XmlElement subElement = XmlHelper.AddElement(rootElement, xmlName);
            XmlHelper.AddElement(subElement, "SplitterPosition", SplitterPosition.ToString());
        }

        #endregion
    }
}
