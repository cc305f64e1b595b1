using System.Collections.Generic;
using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// Settings of the Eustachian tube function test for a perforated eardrum: the pressure rises to
    /// StartPressure (daPa) and is watched for TestDuration seconds while the client swallows.
    /// </summary>
    public class ETF2Settings : TestSettings
    {
        public ETF2Settings()
        {
            testtype = TestType.Etf2;
        }

        public int StartPressure { get; set; } = 300;

        /// <summary>
        /// Duration of the test (s).
        /// </summary>
        public int TestDuration { get; set; } = 60;

        public PauseSettings PauseSettings { get; set; } = new PauseSettings();

        public override TestSettings Clone()
        {
            ETF2Settings clone = (ETF2Settings)base.Clone();
            clone.PauseSettings = (PauseSettings)PauseSettings.Clone();
            return clone;
        }

        protected override void SaveTypeSettings(XmlElement typeNode)
        {
            Write(typeNode, "StartPressure", StartPressure);
            Write(typeNode, "TestDuration", TestDuration);
            PauseSettings.SaveValues(XmlHelper.AddElement(typeNode, "PauseSettings"));
        }

        protected override void LoadTypeSettings(XmlElement typeNode)
        {
            StartPressure = XmlHelper.ReadValue(typeNode, "StartPressure", StartPressure);
            TestDuration = XmlHelper.ReadValue(typeNode, "TestDuration", TestDuration);
            PauseSettings.LoadValues(XmlHelper.SelectSingleNode(typeNode, "PauseSettings"));
        }
    }
}
