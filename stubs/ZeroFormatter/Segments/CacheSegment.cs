// Stand-in for ZeroFormatter.Segments.CacheSegment: a variable-length member read from its bytes on first use.
using System;
using System.Collections;
using ZeroFormatter.Formatters;

namespace ZeroFormatter.Segments
{
    public struct CacheSegment<TTypeResolver, T>
        where TTypeResolver : ITypeResolver, new()
    {
        // A collection handed out can be changed in place, which no setter would see: reading it counts as a change.
        static readonly bool mutable = typeof(T) != typeof(string) && typeof(IEnumerable).IsAssignableFrom(typeof(T));

        readonly DirtyTracker tracker;
        readonly ArraySegment<byte> originalBytes;
        T cached;
        bool isCached;

        public CacheSegment(DirtyTracker tracker, ArraySegment<byte> originalBytes)
        {
            this.tracker = tracker;
            this.originalBytes = originalBytes;
            this.cached = default(T);
            this.isCached = false;
        }

        public T Value
        {
            get
            {
                if (mutable && tracker != null)
                {
                    tracker.Dirty();
                }
                return Peek();
            }
            set
            {
                // A model constructor may set a member before the segment's own constructor made this cache.
                if (tracker != null)
                {
                    tracker.Dirty();
                }
                cached = value;
                isCached = true;
            }
        }

        T Peek()
        {
            if (!isCached)
            {
                if (originalBytes.Array != null)
                {
                    var bytes = originalBytes.Array;
                    int size;
                    cached = Formatter<TTypeResolver, T>.Default.Deserialize(ref bytes, originalBytes.Offset, tracker, out size);
                }
                isCached = true;
            }
            return cached;
        }

        internal int Serialize(ref byte[] targetBytes, int offset)
        {
            return Formatter<TTypeResolver, T>.Default.Serialize(ref targetBytes, offset, Peek());
        }
    }
}
