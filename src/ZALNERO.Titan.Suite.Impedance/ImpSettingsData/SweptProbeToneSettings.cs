/*
 * Holds the values of a swept probe tone test and maps them to the test type's element under
 * TypeSettings. SaveTypeSettings writes one child element per property, and LoadTypeSettings reads
 * the same names back, passing each property's current value as the default argument. Every value
 * is an int or an enum, so the base MemberwiseClone gives a copy that shares only the view.
 */
using System.Collections.Generic;
using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// Settings of a swept probe tone test: a tympanogram at PreProbeToneFrequency, a probe tone sweep
    /// from StartFreq to StopFreq (Hz) and a second tympanogram at the crossover frequency the sweep
    /// found (PostProbeToneFrequency).
    /// </summary>
    public class SweptProbeToneSettings : TestSettings
    {
        public SweptProbeToneSettings()
        {
            // The base SaveToXML names the TypeSettings child after this value, and ReadTestType
            // parses that name back. It must therefore stay the member that CreateTestSettings
            // maps to this class.
            testtype = TestType.SweptProbeTone;
        }

        public int StartPressure { get; set; } = 200;

        public int StopPressure { get; set; } = -400;

        public PumpSpeed PumpSpeed { get; set; } = PumpSpeed.PumpSpeedMedium;

        public int PreProbeToneFrequency { get; set; } = 226;

        public int PostProbeToneFrequency { get; set; } = 226;

        /// <summary>
        /// The sweep defaults to 250 to 2000 Hz; nothing here checks that StartFreq lies below
        /// StopFreq.
        /// </summary>
        public int StartFreq { get; set; } = 250;

        public int StopFreq { get; set; } = 2000;

        public SweptProbeToneFreqInterval SweptProbeToneFreqInterval { get; set; } = SweptProbeToneFreqInterval.LinearTones;

        protected override void SaveTypeSettings(XmlElement typeNode)
        {
            Write(typeNode, "StartPressure", StartPressure);
            Write(typeNode, "StopPressure", StopPressure);
            Write(typeNode, "PumpSpeed", PumpSpeed);
            Write(typeNode, "PreProbeToneFrequency", PreProbeToneFrequency);
            Write(typeNode, "PostProbeToneFrequency", PostProbeToneFrequency);
            Write(typeNode, "StartFreq", StartFreq);
            Write(typeNode, "StopFreq", StopFreq);
            Write(typeNode, "SweptProbeToneFreqInterval", SweptProbeToneFreqInterval);
        }

        /// <summary>
        /// Reads the element names that SaveTypeSettings writes, so renaming one on only one side
        /// breaks the round trip for that value.
        /// </summary>
        protected override void LoadTypeSettings(XmlElement typeNode)
        {
            StartPressure = XmlHelper.ReadValue(typeNode, "StartPressure", StartPressure);
            StopPressure = XmlHelper.ReadValue(typeNode, "StopPressure", StopPressure);
            PumpSpeed = XmlHelper.ReadValue(typeNode, "PumpSpeed", PumpSpeed);
            PreProbeToneFrequency = XmlHelper.ReadValue(typeNode, "PreProbeToneFrequency", PreProbeToneFrequency);
            PostProbeToneFrequency = XmlHelper.ReadValue(typeNode, "PostProbeToneFrequency", PostProbeToneFrequency);
            StartFreq = XmlHelper.ReadValue(typeNode, "StartFreq", StartFreq);
            StopFreq = XmlHelper.ReadValue(typeNode, "StopFreq", StopFreq);
            SweptProbeToneFreqInterval = XmlHelper.ReadValue(typeNode, "SweptProbeToneFreqInterval", SweptProbeToneFreqInterval);
        }
    }
}
