using System;
using System.Collections.Generic;
using System.Xml;
using ZenveNo.XmlTools;

namespace ZALNERO.AUD.SettingsData
{
    /// <summary>
    /// The hearing-loss classification bands drawn over the audiogram. setupData is what the
    /// overlay draws; setupDataClone and IsShowenClone are the copies the editor changes, and they
    /// are what SaveDataXML writes, so edits are drawn once the settings are saved and read back.
    /// </summary>
    public class ClassificationSetup
    {
        public List<ClassificationSetupItem> setupData = new List<ClassificationSetupItem>();
        public List<ClassificationSetupItem> setupDataClone = new List<ClassificationSetupItem>();

        private bool isShowenClone;

        private ClassificationSetup()
        {
        }

        /// <summary>
        /// Reads the ClassificationsAreas element; a null element gives the default bands, hidden.
        /// </summary>
        public ClassificationSetup(XmlElement parent)
        {
            if (parent == null) //If no settings saved, use default settings
            {
                LoadDefaultValues();
                foreach (ClassificationSetupItem item in setupDataClone)
                    setupData.Add(item.Clone());
                return;
            }

            if (parent.HasAttribute("Show"))
                isShowenClone = Convert.ToBoolean(parent.GetAttribute("Show"));

            foreach (XmlNode node in XmlHelper.SelectNodes(parent, "Classification"))
            {
                var attributes = node.Attributes;
                var item = new ClassificationSetupItem(attributes["Name"].InnerText,
                    Convert.ToInt32(attributes["Max"].InnerText),
                    Convert.ToInt32(attributes["Min"].InnerText),
                    Convert.ToInt32(attributes["Color"].InnerText));
                setupData.Add(item);
                setupDataClone.Add(item.Clone());
            }
        }

        public bool IsShowenClone
        {
            get { return isShowenClone; }
            set { isShowenClone = value; }
        }

        /// <summary>
        /// Replaces the edited bands with the default classification: normal hearing to profound
        /// loss in dB HL.
        /// </summary>
        public void LoadDefaultValues()
        {
            setupDataClone.Clear();
            setupDataClone.Add(new ClassificationSetupItem("Normal", 25, -10, System.Drawing.Color.FromArgb(90, 0, 160, 0).ToArgb()));
            setupDataClone.Add(new ClassificationSetupItem("Mild", 40, 25, System.Drawing.Color.FromArgb(90, 150, 200, 0).ToArgb()));
            setupDataClone.Add(new ClassificationSetupItem("Moderate", 55, 40, System.Drawing.Color.FromArgb(90, 240, 220, 0).ToArgb()));
            setupDataClone.Add(new ClassificationSetupItem("Moderately severe", 70, 55, System.Drawing.Color.FromArgb(90, 250, 150, 0).ToArgb()));
            setupDataClone.Add(new ClassificationSetupItem("Severe", 90, 70, System.Drawing.Color.FromArgb(90, 240, 70, 0).ToArgb()));
            setupDataClone.Add(new ClassificationSetupItem("Profound", 120, 90, System.Drawing.Color.FromArgb(90, 180, 0, 0).ToArgb()));
        }

        /// <summary>
        /// Writes the edited bands and visibility as a ClassificationsAreas element below parent.
        /// </summary>
        public void SaveDataXML(XmlElement parent)
        {
            var topElement = XmlHelper.AddElement(parent, "ClassificationsAreas");
            topElement.SetAttribute("Show", IsShowenClone.ToString());
            foreach (var item in setupDataClone)
            {
                var child = XmlHelper.AddElement(topElement, "Classification");
                child.SetAttribute("Name", item.Name);
                child.SetAttribute("Max", item.Max.ToString());
                child.SetAttribute("Min", item.Min.ToString());
                child.SetAttribute("Color", item.Color.ToString());
            }
        }

        /// <summary>
        /// Makes a copy whose bands are new items, so editing the copy leaves this one alone.
        /// </summary>
        public ClassificationSetup Clone()
        {
            var result = new ClassificationSetup();
            foreach (var item in setupData)
                result.setupData.Add(item.Clone());
            foreach (var item in setupDataClone)
                result.setupDataClone.Add(item.Clone());
            result.isShowenClone = isShowenClone;
            return result;
        }
    }
}
