using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using ZenveNo.Logic.Tools;
using ZALNERO.DPOAE.DPUserGuide.Properties;


namespace ZALNERO.DPOAE.DPUserGuide
{
	/// <summary>
	/// Property class for the whole user guide.
	/// </summary>
    [Serializable]
    [XmlRoot(ElementName = "UserGuide", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
    public class UserGuide : Serializer<UserGuide>
    {
        /// <summary>
        /// Written as xsi:schemaLocation, pairing the guide's namespace with UserGuide.xsd.
        /// </summary>
        [XmlAttribute("schemaLocation", Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
        public string XsiSchemaLocation =
            "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab UserGuide.xsd";

        /// <summary>
        /// The maximum items in this user guide.
        /// </summary>
        public int MaximumElements
        {
            get;
            set;
        }

        /// <summary>
		/// The different user guide items in this user guide.
		/// </summary>
        [XmlArray("Items")]
        [XmlArrayItem("UserGuideItem")]
        public List<UserGuideItem> Items
        {
            get;
            set;
        }

        /// <summary>
        /// Constructor of class <see cref="UserGuide"/>.
        /// </summary>
        public UserGuide()
        {
			// Default limit only. A value read from XML replaces it, and Items stays null until it
			// is assigned or deserialized.
			MaximumElements = 4;
		}

        /// <summary>
        /// This method saves the user guide to file.
        /// </summary>
        /// <returns>Flag if saving was successful.</returns>
        public bool Save()
        {
            // File.GetAttributes throws if Filename does not exist, so the file must already be
            // there.
            bool readOnly = (File.GetAttributes(Filename) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
            if (readOnly)
            {
                MessageBox.Show(Resources.FileIsReadOnly,
                    Resources.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            // True only means the read-only check passed and base.Save returned without throwing.
            base.Save();
            return true;
        }
    }
}
