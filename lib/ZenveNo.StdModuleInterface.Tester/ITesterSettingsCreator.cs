using System.Xml;

namespace ZenveNo.StdModuleInterface.Tester
{
    /// <summary>
    /// Creates the tester settings item that a stored element holds.
    /// </summary>
    public interface ITesterSettingsCreator
    {
        ITesterSettings CreateTesterSettings(XmlElement rootElement);
    }
}
