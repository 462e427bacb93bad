using System;
using System.Collections.Generic;
using System.Linq;

namespace CytaDor.Utilities
{
    /// <summary>
    /// Never returns 0, so a SortedList or SortedDictionary accepts duplicate keys. Lookups by key
    /// then fail, and Remove by key does not find the entry.
    /// </summary>
    public class DuplicateKeyComparer<TKey> : IComparer<TKey> where TKey : IComparable
    {
        public int Compare(TKey x, TKey y)
        {
            int result = x.CompareTo(y);

            if (result == 0)
                return -1;   // Handle equality as beeing greater
            else
                return result;
        }
    }

    public static class TypeExtensions
    {
     
        /// <summary>
        /// True if the value equals any of the given candidates, such as x.ContainsAny(1, 2).
        /// </summary>
        public static bool ContainsAny<T>(this T @this, params T[] possibles)
        {
            return possibles.Contains(@this);
        }

        public static bool ContainsAny<T>(this T @this, List<T> possibles)
        {
            return possibles.Contains(@this);
        }
    }
}
