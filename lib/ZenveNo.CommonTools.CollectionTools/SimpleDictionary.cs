using System.Collections.Generic;

namespace ZenveNo.CommonTools.CollectionTools
{
    /// <summary>
    /// A dictionary whose indexer gives the value type's default for a missing key, so counters
    /// can be kept as dictionary[key]++.
    /// </summary>
    public class SimpleDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public new TValue this[TKey key]
        {
            get
            {
                TValue value;
                return TryGetValue(key, out value) ? value : default(TValue);
            }

            set
            {
                base[key] = value;
            }
        }
    }
}
