using System.Xml;

namespace ZenveNo.StdModuleInterface.Tester
{
    /// <summary>
    /// One item of a module's tester (screen layout) settings, kept as an XML element named after
    /// the item.
    /// </summary>
    public interface ITesterSettings
    {
        void Load(XmlElement rootElement);
        void Save(XmlElement parent);
    }
}
