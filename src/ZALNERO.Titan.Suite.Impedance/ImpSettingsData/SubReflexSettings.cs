using System.Collections.Generic;
using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// One row of a reflex test: a stimulus on an output, played from StartLevel to StopLevel (dB).
    /// </summary>
    public class SubReflexSettings
    {
        public Output Output { get; set; } = Output.Ipsi;

        public Stimulus Stimulus { get; set; } = Stimulus.Hz1000;

        public int StartLevel { get; set; } = 80;

        public int StopLevel { get; set; } = 100;

        /// <summary>
        /// Whether the row runs when the test runs.
        /// </summary>
        public bool AutoRun { get; set; } = true;

        /// <summary>
        /// Stimulus and output as the graph titles show them, e.g. "1 kHz Ipsilateral".
        /// </summary>
        public string GetStimululs()
        {
            return StimulusDictionary.GetStimulusText(Stimulus) + " " + OutputDictionary.GetOutputText(Output);
        }

        public string GetStimululsAsSmallFormat()
        {
            return StimulusDictionary.GetStimulusText(Stimulus) + " " + OutputDictionary.GetOutputTextAsSmallFormat(Output);
        }

        /// <summary>
        /// The stimulus frequency in Hz as text; a noise gives its name.
        /// </summary>
        public string GetStimulusValueAsString()
        {
            int frequency = StimulusDictionary.GetStimulusAsInt(Stimulus);
            return frequency > 0 ? frequency.ToString() : StimulusDictionary.GetStimulusText(Stimulus);
        }

        public SubReflexSettings Clone()
        {
            SubReflexSettings clone = (SubReflexSettings)MemberwiseClone();
            return clone;
        }

        public void SaveToXML(XmlElement typeNode)
        {
            TestSettings.Write(typeNode, "Output", Output);
            TestSettings.Write(typeNode, "Stimulus", Stimulus);
            TestSettings.Write(typeNode, "StartLevel", StartLevel);
            TestSettings.Write(typeNode, "StopLevel", StopLevel);
            TestSettings.Write(typeNode, "AutoRun", AutoRun);
        }

        public void LoadFromXML(XmlElement typeNode)
        {
            if (typeNode == null)
                return;
            Output = XmlHelper.ReadValue(typeNode, "Output", Output);
            Stimulus = XmlHelper.ReadValue(typeNode, "Stimulus", Stimulus);
            StartLevel = XmlHelper.ReadValue(typeNode, "StartLevel", StartLevel);
            StopLevel = XmlHelper.ReadValue(typeNode, "StopLevel", StopLevel);
            AutoRun = XmlHelper.ReadValue(typeNode, "AutoRun", AutoRun);
        }
    }
}
