/*
 * Delegate signatures and change-kind enums used to report edits inside single measurements. The
 * ToneData, SpeechData and WeberData delegates pass the sender, what kind of change happened and
 * the point it concerns, so a handler can update a single entry instead of rebuilding everything.
 * The other delegates pass only the new values or the item that was added or updated.
 */
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.AUD.AUDData
{
    public delegate void DataChangedDelegate();
    public delegate void MldDataChangedDelegate(MLDData mldData);
    public delegate void QuickSinTrackAddedDeledgate(QuickSinTrack quickSinTrack);
    public delegate void SentenceAddedDelegate(QuickSinSentence sentence);
    public delegate void SentenceUpdatedDelgate(QuickSinSentence sentence);
    public delegate void SnrChangedDelegate(double snr, double snrAided);
    public enum SpeechDataChangeType
    {
        Added,
        Changed,
        Removed
    }
    public delegate void SpeechDataChangedDelegate(SpeechData sender, SpeechDataChangeType changeType, SpeechPoint speechPoint);
    public delegate void SpeechWordAddedDelegate(SpeechPoint sender, SpeechWord speechWord);
    public delegate void SpeechWordScoreChangedDelegate(SpeechPoint sender, SpeechWord speechWord);
    public delegate void SrtChangedDelegate(SpeechData sender, double srt);
    public enum ToneDataChangeType
    {
        Added,
        Changed,
        Removed,
        Earside
    }
    /// <summary>
    /// The Earside member of ToneDataChangeType lets this delegate also report a change of ear, not
    /// only a change to one point.
    /// </summary>
    public delegate void ToneDataChangedDelegate(ToneData sender, ToneDataChangeType changeType, TonePoint tonePoint);
    public delegate void ToneDecayDataChangedDelegate(ToneDecayData toneDecayData);
    public delegate void TotalChangedDelegate(int total, int totalAided);
    public enum WeberDataChangeType
    {
        Added,
        Changed,
        Removed,
        Earside
    }
    /// <summary>
    /// WeberData in this document raises this delegate only with Changed (from AddThreshold) and
    /// Removed, never with Added or Earside.
    /// </summary>
    public delegate void WeberDataChangedDelegate(WeberData sender, WeberDataChangeType weberDataChangeType, WeberPoint weberPoint);
}
