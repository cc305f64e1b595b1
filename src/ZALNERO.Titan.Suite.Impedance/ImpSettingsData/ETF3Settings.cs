using System.Collections.Generic;
using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// Settings of the Eustachian tube function test for a patulous tube: the impedance is recorded for
    /// TestDuration seconds while the client breathes.
    /// </summary>
    public class ETF3Settings : TestSettings
    {
        public ETF3Settings()
        {
            testtype = TestType.Etf3;
        }

        /// <summary>
        /// Duration of the test (s).
        /// </summary>
        public int TestDuration { get; set; } = 30;

        public PauseSettings PauseSettings { get; set; } = new PauseSettings();

        public override TestSettings Clone()
        {
            ETF3Settings clone = (ETF3Settings)base.Clone();
            clone.PauseSettings = (PauseSettings)PauseSettings.Clone();
            return clone;
        }

        protected override void SaveTypeSettings(XmlElement typeNode)
        {
            Write(typeNode, "TestDuration", TestDuration);
            PauseSettings.SaveValues(XmlHelper.AddElement(typeNode, "PauseSettings"));
        }

        protected override void LoadTypeSettings(XmlElement typeNode)
        {
            TestDuration = XmlHelper.ReadValue(typeNode, "TestDuration", TestDuration);
            PauseSettings.LoadValues(XmlHelper.SelectSingleNode(typeNode, "PauseSettings"));
        }
    }
}
