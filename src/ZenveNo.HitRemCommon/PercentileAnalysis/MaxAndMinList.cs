/*
 * Keeps values in ascending order so a percentile can be read by index. By default it holds
 * exactly the last 50 values, starting from 50 zeros. A queue records arrival order so the oldest
 * value can be found and removed from the sorted list. In unlimited mode every value is kept and
 * no queue exists.
 */
using System;
using System.Collections.Generic;


namespace ZenveNo.HitRemCommon.PercentileAnalysis
{
    public class MaxAndMinList
    {
        private const int maxInQue = 50;
        private const double defaultValue = 0.0;
        private readonly List<double> sortedData;
        private readonly Queue<double> bufferQue;
        private double oldVal;

        private readonly double frequency = Double.MaxValue;
        private readonly bool unlimited;

        public MaxAndMinList(double freq) : this(freq, false){}

        public MaxAndMinList(double freq, bool unlimited)
        {
            this.unlimited = unlimited;
            frequency = freq;
            sortedData = new List<double>(maxInQue);
            if (unlimited)
                return;

            bufferQue = new Queue<double>(maxInQue);
            for (int i = 0; i < maxInQue; i++)
            {
                bufferQue.Enqueue(defaultValue);
                sortedData.Add(defaultValue);
            }
        }

        public double Frequency
        {
            get { return frequency; }
        }

        public void AddValue(double val)
        {
             AddToQue(val);
        }

        public double GetValue(int percent)
        {
            int maxIndex = sortedData.Count;

            int index = GetIndex(percent);
            // Index 0 or out of range falls back to the smallest value below 50 percent and the
            // largest otherwise; with nothing stored both fallbacks throw.
            if (maxIndex > index && index > 0)
            {
                return sortedData[index];
            }
            if (percent < maxInQue)
            {
                    return sortedData[0];
            }
            return sortedData[maxIndex - 1];
        }

        public int GetIndex(int percent)
        {
            int maxIndex = sortedData.Count;

            // With 50 values, 90 percent gives 0.5 × 90 − 1 = 44, and 3 percent gives 0.5, rounded
            // away from zero to 1; results are clamped to 0 through count − 1.
            double rawValue = (maxIndex/100.0)*percent - 1;
            int index = (int)Math.Round(rawValue, MidpointRounding.AwayFromZero);
            if (index >= maxIndex)
                index = maxIndex - 1;
            if (index < 0) index = 0;

            return index;
        }

        public double this[int index]
        {
            get
            {
                // Indexes past the end return 0.0 instead of throwing.
                if (sortedData.Count > index)
                {
                    return sortedData[index];
                }
                return defaultValue;
            }
        }

        public double[] GetValues()
        {
            return sortedData.ToArray();
        }

        public int MaxInQue
        {
            get { return maxInQue; }
        }

        private void AddToQue(double val)
        {
            int index;
            if (!unlimited)
            {
                // The dequeued value was inserted earlier, so the search finds a copy to remove,
                // keeping the list and queue the same length.
                oldVal = bufferQue.Dequeue();

                index = sortedData.BinarySearch(oldVal);
                sortedData.RemoveAt(index);
                bufferQue.Enqueue(val);
            }
            // Inserting at the found or complemented position keeps the list sorted, with equal
            // values adjacent.
            index = sortedData.BinarySearch(val);
            if (index >= 0)
            {
                sortedData.Insert(index, val);
            }
            else
            {
                sortedData.Insert(~index, val);
            }
        }
    }
}
