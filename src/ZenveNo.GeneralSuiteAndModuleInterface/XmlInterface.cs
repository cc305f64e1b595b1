using System.Xml;

namespace ZenveNo.GeneralSuiteAndModuleInterface
{
    /// <summary>
    /// An object that saves itself as an XML element under a parent and loads itself from one.
    /// </summary>
    public interface XmlInterface
    {
        void LoadFromXML(XmlElement element);
        void SaveToXML(XmlElement parent);
    }
}
