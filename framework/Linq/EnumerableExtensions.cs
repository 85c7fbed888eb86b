/*
 * Provides two enumeration helpers: one runs an action on each item in order, and one finds the
 * zero-based position of the first matching item.
 */
using System;
using System.Collections.Generic;

namespace Sytazo.Linq
{
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
            {
                action(item);
            }
        }

        /// <summary>
        /// The index of the first item that matches, or -1.
        /// </summary>
        public static int FirstIndexOf<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            int index = 0;
            foreach (T item in source)
            {
                if (predicate(item))
                {
                    // The search stops at the first match, so later items are not tested; for
                    // example, items 3, 5 and 7 with x > 4 give 1.
                    return index;
                }
                index++;
            }
            // An empty source or one with no match gives -1.
            return -1;
        }
    }
}
