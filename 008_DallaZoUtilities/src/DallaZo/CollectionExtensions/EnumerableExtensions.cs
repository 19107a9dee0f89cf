using System;
using System.Collections.Generic;

namespace DallaZo.CollectionExtensions
{
    /// <summary>
    /// Sequence helpers.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Runs the action on each item; unlike List.ForEach it takes any sequence.
        /// </summary>
        public static void ForEachExt<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (T item in items)
            {
                action(item);
            }
        }
    }
}
