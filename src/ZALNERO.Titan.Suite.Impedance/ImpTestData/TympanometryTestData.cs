/*
 * Holds a tympanometry test's data and the four curve-visibility choices of its screen (Y, B, G
 * and compensated). The flags are written next to the base data on save and read back on load. The
 * constructor and LoadData share the same defaults, with Y and compensated on and B and G off, so
 * a new test and a file that lacks these flags look the same.
 */
using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// The tympanograms of a tympanometry test, one line per run and ear, and which curves the
    /// screen shows (admittance Y, susceptance B, conductance G, compensated).
    /// </summary>
    public class TympanometryTestData : TestData
    {
        public TympanometryTestData()
            : base(TestType.Tympanometry)
        {
            ShowY = true;
            ShowCompensated = true;
        }

        public bool ShowY { get; set; }
        public bool ShowB { get; set; }
        public bool ShowG { get; set; }
        public bool ShowCompensated { get; set; }

        protected override void SaveData(XmlElement recorded)
        {
            TestSettings.Write(recorded, "ShowY", ShowY);
            TestSettings.Write(recorded, "ShowB", ShowB);
            TestSettings.Write(recorded, "ShowG", ShowG);
            TestSettings.Write(recorded, "ShowCompensated", ShowCompensated);
            // The flags go in before the base data into the same element, and LoadData reads them
            // back by name.
            base.SaveData(recorded);
        }

        protected override void LoadData(XmlElement recorded)
        {
            // A missing value falls back to the constructor's default: for example, a file without
            // "ShowB" loads with B hidden.
            ShowY = XmlHelper.ReadValue(recorded, "ShowY", true);
            ShowB = XmlHelper.ReadValue(recorded, "ShowB", false);
            ShowG = XmlHelper.ReadValue(recorded, "ShowG", false);
            ShowCompensated = XmlHelper.ReadValue(recorded, "ShowCompensated", true);
            base.LoadData(recorded);
        }
    }
}
