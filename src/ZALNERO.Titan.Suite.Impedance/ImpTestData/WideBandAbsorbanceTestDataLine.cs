/*
 * Wraps one wide band absorbance run of an ear: a WBAResultData, the ear side stored in the base
 * class field, and a selection flag that defaults to not selected. Save writes the base data and
 * the flag, then the result under a child "WBA" element. Load starts from a fresh result and fills
 * it only when that element exists.
 */
using System.Xml;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// One wide band absorbance run of an ear. Of an ear's runs, the selected one is shown.
    /// </summary>
    public class WideBandAbsorbanceTestDataLine : TestDataLine
    {
        private WBAResultData wbaResultData = new WBAResultData();
        private bool isSelected;

        public WBAResultData WBAResultData
        {
            get { return wbaResultData; }
        }

        public EarSide EarSide
        {
            get { return earSide; }
            set { earSide = value; }
        }

        public bool IsSelected()
        {
            return isSelected;
        }

        public void Select()
        {
            isSelected = true;
        }

        public void Deselect()
        {
            isSelected = false;
        }

        public override bool HasData()
        {
            // A line counts as holding data only while its result has at least one entry in the
            // base Count.
            return wbaResultData.Count > 0;
        }

        public override void ClearData()
        {
            base.ClearData();
            // This replaces the result object rather than clearing it, so a reference taken
            // earlier from WBAResultData keeps the old data.
            wbaResultData = new WBAResultData();
        }

        public override TestDataLine Clone()
        {
            WideBandAbsorbanceTestDataLine clone = (WideBandAbsorbanceTestDataLine)base.Clone();
            // Gives the clone its own copy of the result, made by an XML round trip, so the two
            // lines never share one WBAResultData.
            clone.wbaResultData = wbaResultData.Clone();
            return clone;
        }

        public override void SaveToXML(XmlElement measured)
        {
            base.SaveToXML(measured);
            TestSettings.Write(measured, "IsSelected", isSelected);
            wbaResultData.SaveToXML(XmlHelper.AddElement(measured, "WBA"));
        }

        public override void LoadFromXML(XmlElement measured)
        {
            base.LoadFromXML(measured);
            isSelected = XmlHelper.ReadValue(measured, "IsSelected", false);
            // A new result comes first, so a file without a "WBA" element loads as an empty run
            // instead of keeping earlier data.
            wbaResultData = new WBAResultData();
            XmlElement wba = XmlHelper.SelectSingleNode(measured, "WBA");
            if (wba != null)
                wbaResultData.LoadFromXML(wba);
        }
    }
}
