using System.Xml;

namespace ZenveNo.GeneralHardware
{
    /// <summary>
    /// Settings of the hardware kept on this computer, as an XML document.
    /// </summary>
    public interface ILocalSettings
    {
        XmlElement Root { get; }

        void Reload();

        void Save();

        event ReloadedDelegate SettingsReloaded;
    }
}
