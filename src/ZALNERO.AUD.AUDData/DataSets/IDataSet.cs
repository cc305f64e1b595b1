/*
 * Contract for data sets that announce changes and can drop all their subscribers.
 */
namespace ZALNERO.AUD.AUDData.DataSets
{
    internal interface IDataSet
    {
        event DataSetChangedDelegate DataSetChanged;

        void ResetEvents();
    }
}
