/*
 * Holds the parameters of the ETF1 test: a pressure sweep, a pump speed, a normative box and the
 * two client instructions, each starting from a default. Clone copies the settings and gives the
 * copy its own two PauseSettings objects. SaveTypeSettings writes every value under an element
 * named like its property and puts each instruction in a child element of its own.
 * LoadTypeSettings reads the same names back, passing the current value as each read's default, so
 * the two methods must keep their names in step.
 */
using System.Collections.Generic;
using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// Settings of the Eustachian tube function test for a non-perforated eardrum: three tympanograms,
    /// with an instruction to the client before the second and the third.
    /// </summary>
    public class ETF1Settings : TestSettings
    {
        public ETF1Settings()
        {
            // Tags the instance with the Etf1 test type.
            testtype = TestType.Etf1;
        }

        /// <summary>
        /// The default sweep runs downward, from 200 to -400.
        /// </summary>
        public int StartPressure { get; set; } = 200;

        public int StopPressure { get; set; } = -400;

        public PumpSpeed PumpSpeed { get; set; } = PumpSpeed.PumpSpeedMedium;

        public bool NormativeBoxVisable { get; set; } = false;

        /// <summary>
        /// The box defaults match NormativeBoxSettings, except that here the box starts hidden.
        /// </summary>
        public int NormativeBoxMinPRessure { get; set; } = -100;

        public int NormativeBoxMaxPressure { get; set; } = 50;

        public double NormativeBoxMinVolume { get; set; } = 0.3;

        public double NormativeBoxMaxVolume { get; set; } = 1.6;

        public PauseSettings PauseSettingsInstruction1 { get; set; } = new PauseSettings();

        public PauseSettings PauseSettingsInstruction2 { get; set; } = new PauseSettings();

        public override TestSettings Clone()
        {
            ETF1Settings clone = (ETF1Settings)base.Clone();
            // Giving the copy its own clones of the two instructions means that editing the copy's
            // instructions leaves this instance's unchanged.
            clone.PauseSettingsInstruction1 = (PauseSettings)PauseSettingsInstruction1.Clone();
            clone.PauseSettingsInstruction2 = (PauseSettings)PauseSettingsInstruction2.Clone();
            return clone;
        }

        protected override void SaveTypeSettings(XmlElement typeNode)
        {
            Write(typeNode, "StartPressure", StartPressure);
            Write(typeNode, "StopPressure", StopPressure);
            Write(typeNode, "PumpSpeed", PumpSpeed);
            Write(typeNode, "NormativeBoxVisable", NormativeBoxVisable);
            // The key keeps the property's spelling, and LoadTypeSettings reads the same string,
            // so changing one side alone stops the value from loading.
            Write(typeNode, "NormativeBoxMinPRessure", NormativeBoxMinPRessure);
            Write(typeNode, "NormativeBoxMaxPressure", NormativeBoxMaxPressure);
            Write(typeNode, "NormativeBoxMinVolume", NormativeBoxMinVolume);
            Write(typeNode, "NormativeBoxMaxVolume", NormativeBoxMaxVolume);
            PauseSettingsInstruction1.SaveValues(XmlHelper.AddElement(typeNode, "PauseSettingsInstruction1"));
            PauseSettingsInstruction2.SaveValues(XmlHelper.AddElement(typeNode, "PauseSettingsInstruction2"));
        }

        protected override void LoadTypeSettings(XmlElement typeNode)
        {
            StartPressure = XmlHelper.ReadValue(typeNode, "StartPressure", StartPressure);
            StopPressure = XmlHelper.ReadValue(typeNode, "StopPressure", StopPressure);
            PumpSpeed = XmlHelper.ReadValue(typeNode, "PumpSpeed", PumpSpeed);
            NormativeBoxVisable = XmlHelper.ReadValue(typeNode, "NormativeBoxVisable", NormativeBoxVisable);
            NormativeBoxMinPRessure = XmlHelper.ReadValue(typeNode, "NormativeBoxMinPRessure", NormativeBoxMinPRessure);
            NormativeBoxMaxPressure = XmlHelper.ReadValue(typeNode, "NormativeBoxMaxPressure", NormativeBoxMaxPressure);
            NormativeBoxMinVolume = XmlHelper.ReadValue(typeNode, "NormativeBoxMinVolume", NormativeBoxMinVolume);
            NormativeBoxMaxVolume = XmlHelper.ReadValue(typeNode, "NormativeBoxMaxVolume", NormativeBoxMaxVolume);
            // LoadValues skips a null node, so a missing instruction element leaves that
            // instruction's current values.
            PauseSettingsInstruction1.LoadValues(XmlHelper.SelectSingleNode(typeNode, "PauseSettingsInstruction1"));
            PauseSettingsInstruction2.LoadValues(XmlHelper.SelectSingleNode(typeNode, "PauseSettingsInstruction2"));
        }
    }
}
