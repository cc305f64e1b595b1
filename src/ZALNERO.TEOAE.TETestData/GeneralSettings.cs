/*
 * Holds the module-wide settings (last loaded protocol, default ear side, forced saving, norm data
 * limits, side panel positions and hidden protocol GUIDs) and moves them to and from a "Settings"
 * XML element. SettingHolder owns one instance, fills it through LoadFromXML and writes it back
 * through SaveToXML. The hidden GUID list is written here, but SettingHolder reads it back
 * straight from the document rather than through LoadFromXML. IsLoaded tells SettingHolder whether
 * the user file supplied the values, so the factory file's values serve only as a fallback.
 */
using System;
using System.Collections.Generic;
using ZenveNo.XmlTools;
using System.Xml;
using System.Windows.Forms;
using ZALNERO.TEOAE.TECommon;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.TEOAE.TETestData.Properties;

namespace ZALNERO.TEOAE.TETestData
{
    public class GeneralSettings
    {
        private int sidePanelPosition = 0;
        private int sidePanelExpandPosition = 0;

        public string LastLoadedProtocolGUID { get; set; }
        /// <summary>
        /// Set only after every value in LoadFromXML was read without an exception; SettingHolder
        /// checks it to decide whether to fall back to the factory file's settings.
        /// </summary>
        public bool IsLoaded{ get; set; }
        public EarSide DefaultEarside{ get; set; }
        public bool ForcedSaving { get; set; }
        public NormDataSettings LowerNormDataLimit { get; set; }
        public NormDataSettings UpperNormDataLimit { get; set; }
        public NormCategory NormCategory { get; set; }
        public List<string> HiddenProtocolGUIDs { get; set; }
        public int SidePanelPosition
        {
            get { return sidePanelPosition; }
            set { sidePanelPosition = value; }
        }
        public int SidePanelExpandPosition
        {
            get { return sidePanelExpandPosition; }
            set { sidePanelExpandPosition = value; }
        }

        /// <summary>
        /// Defaults used until LoadFromXML succeeds: both ears, no forced saving, and an empty
        /// hidden list so callers can add to it without a null check.
        /// </summary>
        public GeneralSettings()
        {
            IsLoaded=false;
            ForcedSaving = false;
            DefaultEarside = EarSide.Both;

            HiddenProtocolGUIDs = new List<string>();
        }

        public GeneralSettings(GeneralSettings ps)
        {
            this.IsLoaded = ps.IsLoaded;
            this.ForcedSaving = ps.ForcedSaving;
            this.DefaultEarside = ps.DefaultEarside;
            this.HiddenProtocolGUIDs = ps.HiddenProtocolGUIDs;
            this.LastLoadedProtocolGUID = ps.LastLoadedProtocolGUID;
            this.NormCategory = ps.NormCategory;
        }

        //load params from XML
        public void LoadFromXML(XmlElement element)
        {
            // An element with any other name is ignored and leaves IsLoaded false.
            if (element.Name != "Settings")
                return;

            // A failure part way through keeps the values already assigned, leaves IsLoaded false
            // and shows an error box instead of throwing.
            try
            {
                LastLoadedProtocolGUID = XmlHelper.ReadValue(element, "LastLoadedProtocol", "");
                DefaultEarside = XmlHelper.ReadValue<EarSide>(element, "DefaultEarside", EarSide.Both);
                ForcedSaving = XmlHelper.ReadValue<bool>(element, "ForcedSaving", false);

                LowerNormDataLimit = XmlHelper.ReadValue<NormDataSettings>(element, "LowerNormDataLimit", NormDataSettings._5Perc);
                UpperNormDataLimit = XmlHelper.ReadValue<NormDataSettings>(element, "UpperNormDataLimit", NormDataSettings._95Perc);
                SidePanelPosition = XmlHelper.ReadValue<int>(element, "SidePanelPosition", 0);
                SidePanelExpandPosition = XmlHelper.ReadValue<int>(element, "SidePanelExpandPosition", 0);

                IsLoaded = true;
            }
            catch
            {
                TEMessageBox.Show(Properties.Resources.Str_ErrorLoadingGeneralSettings, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void SaveToXML(XmlElement parent)
        {
            XmlHelper.AddElement(parent, "LastLoadedProtocol", LastLoadedProtocolGUID);

            // Writes a "HiddenProtocols" element with one "Guid" child per entry; an empty list
            // still produces the empty container element.
            XmlElement el = XmlHelper.AddElement(parent, "HiddenProtocols", "");
            foreach (string g in HiddenProtocolGUIDs)
                XmlHelper.AddElement(el, "Guid", g);

            XmlHelper.AddElement(parent, "DefaultEarside", DefaultEarside.ToString());
            // The boolean is written in lower case, "true" or "false", the XML boolean form.
            XmlHelper.AddElement(parent, "ForcedSaving", ForcedSaving.ToString().ToLower());
            XmlHelper.AddElement(parent, "LowerNormDataLimit", LowerNormDataLimit.ToString());
            XmlHelper.AddElement(parent, "UpperNormDataLimit", UpperNormDataLimit.ToString());

            // Invariant culture keeps the number free of culture-specific formatting, so the file
            // reads back the same on any machine.
            XmlHelper.AddElement(parent, "SidePanelPosition", SidePanelPosition.ToString(System.Globalization.CultureInfo.InvariantCulture));
            XmlHelper.AddElement(parent, "SidePanelExpandPosition", SidePanelExpandPosition.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        public GeneralSettings Copy
        {
            get { return new GeneralSettings(this); }
        }
    }
}
