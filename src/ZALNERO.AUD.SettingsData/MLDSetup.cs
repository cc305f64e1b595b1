/*
 * Holds the settings for the MLD test mode and moves them to and from XML. These are four test
 * frequencies drawn from a fixed set, a level difference, talk-back and monitor values, a pair of
 * output channels and keyboard settings. Setting the first output channel always recomputes the
 * second, which is never written to XML. LoadSettings resets the four frequencies to defaults when
 * any is outside the allowed set or two repeat, and it maps two channel values onto Left or
 * Bone_Left. GetSettingsAsXml writes the same element names, and both methods pass the parent on
 * to the keyboard settings. Clone gives a copy with its own keyboard settings.
 */
using System;
using System.Collections.Generic;
using ZALNERO.AUD.AUDCommon.Enums;
using ZALNERO.AUD.SettingsData.KeyboardHandling;
using ZenveNo.XmlTools;
using System.Xml;
using ZenveNo.AudiogramSuiteAndModuleInterface;

namespace ZALNERO.AUD.SettingsData
{
    ///<summary>
    /// Common settings for MLD
    ///</summary>
    public class MLDSetup : ICloneable
    {
        /// <summary>
        /// First test frequency
        /// </summary>
        private int testFrequency1;
        /// <summary>
        /// Second test frequency
        /// </summary>
        private int testFrequency2;
        /// <summary>
        /// Third test frequency
        /// </summary>
        private int testFrequency3;
        /// <summary>
        /// Fourth test frequency
        /// </summary>
        private int testFrequency4;
        
        /// <summary>
        /// Available test frequencies
        /// </summary>
        private List<int> availableFrequencies = new List<int>() {125,250,500,750 };

        /// <summary>
        /// Constructor
        /// </summary>
        public MLDSetup()
        {
            // Field initializers run before this body, so availableFrequencies is already filled
            // and the defaults become 125, 250, 500 and 750.
            SetFrequenciesToDefault();
            talkBack = false;
            defaultTalkBackLevel = 0;
            // The fields are set directly to Left and Right, which is the same pair the
            // MLDOutputChannel1 setter would produce.
            mldOutputChannel1 = OutputChannel.Left;
            mldOutputChannel2 = OutputChannel.Right;
            this.audiometerKeyboardSettings = new AudiometerKeyboardSettings(TestType.MLD);
        }

        ///<summary>
        /// Output Channel Head/. If it is 1 then output channel 2 is 2
        ///</summary>
        private OutputChannel mldOutputChannel1;
       
        /// <summary>
        /// Output channel Head
        /// </summary>
        ///
        public OutputChannel MLDOutputChannel1
        {
            // Channel 2 has no setter and always follows channel 1. Left gives Right, and
            // any other value gives Bone_Right.
            get { return mldOutputChannel1; }
            set 
            { 
                mldOutputChannel1 = value;
                if (value == OutputChannel.Left)
                {
                    mldOutputChannel2 = OutputChannel.Right;
                }
                else
                {
                    mldOutputChannel2 = OutputChannel.Bone_Right;
                }
            }
        }

        /// <summary>
        /// Ouptut channel Speaker
        /// </summary>
        private OutputChannel mldOutputChannel2;


        /// <summary>
        /// Output channel Speaker
        /// </summary>
        ///
        public OutputChannel MLDOutputChannel2
        {
            // With no setter, this value changes only through the MLDOutputChannel1 setter or the
            // constructor. MemberwiseClone copies it along with channel 1.
            get { return mldOutputChannel2; }
        }



         /// <summary>
        /// FIrst test frequency
        /// </summary>
        public int TestFrequency1
        {
            get
            {
                return testFrequency1;
            }
            // No validation happens on set. Range and uniqueness are checked only in LoadSettings.
            set
            {
                testFrequency1 = value;
            }
        }
        /// <summary>
        /// Second test frequency
        /// </summary>
        public int TestFrequency2
        {
            get
            {
                return testFrequency2;
            }
            set
            {
                testFrequency2 = value;
            }
        }
        /// <summary>
        /// Third test frequency
        /// </summary>
        public int TestFrequency3
        {
            get
            {
                return testFrequency3;
            }
            set
            {
                testFrequency3 = value;
            }
        }
        /// <summary>
        /// Fourth test frequency
        /// </summary>
        public int TestFrequency4
        {
            get
            {
                return testFrequency4;
            }
            set
            {
                testFrequency4 = value;
            }
        }
        /// <summary>
        /// Level reduction for Second Ear
        /// </summary>
        private MLDDifference mldDifference;

        public MLDDifference MldDifference
        {
            get { return mldDifference; }
            set { mldDifference = value; }
        }

        /// <summary>
        /// Flag to control talkBack
        /// </summary>
        private bool talkBack;

        public bool TalkBack
        {
            get { return talkBack; }
            set { talkBack = value; }
        }

        /// <summary>
        /// Talk back default level
        /// </summary>
        private int defaultTalkBackLevel;

        public int DefaultTalkBackLevel
        {
            get { return defaultTalkBackLevel; }
            set { defaultTalkBackLevel = value; }
        }
        /// <summary>
        /// Monitor index level
        /// </summary>
        private int monitorIndexLevel;

        public int MonitorIndexLevel
        {
            get { return monitorIndexLevel; }
            set { monitorIndexLevel = value; }
        }
        /// <summary>
        /// Monitor enable for channel 1 or left channel
        /// </summary>
        private bool monitorChannel1;

        public bool MonitorChannel1
        {
            get { return monitorChannel1; }
            set { monitorChannel1 = value; }
        }
        /// <summary>
        /// Monitor enable for channel 2 or right channel
        /// </summary>
        private bool monitorChannel2;

        public bool MonitorChannel2
        {
            get { return monitorChannel2; }
            set { monitorChannel2 = value; }
        }

        /// <summary>
        /// Keyboard actions for this test mode.
        /// </summary>
        private AudiometerKeyboardSettings audiometerKeyboardSettings;

        public AudiometerKeyboardSettings AudiometerKeyboardSettings
        {
            get { return audiometerKeyboardSettings; }
            set { audiometerKeyboardSettings = value; }
        }
        /// <summary>
        /// Load settings
        /// </summary> 
        public void LoadSettings(XmlElement parent)
        {
            // All four frequencies are required and parsed with int.Parse, which throws on text
            // that is not a number.
            TestFrequency1 = int.Parse(XmlHelper.SelectSingleNode(parent, "TestFrequency1").InnerText);
            TestFrequency2 = int.Parse(XmlHelper.SelectSingleNode(parent, "TestFrequency2").InnerText);
            TestFrequency3 = int.Parse(XmlHelper.SelectSingleNode(parent, "TestFrequency3").InnerText);
            TestFrequency4 = int.Parse(XmlHelper.SelectSingleNode(parent, "TestFrequency4").InnerText);
            // One value outside the allowed set resets all four. For example, 125, 250, 500, 1000
            // becomes 125, 250, 500, 750.
            if(!this.availableFrequencies.Contains(TestFrequency1) || !this.availableFrequencies.Contains(TestFrequency2) || !this.availableFrequencies.Contains(TestFrequency3) || !this.availableFrequencies.Contains(TestFrequency4))
            {
                SetFrequenciesToDefault();
            }

            // Repeats reset all four as well; for example, 250, 250, 500, 750 passes the check
            // above but fails here. After both checks, the four values are the four allowed ones
            // in some order, and that order is kept, so 750, 500, 250, 125 loads unchanged.
            if (TestFrequency1 == TestFrequency2 || TestFrequency1 == TestFrequency3 || TestFrequency1 == TestFrequency4 || TestFrequency2 == TestFrequency3 || TestFrequency2 == TestFrequency4 || TestFrequency3 == TestFrequency4)
            {
                SetFrequenciesToDefault();
            }
            
            MldDifference = (MLDDifference)Enum.Parse(typeof(MLDDifference), XmlHelper.SelectSingleNode(parent, "MldDifference").InnerText);
            TalkBack = bool.Parse(XmlHelper.SelectSingleNode(parent, "TalkBack").InnerText);
            DefaultTalkBackLevel = int.Parse(XmlHelper.SelectSingleNode(parent, "DefaultTalkBackLevel").InnerText);
            MonitorChannel1 = bool.Parse(XmlHelper.SelectSingleNode(parent, "MonitorChannel1").InnerText);
            MonitorChannel2 = bool.Parse(XmlHelper.SelectSingleNode(parent, "MonitorChannel2").InnerText);
            MonitorIndexLevel = int.Parse(XmlHelper.SelectSingleNode(parent, "MonitorIndexLevel").InnerText);
            // Assigning through the property also sets channel 2, whose value is not stored in the
            // XML.
            MLDOutputChannel1 = (OutputChannel)Enum.Parse(typeof(OutputChannel), XmlHelper.SelectSingleNode(parent, "MLDOutputChannel1").InnerText);

            // Each assignment in this switch goes through the property, so channel 2 ends up
            // paired with the final channel 1 value. For example, MLDLeftequalizedearphone becomes
            // Left with Right on channel 2. Values not named in a case are kept as parsed.
            switch (MLDOutputChannel1)
            {
                case OutputChannel.MLDLeftequalizedearphone:
                    {
                        MLDOutputChannel1 = OutputChannel.Left;
                        break;
                    }
                case OutputChannel.MLDLeftequalizedspeaker:
                    {
                        // The old speaker value becomes Bone_Left, which in turn gives
                        // Bone_Right for channel 2.
                        MLDOutputChannel1 = OutputChannel.Bone_Left;
                        break;
                    }

            }
            
            // Keyboard settings are read last, from the same parent element.
            audiometerKeyboardSettings.Load(parent);
        }
        /// <summary>
        /// Save settings
        /// </summary> 
        public XmlElement GetSettingsAsXml(XmlElement parent)
        {
            // Only the four frequencies and channel 1 are saved for the pairing; channel 2 is
            // rebuilt from channel 1 on load.
            XmlHelper.AddElement(parent, "TestFrequency1", TestFrequency1.ToString());
            XmlHelper.AddElement(parent, "TestFrequency2", TestFrequency2.ToString());
            XmlHelper.AddElement(parent, "TestFrequency3", TestFrequency3.ToString());
            XmlHelper.AddElement(parent, "TestFrequency4", TestFrequency4.ToString());
            XmlHelper.AddElement(parent, "MldDifference", MldDifference.ToString());
            XmlHelper.AddElement(parent, "TalkBack", TalkBack.ToString().ToLower());
            XmlHelper.AddElement(parent, "DefaultTalkBackLevel", DefaultTalkBackLevel.ToString());
            XmlHelper.AddElement(parent, "MonitorChannel1", MonitorChannel1.ToString().ToLower());
            XmlHelper.AddElement(parent, "MonitorChannel2", MonitorChannel2.ToString().ToLower());
            XmlHelper.AddElement(parent, "MonitorIndexLevel", MonitorIndexLevel.ToString());
            // The value written is the one left after any mapping in LoadSettings, so a reload
            // does not enter either mapping case again.
            XmlHelper.AddElement(parent, "MLDOutputChannel1", MLDOutputChannel1.ToString());

            audiometerKeyboardSettings.Save(parent);

            return parent;
        }

        /// <summary>
        /// Set the MLD frequencies to default values
        /// </summary>
        private void SetFrequenciesToDefault()
        {
            // The list must hold at least four entries, and its order sets the order of the four
            // test frequencies.
            testFrequency1 = availableFrequencies[0];
            testFrequency2 = availableFrequencies[1];
            testFrequency3 = availableFrequencies[2];
            testFrequency4 = availableFrequencies[3];
        }

         /// <summary>
        /// Clone object settings
        /// </summary> 
        public object Clone()
        {
            // MemberwiseClone leaves availableFrequencies shared by reference between the clone
            // and this instance, while the keyboard settings get their own copy.
            MLDSetup auxClone = this.MemberwiseClone() as MLDSetup;
            auxClone.audiometerKeyboardSettings = (AudiometerKeyboardSettings)this.audiometerKeyboardSettings.Clone();
            return auxClone;
        }
    }


}
