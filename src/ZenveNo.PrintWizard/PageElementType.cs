using System;
using System.Xml.Serialization;
using System.Drawing;
using System.ComponentModel;

namespace ZenveNo.PrintWizard
{
    /// <summary>
    /// The header type that is used for displaying the marker according 
    /// to its display type. Now it can add its own overflow header.
    /// </summary>
    [Serializable()]
	public class PageElementType
	{
        string name;
        string displayName;
		bool isDefault;
        System.Drawing.Bitmap image;
    
		/// <summary>
		/// The name of the element, this is used in the XML-files that use the 
        /// add-ins for printing from window versions.
		/// </summary>
        [XmlAttribute("Name")]
		public string Name
		{
			get
			{
                return name;
			}

			set
			{
                name = value;
			}
		}

        /// <summary>
        /// The displayed name or, identification text for the type. Usually the
        /// same as the name, but it needs not to be. Is used when the end user 
        /// interacts with the type.
        /// 
        /// This text is most likely to be localized, in exceptionally cases the
        /// type localizes the text itself.
        /// </summary>
        [Description("The displayed name of the type (Localized)")]
        public string DisplayName
        {
            get
            {
                return displayName;
            }

            set
            {
                displayName = value;
            }
        }

        /// <summary>
        /// The display image 16x16
        /// </summary>
        [Description("The display image 16x16")]
        public System.Drawing.Bitmap Image
        {
            get
            {
                return image;
            }

            set
            {
                image = value;
            }
        }

		/// <summary>
        /// Set as the default header type for print. If this property is not set
        /// the first header found in the collection will be used.
		/// </summary>
		public bool IsDefault
		{
			get
			{
				return isDefault;
			}
			set
			{
				isDefault = value;
			}
		}

		#region Constructors/Destructors

        /// <summary>
        /// Standard constructor, empty the name and displayName. 
        /// Setting the icon and defaultheader
        /// </summary>
		public PageElementType()
		{
			this.isDefault = false;
            // Chained assignment makes name and displayName both empty instead of null.
            this.name = 
                this.displayName = 
                string.Empty;
            this.image = null;
		}

        /// <summary>
        /// Constructor, setting the name.
        /// 
        /// Use this constructor only when just the name is of interest
        /// </summary>
        public PageElementType (string typeName) : this()
        {
            this.name = typeName;
        }

        /// <summary>
        /// Constructor, setting the name and displayName; the type is not the default.
        /// </summary>
        public PageElementType (string typeName, string displayText) : this(typeName, displayText, false)
        {
        }

        /// <summary>
        /// Constructor, setting the name, displayName and default header.
        /// </summary>
        public PageElementType (string typeName, string displayText, bool def) : this()
        {
            this.name = typeName;
            this.displayName = displayText;
            this.isDefault = def;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PageElementType(string typeName, System.Drawing.Bitmap img, string displayText, bool def)
            : this()
        {
            this.name = typeName;
            this.image = img;
            this.displayName = displayText;
            this.isDefault = def;
        }

		#endregion

		#region Overrides

		/// <summary>
		/// The name of the header element
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
            return Name;
		}

		#endregion

    };
}
