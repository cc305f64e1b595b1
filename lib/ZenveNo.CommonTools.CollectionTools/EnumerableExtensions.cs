using System;
using System.Collections.Generic;

namespace ZenveNo.CommonTools.CollectionTools
{
    /// <summary>
    /// Helpers for sequences.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Runs the action on each element, in order.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
                action(item);
        }
    }
}
