/*
 * Holds tone decay results keyed by frequency, with a left and a right value per frequency.
 * AddValueType creates or updates the entry for a frequency and then raises both change events.
 * GetList returns the entries sorted by frequency. ResetEvents clears every subscriber of both
 * events.
 */
namespace ZALNERO.AUD.AUDData
{
    using ZALNERO.AUD.AUDData.DataSets;
    using ZenveNo.AudiogramSuiteAndModuleInterface;
    using ZenveNo.GeneralSuiteAndModuleInterface;
    using System.Collections.Generic;
    using System.Linq;
    
    public class ToneDecayData : TestData, IDataSet
    {
        /// <summary>
        /// Keyed by the double frequency, while each point stores it truncated to int. Keys 1000.5
        /// and 1000 therefore give two entries that both report frequency 1000.
        /// </summary>
        private Dictionary<double, ToneDecayPoint> dataList;

        public event ToneDecayDataChangedDelegate ToneDecayDataChanged;

        public event DataSetChangedDelegate DataSetChanged;


        public ToneDecayData(bool ReadOnly)
            : base(ReadOnly)
        {
            this.dataList = new Dictionary<double, ToneDecayPoint>();
        }
        public void ResetEvents()
        {
            this.ToneDecayDataChanged = null;
            this.DataSetChanged = null;
        }

        public void AddValueType(double Frequency, EarSide Earside, int Value)
        {
            if (!this.dataList.ContainsKey(Frequency))
            {
                this.dataList.Add(Frequency, new ToneDecayPoint());
            }
            this.dataList[Frequency].Frequency = (int)Frequency;
            // An ear side other than Left or Right updates neither value. The events below are
            // still raised.
            if (Earside == EarSide.Left)
            {
                this.dataList[Frequency].Left = Value;
            }
            if (Earside == EarSide.Right)
            {
                this.dataList[Frequency].Right = Value;
            }
            // Both events fire on every call, even when the value did not change.
            if (this.ToneDecayDataChanged != null)
            {
                this.ToneDecayDataChanged(this);
            }
            if (this.DataSetChanged != null)
            {
                this.DataSetChanged();
            }
        }

        public List<ToneDecayPoint> GetList()
        {
            List<ToneDecayPoint> list = new List<ToneDecayPoint>();
            foreach (KeyValuePair<double, ToneDecayPoint> current in this.dataList)
            {
                list.Add(current.Value);
            }
            // Sorts by the int frequency of each point, because dictionary order is not defined.
            list = list.OrderBy(q => q.Frequency).ToList();
            return list;
        }

        public override TestType TestType
        {
            get { return TestType.ToneDecay; }
        }
    }
}
