/*
 * Holds HoertechOldenburgerData entries in an observable list and raises DataSetChanged whenever
 * that list changes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace ZALNERO.AUD.AUDData.DataSets
{
    public class HoertechOldenburgerDataSet : IDataSet
    {
        public HoertechOldenburgerDataSet()
        {
            // The setter is private and the handler is attached once here, so replacing the list
            // would silently stop change notifications.
            DataSet = new ObservableCollection<HoertechOldenburgerData>();
            (DataSet as ObservableCollection<HoertechOldenburgerData>).CollectionChanged += OnCollectionChanged;
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            if (DataSetChanged != null)
            {
                DataSetChanged();
            }
        }

        public IList<HoertechOldenburgerData> DataSet { get; private set; }

        public event DataSetChangedDelegate DataSetChanged;

        /// <summary>
        /// This does nothing here, so DataSetChanged subscribers stay attached.
        /// </summary>
        public void ResetEvents()
        {   }

    }

}
