/*
 * Holds a wide band tympanometry test's values and its screen choices: the pressure sweep, the
 * curves and styles of three tympanogram graphs, 3D view angles and zoom, research file output,
 * two normative boxes and two absorbance graphs. SaveTypeSettings writes the flat values, then
 * each nested object into its own child element. LoadTypeSettings reads the same names in the same
 * order and passes each child element to that object's LoadFromXML. Clone replaces the four nested
 * objects with their own Clone results. SettingsJustChanged is neither written nor read.
 */
using System.Collections.Generic;
using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// Settings of a wide band tympanometry test and of its screens.
    /// </summary>
    public class WideBandTympanometrySettings : TestSettings
    {
        public WideBandTympanometrySettings()
        {
            // Names the TypeSettings child element WideBandTympanometry, which ReadTestType parses
            // back when CreateFromXML rebuilds these settings.
            testtype = TestType.WideBandTympanometry;
        }

        public AgeCategory AgeCategory { get; set; } = AgeCategory.AllAges;

        public int StartPressure { get; set; } = 200;

        public int StopPressure { get; set; } = -400;

        /// <summary>
        /// Defaults to the fast pump speed, where plain tympanometry defaults to medium; the sweep
        /// range is the same +200 to -400 daPa.
        /// </summary>
        public PumpSpeed PumpSpeed { get; set; } = PumpSpeed.PumpSpeedFast;

        public Gradient Gradient { get; set; } = Gradient.Pressure;

        public int ManualModeMinPressure { get; set; } = -600;

        public int ManualModeMaxPressure { get; set; } = 300;

        /// <summary>
        /// The three graphs default to 226 Hz, 1000 Hz and absorbance; their display texts come
        /// from WBTSingleTympFrequencyDictionary.
        /// </summary>
        public WBTSingleTympFrequency Frequency_First_Tymp { get; set; } = WBTSingleTympFrequency.WBTF226;

        public WBTSingleTympFrequency Frequency_Second_Tymp { get; set; } = WBTSingleTympFrequency.WBTF1000;

        public WBTSingleTympFrequency Frequency_third_Tymp { get; set; } = WBTSingleTympFrequency.WBTAbsorbance;

        public bool Show_First_Tymp1 { get; set; } = true;

        public bool Show_Second_Tymp1 { get; set; } = true;

        public bool Show_third_Tymp1 { get; set; } = true;

        public bool ShowY { get; set; } = true;

        public bool ShowB { get; set; } = false;

        public bool ShowG { get; set; } = false;

        public bool ShowPhase { get; set; } = false;

        public bool ShowNormativeWBTympArea { get; set; } = false;

        public bool ShowWithMultiColor { get; set; } = true;

        public WBTDefaultView WbtDefaultView { get; set; } = WBTDefaultView.Tympanograms;

        /// <summary>
        /// Has no initializer, so it starts at its type's default value; Write has no branch for
        /// this type and stores its ToString text.
        /// </summary>
        public ZenveNo.PelviLio.ViewingMode ViewingMode { get; set; }

        /// <summary>
        /// The angles and zoom start at 0. As doubles, Write stores them culture-independent, so
        /// 12.5 stays 12.5 whatever the locale.
        /// </summary>
        public double SpinAngle { get; set; } = 0;

        public double FlipAngle { get; set; } = 0;

        public double ZoomValue { get; set; } = 0;

        /// <summary>
        /// Writes the research data file of each run to SaveDirectory.
        /// </summary>
        public bool Save3DTCurve { get; set; } = false;

        /// <summary>
        /// Written as is; Write turns a null directory into empty text.
        /// </summary>
        public string SaveDirectory { get; set; } = "";

        /// <summary>
        /// Set by the setup dialog until the screens have taken the new settings; runtime only.
        /// </summary>
        public bool SettingsJustChanged { get; set; } = false;

        /// <summary>
        /// Each nested object is created here, so Save, Load and Clone can call it without a null
        /// check; setting one to null would make those calls throw a NullReferenceException.
        /// </summary>
        public NormativeBoxSettings NormativeBoxSettings226Hz { get; set; } = new NormativeBoxSettings();

        public NormativeBoxSettings NormativeBoxSettings1000Hz { get; set; } = new NormativeBoxSettings();

        /// <summary>
        /// Two separate absorbance graph settings. In XML they sit in WbtSubAbsorbanceSettings_1
        /// and WbtSubAbsorbanceSettings_2, so their identically named values do not collide.
        /// </summary>
        public WbtSubAbsorbanceSettings WbtSubAbsorbanceSettings_1 { get; set; } = new WbtSubAbsorbanceSettings();

        public WbtSubAbsorbanceSettings WbtSubAbsorbanceSettings_2 { get; set; } = new WbtSubAbsorbanceSettings();

        public override AgeCategory GetAgeCategory()
        {
            return AgeCategory;
        }

        public override TestSettings Clone()
        {
            // Without the four replacements below, the memberwise copy would hold the same nested
            // instances, and editing a box or graph on the copy would change the original.
            WideBandTympanometrySettings clone = (WideBandTympanometrySettings)base.Clone();
            clone.NormativeBoxSettings226Hz = NormativeBoxSettings226Hz.Clone();
            clone.NormativeBoxSettings1000Hz = NormativeBoxSettings1000Hz.Clone();
            clone.WbtSubAbsorbanceSettings_1 = WbtSubAbsorbanceSettings_1.Clone();
            clone.WbtSubAbsorbanceSettings_2 = WbtSubAbsorbanceSettings_2.Clone();
            return clone;
        }

        protected override void SaveTypeSettings(XmlElement typeNode)
        {
            // Enum values such as AgeCategory and Frequency_First_Tymp are written as member names
            // through ToString, so renaming a member changes the stored text.
            Write(typeNode, "AgeCategory", AgeCategory);
            Write(typeNode, "StartPressure", StartPressure);
            Write(typeNode, "StopPressure", StopPressure);
            Write(typeNode, "PumpSpeed", PumpSpeed);
            Write(typeNode, "Gradient", Gradient);
            Write(typeNode, "ManualModeMinPressure", ManualModeMinPressure);
            Write(typeNode, "ManualModeMaxPressure", ManualModeMaxPressure);
            Write(typeNode, "Frequency_First_Tymp", Frequency_First_Tymp);
            Write(typeNode, "Frequency_Second_Tymp", Frequency_Second_Tymp);
            Write(typeNode, "Frequency_third_Tymp", Frequency_third_Tymp);
            Write(typeNode, "Show_First_Tymp1", Show_First_Tymp1);
            Write(typeNode, "Show_Second_Tymp1", Show_Second_Tymp1);
            Write(typeNode, "Show_third_Tymp1", Show_third_Tymp1);
            Write(typeNode, "ShowY", ShowY);
            Write(typeNode, "ShowB", ShowB);
            Write(typeNode, "ShowG", ShowG);
            Write(typeNode, "ShowPhase", ShowPhase);
            Write(typeNode, "ShowNormativeWBTympArea", ShowNormativeWBTympArea);
            Write(typeNode, "ShowWithMultiColor", ShowWithMultiColor);
            Write(typeNode, "WbtDefaultView", WbtDefaultView);
            Write(typeNode, "ViewingMode", ViewingMode);
            Write(typeNode, "SpinAngle", SpinAngle);
            Write(typeNode, "FlipAngle", FlipAngle);
            Write(typeNode, "ZoomValue", ZoomValue);
            Write(typeNode, "Save3DTCurve", Save3DTCurve);
            Write(typeNode, "SaveDirectory", SaveDirectory);
            // Nested objects come after the flat values, each in a child element created here;
            // LoadTypeSettings finds them by these exact names.
            NormativeBoxSettings226Hz.SaveToXML(XmlHelper.AddElement(typeNode, "NormativeBoxSettings226Hz"));
            NormativeBoxSettings1000Hz.SaveToXML(XmlHelper.AddElement(typeNode, "NormativeBoxSettings1000Hz"));
            WbtSubAbsorbanceSettings_1.SaveToXML(XmlHelper.AddElement(typeNode, "WbtSubAbsorbanceSettings_1"));
            WbtSubAbsorbanceSettings_2.SaveToXML(XmlHelper.AddElement(typeNode, "WbtSubAbsorbanceSettings_2"));
        }

        /// <summary>
        /// Each read passes the current property value as the default argument; SettingsJustChanged
        /// is not read and keeps whatever value it had at runtime.
        /// </summary>
        protected override void LoadTypeSettings(XmlElement typeNode)
        {
            AgeCategory = XmlHelper.ReadValue(typeNode, "AgeCategory", AgeCategory);
            StartPressure = XmlHelper.ReadValue(typeNode, "StartPressure", StartPressure);
            StopPressure = XmlHelper.ReadValue(typeNode, "StopPressure", StopPressure);
            PumpSpeed = XmlHelper.ReadValue(typeNode, "PumpSpeed", PumpSpeed);
            Gradient = XmlHelper.ReadValue(typeNode, "Gradient", Gradient);
            ManualModeMinPressure = XmlHelper.ReadValue(typeNode, "ManualModeMinPressure", ManualModeMinPressure);
            ManualModeMaxPressure = XmlHelper.ReadValue(typeNode, "ManualModeMaxPressure", ManualModeMaxPressure);
            Frequency_First_Tymp = XmlHelper.ReadValue(typeNode, "Frequency_First_Tymp", Frequency_First_Tymp);
            Frequency_Second_Tymp = XmlHelper.ReadValue(typeNode, "Frequency_Second_Tymp", Frequency_Second_Tymp);
            Frequency_third_Tymp = XmlHelper.ReadValue(typeNode, "Frequency_third_Tymp", Frequency_third_Tymp);
            Show_First_Tymp1 = XmlHelper.ReadValue(typeNode, "Show_First_Tymp1", Show_First_Tymp1);
            Show_Second_Tymp1 = XmlHelper.ReadValue(typeNode, "Show_Second_Tymp1", Show_Second_Tymp1);
            Show_third_Tymp1 = XmlHelper.ReadValue(typeNode, "Show_third_Tymp1", Show_third_Tymp1);
            ShowY = XmlHelper.ReadValue(typeNode, "ShowY", ShowY);
            ShowB = XmlHelper.ReadValue(typeNode, "ShowB", ShowB);
            ShowG = XmlHelper.ReadValue(typeNode, "ShowG", ShowG);
            ShowPhase = XmlHelper.ReadValue(typeNode, "ShowPhase", ShowPhase);
            ShowNormativeWBTympArea = XmlHelper.ReadValue(typeNode, "ShowNormativeWBTympArea", ShowNormativeWBTympArea);
            ShowWithMultiColor = XmlHelper.ReadValue(typeNode, "ShowWithMultiColor", ShowWithMultiColor);
            WbtDefaultView = XmlHelper.ReadValue(typeNode, "WbtDefaultView", WbtDefaultView);
            ViewingMode = XmlHelper.ReadValue(typeNode, "ViewingMode", ViewingMode);
            SpinAngle = XmlHelper.ReadValue(typeNode, "SpinAngle", SpinAngle);
            FlipAngle = XmlHelper.ReadValue(typeNode, "FlipAngle", FlipAngle);
            ZoomValue = XmlHelper.ReadValue(typeNode, "ZoomValue", ZoomValue);
            Save3DTCurve = XmlHelper.ReadValue(typeNode, "Save3DTCurve", Save3DTCurve);
            SaveDirectory = XmlHelper.ReadValue(typeNode, "SaveDirectory", SaveDirectory);
            // Each nested LoadFromXML gets the child element found by name;
            // WbtSubAbsorbanceSettings.LoadFromXML returns without change when it gets null.
            NormativeBoxSettings226Hz.LoadFromXML(XmlHelper.SelectSingleNode(typeNode, "NormativeBoxSettings226Hz"));
            NormativeBoxSettings1000Hz.LoadFromXML(XmlHelper.SelectSingleNode(typeNode, "NormativeBoxSettings1000Hz"));
            WbtSubAbsorbanceSettings_1.LoadFromXML(XmlHelper.SelectSingleNode(typeNode, "WbtSubAbsorbanceSettings_1"));
            WbtSubAbsorbanceSettings_2.LoadFromXML(XmlHelper.SelectSingleNode(typeNode, "WbtSubAbsorbanceSettings_2"));
        }
    }
}
