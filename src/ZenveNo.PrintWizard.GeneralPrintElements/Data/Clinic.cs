/*
 * Holds a clinic's own contact details for printing and supplies the print wizard with clinic
 * fields in the same way Client does. GetProperties walks the sorted field list, looks up labels
 * in a resource list, reads values through GetValue and marks selected fields. GetValue accepts
 * either a database IClinic or this class, so the same fields can be filled from stored clinic
 * data or from a locally entered record. Save writes the record as XML to a file under the common
 * application data folder. Load reads that file back, or returns an empty record when the file
 * does not exist.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using ZenveNo.DatabaseInterface;
using ZenveNo.PrintWizard.GeneralPrintElements.Properties;
using ZenveNo.UI;
using ZenveNo.UI.Logic;
using Resources = ZenveNo.PrintWizard.GeneralPrintElements.Properties.Resources;

namespace ZenveNo.PrintWizard.GeneralPrintElements.Data
{
    public class Clinic
    {
        /// <summary>
        /// Set only by the SettingsData constructor; when it is null, the field getters use global
        /// settings.
        /// </summary>
        private readonly LocalSettings localSettings;

        /// <summary>
        /// Marked XmlIgnore, so XML serialization of the record leaves this flag out.
        /// </summary>
        [XmlIgnore]
        public bool UseGlobalSettings { get; private set; }

        public string Name { get; set; }

        public string Number { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string City { get; set; }

        public string ZipCode { get; set; }

        public string Country { get; set; }

        public string Telephone1 { get; set; }

        public string Telephone2 { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// Kept as text; Save overwrites it with the save time, formatted with the invariant
        /// culture.
        /// </summary>
        public string Createdate { get; set; }

        #region Constructors
        /// <summary>
        /// Every detail starts as an empty string, so a fresh record prints blanks rather than
        /// nulls.
        /// </summary>
        public Clinic()
        {
            Name = "";
            Number = "";
            Address1 = "";
            Address2 = "";
            City = "";
            ZipCode = "";
            Country = "";
            Telephone1 = "";
            Telephone2 = "";
            Createdate = "";
            Email = "";
        }

        /// <summary>
        /// Only copies the settings choice; the detail properties stay null in an instance built
        /// this way.
        /// </summary>
        public Clinic(SettingsData data)
        {
            UseGlobalSettings = data.UseGlobalSettings;

            localSettings = data.LocalSettings;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Takes object so that either an IClinic or a Clinic can be passed through to GetValue.
        /// </summary>
        public IEnumerable<IProperty> GetProperties(object clinic)
        {
            // The labels are lines of the resource text, positioned to match the entries in
            // Settings.Default.ClinicFields.
            string[] itemLabels = Resources.ClinicFields.Split(new[] { "\r\n" }, StringSplitOptions.None);

            foreach (string field in GetSortedClinicFields())
            {
                var generated = false;

                string resourceName;

                if (field != null)
                {
                    try
                    {
                        // IndexOf gives -1 for a field that is not configured, so the array access
                        // throws and the catch below supplies a fallback label.
                        int index = Settings.Default.ClinicFields.IndexOf(field);
                        resourceName = itemLabels[index].Trim();
                    }
                    catch (IndexOutOfRangeException)
                    {
                        // Unconfigured names label themselves, while the "Empty" placeholder gets
                        // the empty-field label.
                        resourceName = field != "Empty" ? field : Resources.EmptyField;
                        generated = true;
                    }
                }
                else
                {
                    resourceName = Resources.EmptyField;
                    generated = true;
                }

                // The image field's value is a fixed bundled icon rather than clinic data.
                var p = field != "Image" ? new Property(field, resourceName, GetValue(clinic, field), PropertyType.String) : new Property(field, resourceName, ZenveNo.UI.Properties.Resources.Save_24x24, PropertyType.Image);

                p.IsGenerated = generated;

                if (GetSelectedClinicFields().Contains(field))
                    p.IsChecked = true;

                yield return p;
            }
        }

        /// <summary>
        /// Get the sorted clinic fields
        /// </summary>
        public IEnumerable<string> GetSortedClinicFields()
        {
            // Local order is used only when global settings are off and local settings were
            // supplied.
            if ((!UseGlobalSettings) && (localSettings != null))
                foreach (var categorizedField in localSettings.SortedClinicFields)
                    yield return categorizedField;
            else
                foreach (string s in Settings.Default.SortedClinicFields)
                    yield return s;
        }

        /// <summary>
        /// Get the selected clinic fields
        /// </summary>
        /// <returns>A list of selected clinic fields</returns>
        public List<string> GetSelectedClinicFields()
        {
			// Either branch copies into a new List, so changes by the caller do not reach the
			// settings.
			if (UseGlobalSettings || localSettings == null)
            {
                var globalFields = new string[Settings.Default.SelectedClinicFields.Count];

                Settings.Default.SelectedClinicFields.CopyTo(globalFields, 0);

                return new List<string>(globalFields);
            }

            var localFields = new string[localSettings.SelectedClinicFields.Count];

            localSettings.SelectedClinicFields.CopyTo(localFields, 0);

            return new List<string>(localFields);
        }

        /// <summary>
        /// Matches propertyName exactly as given, without stripping any separator suffix, and
        /// returns an empty string for names that no case handles.
        /// </summary>
        public static string GetValue(object sender, string propertyName)
        {
            // A null sender returns the empty-field label text, not an empty string.
            if(sender == null)
            {
                return Resources.EmptyField;
            }

            // Any sender that is not an IClinic is cast to Clinic, so a sender of another type
            // throws InvalidCastException.
            if(sender is IClinic)
            {
                var clinic = (IClinic)sender;

                switch(propertyName)
                {
                    case "UniqueId":
                        return clinic.UniqueId;

                    case "Name":
                        return clinic.Name;

                    case "Number":
                        return clinic.CompanyNumber;

                    case "Address1":
                        return clinic.Address1;

                    case "Address2":
                        return clinic.Address2;

                    case "City":
                        return clinic.City;

                    case "Zipcode":
                        return clinic.ZipCode;

                    case "State":
                        return clinic.State;

                    case "County":
                        return clinic.County;

                    case "Country":
                        // CountryId must be a name that RegionInfo accepts, such as a two-letter
                        // region code; an unknown value makes the constructor throw
                        // ArgumentException.
                        var ri = new RegionInfo(clinic.CountryId);
                        return ri.EnglishName;

                    case "Telephone":
                        return clinic.Telephone;

                    case "Fax/Mobile":
                        return clinic.FaxNumber;

                    case "Email":
                        return clinic.Email;

                    case "CreateDate":
                        return clinic.CreateDate;

                    case "UpdateDate":
                        return clinic.UpdateDate;
                }
            }
            else
            {
                var clinic = (Clinic) sender;

                // The local record has no UniqueId, State, County or UpdateDate, so those names
                // fall through to the empty string.
                switch(propertyName)
                {
                    case "Name":
                        return clinic.Name;

                    case "Number":
                        return clinic.Number;

                    case "Address1":
                        return clinic.Address1;

                    case "Address2":
                        return clinic.Address2;

                    case "City":
                        return clinic.City;

                    case "Zipcode":
                        return clinic.ZipCode;

                    case "Country":
                        return clinic.Country;

                    case "Telephone":
                        return clinic.Telephone1;

                    case "Fax/Mobile":
                        return clinic.Telephone2;

                    case "Email":
                        return clinic.Email;

                    case "CreateDate":
                        return clinic.Createdate;
                }
            }
            return string.Empty;
        }

        private static string GetPath()
        {
            // Uses the machine-wide data folder for all users, combined with the relative file
            // path from settings.
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            folder = Path.Combine(folder, Settings.Default.ClinicDataPath);
            return folder;
        }

        public void Save()
        {
            string s = GetPath();

            try
            {
                // Deleting first raises IOException when another process holds the file; the user
                // is then told and nothing is written.
                if (File.Exists(s))
                {
                    File.Delete(s);
                }
            }
            catch (IOException)
            {
                MessageBox.Show(Resources.FileInUse);
                return;
            }

            using (TextWriter writer = File.CreateText(s))
            {
                // The stamp is set before serializing, so the written XML carries the time of this
                // save.
                Createdate = System.DateTime.Now.ToString("G", CultureInfo.InvariantCulture);
                string xml = Serializer.XmlSerialize(this);
                writer.Write(xml);
                writer.Flush();
                writer.Close();
            }
        }

        public static Clinic Load()
        {
            string s = GetPath();

            // A missing file is not an error; an empty record comes back instead.
            if (File.Exists(s))
            {
                string xml;
                using (TextReader reader = new StreamReader(s))
                {
                    xml = reader.ReadToEnd();
                    reader.Close();
                }

                // The result is cast directly, so the XML must describe a Clinic.
                return (Clinic) Serializer.XmlDeserialize(xml, typeof (Clinic));
            }
            return new Clinic();
        }
        #endregion
    }
}
