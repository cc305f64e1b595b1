using System.Collections.Generic;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// Display texts of the age groups, in the order the selection lists show them.
    /// </summary>
    public class WBTAgeGroupDictionary
    {
        private static Dictionary<AgeCategory, string> Dictionary = new Dictionary<AgeCategory, string>(10)
        {
            { AgeCategory.AllAges, "All ages" },
            { AgeCategory.Neonate0m3m, "0 - 3 months" },
            { AgeCategory.Young3m6m, "3 - 6 months" },
            { AgeCategory.Infant7m24m, "7 - 24 months" },
            { AgeCategory.Child1, "2 - 5 years" },
            { AgeCategory.Child2, "6 - 12 years" },
            { AgeCategory.Youth, "13 - 18 years" },
            { AgeCategory.Adult, "Adult" }
        };

        private WBTAgeGroupDictionary()
        {
        }

        public static Dictionary<AgeCategory, string> GetDictionary()
        {
            return Dictionary;
        }

        /// <summary>
        /// Text not found in the table gives AllAges.
        /// </summary>
        public static AgeCategory GetAgeCategoryEnum(string text)
        {
            foreach (KeyValuePair<AgeCategory, string> kvp in Dictionary)
            {
                if (kvp.Value == text)
                    return kvp.Key;
            }
            return AgeCategory.AllAges;
        }
    }
}
