using System;
using System.Xml;
using System.Windows.Forms;

using ZenveNo.StdModuleInterface.Tester;
using ZenveNo.XmlTools;

namespace ZALNERO.AUD.SettingsData
{
    /// <summary>
    /// This class is used for to persist a QuickSIN comparison monitor
    /// settings.
    /// </summary>
    public class QuickSINComparisonMonitorSetting : ITesterSettings
    {
        /// <summary>
        /// Save wraps the values in an element with this name. Load expects to be handed that
        /// element itself, not its parent.
        /// </summary>
        public const string xmlName = "QuickSINComparisonMonitorSettings";

        private string id;

        /// <summary>
        /// Gets/Sets the X position of the top-left corner of the QuickSIN
        /// comparison monitor.
        /// </summary>
        public int X
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the Y position of the top-left corner of the QuickSIN
        /// comparison monitor.
        /// </summary>
        public int Y
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the width of comparison monitor.
        /// </summary>
        public int Width
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the height of comparison monitor.
        /// </summary>
        public int Height
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the window state of comparison monitor.
        /// </summary>
        public FormWindowState WindowState
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets if read panel should be expanded when QuickSIN
        /// comparison monitor if opened.
        /// </summary>
        public bool ExpandReadPanel
        {
            // ExpandReadPanel is neither saved nor loaded, so it does not survive a Save and Load
            // round trip.
            get;
            set;
        }

        /// Constructor of the class that allows to create an instance using
        /// the unique ID.
        /// <param name="id">unique ID of the monitor</param>
        public QuickSINComparisonMonitorSetting(string id)
        {
            // Leaves X, Y, Width and Height at 0, WindowState at Normal and ExpandReadPanel at
            // false until they are set or loaded.
            this.id = id;
        }

        /// Constructor of the class that allows to create an instance using
        /// XML data.
        /// <param name="element">XML element that presents monitor settings</param>
        public QuickSINComparisonMonitorSetting(XmlElement element)
        {
            Load(element);
        }

        /// <summary>
        /// Gets the unique identifier of the monitor
        /// </summary>
        public string Id
        {
            get { return this.id; }
        }

        /// Loads settings from the provided XML element.
        /// <param name="rootElement">XML element</param>
        public void Load(XmlElement rootElement)
        {
            // Every element read here is required; a missing one, a non-integer value or an
            // unknown state name throws.
            id = XmlHelper.SelectSingleNode( rootElement, "Id" ).InnerText;
            X = XmlConvert.ToInt32( XmlHelper.SelectSingleNode( rootElement, "X" ).InnerText );
            Y = XmlConvert.ToInt32( XmlHelper.SelectSingleNode( rootElement, "Y" ).InnerText );
            Width = XmlConvert.ToInt32( XmlHelper.SelectSingleNode( rootElement, "Width" ).InnerText );
            Height = XmlConvert.ToInt32( XmlHelper.SelectSingleNode( rootElement, "Height" ).InnerText );
            // Enum.Parse is case-sensitive here, so the value must match a FormWindowState name as
            // written, for example "Maximized".
            WindowState = (FormWindowState)Enum.Parse(
                    typeof( FormWindowState ),
                    XmlHelper.SelectSingleNode( rootElement, "WindowState" ).InnerText );

            return;
        }

        /// Saves the settings to the provided XML element.
        /// <param name="parent">root XML element for saving to XML</param>
        public void Save( XmlElement parent )
        {
            XmlElement root = XmlHelper.AddElement( parent, xmlName );

            XmlHelper.AddElement( root, "Id", this.Id );
            // XmlConvert.ToString writes the invariant XML number format that XmlConvert.ToInt32
            // in Load expects.
            XmlHelper.AddElement( root, "X", XmlConvert.ToString( this.X ) );
            XmlHelper.AddElement( root, "Y", XmlConvert.ToString( this.Y ) );
            XmlHelper.AddElement( root, "Width", XmlConvert.ToString( this.Width ) );
            XmlHelper.AddElement( root, "Height", XmlConvert.ToString( this.Height ) );
            XmlHelper.AddElement( root, "WindowState", this.WindowState.ToString() );

            return;
        }
    }
}
