/*
 * Holds the multifrequency options: the resolution, whether multi frequencies are the default, and
 * the talk back flag and level. Each option is read from and written to a named child element of a
 * given parent. Clone makes a memberwise copy, and since every field is a bool, int or enum value,
 * the copy shares no state.
 */
#region

using System;
using System.Xml;
using ZALNERO.AUD.AUDCommon;
using ZenveNo.XmlTools;
using ZALNERO.AUD.AUDCommon.Enums;

#endregion

namespace ZALNERO.AUD.SettingsData
{
    public class MultifrequencySetup : ICloneable
    {
        private MultiFrequencyResolution multifrequencyResolution;

        private bool setMultiFrequenciesAsDefaultEnabled;

        private bool talkBack;
        private int defaultTalkBackLevel;

        /// <summary>
        /// Talk back starts off at level zero; the other two fields keep their type defaults until
        /// LoadSettings runs.
        /// </summary>
        public MultifrequencySetup()
        {
            talkBack = false;
            defaultTalkBackLevel = 0;
        }

        public bool SetMultiFrequenciesAsDefaultEnabled
        {
            get { return setMultiFrequenciesAsDefaultEnabled; }
            set { setMultiFrequenciesAsDefaultEnabled = value; }
        }

        public MultiFrequencyResolution MultiFrequencyResolution
        {
            get { return this.multifrequencyResolution; }
            set { this.multifrequencyResolution = value; }
        }

        public bool TalkBack
        {
            get { return talkBack; }
            set { talkBack = value; }
        }

        public int DefaultTalkBackLevel
        {
            get
            {
                return defaultTalkBackLevel;
            }
            set
            {
                defaultTalkBackLevel = value;
            }
        }

        /// <summary>
        /// Reads the four children by name, so their order in the file does not matter. bool.Parse,
        /// Enum.Parse and int.Parse throw on text they cannot read, and properties assigned before
        /// the failing one keep their new values.
        /// </summary>
        public void LoadSettings(System.Xml.XmlElement parent)
        {
            SetMultiFrequenciesAsDefaultEnabled =
               bool.Parse(XmlHelper.SelectSingleNode(parent, "SetMultiFrequenciesAsDefaultEnabled").InnerText);
            MultiFrequencyResolution =
              (MultiFrequencyResolution)Enum.Parse(typeof(MultiFrequencyResolution),
                                                   XmlHelper.SelectSingleNode(parent,
                                                                        "MultiFrequencyResolution").InnerText);
            TalkBack =
               bool.Parse(XmlHelper.SelectSingleNode(parent,
                                     "TalkBack").InnerText);
            DefaultTalkBackLevel =
              int.Parse(XmlHelper.SelectSingleNode(parent,
                                    "DefaultTalkBackLevel").InnerText);

        }

        /// <summary>
        /// Booleans are lower-cased and the resolution is written as its member name, both of which
        /// LoadSettings parses back. The same parent is returned.
        /// </summary>
        public System.Xml.XmlElement GetSettingsAsXml(System.Xml.XmlElement parent)
        {
            XmlHelper.AddElement(parent, "SetMultiFrequenciesAsDefaultEnabled",
                                 SetMultiFrequenciesAsDefaultEnabled.ToString().ToLower());
            XmlHelper.AddElement(parent, "TalkBack",
                                      TalkBack.ToString().ToLower());
            XmlHelper.AddElement(parent, "DefaultTalkBackLevel",
                                      DefaultTalkBackLevel.ToString());
            XmlHelper.AddElement(parent, "MultiFrequencyResolution",
                                     this.MultiFrequencyResolution.ToString());
           
            return parent;
        }


        #region ICloneable Members

        public object Clone()
        {
            return this.MemberwiseClone() as MultifrequencySetup;
        }

        #endregion
    }
}
