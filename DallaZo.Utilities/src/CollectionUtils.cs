using System.Collections.Generic;

namespace DallaZo.Utilities
{
    /// <summary>
    /// Collection helpers.
    /// </summary>
    public static class CollectionUtils
    {
        /// <summary>
        /// True when the list is null or holds no item.
        /// </summary>
        public static bool IsNullOrEmptyIList<T>(this IList<T> list)
        {
            return list == null || list.Count == 0;
        }
    }
}
