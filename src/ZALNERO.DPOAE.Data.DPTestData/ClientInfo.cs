using System;
using System.Xml;
using System.Xml.Serialization;

namespace ZALNERO.DPOAE.Data.DPTestData
{
    /// <summary>
    /// The client info.
    /// </summary>
    public class ClientInfo
    {
        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        [XmlElement("FirstName")]
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        [XmlElement("LastName")]
        public string LastName { get; set; }

		/// <summary>
		/// Gets or sets the BirthDate
		/// </summary>
		[XmlElement("BirthDate")]
		public string BirthDate { get; set; }

        /// <summary>
        /// Gets or sets the create date.
        /// </summary>
        [XmlElement("CreateDate")]
        public DateTime CreateDate { get; set; }

        /// <summary>
        /// Gets or sets the gender.
        /// </summary>
        [XmlElement("Gender")]
        public string Gender { get; set; }

        /// <summary>
        /// Gets or sets the address 1.
        /// </summary>
        [XmlElement("Address1")]
        public string Address1 { get; set; }

        /// <summary>
        /// Gets or sets the address 2.
        /// </summary>
        [XmlElement("Address2")]
        public string Address2 { get; set; }

        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        [XmlElement("City")]
        public string City { get; set; }

        /// <summary>
        /// Gets or sets the zip code.
        /// </summary>
        [XmlElement("ZipCode")]
        public string ZipCode { get; set; }

        /// <summary>
        /// Gets or sets the county.
        /// </summary>
        [XmlElement("County")]
        public string County { get; set; }

        /// <summary>
        /// Gets or sets the telephone 1.
        /// </summary>
        [XmlElement("Telephone1")]
        public string Telephone1 { get; set; }

        /// <summary>
        /// Gets or sets the telephone 2.
        /// </summary>
        [XmlElement("Telephone2")]
        public string Telephone2 { get; set; }

        /// <summary>
        /// Gets or sets the person number.
        /// </summary>
        [XmlElement("PersonNumber")]
        public string PersonNumber { get; set; }

        /// <summary>
        /// Gets or sets the guid.
        /// </summary>
        [XmlElement("Guid")]
        public string Guid { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientInfo"/> class.
        /// </summary>
        public ClientInfo()
        {
            // Every new client starts with these placeholder values. The deserializer calls this
            // constructor too, so any element missing from the XML keeps its placeholder rather
            // than coming back null.
            FirstName = "Mickey";
            LastName = "Mouse";
            CreateDate = System.DateTime.Today;
			// BirthDate is a string in yyyy-MM-dd form, for example "2024-03-05", and defaults to
			// today's date.
			BirthDate = System.DateTime.Now.Date.ToString("yyyy-MM-dd");
            Gender = "Male";
            Address1 = "Musevej 8";
            Address2 = " ";
            City = "Andeby";
            ZipCode = "666";
            County = "Pis og lort";
            Telephone1 = "1";
            Telephone2 = "2";
            PersonNumber = "007";
            // Each new client gets a fresh Guid, even one being loaded from XML; the stored value
            // then replaces it.
            Guid = System.Guid.NewGuid().ToString();
        }
    }
}
