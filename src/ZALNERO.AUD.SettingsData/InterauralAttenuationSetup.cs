/*
 * Holds the masking preferences and the per-frequency interaural attenuation tables, and stores
 * them as attributes and child items of an XML element that belongs to a larger settings document.
 * Each table maps a frequency in Hz to a dB value. A public *_DATA property returns its stored
 * table when that table has entries, and the built-in default table when it is empty. The Get*
 * lookups read through those properties and return -1 for a frequency that is not a key.
 * LoadSettings reads the flags from attributes and then rebuilds every table from the child items.
 * GetSettingsAsXml writes the same attributes and one tagged child for each stored entry. The
 * masking mode is derived from the flags unless an override has been stored.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using ZenveNo.XmlTools;
using ZALNERO.AUD.AUDCommon;
using ZALNERO.AUD.AUDCommon.Enums;

namespace ZALNERO.AUD.SettingsData
{
    /// <summary>
    /// This class is stored inside other settings files for individual AUD applications.
    /// </summary>
    public class InterauralAttenuationSetup : ICloneable
    {
        /// <summary>
        /// While this stays StateNormal, the GetOverrideType getter derives the mode from
        /// MaskingHelpOn and AutoMaskingOn. Any other value is returned unchanged.
        /// </summary>
        private MaskingOverrideType currentoverridetyp = MaskingOverrideType.StateNormal;

        #region Preferred settings
        private bool maskingHelpOn = false;
        private bool autoMaskingOn = false;
        /// <summary>
        /// Starts at the same value DefaultDeltaPref returns. LoadSettings replaces it when the
        /// DeltaPreferred attribute is present.
        /// </summary>
        private int deltaPreferred = 15;
        private bool maskingLevelProtection = false;
        private bool indicateSuggestedMaskingLevel = false;
        private int maskingLevelProtectionLevel = 0;
        #endregion

        // keys=Hz, value = attenuation in respectively TDH, Inserts, Bone and FF test. 

        // ZALNERO defaults are as follows:
        //      TDH ( 125 = 35, 250 = 40, 500 = 40, 750 = 40, 1000 = 40, 1500 = 40, 2000 = 45, 3000 = 45, 4000 = 50, 6000 = 50, 8000 = 50).
        //      Inserts(125 = 50, 250 = 50, 500 = 50, 750 = 50, 1000 = 50, 1500 = 50, 2000 = 50, 3000 = 50, 4000 = 50, 6000 = 50, 8000 = 50).
        //      Bone(125 = 0, 250 = 0, 500 = 0, 750  = 0, 1000 = 0, 1500 = 0, 2000 = 0, 3000 = 0, 4000 = 0, 6000 = 0, 8000 = 0).
        //      FF (125 = 0, 250 = 0, 500 = 0, 750  = 0, 1000 = 0, 1500 = 0, 2000 = 0, 3000 = 0, 4000 = 0, 6000 = 0, 8000 = 0).
        public int DefaultDeltaPref
        {
            get
            {
                return 15;
            }
        }

        /// <summary>
        /// Every instance builds its own default tables, and each has a -1 key besides the eleven
        /// frequencies. GetTDHIA(-1) therefore finds -1 in the table instead of falling through to
        /// the not-found result.
        /// </summary>
        public Dictionary<int, int> DefaultTDHValues = new Dictionary<int, int>()
    {
		{ -1, -1 }, //ZALNERO = -1 = ***
		{125,35},
		{250,40},
		{500,40},
		{750,40},
		{1000,40},
		{1500,40},
		{2000,45},
		{3000,45},
		{4000,50},
		{6000,50},
		{8000,50}
    };

        /// <summary>
        /// Each value is 10 dB above the TDH default for the same frequency: 125 gives 45 against
        /// 35, 2000 gives 55 against 45, and 8000 gives 60 against 50. Key -1 stays at -1.
        /// </summary>
        public Dictionary<int, int> DefaultTDHBackValues = new Dictionary<int, int>()
    {
		{ -1, -1 }, //ZALNERO = -1 = ***
		{125,45},
		{250,50},
		{500,50},
		{750,50},
		{1000,50},
		{1500,50},
		{2000,55},
		{3000,55},
		{4000,60},
		{6000,60},
		{8000,60}
    };


        /// <summary>
        /// The Bone and FF defaults are zero for every key, -1 included. GetBoneIA(-1) therefore
        /// returns 0, not -1.
        /// </summary>
        public Dictionary<int, int> DefaultBoneValues = new Dictionary<int, int>()
    {
		{ -1, 0 }, //ZALNERO = -1 = ***
		{125,0},
		{250,0},
		{500,0},
		{750,0},
		{1000,0},
		{1500,0},
		{2000,0},
		{3000,0},
		{4000,0},
		{6000,0},
		{8000,0}
    };

        public Dictionary<int, int> DefaultFFValues = new Dictionary<int, int>()
    {
		{ -1, 0 }, //ZALNERO = -1 = ***
		{125,0},
		{250,0},
		{500,0},
		{750,0},
		{1000,0},
		{1500,0},
		{2000,0},
		{3000,0},
		{4000,0},
		{6000,0},
		{8000,0}
    };

        /// <summary>
        /// All three insert default tables hold 50 at every key, -1 included.
        /// </summary>
        public Dictionary<int, int> DefaultInsertValues = new Dictionary<int, int>()
    {
		{ -1, 50 }, //ZALNERO = -1 = ***
		{125,50},
		{250,50},
		{500,50},
		{750,50},
		{1000,50},
		{1500,50},
		{2000,50},
		{3000,50},
		{4000,50},
		{6000,50},
		{8000,50}
    };

        public Dictionary<int, int> DefaultInsertBackValues = new Dictionary<int, int>()
    {
		{ -1, 50 }, //ZALNERO = -1 = ***
		{125,50},
		{250,50},
		{500,50},
		{750,50},
		{1000,50},
		{1500,50},
		{2000,50},
		{3000,50},
		{4000,50},
		{6000,50},
		{8000,50}
    };

        public Dictionary<int, int> DefaultInsertMaskingValues = new Dictionary<int, int>()
    {
		{ -1, 50 }, //ZALNERO = -1 = ***
		{125,50},
		{250,50},
		{500,50},
		{750,50},
		{1000,50},
		{1500,50},
		{2000,50},
		{3000,50},
		{4000,50},
		{6000,50},
		{8000,50}
    };

        //Masking Settings
        Dictionary<int, int> TDH_IA = new Dictionary<int, int>();
        /// <summary>
        /// The stored tables start empty, so until a setter or LoadSettings fills them, each *_DATA
        /// property hands out its default table.
        /// </summary>
        Dictionary<int, int> TDH_IA_Back = new Dictionary<int, int>();
        Dictionary<int, int> Inserts_IA = new Dictionary<int, int>();
        Dictionary<int, int> Inserts_IA_Back = new Dictionary<int, int>();
        Dictionary<int, int> Bone_IA = new Dictionary<int, int>();
        Dictionary<int, int> FF_IA = new Dictionary<int, int>();
        Dictionary<int, int> InsertMasking_IA = new Dictionary<int, int>();
        /// <summary>
        /// Unlike the other tables, this one has no default. While it is empty,
        /// GetMaskingProtection returns -1 for every frequency.
        /// </summary>
        Dictionary<int, int> Masking_Protection = new Dictionary<int, int>();


        /// <summary>
        /// The eleven frequencies in Hz that the ZALNERO tables cover, matching the keys of the
        /// default tables apart from -1.
        /// </summary>
        static int[] maskingFq = { 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000 };
        /// <summary>
        /// Builds a new list on each call, so callers can change it without touching maskingFq.
        /// </summary>
        public static List<int> GetMaskingFq { get { return maskingFq.ToList(); } }

        public MaskingOverrideType GetOverrideType
        {
            get
            {
                // Help takes priority over auto here. Help on gives HelpMasking whatever
                // AutoMaskingOn is. Help off with auto on gives AutomaticInsertEarPhonesMasking.
                // Both off gives ManualMasking.
                if (currentoverridetyp == MaskingOverrideType.StateNormal)
                {
                    if (!MaskingHelpOn)
                        if (!AutoMaskingOn)
                            return MaskingOverrideType.ManualMasking;
                        else
                            return MaskingOverrideType.AutomaticInsertEarPhonesMasking;

                    return MaskingOverrideType.HelpMasking;
                }
                return currentoverridetyp;
            }
            set
            {
                // Storing StateNormal returns the getter to deriving the mode from the flags. Any
                // other value pins the mode until it is replaced.
                currentoverridetyp = value;
            }
        }

        public bool MaskingHelpOn
        {
            get
            {
                return maskingHelpOn;
            }
            set
            {
                maskingHelpOn = value;
            }
        }

        public bool AutoMaskingOn
        {
            get
            {
                return autoMaskingOn;
            }
            set
            {
                autoMaskingOn = value;
            }
        }

        public int DeltaPreferred
        {
            get { return deltaPreferred; }
            set { deltaPreferred = value; }
        }

        public bool IndicateSuggestedMaskingLevel
        {
            get { return indicateSuggestedMaskingLevel; }
            set { indicateSuggestedMaskingLevel = value; }
        }

        /// <summary>
        /// Masking level protection on creates "issues": Cannot test 60dB HL.
        /// The feature is temporarily disabled; the getter always returns false.
        /// </summary>
        public bool MaskingLevelProtection
        {
            get { return false; }
            set { maskingLevelProtection = value; }
        }
        public Dictionary<int, int> MaskingLevelProtectionLevel
        {
            get { return Masking_Protection; }
            // Stores the caller's dictionary itself, so later changes the caller makes to it show
            // up here.
            set { Masking_Protection = value; }
        }

        //ZALNERO TDH
        public Dictionary<int, int> TDH_IA_DATA
        {
            get
            {
                // The dictionary returned is the live one, either stored or default. Editing it
                // from outside changes this instance's stored table or its default table.
                return TDH_IA.Count != 0 ? TDH_IA : DefaultTDHValues;
            }
            // Assigning an empty dictionary makes the getter fall back to the default table again.
            set { TDH_IA = value; }
        }

        //ZALNERO TDH Back
        public Dictionary<int, int> TDH_IA_BACK_DATA
        {
            get
            {
                return TDH_IA_Back.Count != 0 ? TDH_IA_Back : DefaultTDHBackValues;
            }
            set { TDH_IA_Back = value; }
        }

        //ZALNERO Inserts
        public Dictionary<int, int> Inserts_IA_DATA
        {
            get
            {
                return Inserts_IA.Count != 0 ? Inserts_IA : DefaultInsertValues;
            }
            set { Inserts_IA = value; }
        }

        //ZALNERO Inserts Back
        public Dictionary<int, int> Inserts_IA_BACK_DATA
        {
            get
            {
                return Inserts_IA_Back.Count != 0 ? Inserts_IA_Back : DefaultInsertBackValues;
            }
            set { Inserts_IA_Back = value; }
        }


        //ZALNERO Bone
        public Dictionary<int, int> Bone_IA_DATA
        {
            get
            {
                return Bone_IA.Count != 0 ? Bone_IA : DefaultBoneValues;
            }
            set { Bone_IA = value; }
        }

        //ZALNERO InsertMasking
        public Dictionary<int, int> InsertMasking_IA_DATA
        {
            get
            {
                return InsertMasking_IA.Count != 0 ? InsertMasking_IA : DefaultInsertMaskingValues;
            }
            set { InsertMasking_IA = value; }
        }

        //ZALNERO FF
        public Dictionary<int, int> FF_IA_DATA
        {
            get
            {
                return FF_IA.Count != 0 ? FF_IA : DefaultFFValues;
            }
            set { FF_IA = value; }
        }



        /// <summary>
        /// The int value is widened to double, and a missing key gives -1. With default tables,
        /// GetTDHIA(125) returns 35, GetTDHIA(2000) returns 45, and GetTDHIA(100) returns -1.
        /// </summary>
        public double GetTDHIA(int Hz)
        {
            return TDH_IA_DATA.ContainsKey(Hz) ? TDH_IA_DATA[Hz] : -1;
        }
        public double GetTDHIABack(int Hz)
        {
            return TDH_IA_BACK_DATA.ContainsKey(Hz) ? TDH_IA_BACK_DATA[Hz] : -1;
        }
        public double GetInsertsIA(int Hz)
        {
            return Inserts_IA_DATA.ContainsKey(Hz) ? Inserts_IA_DATA[Hz] : -1;
        }
        public double GetInsertsIABack(int Hz)
        {
            return Inserts_IA_BACK_DATA.ContainsKey(Hz) ? Inserts_IA_BACK_DATA[Hz] : -1;
        }
        public double GetBoneIA(int Hz)
        {
            return Bone_IA_DATA.ContainsKey(Hz) ? Bone_IA_DATA[Hz] : -1;
        }
        public double GetFFIA(int Hz)
        {
            return FF_IA_DATA.ContainsKey(Hz) ? FF_IA_DATA[Hz] : -1;
        }
        public double GetInsertMaskingIA(int Hz)
        {
            return InsertMasking_IA_DATA.ContainsKey(Hz) ? InsertMasking_IA_DATA[Hz] : -1;
        }
        /// <summary>
        /// Reads the field directly, because this table has no default to fall back on.
        /// </summary>
        public double GetMaskingProtection(int Hz)
        {
            return Masking_Protection.ContainsKey(Hz) ? Masking_Protection[Hz] : -1;
        }


        public void LoadSettings(XmlElement parent)
        {
            // Each attribute is optional, and a missing one keeps the current value. bool.Parse
            // accepts the "True" and "False" that ToString writes, in any letter case, and throws
            // FormatException on other text.
            if (parent.HasAttribute("MaskingHelpOn"))
                MaskingHelpOn = bool.Parse(parent.GetAttribute("MaskingHelpOn"));

            if (parent.HasAttribute("AutoMaskingOn"))
                AutoMaskingOn = bool.Parse(parent.GetAttribute("AutoMaskingOn"));

            if (parent.HasAttribute("DeltaPreferred"))
                DeltaPreferred = Convert.ToInt32(parent.GetAttribute("DeltaPreferred"));

            if (parent.HasAttribute("IndicateSuggestedMaskingLevel"))
                IndicateSuggestedMaskingLevel = bool.Parse(parent.GetAttribute("IndicateSuggestedMaskingLevel"));

            // The setter stores the value in the field, but the getter still reports false.
            if (parent.HasAttribute("MaskingLevelProtection"))
                MaskingLevelProtection = bool.Parse(parent.GetAttribute("MaskingLevelProtection"));

            // The tables are read from the child nodes of the same parent element, after the
            // attributes.
            LoadIAData(parent);
        }

        /// <summary>
        /// Clears the override and then stores one derived from the flags. When both flags are on,
        /// the auto assignment runs last and wins. So help on and auto on leaves
        /// AutomaticInsertEarPhonesMasking, while plain StateNormal would yield HelpMasking. With
        /// both flags off, StateNormal stays, and the getter then reports ManualMasking.
        /// </summary>
        public void resetOveride()
        {
            GetOverrideType = MaskingOverrideType.StateNormal;
            if (maskingHelpOn)
                GetOverrideType = MaskingOverrideType.HelpMasking;
            if (autoMaskingOn)
                GetOverrideType = MaskingOverrideType.AutomaticInsertEarPhonesMasking;
        }

        /// <summary>
        /// Clears every table, Masking_Protection included, so loading again into one instance
        /// replaces earlier entries.
        /// </summary>
        private void LoadIAData(XmlElement parent)
        {
            TDH_IA = new Dictionary<int, int>();
            TDH_IA_Back = new Dictionary<int, int>();
            Inserts_IA = new Dictionary<int, int>();
            Inserts_IA_Back = new Dictionary<int, int>();
            Bone_IA = new Dictionary<int, int>();
            FF_IA = new Dictionary<int, int>();
            InsertMasking_IA = new Dictionary<int, int>();
            Masking_Protection = new Dictionary<int, int>();

            XmlNodeList list = parent.ChildNodes;
            // The Tag attribute of each child picks the target table, and Hz and dB become the key
            // and value. A child with an unrecognised tag is skipped. A second child with the same
            // Hz under one tag makes Dictionary.Add throw ArgumentException.
            foreach (XmlNode n in list)
            {
                XmlAttributeCollection attr = n.Attributes;
                if (attr["Tag"].InnerText == "TDH_IA")
                {
                    TDH_IA.Add(Convert.ToInt32(attr["Hz"].InnerText), Convert.ToInt32(attr["dB"].InnerText));
                }
                else if (attr["Tag"].InnerText == "TDH_IA_Back")
                {
                    TDH_IA_Back.Add(Convert.ToInt32(attr["Hz"].InnerText), Convert.ToInt32(attr["dB"].InnerText));
                }
                else if (attr["Tag"].InnerText == "Inserts_IA")
                {
                    Inserts_IA.Add(Convert.ToInt32(attr["Hz"].InnerText), Convert.ToInt32(attr["dB"].InnerText));
                }
                else if (attr["Tag"].InnerText == "Inserts_IA_Back")
                {
                    Inserts_IA_Back.Add(Convert.ToInt32(attr["Hz"].InnerText), Convert.ToInt32(attr["dB"].InnerText));
                }
                else if (attr["Tag"].InnerText == "Bone_IA")
                {
                    Bone_IA.Add(Convert.ToInt32(attr["Hz"].InnerText), Convert.ToInt32(attr["dB"].InnerText));
                }
                else if (attr["Tag"].InnerText == "FF_IA")
                {
                    FF_IA.Add(Convert.ToInt32(attr["Hz"].InnerText), Convert.ToInt32(attr["dB"].InnerText));
                }
                else if (attr["Tag"].InnerText == "Insert_Masking_IA")
                {
                    InsertMasking_IA.Add(Convert.ToInt32(attr["Hz"].InnerText), Convert.ToInt32(attr["dB"].InnerText));
                }
                else if (attr["Tag"].InnerText == "Masking_Protection_IA")
                {
                    Masking_Protection.Add(Convert.ToInt32(attr["Hz"].InnerText), Convert.ToInt32(attr["dB"].InnerText));
                }
            }
        }

        /// <summary>
        /// Appends one InterauralAttenuationSetupDataItem per entry, in the dictionary's
        /// enumeration order. An empty dictionary writes nothing.
        /// </summary>
        private void SaveIAData(XmlElement parent, Dictionary<int, int> D, string tag)
        {
            foreach (var item in D)
            {
                XmlElement xml_data = XmlHelper.AddElement(parent, "InterauralAttenuationSetupDataItem");
                xml_data.SetAttribute("Tag", tag);
                xml_data.SetAttribute("Hz", item.Key.ToString());
                xml_data.SetAttribute("dB", item.Value.ToString());
            }
        }

        /// <summary>
        /// Writes into the given element and returns that same element. The stored fields are saved
        /// rather than the *_DATA properties, so default tables are never written. An empty TDH_IA
        /// saves no TDH items, is still empty after reload, and TDH_IA_DATA then yields the
        /// defaults again.
        /// </summary>
        public XmlElement GetSettingsAsXml(XmlElement parent)
        {
            parent.SetAttribute("MaskingHelpOn", MaskingHelpOn.ToString());
            parent.SetAttribute("AutoMaskingOn", AutoMaskingOn.ToString());
            parent.SetAttribute("DeltaPreferred", DeltaPreferred.ToString());
            parent.SetAttribute("IndicateSuggestedMaskingLevel", IndicateSuggestedMaskingLevel.ToString());
            // The getter returns false, so this attribute is always written as "False".
            parent.SetAttribute("MaskingLevelProtection", MaskingLevelProtection.ToString());

            SaveIAData(parent, TDH_IA, "TDH_IA");
            SaveIAData(parent, TDH_IA_Back, "TDH_IA_Back");
            SaveIAData(parent, Inserts_IA, "Inserts_IA");
            SaveIAData(parent, Inserts_IA_Back, "Inserts_IA_Back");
            SaveIAData(parent, Bone_IA, "Bone_IA");
            SaveIAData(parent, FF_IA, "FF_IA");
            SaveIAData(parent, InsertMasking_IA, "Insert_Masking_IA");
            SaveIAData(parent, Masking_Protection, "Masking_Protection_IA");
            return parent;
        }

        public object Clone()
        {
            // MemberwiseClone copies fields shallowly, so the clone shares every dictionary with
            // the original, default tables included. Editing a table's entries affects both
            // instances. Assigning a new table through a setter or LoadSettings affects only the
            // instance it is called on.
            return this.MemberwiseClone() as InterauralAttenuationSetup;
        }

    }
}
