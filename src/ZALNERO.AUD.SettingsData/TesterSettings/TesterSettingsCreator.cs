/*
 * Turns a saved settings element back into the matching ITesterSettings object. It compares the
 * element's name with each class's xmlName constant and hands the element to that class's XML
 * constructor.
 */
using System;
using ZenveNo.StdModuleInterface.Tester;
using System.Xml;

namespace ZALNERO.AUD.SettingsData.TesterSettings
{
    public class TesterSettingsCreator : ITesterSettingsCreator
    {
       #region ITesterSettingsCreator Members

        public ITesterSettings CreateTesterSettings(System.Xml.XmlElement rootElement)
        {
            switch (rootElement.Name)
            {
                case FoldebelItemSetting.xmlName:
                    return new FoldebelItemSetting(rootElement);
                case PatinentMonitorSettings.xmlName:
                    return new PatinentMonitorSettings(rootElement);
                case PreferdProtocolSetting.xmlName:
                    return new PreferdProtocolSetting(rootElement);
                case SidePanelItemSetting.xmlName:
                    return new SidePanelItemSetting(rootElement);
                case QuickSINComparisonMonitorSetting.xmlName:
                    return new QuickSINComparisonMonitorSetting(rootElement);
                case MonitorTTFControlSettings.xmlName:
                    return new MonitorTTFControlSettings(rootElement);
                default:
                    // Any other name throws. The message names the element and, when it has one,
                    // its parent, as in Unknown SettingsItem: Foo --- Settings. A new settings
                    // class needs its own case here before its saved elements can load.
                    string message = "Unknown SettingsItem: " + rootElement.Name + " --- ";
                    if(rootElement.ParentNode != null)
                     message +=   rootElement.ParentNode.Name;

                    throw new Exception(message);

            }
            
          
        }
        #endregion
    }
}
