/*
 * Holds the values of a wide band absorbance test (age group, frequency range, norm data choice
 * and research file output) and maps them to the test type's TypeSettings element.
 * SaveTypeSettings and LoadTypeSettings use the same element names in the same order.
 * SettingsJustChanged is left out of both. All properties are value types or strings, so the base
 * MemberwiseClone yields a copy that shares only the view.
 */
using System.Collections.Generic;
using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// Settings of a wide band absorbance test.
    /// </summary>
    public class WideBandAbsorbanceSettings : TestSettings
    {
        public WideBandAbsorbanceSettings()
        {
            // Names the TypeSettings child element WideBandAbsorbance, which ReadTestType turns
            // back into the test type that CreateTestSettings maps to this class.
            testtype = TestType.WideBandAbsorbance;
        }

        public AgeCategory AgeCategory { get; set; } = AgeCategory.AllAges;

        public int StartFrequency { get; set; } = 226;

        public int StopFrequency { get; set; } = 8000;

        /// <summary>
        /// Measures at the peak pressure of the last tympanogram instead of ambient pressure.
        /// </summary>
        public bool RunTestAtPeakPressure { get; set; } = false;

        public string NormDataSetName { get; set; } = "";

        public bool ShowNormDataFor_10_To_90_Percent_Range { get; set; } = false;

        public bool ShowNormDataFor_5_To_95_Percent_Range { get; set; } = true;

        public bool ShowWBAExamples { get; set; } = false;

        /// <summary>
        /// Writes the research data files of each run to SaveDirectory.
        /// </summary>
        public bool SaveAbsorbanceCurve { get; set; } = false;

        /// <summary>
        /// Written as is; Write turns a null directory into empty text, and nothing here checks
        /// that the directory exists.
        /// </summary>
        public string SaveDirectory { get; set; } = "";

        /// <summary>
        /// Set by the setup dialog until the screens have taken the new settings; runtime only.
        /// </summary>
        public bool SettingsJustChanged { get; set; } = false;

        /// <summary>
        /// Overrides the base AllAges, so callers of GetAgeCategory see the age group chosen for
        /// this test.
        /// </summary>
        public override AgeCategory GetAgeCategory()
        {
            return AgeCategory;
        }

        protected override void SaveTypeSettings(XmlElement typeNode)
        {
            // AgeCategory is written as its member name through ToString, because Write has no
            // enum branch.
            Write(typeNode, "AgeCategory", AgeCategory);
            Write(typeNode, "StartFrequency", StartFrequency);
            Write(typeNode, "StopFrequency", StopFrequency);
            Write(typeNode, "RunTestAtPeakPressure", RunTestAtPeakPressure);
            Write(typeNode, "NormDataSetName", NormDataSetName);
            Write(typeNode, "ShowNormDataFor_10_To_90_Percent_Range", ShowNormDataFor_10_To_90_Percent_Range);
            Write(typeNode, "ShowNormDataFor_5_To_95_Percent_Range", ShowNormDataFor_5_To_95_Percent_Range);
            Write(typeNode, "ShowWBAExamples", ShowWBAExamples);
            Write(typeNode, "SaveAbsorbanceCurve", SaveAbsorbanceCurve);
            Write(typeNode, "SaveDirectory", SaveDirectory);
        }

        /// <summary>
        /// Each read passes the current property value as the default argument; SettingsJustChanged
        /// is not read and keeps its runtime value.
        /// </summary>
        protected override void LoadTypeSettings(XmlElement typeNode)
        {
            AgeCategory = XmlHelper.ReadValue(typeNode, "AgeCategory", AgeCategory);
            StartFrequency = XmlHelper.ReadValue(typeNode, "StartFrequency", StartFrequency);
            StopFrequency = XmlHelper.ReadValue(typeNode, "StopFrequency", StopFrequency);
            RunTestAtPeakPressure = XmlHelper.ReadValue(typeNode, "RunTestAtPeakPressure", RunTestAtPeakPressure);
            NormDataSetName = XmlHelper.ReadValue(typeNode, "NormDataSetName", NormDataSetName);
            ShowNormDataFor_10_To_90_Percent_Range = XmlHelper.ReadValue(typeNode, "ShowNormDataFor_10_To_90_Percent_Range", ShowNormDataFor_10_To_90_Percent_Range);
            ShowNormDataFor_5_To_95_Percent_Range = XmlHelper.ReadValue(typeNode, "ShowNormDataFor_5_To_95_Percent_Range", ShowNormDataFor_5_To_95_Percent_Range);
            ShowWBAExamples = XmlHelper.ReadValue(typeNode, "ShowWBAExamples", ShowWBAExamples);
            SaveAbsorbanceCurve = XmlHelper.ReadValue(typeNode, "SaveAbsorbanceCurve", SaveAbsorbanceCurve);
            SaveDirectory = XmlHelper.ReadValue(typeNode, "SaveDirectory", SaveDirectory);
        }
    }
}
