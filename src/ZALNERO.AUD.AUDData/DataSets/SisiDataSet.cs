/*
 * Keeps SISI results as a list with at most one entry per ear side and frequency, as long as
 * entries go through this class's Add. Add either appends a new entry or copies the Result into
 * the existing one. It raises SisiDataAdded or SisiResultChanged and then DataSetChanged.
 * RemoveCurve and RemoveThreshold take single entries out and report whether one was found.
 * RestoreData replays another set through Add.
 */
using System.Collections.Generic;
using System.Linq;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.AUD.AUDData.DataSets
{
    public class SisiDataSet : List<SisiData>, IDataSet
    {
        /// <summary>
        /// This hides the non-virtual List.Add, so a call made through a List&lt;SisiData&gt;
        /// reference skips the merge and all events.
        /// </summary>
        public void Add(SisiData toneData)
        {
            // For a duplicate ear side and frequency, only Result is copied onto the existing
            // object. The new object's other fields are dropped and it is not stored.
            SisiData memberWithSameFrequency = this.FirstOrDefault(n => n.EarSide == toneData.EarSide && n.Frequency == toneData.Frequency);
            if (memberWithSameFrequency == null)
            {
                base.Add(toneData);
                if (SisiDataAdded != null)
                {
                    SisiDataAdded(this, toneData);
                }
            }
            else
            {
                memberWithSameFrequency.Result = toneData.Result;
                if (SisiResultChanged != null)
                {
                    SisiResultChanged(this, memberWithSameFrequency);
                }
            }

            // This is raised in both branches, after the more specific event.
            if (DataSetChanged != null)
            {
                DataSetChanged();
            }

        }

        /// <summary>
        /// Only the first entry for the ear is removed, even if the ear has several frequencies.
        /// DataSetChanged is raised even when nothing matched.
        /// </summary>
        public bool RemoveCurve(EarSide earSide)
        {
            var queryResult = this.Where(n => n.EarSide == earSide);
            var sisiData = queryResult.FirstOrDefault();
            if (sisiData != null)
            {
                Remove(sisiData);

                if (SisiDataRemoved != null)
                {
                    this.SisiDataRemoved(this, sisiData);
                }
                if (DataSetChanged != null)
                {
                    DataSetChanged();
                }

                return true;
            }
            else
            {
                if (DataSetChanged != null)
                {
                    DataSetChanged();
                }
                return false;
            }
        }

        public event SisiDataRemovedDelegate SisiDataRemoved;
        public event SisiDataAddedDelegate SisiDataAdded;
        public event SisiResultChangedDelegate SisiResultChanged;
        public event DataSetChangedDelegate DataSetChanged;

        /// <summary>
        /// Unlike RemoveCurve, this raises no SisiDataRemoved, only DataSetChanged, whether or not
        /// an entry was found.
        /// </summary>
        public bool RemoveThreshold(EarSide earSide, int frequency)
        {
            var queryResult = this.Where(n => n.EarSide == earSide && n.Frequency == frequency);
            var sisiData = queryResult.FirstOrDefault();
            if (sisiData != null)
            {
                Remove(sisiData);

                if (DataSetChanged != null)
                {
                    DataSetChanged();
                }

                return true;
            }
            else
            {
                if (DataSetChanged != null)
                {
                    DataSetChanged();
                }
                return false;
            }
        }

        /// <summary>
        /// Each item goes through Add, so duplicates of entries already here only update Result,
        /// and events fire once per item. The items are the same objects as in the source set.
        /// </summary>
        public void RestoreData(SisiDataSet data)
        {
            for (int i = 0; i < data.Count; i++)
            {
                this.Add(data[i]);
            }
        }

        /// <summary>
        /// DataSetChanged subscribers are kept.
        /// </summary>
        public void ResetEvents()
        {
            SisiDataAdded = null;
            SisiDataRemoved = null;
            SisiResultChanged = null;
        }
    }
}
