/*
 * Stores audiogram curves (ToneData) and keeps a cached CPT and PTA value per ear side. Add
 * subscribes to each curve's ToneDataChanged event, and every AC curve change, removal or
 * threshold deletion recalculates both values for that ear. CPTChanged and PTAChanged fire when a
 * recalculated value differs from the cache, and CPTChanged also fires whenever no curve is found.
 * Add itself does not recalculate, so a new curve's values appear only after a later change,
 * removal, Get call or a new Fletcher frequency list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.AudiogramSuiteAndModuleInterface;

namespace ZALNERO.AUD.AUDData.DataSets
{
    public class ToneDataSet : List<ToneData>, IDataSet
    {
        public ToneDataSet()
        { }

        /// <summary>
        /// Hides the non-virtual List.Add, so adding through a List&lt;ToneData&gt; reference skips
        /// the subscription and events. Adding the same object twice subscribes the handler twice.
        /// </summary>
        public void Add(ToneData toneData)
        {
            base.Add(toneData);
            toneData.ToneDataChanged += ToneDataToneDataChanged;

            if (ToneDataAdded != null)
            {
                ToneDataAdded(this, toneData);
            }

            if (DataSetChanged != null)
            {
                DataSetChanged();
            }
        }

        /// <summary>
        /// Only air-conduction curves feed CPT and PTA, so a BC change only raises DataSetChanged.
        /// </summary>
        private void ToneDataToneDataChanged(ToneData sender, ToneDataChangeType changeType, TonePoint tonePoint)
        {
            if (sender.Conduction == ConductionTypes.AC)
            {
                RecalculateCPT(sender.Earside);
                RecalculatePTA(sender.Earside);
            }

            if (DataSetChanged != null)
            {
                DataSetChanged();
            }
        }

        public bool RemoveCurve(EarSide earSide, int frequency, int intensity, ConductionTypes conductionType)
        {
            // This matches the ear's curves that hold a threshold at that exact frequency and
            // intensity. The conduction type only breaks ties: with a single match, that curve is
            // removed even if its conduction differs, for example a BC curve when AC was asked
            // for.
            var query = this.Where(n => n.Earside == earSide &&
                n.FindThreshold(frequency, intensity) != null);            
            if(query.Count() > 1)            
                query = query.Where(n => n.Conduction == conductionType);            
            var data = query.FirstOrDefault();
            // This goes through RemoveCurve, so removal events are raised and CPT and PTA are
            // recalculated. A null (no match) returns false.
            return data != null && RemoveCurve(data);
        }

        /// <summary>
        /// Search for a given threshold in the iintensityt dataset
        /// </summary>
        /// <param name="earSide"></param>
        /// <param name="conductionType"></param>
        /// <param name="thresholdStatus"> And, Nr, or Lnr, the only ones that can be unmasked and masked</param>
        /// <param name="subMeasurementTypes"> the only ones that can be unmasked and masked are stadard ones</param>
        /// <param name="tHCondidtion"> look in both LSR and Standard tt</param>
        /// <param name="masked"> if we are looking for the masked or unmasked one</param>
        /// <param name="frequency"> the frequency that we are looking for</param>
        /// <returns></returns>
        public double GetIntensity(EarSide earSide, ConductionTypes conductionType, ThresholdStatus thresholdStatus, SubMeasurementTypes subMeasurementTypes, THCondidtion tHCondidtion, bool masked, double frequency)
        {
            // Later matches overwrite earlier ones, so the last matching point in list and curve
            // order wins.
            double intensity = double.MinValue; // if it is not found return MinValue
            var query = this.Where(q => q.Earside == earSide && q.Conduction == conductionType && q.SubMeasurementtype == subMeasurementTypes && q.THCondition == tHCondidtion).ToList();
            // The masked search compares the masked status and returns MaskedThersholdIntensity.
            // The unmasked one compares UmaskedThresholdStatus and returns UnmaskedIntensity.
            if (masked)
            { 
                foreach (var item in query)
                    foreach (var toneInten in item.Curve)
                        if (toneInten.Frequency == frequency && toneInten.MaskedThresholdStatus == thresholdStatus)
                            intensity = toneInten.MaskedThersholdIntensity;
            }
            else
            { 
                foreach (var item in query)
                    foreach (var toneInten in item.Curve)
                        if (toneInten.Frequency == frequency && toneInten.UmaskedThresholdStatus == thresholdStatus)
                            intensity = toneInten.UnmaskedIntensity;
            }
            return intensity;
        }

        /// <summary>
        /// Search for a certain threshold 
        /// </summary>
        /// <param name="earSide"></param>
        /// <param name="conductionType"></param>
        /// <param name="thresholdStatus"> And, Nr, or Lnr, the only ones that can be unmasked and masked</param>
        /// <param name="frequency"> the frequency that we are looking for</param>
        /// <returns></returns>
        public double GetIntensity(EarSide earSide, ConductionTypes conductionType, ThresholdStatus thresholdStatus, double frequency)
        {
            // When nothing is found this overload returns int.MinValue, which is -2147483648, not
            // the double.MinValue that the other overload returns.
            double intensity = int.MinValue; // if it is not found return MinValue
            var query = this.Where(q => q.Earside == earSide && q.Conduction == conductionType).ToList();
            // Points are matched on MaskedThresholdStatus, yet the value returned is the point's
            // Intensity. The last match wins.
            foreach (var item in query)
                foreach (var toneInten in item.Curve)
                    if (toneInten.Frequency == frequency && toneInten.MaskedThresholdStatus == thresholdStatus)
                        intensity = toneInten.Intensity;
            return intensity;
        }

        /// <summary>
        /// The handler is detached first so the removed curve no longer triggers recalculation. Any
        /// non-null argument returns true and raises ToneDataRemoved, because the result of Remove
        /// is not checked. A null argument only raises DataSetChanged and returns false.
        /// </summary>
        public bool RemoveCurve(ToneData toneData)
        {
            if (toneData != null)
            {
                toneData.ToneDataChanged -= ToneDataToneDataChanged;
                Remove(toneData);

                if (ToneDataRemoved != null)
                {
                    this.ToneDataRemoved(this, toneData);
                }
                if (DataSetChanged != null)
                {
                    DataSetChanged();
                }

                // Recalculation runs after removal, so a curve that was the ear's only AC HL curve
                // resets its CPT and PTA to double.MinValue.
                RecalculateCPT(toneData.Earside);
                RecalculatePTA(toneData.Earside);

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
        /// The curves are the same objects as in the source set. ResetEvent is called on each one
        /// before Add attaches this set's handler.
        /// </summary>
        public void RestoreData(ToneDataSet data)
        {
            for (int i = 0; i < data.Count; i++)
            {
                data[i].ResetEvent();
                this.Add(data[i]);
            }
        }
           
        public event PTAChangedDelegate PTAChanged;
        public event CPTChangedDelegate CPTChanged;
        public event DataSetChangedDelegate DataSetChanged;

        public event ToneDataRemovedDelegate ToneDataRemoved;
        public event ToneDataAddedDelegate ToneDataAdded;

        

        /// <summary>
        /// double.MinValue marks "not calculated". EarSide.Undefined is pre-seeded so the indexer never
        /// throws for it.
        /// </summary>
        private readonly Dictionary<EarSide, double> cptValues = new Dictionary<EarSide, double>()
        {
            {EarSide.Right, double.MinValue},
            {EarSide.Left, double.MinValue},
            {EarSide.Undefined, double.MinValue}
        };

        /// <summary>
        /// Uses the same double.MinValue sentinel as cptValues. RecalculatePTA reads and writes it
        /// through the indexer, so it relies on these seeded keys.
        /// </summary>
        private readonly Dictionary<EarSide, double> ptaValues = new Dictionary<EarSide, double>()
        {
            {EarSide.Right, double.MinValue},
            {EarSide.Left, double.MinValue},
            {EarSide.Undefined, double.MinValue}
        };          

        /// <summary>
        /// This list is empty by default. With no frequencies, an ear with exactly one AC HL curve
        /// gets a PTA of 0, because the loop never runs and nothing marks the value as not
        /// calculable.
        /// </summary>
        private IEnumerable<int> fletcherFrequencies = new List<int>();
        public IEnumerable<int> SetFletcherFrequencies
        {
            // Only Right and Left are recalculated here; an Undefined entry keeps its old value
            // until its next recalculation.
            set
            {
                fletcherFrequencies = value;
                RecalculatePTA(EarSide.Right);
                RecalculatePTA(EarSide.Left);
            }
            get
            {
                return fletcherFrequencies;
            }
            
        }

        public bool RemoveThreshold(EarSide earSide, int frequency, int intensity, ConductionTypes conductionType)
        {
            // Matching and the conduction tie-break work as in RemoveCurve(EarSide, …).
            var query = this.Where(n => n.Earside == earSide &&
                n.FindThreshold(frequency, intensity) != null);
            if (query.Count() > 1)
                query = query.Where(n => n.Conduction == conductionType);
            var tonedata = query.FirstOrDefault();
            if (tonedata != null)
            {
                tonedata.DeleteThreshold(frequency, intensity);

                // A curve whose last point was deleted is removed with its events. That removal
                // already recalculates the ear, so the calls below repeat the work but raise
                // nothing new unless a value changed.
                if (tonedata.Curve.Count < 1)
                {
                    RemoveCurve(tonedata);
                }

                RecalculateCPT(earSide);
                RecalculatePTA(earSide);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Nothing is recalculated and no event is raised here directly, and a curve left empty
        /// stays in the set.
        /// </summary>
        public bool RemoveThreshold(TonePoint TonePoint)
        {
            var tonedata = this.FirstOrDefault(n => n.Curve.Contains(TonePoint));
            if (tonedata is null)            
                return false;            
            tonedata.DeleteThreshold(TonePoint.Frequency, TonePoint.Intensity);
            return true;
        }

        public bool RemoveThreshold(TonePoint TonePoint, bool Masked)
        {
            var tonedata = this.FirstOrDefault(n => n.Curve.Contains(TonePoint));
            if (tonedata is null)
                return false;
            // The Masked flag is passed on so DeleteThreshold can act on the masked or the
            // unmasked part of the point.
            tonedata.DeleteThreshold(TonePoint.Frequency, TonePoint.Intensity, Masked);
            return true;
        }

        /// <summary>
        /// The value is recalculated on every call, so a read can raise CPTChanged as a side
        /// effect.
        /// </summary>
        public double GetCPTValue(EarSide earSide)
        {
            RecalculateCPT(earSide);
            return cptValues[earSide];
        }

        /// <summary>
        /// As with CPT, every read recalculates and may raise PTAChanged.
        /// </summary>
        public double GetPTAValue(EarSide earSide)
        {
            RecalculatePTA(earSide);
            return ptaValues[earSide];
        }
                
        /// <summary>
        /// Sums the table values at 500, 1, 2 and 4 kHz from the unaided air curve. For example,
        /// 40, 40, 50 and 60 dB gives 4.9 + 10.2 + 22.4 + 11.2 = 48.7. A missing frequency adds
        /// nothing.
        /// </summary>
        private void RecalculateCPT(EarSide earSide)
        {
            // The last AC HL curve for the ear in list order is used. Earlier matches are ignored,
            // whereas PTA gives up when there is more than one.
            ToneData toneData = null;
            foreach (ToneData item in this)
            {
                if (item.Conduction == ConductionTypes.AC)
                {
                    if (item.SubMeasurementtype == SubMeasurementTypes.HL && item.Earside == earSide)
                    {
                        toneData = item;
                    }
                }
            }

            // With no curve, CPTChanged is raised every time, even if the cache already held the
            // sentinel.
            if (toneData == null)
            {
                // ContainsKey covers ear sides that were not seeded into the dictionary.
                if (cptValues.ContainsKey(earSide))
                {
                    cptValues[earSide] = double.MinValue;
                }
                else
                {
                    cptValues.Add(earSide, double.MinValue);
                }
                if (CPTChanged != null)
                {
                    CPTChanged(earSide, double.MinValue);
                }

                return;
            }

            CPT_AMA cpt = new CPT_AMA();
            double cptValue = 0;

            TonePoint tonePoint = null;
            // Only Frequency matters for the search; the other constructor arguments are
            // placeholders. FindThreshold returns -1 when that frequency is missing and otherwise
            // puts the found point into tonePoint.
            TonePoint searchPoint = new TonePoint(500, int.MinValue, int.MinValue, (ThresholdStatus)(-1), "", ConductionTypes.BC);
            searchPoint.Frequency = 500;
            if (toneData.FindThreshold(searchPoint, ref tonePoint) != -1)
                cptValue += cpt.GetIndex(tonePoint.Frequency, tonePoint.GetMostValuableIntensity());

            searchPoint.Frequency = 1000;
            if (toneData.FindThreshold(searchPoint, ref tonePoint) != -1)
                cptValue += cpt.GetIndex(tonePoint.Frequency, tonePoint.GetMostValuableIntensity());

            searchPoint.Frequency = 2000;
            if (toneData.FindThreshold(searchPoint, ref tonePoint) != -1)
                cptValue += cpt.GetIndex(tonePoint.Frequency, tonePoint.GetMostValuableIntensity());

            searchPoint.Frequency = 4000;
            if (toneData.FindThreshold(searchPoint, ref tonePoint) != -1)
                cptValue += cpt.GetIndex(tonePoint.Frequency, tonePoint.GetMostValuableIntensity());

            // Exact double comparison; the event fires only when the sum actually changed.
            if (cptValues[toneData.Earside] == cptValue)
            {
                return;
            }

            cptValues[toneData.Earside] = cptValue;
            if (CPTChanged != null)
            {
                CPTChanged(toneData.Earside, cptValue);
            }
        }

        private void RecalculatePTA(EarSide earSide)
        {
            bool ptaCalculable = true;
            // Selects the ear's air-conduction HL curves.
            var query = this.Where(n =>
                {
                    if (n.Earside == earSide)
                    {
                        if (n.Conduction == ConductionTypes.AC)
                        {
                            return n.SubMeasurementtype == SubMeasurementTypes.HL;
                        }
                    }

                    return false;
                }).ToList();

            double ptaValue = double.MinValue;
            // The PTA is computed only when exactly one such curve exists. Zero or several curves
            // leave double.MinValue.
            if (query.Count == 1)
            {
                int frequenciesRecorded = 0;
                double ptaTempValue = 0;
                TonePoint tonePoint = null;
                TonePoint searchPoint = new TonePoint();
                // Every Fletcher frequency must be present. For frequencies {500, 1000, 2000} with
                // thresholds 30, 40 and 50, the PTA is 120 / 3 = 40. If 2000 is missing, the
                // result is double.MinValue even though the other two were averaged.
                foreach (int frequency in fletcherFrequencies)
                {
                    searchPoint.Frequency = frequency;
                    if (query[0].FindThreshold(searchPoint, ref tonePoint) != -1)
                    {
                        ptaTempValue += tonePoint.GetMostValuableIntensity();
                        frequenciesRecorded += 1;
                    }
                    else
                    {
                        ptaCalculable = false;
                    }
                }

                // This guard avoids dividing by zero when the frequency list is empty.
                if (frequenciesRecorded != 0)
                {
                    ptaTempValue /= frequenciesRecorded;
                }

                if (ptaCalculable)
                {
                    ptaValue = ptaTempValue;
                }
                else
                {
                    ptaValue = double.MinValue;
                }
            }

            // The cache and the event are updated only when the value differs.
            if (ptaValues[earSide] == ptaValue)
            {
                return;
            }

            ptaValues[earSide] = ptaValue;
            if (PTAChanged != null)
            {
                PTAChanged(earSide, ptaValue);
            }
        }

        /// <summary>
        /// Copy the Bc data tp the other ear
        /// </summary>
        public void CopyBoneDataToOtherEar()
        {
            // Clones are collected first because the index loop rereads Count. Adding inside it
            // would clone the new clones and swap them back.
            var tempList = new List<ToneData>();

            // Copy curves
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Conduction == ConductionTypes.BC)
                {
                    ToneData boneData = (ToneData)this[i].Clone();
                    // ResetEvent runs on the clone before Add attaches this set's handler.
                    boneData.ResetEvent();
                    // A curve whose ear side is neither Left nor Right keeps it, so its copy lands
                    // on the same side. Existing curves on the target ear are not replaced, and
                    // each call adds another copy.
                    if (boneData.Earside == EarSide.Left)
                    {
                        boneData.Earside = EarSide.Right;
                    }
                    else if (boneData.Earside == EarSide.Right) 
                    {
                        boneData.Earside = EarSide.Left;
                    }
                    tempList.Add(boneData);                    
                }
            }

            for (int i = 0; i < tempList.Count; i++)
            {
                // Each Add raises ToneDataAdded and DataSetChanged, and one more DataSetChanged
                // follows the loop. BC curves never trigger CPT or PTA recalculation.
                this.Add(tempList[i]);
            }

            if (this.DataSetChanged != null)
            {
                DataSetChanged();
            }
        }

        /// <summary>
        /// DataSetChanged subscribers are kept; only the other events are cleared before each
        /// curve's ResetEvent is called.
        /// </summary>
        public void ResetEvents()
        {
            PTAChanged = null;
            CPTChanged = null;
            ToneDataAdded = null;
            ToneDataRemoved = null;

            foreach (ToneData item in this)
            {
                item.ResetEvent();
            }
        }
    }
}
