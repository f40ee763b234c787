// Stand-in for ZeroFormatter.Formatters: the per-type formatter slots, the resolver marker types and the Register* helpers.
using System.Collections.Generic;

namespace ZeroFormatter.Formatters
{
    public interface ITypeResolver
    {
    }

    public class DefaultResolver : ITypeResolver
    {
    }

    // One slot per (resolver, type). Register fills it; otherwise the first use of Default builds a built-in formatter.
    public abstract class Formatter<TTypeResolver, T>
        where TTypeResolver : ITypeResolver, new()
    {
        static Formatter<TTypeResolver, T> defaultFormatter;

        public static Formatter<TTypeResolver, T> Default
        {
            get
            {
                if (defaultFormatter == null)
                {
                    defaultFormatter = (Formatter<TTypeResolver, T>)BuiltinFormatters.Create(typeof(TTypeResolver), typeof(T));
                }
                return defaultFormatter;
            }
        }

        public static void Register(Formatter<TTypeResolver, T> formatter)
        {
            defaultFormatter = formatter;
        }

        // The fixed byte length of every value, or null when it varies.
        public abstract int? GetLength();

        // Writes value at offset (growing bytes as needed) and returns the number of bytes written.
        public abstract int Serialize(ref byte[] bytes, int offset, T value);

        public abstract T Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize);
    }

    public static class Formatter
    {
        public static void RegisterDictionary<TTypeResolver, TKey, TValue>()
            where TTypeResolver : ITypeResolver, new()
        {
            Formatter<TTypeResolver, Dictionary<TKey, TValue>>.Register(new DictionaryFormatter<TTypeResolver, TKey, TValue>());
        }

        public static void RegisterCollection<TTypeResolver, TElement, TCollection>()
            where TTypeResolver : ITypeResolver, new()
            where TCollection : ICollection<TElement>, new()
        {
            Formatter<TTypeResolver, TCollection>.Register(new CollectionFormatter<TTypeResolver, TElement, TCollection>());
        }

        // Registers the formatter of T[].
        public static void RegisterArray<TTypeResolver, T>()
            where TTypeResolver : ITypeResolver, new()
        {
            Formatter<TTypeResolver, T[]>.Register(new ArrayFormatter<TTypeResolver, T>());
        }
    }
}
