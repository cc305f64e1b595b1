/*
 * Delegate signatures for change notifications raised by the data sets. The Added and Removed
 * pairs pass the set that changed and the item involved, so one handler can serve several sets.
 * The CPT and PTA delegates pass an ear side and the new value. DataSetChangedDelegate carries no
 * arguments, so a handler has to query the set again itself.
 */
namespace ZALNERO.AUD.AUDData.DataSets
{
    using ZenveNo.GeneralSuiteAndModuleInterface;

    public delegate void CPTChangedDelegate(EarSide earSide, double cptValue);
    public delegate void DataSetChangedDelegate();
    public delegate void MldDataAddedDelegate(MldDataSet sender, MLDData toneData);
    public delegate void MldDataRemovedDelegate(MldDataSet sender, MLDData toneData);
    
    public delegate void PTAChangedDelegate(EarSide earSide, double ptaValue);
    public delegate void QuickSinDataAddedDelegate(QuickSinDataSet sender, QuickSinData quickSinData);
    public delegate void QuickSinDataRemoveDelegate(QuickSinDataSet sender, QuickSinData quickSinData);
    public delegate void SisiDataAddedDelegate(SisiDataSet sender, SisiData sisiData);
    public delegate void SisiDataRemovedDelegate(SisiDataSet sender, SisiData sisiData);
    /// <summary>
    /// Unlike the Added and Removed pairs, this signature reports a changed result on an existing
    /// item rather than a change in the set's contents.
    /// </summary>
    public delegate void SisiResultChangedDelegate(SisiDataSet sender, SisiData sisiData);
    public delegate void SpeechDataAddedDelegate(SpeechDataSet sender, SpeechData toneData);
    public delegate void SpeechDataRemovedDelegate(SpeechDataSet sender, SpeechData toneData);
    public delegate void ToneDataAddedDelegate(ToneDataSet sender, ToneData toneData);
    public delegate void ToneDataRemovedDelegate(ToneDataSet sender, ToneData toneData);
    public delegate void WeberDataAddedDelegate(WeberDataSet sender, WeberData weberData);
    public delegate void WeberDataRemovedDelegate(WeberDataSet sender, WeberData weberData);
}
