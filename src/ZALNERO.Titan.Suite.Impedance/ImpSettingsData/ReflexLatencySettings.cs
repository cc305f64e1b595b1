/*
 * Extends the shared reflex settings with the options of a latency test, saving and loading them
 * after the base values. It has the decay options except TestDuration, and a new instance holds
 * one contralateral 1 kHz row from 80 to 110 dB, which a loaded SubReflexSettingsList element
 * replaces.
 */
using System.Collections.Generic;
using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// Settings of a reflex latency test.
    /// </summary>
    public class ReflexLatencySettings : ReflexSettings
    {
        public ReflexLatencySettings()
        {
            // Sets the inherited testtype field; the row below goes into the list the base class
            // created empty.
            testtype = TestType.ReflexLatency;
            // The starting contralateral maximum for 1 kHz in StimulusDictionary is 120, so
            // StopLevel 110 is within range.
            SubReflexSettingsList.Add(new SubReflexSettings { Output = Output.Contra, Stimulus = Stimulus.Hz1000, StartLevel = 80, StopLevel = 110 });
        }

        public bool ManualIntensitySelection { get; set; } = false;

        /// <summary>
        /// Level (dB) from which the user is warned before a stimulus is played; 0 is off.
        /// </summary>
        public int ShowWarningLevel { get; set; } = 0;

        public bool AGC { get; set; } = false;

        public bool NoPressureCompensation { get; set; } = false;

        public bool DisplayPositive { get; set; } = false;

        public bool DisplayAs_0_15 { get; set; } = false;

        protected override void SaveTypeSettings(XmlElement typeNode)
        {
            // Base values and rows are written first; the names below must match those
            // LoadTypeSettings reads.
            base.SaveTypeSettings(typeNode);
            Write(typeNode, "ManualIntensitySelection", ManualIntensitySelection);
            Write(typeNode, "ShowWarningLevel", ShowWarningLevel);
            Write(typeNode, "AGC", AGC);
            Write(typeNode, "NoPressureCompensation", NoPressureCompensation);
            Write(typeNode, "DisplayPositive", DisplayPositive);
            Write(typeNode, "DisplayAs_0_15", DisplayAs_0_15);
        }

        protected override void LoadTypeSettings(XmlElement typeNode)
        {
            // Loading follows the same order as saving: base values and rows, then the latency
            // values.
            base.LoadTypeSettings(typeNode);
            ManualIntensitySelection = XmlHelper.ReadValue(typeNode, "ManualIntensitySelection", ManualIntensitySelection);
            ShowWarningLevel = XmlHelper.ReadValue(typeNode, "ShowWarningLevel", ShowWarningLevel);
            AGC = XmlHelper.ReadValue(typeNode, "AGC", AGC);
            NoPressureCompensation = XmlHelper.ReadValue(typeNode, "NoPressureCompensation", NoPressureCompensation);
            DisplayPositive = XmlHelper.ReadValue(typeNode, "DisplayPositive", DisplayPositive);
            DisplayAs_0_15 = XmlHelper.ReadValue(typeNode, "DisplayAs_0_15", DisplayAs_0_15);
        }
    }
}
