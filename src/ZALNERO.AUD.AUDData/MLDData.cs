/*
 * Holds one MLD measurement: a frequency and three masked thresholds, each double.MinValue until
 * measured or after deletion. The property setters, DeleteThreshold and ClearMeasurementData raise
 * DataChanged so observers can refresh. LoadData and SaveData convert the same four values to and
 * from an MLD element whose children are Frequency, S_0_Threshold, S_PI_Threshold and
 * N_PI_Threshold. Clone makes a shallow copy that keeps the subscribers, and CloneAsWritable also
 * clears the read-only flag on that copy.
 */
using System;
using System.Xml;
using ZALNERO.AUD.AUDCommon.Enums;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.XmlTools;

namespace ZALNERO.AUD.AUDData
{
    public class MLDData : TestData, ICloneable
    {
        private int frequency;
        private double s0 = double.MinValue;
        private double sPi = double.MinValue;
        private double nPi = double.MinValue;

        public MLDData(bool readOnly) : base(readOnly)
        {
        }

        public MLDData(int freq, bool readOnly) : base(readOnly)
        {
            frequency = freq;
        }

        public int Frequency
        {
            get => frequency;
            set
            {
                // Assigning the current value returns early, so a no-op write raises no
                // DataChanged; each threshold setter uses the same guard.
                if (frequency == value)
                {
                    return;
                }
                frequency = value;
                if (DataChanged != null) DataChanged(this);
            }
        }

        public double S0Threshold
        {
            get => s0;
            set
            {
                if (s0 == value)
                {
                    return;
                }
                s0 = value;
                if (DataChanged != null) DataChanged(this);
            }
        }

        public double SPiThreshold
        {
            get => sPi;
            set
            {
                if (sPi == value)
                {
                    return;
                }
                sPi = value;
                if (DataChanged != null) DataChanged(this);
            }
        }

        public double NPiThreshold
        {
            get => nPi;
            set
            {
                if (nPi == value)
                {
                    return;
                }
                nPi = value;
                if (DataChanged != null) DataChanged(this);
            }
        }

        public void DeleteThreshold(MLDSignal signal)
        {
            // Each signal clears one threshold: S0_N0 clears S0Threshold, S0_Npi clears
            // NPiThreshold and Spi_N0 clears SPiThreshold. The fields are written directly, so the
            // setters' change check is bypassed.
            switch (signal)
            {
                case MLDSignal.S0_N0:
                    s0 = double.MinValue;
                    break;
                case MLDSignal.S0_Npi:
                    nPi = double.MinValue;
                    break;
                case MLDSignal.Spi_N0:
                    sPi = double.MinValue;
                    break;
            }
            // Raised even when the signal matches no case or the threshold was already absent.
            if (DataChanged != null) DataChanged(this);
        }
        public override TestType TestType => TestType.MLD;

        public void ClearMeasurementData()
        {
            s0 = double.MinValue;
            sPi = double.MinValue;
            nPi = double.MinValue;
            if (DataChanged != null) DataChanged(this);
        }

        public override void LoadData(XmlElement measuredDataElement)
        {
            // Frequency is assigned to the field, so loading it raises no event. Each threshold
            // goes through its setter and raises DataChanged once for every value that differs
            // from the current one, so one load raises it up to three times.
            frequency = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(measuredDataElement, "MLD/Frequency").InnerText);
            S0Threshold = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "MLD/S_0_Threshold").InnerText);
            SPiThreshold = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "MLD/S_PI_Threshold").InnerText);
            NPiThreshold = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "MLD/N_PI_Threshold").InnerText);
        }

        public override XmlElement SaveData(XmlElement measuredElement)
        {
            XmlElement root = XmlHelper.AddElement(measuredElement, "MLD");
            XmlHelper.AddElement(root, "Frequency", Frequency.ToString());
            XmlHelper.AddElement(root, "S_0_Threshold", XmlConvert.ToString(S0Threshold));
            XmlHelper.AddElement(root, "S_PI_Threshold", XmlConvert.ToString(SPiThreshold));
            XmlHelper.AddElement(root, "N_PI_Threshold", XmlConvert.ToString(NPiThreshold));
            return root;
        }

        public event MldDataChangedDelegate DataChanged;
        internal void ResetEvent()
        {
            DataChanged = null;
        }
        public object Clone()
        {
            // MemberwiseClone also copies the DataChanged delegate field, so the clone notifies
            // the same subscribers until ResetEvent is called on it.
            return MemberwiseClone() as MLDData;
        }

        internal MLDData CloneAsWritable()
        {
            MLDData m = (MLDData)Clone();
            // Only the copy becomes writable; the original keeps its read-only flag.
            m.readOnly = false;
            return m;
        }
    }
}
