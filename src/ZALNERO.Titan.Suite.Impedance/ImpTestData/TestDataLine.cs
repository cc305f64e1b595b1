using System.Xml;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// One measured curve of a test for one ear. In XML a line is a Measured element holding its
    /// ear side, its values and its curve.
    /// </summary>
    public class TestDataLine
    {
        public EarSide earSide = EarSide.Undefined;

        private ResultData resultData = new ResultData();

        public ResultData ResultData
        {
            get { return resultData; }
        }

        /// <summary>
        /// True when the line holds measured points.
        /// </summary>
        public virtual bool HasData()
        {
            return resultData.Count > 0;
        }

        /// <summary>
        /// Removes the measured values, keeping the line's set-up (ear, stimulus ...).
        /// </summary>
        public virtual void ClearData()
        {
            resultData.ClearResultData();
        }

        public virtual TestDataLine Clone()
        {
            TestDataLine clone = (TestDataLine)MemberwiseClone();
            clone.resultData = resultData.Clone();
            return clone;
        }

        public virtual void SaveToXML(XmlElement measured)
        {
            XmlHelper.AddElement(measured, "EarSide", earSide.ToString());
            resultData.SaveToXML(measured);
        }

        public virtual void LoadFromXML(XmlElement measured)
        {
            earSide = XmlHelper.ReadValue(measured, "EarSide", EarSide.Undefined);
            resultData.LoadFromXML(measured);
        }
    }
}
