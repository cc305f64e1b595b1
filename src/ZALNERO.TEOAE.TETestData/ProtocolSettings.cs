/*
 * A protocol: GUID, name, region, flags and an ordered list of TestSettings, with an XML form
 * under a "Protocol" element. The copy constructor copies each test through TestSettings.Copy, and
 * SettingHolder.LoadProtocol relies on it to keep the current protocol apart from the catalogue
 * entry. isVisible, type, isSaved and temporary are not written to XML; SettingHolder sets
 * visibility and type while loading.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ZALNERO.TEOAE.TECommon;
using ZenveNo.XmlTools;
using ZenveNo.GeneralSuiteAndModuleInterface;
using System.Globalization;

namespace ZALNERO.TEOAE.TETestData
{
    public class ProtocolSettings : XMLInterface
    {
        /// <summary>
        /// Empty until the constructor assigns a new GUID; LoadFromXML overwrites it, with "" when
        /// the GUID element is absent.
        /// </summary>
        string guid = "";
        string name = "";
        public RegionCode region = RegionCode.Undefined;
        /// <summary>
        /// Determines whether this entity is saved to the disk.
        /// </summary>
        public bool isSaved = true;
        public bool isVisible = true;
        public ProtocolType type = ProtocolType.User;
        /// <summary>
        /// Stored flag read from the "IsHHUCompatible" element. SaveToXML writes the computed
        /// IsHHUCompatible value to that element instead, so after a save and reload the stored
        /// flag follows the band count.
        /// </summary>
        bool hHUCompatible = false;
        bool isNew = false;
        /// <summary>
        /// Determines whether this entity is for the administrator (can save user templates from this config)
        /// or for the regular user - cannot save templates.
        /// </summary>
        public bool isReadOnly=false;
        public string printTemplateID;
        /// <summary>
        /// A temporary protocol is skipped by SaveToXML and leaves the last loaded GUID unchanged
        /// in SettingHolder.LoadProtocol.
        /// </summary>
        bool temporary;
        List<TestSettings> tests = new List<TestSettings>();

        public ProtocolSettings()
        {
            guid = Guid.NewGuid().ToString();
        }

        public ProtocolSettings(ProtocolSettings ps)
        {
            guid = ps.guid;
            name = ps.name;
            region = ps.region;
            hHUCompatible = ps.hHUCompatible;
            isSaved = ps.isSaved;
            isVisible = ps.isVisible;
            isNew = ps.isNew;
            isReadOnly = ps.isReadOnly;
            temporary = ps.temporary;
            printTemplateID = ps.printTemplateID;
            type = ps.type;

            foreach (TestSettings t in ps.tests)
            {
                tests.Add(t.Copy);
            }
        }

        public string GUID
        {
            get { return guid; }
            set { guid = value; }
        }

        public string Name
        {
            set { name = value; }
            get { return name; }
        }

        public bool IsNew
        {
            get { return isNew; }
            // Setting either value also makes this a user protocol and passes the value on to
            // every test.
            set 
            {
                type = ProtocolType.User;
                isNew = value;
                foreach (TestSettings t in this.tests)
                    t.IsNew = value;
            } 
        }

        public RegionCode Region
        {
            set { region = value; }
            get { return region; }
        }

        /// <summary>
        /// False when there are no tests or when any test has no line data; e.g. tests with 8, 0
        /// and 12 lines give false at the second test.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (tests.Count==0)
                    return false;

                foreach (TestSettings ts in tests)
                    if (ts.TestLineData.Count == 0)
                        return false;
                    
                    return true;
            }
        }

        public bool HHUCompatible
        {
            get { return hHUCompatible; }
            set { hHUCompatible = value; }
        }

        /// <summary>
        /// True when every test has at most TEConstants.HHUBandLimit lines; a protocol without
        /// tests counts as compatible.
        /// </summary>
        public bool IsHHUCompatible
        {
            get
            {
                foreach (TestSettings ts in tests)
                {
                    if (ts.TestLineData.Count > TEConstants.HHUBandLimit)
                        return false;
                }

                return true;
            }
        }

        public bool Temporary
        {
            get { return temporary; }
            // Setting this also marks the protocol as a user protocol, as IsNew does.
            set 
            {
                type = ProtocolType.User;
                temporary = value; 
            }
        }

        public List<TestSettings> Tests
        {
            // The setter stores the given list itself, so later changes to that list show up in
            // the protocol.
            set{tests = value;}
            
            get
            {
                return tests;
            }
        }

        public bool ReadOnly
        {
            get { return isReadOnly; }
            set { isReadOnly = value; }
        }

        public ProtocolSettings Copy
        {
            get
            {
                return new ProtocolSettings(this);
            }
        }

        #region methods

        /// <summary>
        /// Identity is by GUID only; the name and tests are not compared.
        /// </summary>
        public bool IsEqual(ProtocolSettings ps)
        {
            if (ps.guid == guid)
                return true;
            else
                return false;
        }

        #region Load/Save

        /// <summary>
        /// Returns false instead of throwing for an index outside 0 to Count-1.
        /// </summary>
        public bool RemoveTest(int index)
        {
            if (0 <= index && index < tests.Count)
            {
                tests.RemoveAt(index);
                return true;
            }
            else
                return false;
        }

        //load params from XML
        public void LoadFromXML(XmlElement element)
        {
            // Any other element is ignored, and every field stays unchanged.
            if (element.Name != "Protocol")
                return;

            guid = XmlHelper.ReadValue(element, "GUID", "");
            name = XmlHelper.ReadValue(element, "NAME", "");
            region = XmlHelper.ReadValue<RegionCode>(element, "Region", RegionCode.Undefined);
            hHUCompatible = XmlHelper.ReadValue<bool>(element, "IsHHUCompatible", false);
            isReadOnly = XmlHelper.ReadValue<bool>(element, "ReadOnly", false);
            printTemplateID = XmlHelper.ReadValue(element, "PrintTemplateID", ""); ;

            XmlNodeList lst = XmlHelper.SelectNodes(element, "Test");
            // Existing tests are cleared so a reload replaces the list instead of appending to it;
            // each "Test" child is read in document order.
            tests.Clear();
            TestSettings tst;
            foreach (XmlElement el in lst)
            {
                tst = new TestSettings();
                tst.LoadFromXML(el, false);
                tests.Add(tst);
            }
        }

        public void SaveToXML(XmlElement parent)
        {
            // A temporary protocol adds no element to the parent at all.
            if (temporary)
                return;

            XmlElement el = XmlHelper.AddElement(parent, "Protocol");
            XmlHelper.AddElement(el, "GUID", guid);
            XmlHelper.AddElement(el, "NAME", name);
            XmlHelper.AddElement(el, "Region", region.ToString());
            // Booleans are written in lower case with invariant culture.
            XmlHelper.AddElement(el, "IsHHUCompatible", IsHHUCompatible.ToString(CultureInfo.InvariantCulture).ToLower());
            XmlHelper.AddElement(el, "ReadOnly", isReadOnly.ToString(CultureInfo.InvariantCulture).ToLower());
            XmlHelper.AddElement(el, "PrintTemplateID", printTemplateID);

            foreach(TestSettings t in this.tests)
            {
                t.SaveToXML(el, false);
            }
        }

        #endregion

        #endregion


    }
}
