using System.Collections.Generic;

namespace ZenveNo.CommonTools.CollectionTools
{
    /// <summary>
    /// A list kept in ascending order, so Contains is a binary search.
    /// </summary>
    public class SimpleSortedList<T>
    {
        private readonly List<T> items = new List<T>();

        public SimpleSortedList()
        {
        }

        public SimpleSortedList(IEnumerable<T> values)
        {
            foreach (T value in values)
            {
                Add(value);
            }
        }

        /// <summary>
        /// Inserts the value at its place in the order (after equal values).
        /// </summary>
        public void Add(T value)
        {
            int index = items.BinarySearch(value);
            if (index < 0)
            {
                index = ~index;
            }
            else
            {
                while (index < items.Count && Comparer<T>.Default.Compare(items[index], value) == 0)
                {
                    index++;
                }
            }

            items.Insert(index, value);
        }

        public bool Contains(T value)
        {
            return items.BinarySearch(value) >= 0;
        }

        public void Clear()
        {
            items.Clear();
        }
    }
}
