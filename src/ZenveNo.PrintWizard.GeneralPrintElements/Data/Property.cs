/*
 * Represents one printable field. It holds a key name, a label, a value and whether that value is
 * text or an image, plus flags for checked and generated fields. A field name may carry a display
 * override after the "*-*-*" separator. The constructor splits the override off and ToString joins
 * it back, so the string form round-trips through the settings.
 */
namespace ZenveNo.PrintWizard.GeneralPrintElements.Data
{
    public class Property : IProperty
    {
        #region Properties
        private string name;
        private object value;
        private string displayName;
        private PropertyType type;
        private bool isChecked;
        private bool isGenerated;

        private string displayOveride = "";

        /// <summary>
        /// Setting this also writes displayName, so assigning an empty string leaves DisplayName
        /// empty as well.
        /// </summary>
        public string DisplayOveride
        {
            get { return displayOveride; }
            set { displayOveride = displayName = value; }
        }

        private string splitString = "*-*-*";

        public bool IsGenerated
        {
            get { return isGenerated; }
            set { isGenerated = value; }
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public object Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public string DisplayName
        {
            // The override wins whenever it is non-empty.
            get { return (displayOveride == "") ? displayName : displayOveride; }
            set { displayName = value; }
        }

        public PropertyType Type
        {
            get { return type; }
            set { type = value; }
        }
        #endregion

        #region Constructors
        public Property()
        {
            name = "";
            value = null;
            displayName = "";
            type = PropertyType.String;
            isChecked = false;
            isGenerated = false;
        }

        public Property(string propertyName, string nameFromResource, object o, PropertyType objectType)
            :this()
        {
            string[] sp = SplitByString(propertyName);
            name = sp[0];
            // The override is set first because its setter also writes displayName, and the next
            // line then restores the resource label as the fallback; e.g. "City*-*-*Town" gives
            // Name City and DisplayName Town.
            DisplayOveride = sp.Length > 1 ? sp[1] : "";
            displayName = nameFromResource;
            value = o;
            type = objectType;
        }

        public Property(string propertyName, string nameFromResource, object o, PropertyType objectType, bool generated)
            :this(propertyName, nameFromResource, o, objectType)
        {
            isGenerated = generated;
        }
        #endregion

        #region Methods

        public override string ToString()
        {
            // Rebuilds the stored form, e.g. Name City with override Town gives "City*-*-*Town",
            // while a field without an override returns only its name.
            return name + ((DisplayOveride != "") ? splitString + DisplayOveride : "");
        }

        public string[] SplitByString(string inputString)
        {
            string str = inputString.Replace(splitString, ((char)16).ToString());

            char[] chArray = { (char)16 };

            return str.Split(chArray);
        }
        #endregion
    }
}
