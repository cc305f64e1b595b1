/*
 * Holds four small settings records for the tester UI: an item's fold state and size, a monitor
 * window's place and state, a chosen protocol's Guid, and a side panel item's visibility and
 * height. Each record has a constructor taking an id for a new record and a constructor taking an
 * element that calls Load. Save writes a child named by the class's xmlName constant, which
 * TesterSettingsCreator matches to pick the class again, and Load reads from that child. Each
 * record stores its Id string with its values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.StdModuleInterface.Tester;
using ZenveNo.XmlTools;

namespace ZALNERO.AUD.SettingsData.TesterSettings
{
    /// <summary>
    /// Save the the foldebel item open\close state and width (audiometer, oae, bera...)
    /// </summary>
    public class FoldebelItemSetting : ITesterSettings
    {
        /// <summary>
        /// Changing this value changes the element name Save writes, so XML saved under the old
        /// name matches no case in TesterSettingsCreator and fails to load.
        /// </summary>
        public const string xmlName = "FoldebelItemSetting";

        public bool IsClose { get; set; }

        public int Size { get; set; }

        public String Id { get; private set; }

        /// <summary>
        /// A new item starts open, with IsClose false and Size 0, until the caller sets them.
        /// </summary>
        public FoldebelItemSetting(String id)
        {
            Id = id;
        }

        public FoldebelItemSetting(XmlElement parrent)
        {
            Load(parrent);
        }

        #region ITesterSettings Members

        public void Load(System.Xml.XmlElement rootElement)
        {
            // All three elements are required.
            Id = XmlHelper.SelectSingleNode(rootElement, "Id").InnerText;
            Size = System.Xml.XmlConvert.ToInt32(XmlHelper.SelectSingleNode(rootElement, "Size").InnerText);
            IsClose = System.Xml.XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(rootElement, "IsClose").InnerText);
        }

        public void Save(System.Xml.XmlElement parent)
        {
            XmlElement subElement = XmlHelper.AddElement(parent, xmlName);

            XmlHelper.AddElement(subElement, "Id", Id);
            XmlHelper.AddElement(subElement, "Size", Size.ToString());
            // Lowercased so that XmlConvert.ToBoolean in Load can read it back.
            XmlHelper.AddElement(subElement, "IsClose", IsClose.ToString().ToLower());
        }

        #endregion
    }

    /// <summary>
    /// Save the location and size of the PatientMonitor (online display)
    /// </summary>
    public class PatinentMonitorSettings : ITesterSettings
    {
        public const string xmlName = "PatinentMonitorSettings";

        /// <summary>
        /// Set only by the constructors and Load; the public Id property has no setter.
        /// </summary>
        private string id;
        public int X { get; set; }

        public int Y { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public FormWindowState WindowState { get; set; }

        public bool ExpandReadPanel { get; set; }

        /// <summary>
        /// Position and size start at 0 and WindowState at Normal until the caller sets them.
        /// </summary>
        public PatinentMonitorSettings(String id)
        {
            this.id = id;
        }

        public PatinentMonitorSettings(XmlElement element)
        {
            Load(element);
        }

        public String Id { get { return id; } }

        #region ITesterSettings Members

        public void Load(System.Xml.XmlElement rootElement)
        {
            id = XmlHelper.SelectSingleNode(rootElement, "Id").InnerText;
            X = System.Xml.XmlConvert.ToInt32(XmlHelper.SelectSingleNode(rootElement, "X").InnerText);
            Y = System.Xml.XmlConvert.ToInt32(XmlHelper.SelectSingleNode(rootElement, "Y").InnerText);
            Width = System.Xml.XmlConvert.ToInt32(XmlHelper.SelectSingleNode(rootElement, "Width").InnerText);
            Height = System.Xml.XmlConvert.ToInt32(XmlHelper.SelectSingleNode(rootElement, "Height").InnerText);
            // WindowState is stored by its enum name, such as Maximized, and this Enum.Parse
            // overload matches that name case-sensitively.
            WindowState = (FormWindowState)Enum.Parse(typeof(FormWindowState), XmlHelper.SelectSingleNode(rootElement, "WindowState").InnerText);

            // ExpandReadPanel is optional, so XML without it still loads and the property keeps
            // its value, which is false on a new instance.
            if (XmlHelper.SelectSingleNode(rootElement, "ExpandReadPanel") != null)
                ExpandReadPanel = Convert.ToBoolean(XmlHelper.SelectSingleNode(rootElement, "ExpandReadPanel").InnerText);
        }

        public void Save(System.Xml.XmlElement parent)
        {
            XmlElement subElement = XmlHelper.AddElement(parent, xmlName);

            XmlHelper.AddElement(subElement, "Id", Id);
            XmlHelper.AddElement(subElement, "X", X.ToString());
            XmlHelper.AddElement(subElement, "Y", Y.ToString());
            XmlHelper.AddElement(subElement, "Width", Width.ToString());
            XmlHelper.AddElement(subElement, "Height", Height.ToString());
            XmlHelper.AddElement(subElement, "WindowState", WindowState.ToString());
            // Written as True or False without lowercasing; Load copes because it uses
            // Convert.ToBoolean, which ignores case, not XmlConvert.ToBoolean.
            XmlHelper.AddElement(subElement, "ExpandReadPanel", ExpandReadPanel.ToString());
        }
        #endregion
    }

    /// <summary>
    /// Save the selected Protocol
    /// </summary>
    public class PreferdProtocolSetting : ITesterSettings
    {
        public const string xmlName = "PreferdProtocolSetting";

        private string id;
        
        /// <summary>
        /// Protocol Guid
        /// </summary>
        public Guid Guid { get; set; }

        public PreferdProtocolSetting(String id)
        {
            this.id = id;
        }

        public PreferdProtocolSetting(XmlElement element)
        {
            Load(element);
        }

        public String Id { get { return id; } }

        #region ITesterSettings Members

        public void Load(System.Xml.XmlElement rootElement)
        {
            id = XmlHelper.SelectSingleNode(rootElement, "Id").InnerText;
            // Reads back the hyphenated form that Guid.ToString writes in Save; malformed text
            // throws FormatException.
            Guid = new Guid(XmlHelper.SelectSingleNode(rootElement, "Guid").InnerText);
        }

        public void Save(System.Xml.XmlElement parent)
        {
            XmlElement subElement = XmlHelper.AddElement(parent, xmlName);

            XmlHelper.AddElement(subElement, "Id", Id);
            XmlHelper.AddElement(subElement, "Guid", Guid.ToString());
        }

        #endregion
    }

    public class SidePanelItemSetting : ITesterSettings
    {
        public const string xmlName = "SidePanelItemSetting";

        /// <summary>
        /// New side panel items start visible and expanded, with ExpandedHeight -1 until a height
        /// is stored.
        /// </summary>
        public SidePanelItemSetting(String id)
        {
            Visible = true;
            Expanded = true;
            ExpandedHeight = -1;
           Id = id;
        }

        public SidePanelItemSetting(XmlElement element)
        {
            Load(element);
        }


        /// <summary>
        /// Is Control expanded or collapsed
        /// </summary>
        public bool Expanded { get; set; }

        public String Id { get; private set;}

        /// <summary>
        /// Is Control shown
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// The Control Hight if expanded (may not be the same hight as in the settings side panel)
        /// </summary>
        public int ExpandedHeight { get; set; }

        #region ITesterSettings Members

        public void Load(System.Xml.XmlElement rootElement)
        {
            Id = XmlHelper.SelectSingleNode(rootElement, "Id").InnerText; 
            // The element name is spelled Visibel both here and in Save; renaming it in only one
            // place would make saved XML fail to load.
            Visible = System.Xml.XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(rootElement, "Visibel").InnerText);
            Expanded = System.Xml.XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(rootElement, "Expanded").InnerText);
            ExpandedHeight = System.Xml.XmlConvert.ToInt32(XmlHelper.SelectSingleNode(rootElement, "ExpandedHeight").InnerText);
        }

        public void Save(System.Xml.XmlElement parent)
        {
            XmlElement subElement = XmlHelper.AddElement(parent, xmlName);

            XmlHelper.AddElement(subElement, "Id", Id);
            XmlHelper.AddElement(subElement, "Visibel", Visible.ToString().ToLower());
            XmlHelper.AddElement(subElement, "Expanded", Expanded.ToString().ToLower());
            // ExpandedHeight is saved even while it is still -1, so Load restores -1 as well.
            XmlHelper.AddElement(subElement, "ExpandedHeight", ExpandedHeight.ToString().ToLower());
        }

        #endregion
    }
}
