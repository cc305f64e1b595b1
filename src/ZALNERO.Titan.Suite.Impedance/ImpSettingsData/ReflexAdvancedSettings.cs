/*
 * Holds the advanced options of a reflex threshold or growth test and moves them to and from XML,
 * one named child value per property. StandardReflexSettings keeps one instance, saves it under
 * its own ReflexAdvancedSettings element, loads it back from there and copies it in its Clone.
 * SaveToXML and LoadFromXML use the same thirteen names in the same order, so a property added,
 * removed or renamed must be changed in both.
 */
using System.Collections.Generic;
using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// Advanced settings of a reflex threshold or growth test.
    /// </summary>
    public class ReflexAdvancedSettings
    {
        /// <summary>
        /// The initializers below are the values of a new instance; StandardReflexSettings creates
        /// one in its own initializer, so a new test starts from them.
        /// </summary>
        public ProbeToneFrequency ProbeToneFrequency { get; set; } = ProbeToneFrequency.F226;

        /// <summary>
        /// Automatic gain control of the device.
        /// </summary>
        public bool AGC { get; set; } = false;

        public bool CompensateforGeneralDrifting { get; set; } = true;

        public bool NoPressureCompensation { get; set; } = false;

        public bool PumpActiveBetweenReflexes { get; set; } = false;

        public bool UseIntegrationInReflexDetection { get; set; } = true;

        public int SmoothingIndex { get; set; } = 0;

        /// <summary>
        /// Added to the peak pressure of the tympanogram to get the test pressure (daPa).
        /// </summary>
        public int PeakPressureOffset { get; set; } = 0;

        public bool DisplayAsGraph { get; set; } = true;

        /// <summary>
        /// Shows the reflex axis from 0 to 0.15 ml.
        /// </summary>
        public bool DisplayAs_0_15 { get; set; } = false;

        public bool DisplayPositive { get; set; } = false;

        public bool ShowMeanNumberOnGraph { get; set; } = false;

        public bool IndividualReflexSelection { get; set; } = false;

        /// <summary>
        /// MemberwiseClone gives a shallow copy: the bool and int properties are copied by value,
        /// but any reference-type property added to this class would be shared between original and
        /// clone unless it is copied here.
        /// </summary>
        public ReflexAdvancedSettings Clone()
        {
            ReflexAdvancedSettings clone = (ReflexAdvancedSettings)MemberwiseClone();
            return clone;
        }

        /// <summary>
        /// Writes each property into typeNode, which StandardReflexSettings has just added as its
        /// ReflexAdvancedSettings child.
        /// </summary>
        public void SaveToXML(XmlElement typeNode)
        {
            TestSettings.Write(typeNode, "ProbeToneFrequency", ProbeToneFrequency);
            TestSettings.Write(typeNode, "AGC", AGC);
            TestSettings.Write(typeNode, "CompensateforGeneralDrifting", CompensateforGeneralDrifting);
            TestSettings.Write(typeNode, "NoPressureCompensation", NoPressureCompensation);
            TestSettings.Write(typeNode, "PumpActiveBetweenReflexes", PumpActiveBetweenReflexes);
            TestSettings.Write(typeNode, "UseIntegrationInReflexDetection", UseIntegrationInReflexDetection);
            TestSettings.Write(typeNode, "SmoothingIndex", SmoothingIndex);
            TestSettings.Write(typeNode, "PeakPressureOffset", PeakPressureOffset);
            TestSettings.Write(typeNode, "DisplayAsGraph", DisplayAsGraph);
            TestSettings.Write(typeNode, "DisplayAs_0_15", DisplayAs_0_15);
            TestSettings.Write(typeNode, "DisplayPositive", DisplayPositive);
            TestSettings.Write(typeNode, "ShowMeanNumberOnGraph", ShowMeanNumberOnGraph);
            TestSettings.Write(typeNode, "IndividualReflexSelection", IndividualReflexSelection);
        }

        public void LoadFromXML(XmlElement typeNode)
        {
            // StandardReflexSettings passes the result of SelectSingleNode, which is null when the
            // saved settings have no ReflexAdvancedSettings element; every property then keeps its
            // current value.
            if (typeNode == null)
                return;
            // Each ReadValue call gets the property's current value as its third argument, so on a
            // freshly built object the initializers above are what is passed.
            ProbeToneFrequency = XmlHelper.ReadValue(typeNode, "ProbeToneFrequency", ProbeToneFrequency);
            AGC = XmlHelper.ReadValue(typeNode, "AGC", AGC);
            CompensateforGeneralDrifting = XmlHelper.ReadValue(typeNode, "CompensateforGeneralDrifting", CompensateforGeneralDrifting);
            NoPressureCompensation = XmlHelper.ReadValue(typeNode, "NoPressureCompensation", NoPressureCompensation);
            PumpActiveBetweenReflexes = XmlHelper.ReadValue(typeNode, "PumpActiveBetweenReflexes", PumpActiveBetweenReflexes);
            UseIntegrationInReflexDetection = XmlHelper.ReadValue(typeNode, "UseIntegrationInReflexDetection", UseIntegrationInReflexDetection);
            SmoothingIndex = XmlHelper.ReadValue(typeNode, "SmoothingIndex", SmoothingIndex);
            PeakPressureOffset = XmlHelper.ReadValue(typeNode, "PeakPressureOffset", PeakPressureOffset);
            DisplayAsGraph = XmlHelper.ReadValue(typeNode, "DisplayAsGraph", DisplayAsGraph);
            DisplayAs_0_15 = XmlHelper.ReadValue(typeNode, "DisplayAs_0_15", DisplayAs_0_15);
            DisplayPositive = XmlHelper.ReadValue(typeNode, "DisplayPositive", DisplayPositive);
            ShowMeanNumberOnGraph = XmlHelper.ReadValue(typeNode, "ShowMeanNumberOnGraph", ShowMeanNumberOnGraph);
            IndividualReflexSelection = XmlHelper.ReadValue(typeNode, "IndividualReflexSelection", IndividualReflexSelection);
        }
    }
}
