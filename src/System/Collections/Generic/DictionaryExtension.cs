/*
 * Adds GetValueOrDefault to any IDictionary, returning the stored value for a present key, else
 * the given default.
 */
using System.Collections.Generic;

namespace System.Collections.Generic
{
    public static class DictionaryExtension
    {
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default(TValue))
        {
            TValue value;
            return dictionary.TryGetValue(key, out value) ? value : defaultValue;
        }
    }
}
