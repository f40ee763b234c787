// Stand-in for ZeroFormatter.Comparers: the registered key comparers and the nullable wrapper.
using System.Collections.Generic;

namespace ZeroFormatter.Comparers
{
    public static class ZeroFormatterEqualityComparer<T>
    {
        static IEqualityComparer<T> registered;

        public static IEqualityComparer<T> Default
        {
            get { return registered ?? EqualityComparer<T>.Default; }
        }

        public static void Register(IEqualityComparer<T> comparer)
        {
            registered = comparer;
        }
    }

    // Two nulls are equal; two values compare with T's registered comparer.
    public class NullableEqualityComparer<T> : IEqualityComparer<T?>
        where T : struct
    {
        public bool Equals(T? x, T? y)
        {
            if (!x.HasValue) return !y.HasValue;
            if (!y.HasValue) return false;
            return ZeroFormatterEqualityComparer<T>.Default.Equals(x.Value, y.Value);
        }

        public int GetHashCode(T? obj)
        {
            return obj.HasValue ? ZeroFormatterEqualityComparer<T>.Default.GetHashCode(obj.Value) : 0;
        }
    }
}
