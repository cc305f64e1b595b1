/*
 * Holds a tympanogram test's sweep, graph range and normative box values and maps them to the test
 * type's TypeSettings element. The private fields carry the defaults and the properties expose
 * them unchanged. SaveTypeSettings and LoadTypeSettings work on the fields, using the same element
 * names in the same order. The public flags isRecording and clearManualTest are runtime state and
 * take no part in saving or loading. Clone is the base MemberwiseClone, so a copy gets the current
 * field values, including those two flags, and shares the view.
 */
using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// Settings of a tympanogram: the pressure sweep from StartPressure to StopPressure (daPa) at
    /// the probe tone ProbeToneFrequency (Hz), and the normative box drawn on the graph.
    /// </summary>
    public class TympanometrySettings : TestSettings
    {
        /// <summary>
        /// The default sweep runs from +200 to -400 daPa, a 600 daPa span, and lies inside the
        /// manual graph range of -600 to 300 set below.
        /// </summary>
        private int startPressure = 200;
        private int stopPressure = -400;
        private int probeToneFrequency = 226;
        private PumpSpeed pumpSpeed = PumpSpeed.PumpSpeedMedium;
        private Gradient gradient = Gradient.Pressure;
        private int manualModeMinPressure = -600;
        private int manualModeMaxPressure = 300;
        private bool normativeBoxVisable = true;
        /// <summary>
        /// The normative box spans -100 to 50 daPa and 0.3 to 1.6 on the volume axis; nothing here
        /// checks that each minimum is below its maximum.
        /// </summary>
        private int normativeBoxMinPRessure = -100;
        private int normativeBoxMaxPressure = 50;
        private double normativeBoxMinVolume = 0.3;
        private double normativeBoxMaxVolume = 1.6;

        /// <summary>
        /// Set by the manual tympanometry panel while it records or clears a manual curve; not
        /// stored.
        /// </summary>
        public bool isRecording;
        /// <summary>
        /// Like isRecording, it is never written by SaveTypeSettings, and Clone copies whatever
        /// value it holds at that moment.
        /// </summary>
        public bool clearManualTest;

        public TympanometrySettings()
        {
            // Gives the TypeSettings child element its name, Tympanometry, which ReadTestType
            // parses when CreateFromXML rebuilds these settings.
            testtype = TestType.Tympanometry;
        }

        public int StartPressure
        {
            get { return startPressure; }
            set { startPressure = value; }
        }

        public int StopPressure
        {
            get { return stopPressure; }
            set { stopPressure = value; }
        }

        public int ProbeToneFrequency
        {
            get { return probeToneFrequency; }
            set { probeToneFrequency = value; }
        }

        public PumpSpeed PumpSpeed
        {
            get { return pumpSpeed; }
            set { pumpSpeed = value; }
        }

        public Gradient Gradient
        {
            get { return gradient; }
            set { gradient = value; }
        }

        /// <summary>
        /// Pressure range of the graph in manual mode.
        /// </summary>
        public int ManualModeMinPressure
        {
            get { return manualModeMinPressure; }
            set { manualModeMinPressure = value; }
        }

        public int ManualModeMaxPressure
        {
            get { return manualModeMaxPressure; }
            set { manualModeMaxPressure = value; }
        }

        public bool NormativeBoxVisable
        {
            get { return normativeBoxVisable; }
            set { normativeBoxVisable = value; }
        }

        /// <summary>
        /// The property keeps the spelling NormativeBoxMinPRessure, but its XML element is
        /// NormativeBoxMinPressure, and both save and load use that element name.
        /// </summary>
        public int NormativeBoxMinPRessure
        {
            get { return normativeBoxMinPRessure; }
            set { normativeBoxMinPRessure = value; }
        }

        public int NormativeBoxMaxPressure
        {
            get { return normativeBoxMaxPressure; }
            set { normativeBoxMaxPressure = value; }
        }

        public double NormativeBoxMinVolume
        {
            get { return normativeBoxMinVolume; }
            set { normativeBoxMinVolume = value; }
        }

        public double NormativeBoxMaxVolume
        {
            get { return normativeBoxMaxVolume; }
            set { normativeBoxMaxVolume = value; }
        }

        /// <summary>
        /// Values go through the base Write. Ints, bools and the two doubles become
        /// culture-independent text, so 0.3 is written as 0.3 on any locale, and the enums are
        /// written as their member names.
        /// </summary>
        protected override void SaveTypeSettings(XmlElement typeNode)
        {
            Write(typeNode, "StartPressure", startPressure);
            Write(typeNode, "StopPressure", stopPressure);
            Write(typeNode, "ProbeToneFrequency", probeToneFrequency);
            Write(typeNode, "PumpSpeed", pumpSpeed);
            Write(typeNode, "Gradient", gradient);
            Write(typeNode, "ManualModeMinPressure", manualModeMinPressure);
            Write(typeNode, "ManualModeMaxPressure", manualModeMaxPressure);
            // The element keeps the spelling NormativeBoxVisable. Changing it here without the
            // matching read would make load look for an element that save no longer writes.
            Write(typeNode, "NormativeBoxVisable", normativeBoxVisable);
            Write(typeNode, "NormativeBoxMinPressure", normativeBoxMinPRessure);
            Write(typeNode, "NormativeBoxMaxPressure", normativeBoxMaxPressure);
            Write(typeNode, "NormativeBoxMinVolume", normativeBoxMinVolume);
            Write(typeNode, "NormativeBoxMaxVolume", normativeBoxMaxVolume);
        }

        /// <summary>
        /// Each read passes the field's current value as the default argument; on a fresh instance
        /// from CreateTestSettings, that is the initializer value above.
        /// </summary>
        protected override void LoadTypeSettings(XmlElement typeNode)
        {
            startPressure = XmlHelper.ReadValue(typeNode, "StartPressure", startPressure);
            stopPressure = XmlHelper.ReadValue(typeNode, "StopPressure", stopPressure);
            probeToneFrequency = XmlHelper.ReadValue(typeNode, "ProbeToneFrequency", probeToneFrequency);
            pumpSpeed = XmlHelper.ReadValue(typeNode, "PumpSpeed", pumpSpeed);
            gradient = XmlHelper.ReadValue(typeNode, "Gradient", gradient);
            manualModeMinPressure = XmlHelper.ReadValue(typeNode, "ManualModeMinPressure", manualModeMinPressure);
            manualModeMaxPressure = XmlHelper.ReadValue(typeNode, "ManualModeMaxPressure", manualModeMaxPressure);
            normativeBoxVisable = XmlHelper.ReadValue(typeNode, "NormativeBoxVisable", normativeBoxVisable);
            normativeBoxMinPRessure = XmlHelper.ReadValue(typeNode, "NormativeBoxMinPressure", normativeBoxMinPRessure);
            normativeBoxMaxPressure = XmlHelper.ReadValue(typeNode, "NormativeBoxMaxPressure", normativeBoxMaxPressure);
            normativeBoxMinVolume = XmlHelper.ReadValue(typeNode, "NormativeBoxMinVolume", normativeBoxMinVolume);
            normativeBoxMaxVolume = XmlHelper.ReadValue(typeNode, "NormativeBoxMaxVolume", normativeBoxMaxVolume);
        }
    }
}
