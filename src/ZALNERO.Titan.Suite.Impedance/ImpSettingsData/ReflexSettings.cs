using System.Collections.Generic;
using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// Settings common to the reflex tests: the rows to run (SubReflexSettingsList) and the pressure the
    /// last run was made at.
    /// </summary>
    public abstract class ReflexSettings : TestSettings
    {
        /// <summary>
        /// Pressure (daPa) the reflexes were measured at; set by the test when it starts.
        /// </summary>
        public double TestPressure { get; set; } = 0;

        public List<SubReflexSettings> SubReflexSettingsList { get; set; } = new List<SubReflexSettings>();

        public override TestSettings Clone()
        {
            ReflexSettings clone = (ReflexSettings)base.Clone();
            clone.SubReflexSettingsList = SubReflexSettingsList.ConvertAll(x => x.Clone());
            return clone;
        }

        protected override void SaveTypeSettings(XmlElement typeNode)
        {
            Write(typeNode, "TestPressure", TestPressure);
            XmlElement subReflexSettingsListNode = XmlHelper.AddElement(typeNode, "SubReflexSettingsList");
            foreach (SubReflexSettings item in SubReflexSettingsList)
                item.SaveToXML(XmlHelper.AddElement(subReflexSettingsListNode, "SubReflexSettings"));
        }

        protected override void LoadTypeSettings(XmlElement typeNode)
        {
            TestPressure = XmlHelper.ReadValue(typeNode, "TestPressure", TestPressure);
            // Without a SubReflexSettingsList element the default rows stay.
            if (XmlHelper.SelectSingleNode(typeNode, "SubReflexSettingsList") == null)
                return;
            SubReflexSettingsList.Clear();
            foreach (XmlElement node in XmlHelper.SelectNodes(typeNode, "SubReflexSettingsList/SubReflexSettings"))
            {
                SubReflexSettings item = new SubReflexSettings();
                item.LoadFromXML(node);
                SubReflexSettingsList.Add(item);
            }
        }
    }
}
