/*
 * Builds the list of printable client fields for the print wizard. GetProperties walks the field
 * order from GetSortedClientFields. For each field it looks up a display label in a resource list,
 * reads the value from an IClient through GetValue, and marks the field checked when
 * GetSelectedClientFields contains it. Both lists come from local settings copied out of
 * SettingsData when UseGlobalSettings is false and local settings exist, and otherwise from
 * Settings.Default. A field name may carry a display override after the "*-*-*" separator, which
 * GetValue strips before matching.
 */
using System;
using System.Collections.Generic;

using ZenveNo.DatabaseInterface;
using ZenveNo.PrintWizard.GeneralPrintElements.Properties;

namespace ZenveNo.PrintWizard.GeneralPrintElements.Data
{
    internal class Client
    {
        /// <summary>
        /// Null when built with the parameterless constructor, so every getter then falls back to
        /// global settings.
        /// </summary>
        private readonly LocalSettings localSettings;

        public bool UseGlobalSettings { get; private set; }

        #region Constructors

        public Client()
        {
            UseGlobalSettings = true;

            localSettings = null;
        }

        public Client(SettingsData settings)
        {
            UseGlobalSettings = settings.UseGlobalSettings;

            localSettings = settings.LocalSettings;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Return a list of properties matching the fields in IClient
        /// </summary>
        public IEnumerable<IProperty> GetProperties(IClient client)
        {
            // The resource text holds one label per line, in the same order as
            // Settings.Default.ClientFields, so a field's position in that list is its label's
            // index.
            string[] itemLabels = Resources.ClientFields.Split(new[] { "\r\n" }, StringSplitOptions.None);

            foreach (string field in GetSortedClientFields())
            {
                var generated = false;

                string resourceName;

                if (field != null)
                {
                    try
                    {
                        // A field missing from ClientFields gives index -1, and a position past
                        // the last label also fails; both throw IndexOutOfRangeException, which
                        // the catch below turns into a fallback label.
                        int index = Settings.Default.ClientFields.IndexOf(field);
                        resourceName = itemLabels[index].Trim();
                    }
                    catch (IndexOutOfRangeException)
                    {
                        // Unconfigured fields use their own name as label, except the placeholder
                        // "Empty", which gets the empty-field label; both are flagged as
                        // generated.
                        resourceName = field != "Empty" ? field : Resources.EmptyField;
                        generated = true;
                    }
                }
                else
                {
                    resourceName = Resources.EmptyField;
                    generated = true;
                }

                // The image field carries a fixed bundled icon as its value instead of client
                // data, while every other field gets its text through GetValue.
                var p = field != "Image" ? new Property(field, resourceName, GetValue(client, field), PropertyType.String) : new Property(field, resourceName, ZenveNo.UI.Properties.Resources.Setup_green_32x32, PropertyType.Image);

                p.IsGenerated = generated;

                // Matching uses the full field string, including any override suffix.
                if (GetSelectedClientFields().Contains(field))
                    p.IsChecked = true;

                // Because this is an iterator, nothing above runs until the caller enumerates, and
                // the settings are read at that time.
                yield return p;
            }
        }

        /// <summary>
        /// Get the sorted client fields
        /// </summary>
        public IEnumerable<string> GetSortedClientFields()
        {
            // Local order applies only when global settings are switched off and local settings
            // were supplied.
            if ((!UseGlobalSettings) && (localSettings != null))
                foreach (var categorizedField in localSettings.SortedClientFields)
                    yield return categorizedField;
            else
                foreach (string s in Settings.Default.SortedClientFields)
                    yield return s;
        }

        /// <summary>
        /// Get the selected client fields
        /// </summary>
        /// <returns>A list of selected client fields</returns>
        public List<string> GetSelectedClientFields()
        {
            // The result is a new List, so callers can add or remove entries without changing the
            // stored settings.
            if (UseGlobalSettings || localSettings == null)
            {
                var globalFields = new string[Settings.Default.SelectedClientFields.Count];

                Settings.Default.SelectedClientFields.CopyTo(globalFields, 0);

                return new List<string>(globalFields);
            }

            var localFields = new string[localSettings.SelectedClientFields.Count];

            localSettings.SelectedClientFields.CopyTo(localFields, 0);

            return new List<string>(localFields);
        }

        public static string[] SplitByString(string inputString)
        {
            // Each separator becomes one control character so string.Split can cut on it; e.g.
            // "City*-*-*Town" gives ["City", "Town"], and a name without the separator comes back
            // as a one-element array.
            string str = inputString.Replace("*-*-*", ((char)16).ToString());

            char[] chArray = { (char)16 };

            return str.Split(chArray);
        }

        /// <summary>
        /// Get the actual value of the client and property
        /// </summary>
        public static string GetValue(IClient client, string propertyName)
        {
            // A null client or name yields an empty string rather than an exception.
            if (client == null || propertyName == null)
                return string.Empty;

            // Only the part before the separator is matched, so overridden names resolve to the
            // same client member.
            switch (SplitByString(propertyName)[0])
            {
                // Image has no text value and falls through to the empty string at the end.
                case "Image":
                    break;
                case "UniqueID":
                    return client.UniqueId.ToString();
                case "FirstName":
                    return client.FirstName;
                case "LastName":
                    return client.LastName;
                case "Birthdate":
                    // Formatted with the current culture's short date pattern, without the time.
                    return client.BirthDate.Date.ToString("d");
                case "Gender":
                    // Genders other than male and female print as empty text.
                    switch (client.Gender)
                    {
                        case Gender.Male:
                            return Resources.Male;
                        case Gender.Female:
                            return Resources.Female;
                        default:
                            return "";
                    }
                case "Address1":
                    return client.Address1;
                case "Address2":
                    return client.Address2;
                case "City":
                    return client.City;
                case "Zip":
                    return client.ZipCode;
                case "County":
                    return client.County;
                case "Telephone":
                    return client.Telephone1;
                case "Mobile":
                    return client.Telephone2;
                case "PersonNumber":
                    return client.PersonNumber;
                case "CreateDate":
                    return client.CreateDate.ToString("g");
            }
            return string.Empty;
        }
        #endregion
    }
}
