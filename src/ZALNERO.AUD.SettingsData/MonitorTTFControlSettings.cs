#region

using System.Xml;
using ZALNERO.AUD.AUDCommon.Enums;
using ZenveNo.StdModuleInterface.Tester;
using ZenveNo.XmlTools;

#endregion

namespace ZALNERO.AUD.SettingsData
{
    /// <summary>
    /// A class containing settings and methods related to the Tester, in the AUD application
    /// </summary>
    public class MonitorTTFControlSettings : ITesterSettings
    {
        /// <summary>
        /// xml Access name
        /// </summary>
        public const string xmlName = "MonitorTTFControlSettings";

        #region Class implementation

        private string id;

        /// <summary>
        /// The monitor output level
        /// </summary>
        public int MonitorLevel { get; set; }

        /// <summary>
        /// Constructor used to create new instance 
        /// </summary>
        public MonitorTTFControlSettings(string id)
        {
            // An instance built this way keeps MonitorLevel at 0 until it is set.
            this.id = id;
        }

        /// <summary>
        /// Constructor used to load settings from an xml element
        /// </summary>
        public MonitorTTFControlSettings(XmlElement element)
        {
            Load(element);
        }

        #endregion

        #region Implementation ITesterSettings

        /// <summary>
        /// Identification string of the tester setting
        /// </summary>
        public string Id
        {
            get { return id; }
        }

        /// <summary>
        /// Load settings
        /// </summary>
        public void Load(XmlElement rootElement)
        {
            // Both child elements must exist: a missing one makes SelectSingleNode return nothing
            // and InnerText then throws.
            id = XmlHelper.SelectSingleNode(rootElement, "Id").InnerText;
            // XmlConvert reads culture-invariant text, matching the int.ToString written by Save
            // for plain integers.
            MonitorLevel = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(rootElement, "MonitorLevel").InnerText);
        }

        /// <summary>
        /// Save settings as xml element
        /// </summary>
        public void Save(XmlElement parent)
        {
            // Save nests values under a MonitorTTFControlSettings element, while Load expects to
            // be handed that element itself, not its parent.
            var element = XmlHelper.AddElement(parent, xmlName);
            XmlHelper.AddElement(element, "Id", Id);
            XmlHelper.AddElement(element, "MonitorLevel", MonitorLevel.ToString());
        }


        #endregion
    }
}
