/*
 * Returns the element with the largest selected key by scanning the sequence once with pairwise
 * comparisons.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DallaZo.Revit.SmartDetails.Extensions
{

    public static class EnumerableExtensions
    {
        public static T GetMax<T, TCompare>(this IEnumerable<T> sequence, Func<T, TCompare> keySelector)
            where TCompare : IComparable<TCompare>
        {
            // Ties keep the earlier element, and an empty sequence makes Aggregate throw.
            return sequence.Aggregate((i1, i2) => keySelector(i1).CompareTo(keySelector(i2)) >= 0 ? i1 : i2);
        }
    }
}
