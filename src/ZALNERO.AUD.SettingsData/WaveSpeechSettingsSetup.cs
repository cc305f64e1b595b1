/*
 * Holds the options for a speech test played from wave files: the folder, the running mode, two
 * wait times in seconds, the default speech and syllabic types, and whether an answer counts as
 * correct when its time runs out. The constructor sets defaults, LoadSettings overwrites them from
 * child elements of one parent, and GetSettingsAsXml writes the same children back into that
 * parent. Clone gives an independent copy, since every field is a string, an int, a bool or an
 * enum.
 */
using System;
using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.AUD.AUDCommon.Enums;
using ZenveNo.StdModuleInterface.Tester;

namespace ZALNERO.AUD.SettingsData
{
    public class WaveSpeechSettingsSetup : ICloneable
    {
        #region Merkmale

        string waveFolder;
        WaveSpeechRunningMode waveSpeechRunningMode;
        /// <summary>
        /// The constructor sets 5; no range is enforced, so 0 or negative values are kept as given.
        /// </summary>
        int secondsWaitForAnswar;
        int secondsBeforePlayingNextWord;
        WaveSpeechType defaultSpeechType;
        WaveSpeechSyllabicTypes defaultSpeechSyllabicType;
        bool isAnswerCorrectIfAnswerTimeIsExceeded;
        #endregion

        /// <summary>
        /// These defaults survive loading only for DefaultSpeechType and DefaultSpeechSyllabicType,
        /// which are optional in the XML. LoadSettings overwrites every other field or throws.
        /// </summary>
        public WaveSpeechSettingsSetup()
        {
            waveFolder = "";
            waveSpeechRunningMode = WaveSpeechRunningMode.TimeOut;
            secondsWaitForAnswar = 5;
            secondsBeforePlayingNextWord = 0;
            defaultSpeechType = WaveSpeechType.Words;
            defaultSpeechSyllabicType = WaveSpeechSyllabicTypes.Multi;
            isAnswerCorrectIfAnswerTimeIsExceeded = false;
        }

        #region Properties
        public string WaveFolder
        {
            get { return waveFolder; }
            set { waveFolder = value; }
        }
        public WaveSpeechRunningMode WaveSpeechRunningMode
        {
            get { return waveSpeechRunningMode; }
            set { waveSpeechRunningMode = value; }
        }
        public int SecondsWaitForAnswar { get { return secondsWaitForAnswar; } set { secondsWaitForAnswar = value; } }
        public int SecondsBeforePlayingNextWord { get { return secondsBeforePlayingNextWord; } set { secondsBeforePlayingNextWord = value; } }
        public WaveSpeechSyllabicTypes DefaultSpeechSyllabicType { get { return defaultSpeechSyllabicType; } set { defaultSpeechSyllabicType = value; } }
        public WaveSpeechType DefaultSpeechType { get { return defaultSpeechType; } set { defaultSpeechType = value; } }
        #endregion

        /// <summary>
        /// Load the existing settings
        /// </summary>
        public void LoadSettings(XmlElement parent)
        {
            // These four values are required and parsed strictly. Enum.Parse with ignoreCase false
            // needs the enum name in the exact case that ToString writes in GetSettingsAsXml.
            WaveFolder = XmlHelper.SelectSingleNode(parent, "WaveFolder").InnerText;
            WaveSpeechRunningMode = (WaveSpeechRunningMode)Enum.Parse(typeof(WaveSpeechRunningMode), (XmlHelper.SelectSingleNode(parent, "WaveSpeechRunningMode").InnerText), false);
            SecondsWaitForAnswar = Int32.Parse(XmlHelper.SelectSingleNode(parent, "SecondsWaitForAnswar").InnerText);
            SecondsBeforePlayingNextWord = Int32.Parse(XmlHelper.SelectSingleNode(parent, "SecondsBeforePlayingNextWord").InnerText);

            // When either default type is missing, the property keeps its current value, Words or
            // Multi on a new instance.
            XmlElement optionalNode = XmlHelper.SelectSingleNode(parent, "DefaultSpeechType");
            if (optionalNode != null)
                DefaultSpeechType = (WaveSpeechType)Enum.Parse(typeof(WaveSpeechType), optionalNode.InnerText, false);

            optionalNode = XmlHelper.SelectSingleNode(parent, "DefaultSpeechSyllabicType");
            if (optionalNode != null)
                DefaultSpeechSyllabicType = (WaveSpeechSyllabicTypes)Enum.Parse(typeof(WaveSpeechSyllabicTypes), optionalNode.InnerText, false);

            // This value is also required, and it is read last, so a missing or bad element here
            // throws only after the earlier properties have already changed.
            IsAnswerCorrectIfAnswerTimeIsExceeded = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "IsAnswerCorrectIfAnswerTimeIsExceeded").InnerText);
        }

        /// <summary>
        /// Save current settings as XML
        /// </summary>
        public XmlElement GetSettingsAsXml(XmlElement parent)
        {
            XmlHelper.AddElement(parent, "WaveFolder", WaveFolder.ToString());
            XmlHelper.AddElement(parent, "WaveSpeechRunningMode", WaveSpeechRunningMode.ToString());
            XmlHelper.AddElement(parent, "SecondsWaitForAnswar", SecondsWaitForAnswar.ToString());
            XmlHelper.AddElement(parent, "SecondsBeforePlayingNextWord", SecondsBeforePlayingNextWord.ToString());
            XmlHelper.AddElement(parent, "DefaultSpeechType", DefaultSpeechType.ToString());
            XmlHelper.AddElement(parent, "DefaultSpeechSyllabicType", DefaultSpeechSyllabicType.ToString());
            // Written in lower case; Boolean.Parse in LoadSettings ignores case, so either form
            // reads back.
            XmlHelper.AddElement(parent, "IsAnswerCorrectIfAnswerTimeIsExceeded", IsAnswerCorrectIfAnswerTimeIsExceeded.ToString().ToLower());

            return parent;
        }

        public bool IsAnswerCorrectIfAnswerTimeIsExceeded { get { return isAnswerCorrectIfAnswerTimeIsExceeded; } set { isAnswerCorrectIfAnswerTimeIsExceeded = value; } }


        #region ICloneable Members

        /// <summary>
        /// MemberwiseClone copies every field. The only reference field is the immutable folder
        /// string, so setting properties on the copy never changes the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone() as WaveSpeechSettingsSetup;
        }

        #endregion
    }
}
