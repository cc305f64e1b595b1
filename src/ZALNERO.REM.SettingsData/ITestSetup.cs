/*
 * Declares an internal contract for test settings: left and right colour values, saving to and
 * loading from XML elements, and read-only and temporary-mode flags.
 */
namespace ZALNERO.REM.SettingsData
{
    interface ITestSetup
    {
        int ColorLeft { get; set; }
        int ColorRight { get; set; }
        System.Xml.XmlElement GetSettingsAsXml(System.Xml.XmlElement parent, bool includeNameTag, bool generalSettings);
        void LoadSettings(System.Xml.XmlElement parent);
        bool Readonly { get; set; }
        bool TemporaryMode { get; set; }


    }
}
