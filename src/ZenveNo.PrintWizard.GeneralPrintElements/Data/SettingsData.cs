/*
 * A serializable bag of display options for a print element: text, font, image, date format and
 * culture, rotation, alignment, border and label switches, and a module value. Client and Clinic
 * constructors read UseGlobalSettings and LocalSettings from it. Those two values decide whether
 * field order and selection come from the element's own settings or from global ones.
 */
using System;

namespace ZenveNo.PrintWizard.GeneralPrintElements.Data
{
    /// <summary>
    /// Marking the type Serializable lets runtime serialization store all the fields, including the
    /// auto-property backing fields, so LocalSettings must itself be serializable.
    /// </summary>
    [Serializable]
    public class SettingsData
    {
        private DateTimeFormat dateTimeFormat;
        private string cultureInfo;
        private string text;
        private string font;
        private string image;
        private bool fitToSize;
        private bool wrap;
        private int rotation;
        private int horizontalAlignment;
        private int verticalAlignment;
        private bool border;
        private bool roundedCorners;
        private bool useCurrentCulture;
        private bool showLabels;
        /// <summary>
        /// Exposed through the Modules property.
        /// </summary>
        private int moduleId;

        public DateTimeFormat DateTimeFormat
        {
            get { return dateTimeFormat; }
            set { dateTimeFormat = value; }
        }

        public string CultureInfo
        {
            get { return cultureInfo; }
            set { cultureInfo = value; }
        }

        public bool UseCurrentCulture
        {
            get { return useCurrentCulture; }
            set { useCurrentCulture = value; }
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public string Font
        {
            get { return font; }
            set { font = value; }
        }

        public string Image
        {
            get { return image; }
            set { image = value; }
        }

        public int Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public bool FitToSize
        {
            get { return fitToSize; }
            set { fitToSize = value; }
        }

        public bool Wrap
        {
            get { return wrap; }
            set { wrap = value; }
        }

        public int HorizontalAlignment
        {
            get { return horizontalAlignment; }
            set { horizontalAlignment = value; }
        }

        public int VerticalAlignment
        {
            get { return verticalAlignment; }
            set { verticalAlignment = value; }
        }

        public bool Border
        {
            get { return border; }
            set { border = value; }
        }

        public bool RoundedCorners
        {
            get { return roundedCorners; }
            set { roundedCorners = value; }
        }

        public bool ShowLabels
        {
            get { return showLabels; }
            set { showLabels = value; }
        }

        public int Modules
        {
            get { return moduleId; }
            set { moduleId = value; }
        }

        /// <summary>
        /// Consulted only when UseGlobalSettings is false; if it is null, the field getters fall
        /// back to global settings.
        /// </summary>
        public LocalSettings LocalSettings { get; set; }

        /// <summary>
        /// Defaults to false, so a new SettingsData with LocalSettings set selects the local field
        /// lists.
        /// </summary>
        public bool UseGlobalSettings { get; set; }
    }
}
