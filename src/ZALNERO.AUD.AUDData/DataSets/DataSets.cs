/*
 * Four list types for QuickSIN, MLD, Weber and speech results each extend List<T> with events. Add
 * and the removal methods notify subscribers through added or removed events and a DataSetChanged
 * event. Each set also subscribes to its items' own change events, so a change inside an item is
 * passed on as DataSetChanged. Every event is a private field-like event behind a public
 * add/remove accessor, which lets the set raise it and set it to null in ResetEvents. RestoreData
 * appends another set's items through Add, calling each item's ResetEvent first. List<T> members
 * that are not redeclared here, such as Insert, Clear or RemoveAt, raise no events.
 */
using System.Collections.Generic;
using System.Linq;
using ZALNERO.AUD.AUDCommon.Enums;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.AUD.AUDData.DataSets
{
    public class QuickSinDataSet : List<QuickSinData>, IDataSet
    {
        private event QuickSinDataAddedDelegate QuickSinDataAddedEvent;
        private event DataSetChangedDelegate DataSetChangedEvent;

        public event QuickSinDataAddedDelegate QuickSinDataAdded
        {
            add => QuickSinDataAddedEvent += value;
            remove => QuickSinDataAddedEvent -= value;
        }

        public event DataSetChangedDelegate DataSetChanged
        {
            add => DataSetChangedEvent += value;
            remove => DataSetChangedEvent -= value;
        }
        /// <summary>
        /// This hides List&lt;T&gt;.Add, so only calls made through a QuickSinDataSet reference
        /// subscribe the item and raise QuickSinDataAdded; it never raises DataSetChanged.
        /// </summary>
        public void Add(QuickSinData quickSinData)
        {
            // The subscription is made before the item enters the list; an item added twice gets
            // the handler twice and so raises DataSetChanged twice for each SNR change.
            quickSinData.SnrChanged += QuickSinDataSnrChanged;
            base.Add(quickSinData);
            if (QuickSinDataAddedEvent != null)
            {
                QuickSinDataAddedEvent(this, quickSinData);
            }
        }

        /// <summary>
        /// Passes an item's SNR change on as DataSetChanged, except when the new snr equals
        /// int.MinValue, which returns without notifying; snrAided is not examined.
        /// </summary>
        private void QuickSinDataSnrChanged(double snr,double snrAided)
        {
            if (snr == int.MinValue)
            {
                return;
            }
            if (DataSetChangedEvent != null)
            {
                DataSetChangedEvent();
            }
        }

        /// <summary>
        /// Appends every item of data through Add, calling each item's ResetEvent before Add
        /// subscribes this set to it; QuickSinDataAdded fires once per item, in list order.
        /// </summary>
        public void RestoreData(QuickSinDataSet data)
        {
            for (var i = 0; i < data.Count; i++)
            {
                data[i].ResetEvent();
                Add(data[i]);
            }
        }

        /// <summary>
        /// Calls ResetEvent on every item and clears QuickSinDataAdded subscribers; DataSetChanged
        /// subscribers are kept.
        /// </summary>
        public void ResetEvents()
        {
            foreach (var quickSinData in this)
            {
                quickSinData.ResetEvent();
            }
            QuickSinDataAddedEvent = null;
        }
    }

    public class MldDataSet : List<MLDData>, IDataSet
    {
        private event MldDataRemovedDelegate MldDataRemovedEvent;
        private event MldDataAddedDelegate MldDataAddedEvent;
        private event DataSetChangedDelegate DataSetChangedEvent;

        public event MldDataRemovedDelegate MldDataRemoved
        {
            add => MldDataRemovedEvent += value;
            remove => MldDataRemovedEvent -= value;
        }

        public event MldDataAddedDelegate MldDataAdded
        {
            add => MldDataAddedEvent += value;
            remove => MldDataAddedEvent -= value;
        }

        public event DataSetChangedDelegate DataSetChanged
        {
            add => DataSetChangedEvent += value;
            remove => DataSetChangedEvent -= value;
        }

        /// <summary>
        /// Order matters here: MldDataAdded handlers run before the set subscribes to the item's
        /// DataChanged, and DataSetChanged is raised last.
        /// </summary>
        public void Add(MLDData mldData)
        {
            base.Add(mldData);
            if (MldDataAddedEvent != null)
            {
                MldDataAddedEvent(this, mldData);
            }
            mldData.DataChanged += MLDDataDataChanged;
            if (DataSetChangedEvent != null)
            {
                DataSetChangedEvent();
            }
        }

        /// <summary>
        /// Every item change becomes one parameterless DataSetChanged; the item argument is not
        /// passed on.
        /// </summary>
        private void MLDDataDataChanged(MLDData mldData)
        {
            if (DataSetChangedEvent != null)
            {
                DataSetChangedEvent();
            }
        }

        /// <summary>
        /// Removes only the first item whose Frequency equals frequency and raises MldDataRemoved
        /// for it. DataSetChanged fires whether or not a match was found, and the return value
        /// tells which case occurred. With items at 500 and 1000, RemoveCurve(1000) removes the
        /// 1000 item and returns true, while RemoveCurve(250) changes nothing and returns false.
        /// </summary>
        public bool RemoveCurve(int frequency)
        {
            var mldData = this.FirstOrDefault(n => n.Frequency == frequency);
            if (mldData != null)
            {
                Remove(mldData);
                if (MldDataRemovedEvent != null)
                {
                    MldDataRemovedEvent(this, mldData);
                }
                if (DataSetChangedEvent != null)
                {
                    DataSetChangedEvent();
                }
                return true;
            }
            if (DataSetChangedEvent != null)
            {
                DataSetChangedEvent();
            }
            return false;
        }

        /// <summary>
        /// Each appended item raises MldDataAdded and then DataSetChanged, because both come from
        /// Add.
        /// </summary>
        public void RestoreData(MldDataSet data)
        {
            for (var i = 0; i < data.Count; i++)
            {
                data[i].ResetEvent();
                Add(data[i]);
            }
        }

        /// <summary>
        /// Keeps the item and has the first item at frequency delete the threshold for mldSignal;
        /// as in RemoveCurve, DataSetChanged fires on both paths.
        /// </summary>
        public bool RemoveThreshold(int frequency,MLDSignal mldSignal)
        {
            var mldData = this.FirstOrDefault(n => n.Frequency == frequency);
            if (mldData != null)
            {
                mldData.DeleteThreshold(mldSignal);
                if (DataSetChangedEvent != null)
                {
                    DataSetChangedEvent();
                }
                return true;
            }
            if (DataSetChangedEvent != null)
            {
                DataSetChangedEvent();
            }
            return false;
        }

        /// <summary>
        /// Clears the added and removed subscribers and calls ResetEvent on each item;
        /// DataSetChanged subscribers remain.
        /// </summary>
        public void ResetEvents()
        {
            foreach (var mldData in this)
            {
                mldData.ResetEvent();
            }
            MldDataRemovedEvent = null;
            MldDataAddedEvent = null;
        }
    }

    public class WeberDataSet : List<WeberData>, IDataSet
    {
        private event WeberDataRemovedDelegate WeberDataRemovedEvent;
        private event WeberDataAddedDelegate WeberDataAddedEvent;
        private event DataSetChangedDelegate DataSetChangedEvent;

        public event WeberDataRemovedDelegate WeberDataRemoved
        {
            add => WeberDataRemovedEvent += value;
            remove => WeberDataRemovedEvent -= value;
        }

        public event WeberDataAddedDelegate WeberDataAdded
        {
            add => WeberDataAddedEvent += value;
            remove => WeberDataAddedEvent -= value;
        }

        public event DataSetChangedDelegate DataSetChanged
        {
            add => DataSetChangedEvent += value;
            remove => DataSetChangedEvent -= value;
        }

        /// <summary>
        /// Same order as MldDataSet.Add: the added event first, then the item subscription, then
        /// DataSetChanged.
        /// </summary>
        public void Add(WeberData weberData)
        {
            base.Add(weberData);
            if (WeberDataAddedEvent != null)
            {
                WeberDataAddedEvent(this, weberData);
            }
            weberData.WeberDataChanged += WeberDataWeberDataChanged;
            if (DataSetChangedEvent != null)
            {
                DataSetChangedEvent();
            }
        }

        /// <summary>
        /// The change type and the point are ignored; every item change becomes one DataSetChanged.
        /// </summary>
        private void WeberDataWeberDataChanged(WeberData sender, WeberDataChangeType weberDataChangeType, WeberPoint weberPoint)
        {
            if (DataSetChangedEvent != null)
            {
                DataSetChangedEvent();
            }
        }

        /// <summary>
        /// Matches by content, not by a frequency property. The first item whose
        /// FindThreshold(frequency) is non-null is removed as a whole, and WeberDataRemoved is
        /// raised for it. FirstOrDefault stops the deferred query at that first match.
        /// </summary>
        public bool RemoveCurve(int frequency)
        {
            var list = this.Where(n => n.FindThreshold(frequency) != null);
            var weberData = list.FirstOrDefault();
            if (weberData != null)
            {
                Remove(weberData);
                if (WeberDataRemovedEvent != null)
                {
                    WeberDataRemovedEvent(this, weberData);
                }
                if (DataSetChangedEvent != null)
                {
                    DataSetChangedEvent();
                }
                return true;
            }
            if (DataSetChangedEvent != null)
            {
                DataSetChangedEvent();
            }
            return false;
        }

        /// <summary>
        /// Only the first item is asked to remove the threshold. The Count check makes an empty set
        /// return false instead of indexing past the end. DataSetChanged fires in both cases.
        /// </summary>
        public bool RemoveThreshold(int frequency)
        {
            var result = Count != 0 && this[0].RemoveThreshold(frequency);
            if (DataSetChangedEvent != null)
            {
                DataSetChangedEvent();
            }
            return result;
        }

        public void RestoreData(WeberDataSet data)
        {
            for (var i = 0; i < data.Count; i++)
            {
                data[i].ResetEvent();
                Add(data[i]);
            }
        }

        /// <summary>
        /// Resets each item and clears the added and removed subscribers; DataSetChanged
        /// subscribers are kept.
        /// </summary>
        public void ResetEvents()
        {
            foreach (var weberData in this)
            {
                weberData.ResetEvent();
            }
            WeberDataAddedEvent = null;
            WeberDataRemovedEvent = null;
        }
    }

    public class SpeechDataSet : List<SpeechData>, IDataSet
    {
        private event SpeechDataRemovedDelegate SpeechDataRemovedEvent;
        private event SpeechDataAddedDelegate SpeechDataAddedEvent;

        public event SpeechDataRemovedDelegate SpeechDataRemoved
        {
            add => SpeechDataRemovedEvent += value;
            remove => SpeechDataRemovedEvent -= value;
        }

        public event SpeechDataAddedDelegate SpeechDataAdded
        {
            add => SpeechDataAddedEvent += value;
            remove => SpeechDataAddedEvent -= value;
        }

        /// <summary>
        /// Same order as the other sets' Add: SpeechDataAdded, then the item subscription, then
        /// DataSetChanged.
        /// </summary>
        public void Add(SpeechData speechData)
        {
            base.Add(speechData);
            if (SpeechDataAddedEvent != null)
            {
                SpeechDataAddedEvent(this, speechData);
            }
            speechData.SpeechDataChanged += SpeechDataSpeechDataChanged;
            if (DataSetChangedEvent != null)
            {
                DataSetChangedEvent();
            }
        }

        /// <summary>
        /// The sender, change type and point are dropped; any item change becomes one
        /// DataSetChanged.
        /// </summary>
        private void SpeechDataSpeechDataChanged(SpeechData sender, SpeechDataChangeType changeType, SpeechPoint speechPoint)
        {
            if (DataSetChangedEvent != null)
            {
                DataSetChangedEvent();
            }
        }

        /// <summary>
        /// This hides List&lt;T&gt;.Remove, so calls made through a SpeechDataSet reference land
        /// here and raise SpeechDataRemoved and DataSetChanged, while calls made through a
        /// List&lt;SpeechData&gt; reference raise neither.
        /// </summary>
        public void Remove(SpeechData speechData)
        {
            base.Remove(speechData);
            if (SpeechDataRemovedEvent != null)
            {
                SpeechDataRemovedEvent(this, speechData);
            }
            if (DataSetChangedEvent != null)
            {
                DataSetChangedEvent();
            }
        }

        /// <summary>
        /// Candidates are curves on earSide that hold a point at exactly (intensity, score),
        /// meaning FindPoint does not return int.MinValue. conductionType is used only when more
        /// than one curve qualifies. For example, if curves A and B of different conduction both
        /// hold the point, conductionType picks one. If only A holds it, A is removed whatever
        /// conductionType asks for.
        /// </summary>
        public bool RemoveCurve(EarSide earSide, int score, int intensity, ConductionTypes conductionType)
        {
            var list = this.Where(n => (n.EarSide == earSide) && (n.FindPoint(intensity, score) != int.MinValue));
            if (list.Count() > 1)
            {
                list = list.Where(n => n.Conduction == conductionType);
            }
            var speechData = list.FirstOrDefault();
            if (speechData != null)
            {
                // The base list removal raises no events, so a successful call notifies
                // subscribers once below.
                base.Remove(speechData);
                if (SpeechDataRemovedEvent != null)
                {
                    SpeechDataRemovedEvent(this,speechData);
                }
                if (DataSetChangedEvent != null)
                {
                    DataSetChangedEvent();
                }
                return true;
            }
            if (DataSetChangedEvent != null)
            {
                DataSetChangedEvent();
            }
            return false;
        }

        /// <summary>
        /// Returns a new list ordered by EarSide, then Measurementtype; the set itself is not
        /// reordered. OrderBy is stable, so items equal on both keys keep their insertion order.
        /// </summary>
        public List<SpeechData> GetSortedList()
        {
            var sortedList = this.OrderBy(q => q.EarSide).ThenBy(w => w.Measurementtype);
            return sortedList.ToList();
        }

        public void RestoreData(SpeechDataSet data)
        {
            for (var i = 0; i < data.Count; i++)
            {
                data[i].ResetEvent();
                Add(data[i]);
            }
        }

        /// <summary>
        /// Picks the curve the same way as RemoveCurve but keeps it and deletes only the matching
        /// point; no removed event or DataSetChanged is raised here.
        /// </summary>
        public bool RemoveThreshold(EarSide earSide, int score, int intensity, ConductionTypes conductionType)
        {
            var list = this.Where(n => (n.EarSide == earSide) && (n.FindPoint(intensity, score) != int.MinValue));
            if (list.Count() > 1)
            {
                list = list.Where(n => n.Conduction == conductionType);
            }
            var speechData = list.FirstOrDefault();
            if (speechData != null)
            {
                speechData.DeleteThreshold(intensity,score);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the first curve whose Curve contains speechPoint, then deletes the threshold at
        /// that point's intensity and score; returns false when no curve holds it.
        /// </summary>
        public bool RemoveThreshold(SpeechPoint speechPoint)
        {
            var speechData = this.FirstOrDefault(n => n.Curve.Contains(speechPoint));
            if (speechData == null)
            {
                return false;
            }
            speechData.DeleteThreshold(speechPoint.Intensity, speechPoint.Score);
            return true;
        }

        /// <summary>
        /// In effect all three filters must match: a point within radius, then earSide, then
        /// conductionTypes. If any stage leaves nothing, the result is null. The point returned is
        /// the first one within radius on the first surviving curve, not necessarily the closest
        /// one. Each Count() runs the deferred query again.
        /// </summary>
        public SpeechPoint FindSpeechPoint(EarSide earSide, int score, int intensity, ConductionTypes conductionTypes, int radius)
        {
            var list = this.Where(n => n.Curve.Any(m => InsideRadius(m, score, intensity, radius)));
            if (list.Count() > 0)
            {
                list = list.Where(n => n.EarSide == earSide);
            }
            if (list.Count() > 0)
            {
                list = list.Where(n => n.Conduction == conductionTypes);
            }
            if (list.Count() == 0)
            {
                return null;
            }
            return list.First().Curve.First(n => InsideRadius(n, score, intensity, radius));
        }

        /// <summary>
        /// Maps each curve that has a point within radius to its first such point, and returns an
        /// empty dictionary when there is none. If the same SpeechData instance is in the set
        /// twice, Dictionary.Add throws on the duplicate key.
        /// </summary>
        public Dictionary<SpeechData, SpeechPoint> FindSpeechPoints(int score, int intensity, int radius)
        {
            var speechPoints = new Dictionary<SpeechData, SpeechPoint>();
            var list = this.Where(n => n.Curve.Any(m => InsideRadius(m, score, intensity, radius)));
            foreach (var speechData in list)
            {
                speechPoints.Add(speechData, speechData.Curve.First(n => InsideRadius(n, score, intensity, radius)));
            }
            return speechPoints;
        }

        /// <summary>
        /// Measures Euclidean distance in the (intensity, score) plane against a strict bound. For
        /// a point (50, 80) and a query (53, 84), d = sqrt(9 + 16) = 5, which is inside radius 6
        /// but not inside radius 5.
        /// </summary>
        private static bool InsideRadius(SpeechPoint speechPoint, int score, int intensity, int radius)
        {
            var d = System.Math.Sqrt(System.Math.Pow(speechPoint.Intensity - intensity, 2) + System.Math.Pow(speechPoint.Score - score, 2));
            return d < radius;
        }

        private event DataSetChangedDelegate DataSetChangedEvent;

        public event DataSetChangedDelegate DataSetChanged
        {
            add => DataSetChangedEvent += value;
            remove => DataSetChangedEvent -= value;
        }

        /// <summary>
        /// Clears the added and removed subscribers, then resets each item; DataSetChanged
        /// subscribers are kept.
        /// </summary>
        public void ResetEvents()
        {
            SpeechDataRemovedEvent = null;
            SpeechDataAddedEvent = null;
            foreach (var speechData in this)
            {
                speechData.ResetEvent();
            }
        }
    }
}
