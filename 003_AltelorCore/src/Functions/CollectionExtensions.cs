/*
 * Small extension helpers: a null-skipping Add for any collection, a string lookup in a Hashtable
 * under a chosen key comparison, the second element of a sequence, and membership tests that
 * compare with object.Equals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Altelor.Core.Functions
{
    public static class CollectionExtensions
    {
        public static void AddIgnoreNull<T>(this ICollection<T> collection, T item) where T : class
        {
            if (item != null)
                collection.Add(item);
        }

        public static string Get(this Hashtable hashtable, string key, StringComparison stringComparison)
        {
            var result = (string) null;

            // Only string keys are compared, using the given comparison, and the first match in
            // the hashtable's enumeration order wins, so with OrdinalIgnoreCase and keys "Id" and
            // "ID" either may be returned; a null hashtable, no match or an empty matching key
            // gives null.
            var firstMatchingKey = hashtable?.Keys.OfType<string>().FirstOrDefault(k => string.Equals(key, k, stringComparison));

            if (!string.IsNullOrEmpty(firstMatchingKey)) result = hashtable[firstMatchingKey]?.ToString();

            return result;
        }

        public static T SecondOrDefault<T>(this IEnumerable<T> collection)
        {
            return collection.Skip(1).FirstOrDefault();
        }

        public static bool IsAnyOf<T>(this T item, params T[] list)
        {
            return list.Any(l => Equals(l, item));
        }

        public static bool IsAnyOf<T>(this T item, IEnumerable<T> items)
        {
            return item.IsAnyOf(items.ToArray());
        }

        public static bool IsNoneOf<T>(this T item, IEnumerable<T> items)
        {
            return !item.IsAnyOf(items.ToArray());
        }

        public static bool IsNoneOf<T>(this T item, params T[] list)
        {
            return !item.IsAnyOf(list);
        }
    }
}
