/*
 * Presents a serialized Uai as a Uai object whose members are decoded only when read. The int a
 * sits in fixed slot 0 and is read and written in place through ObjectSegmentHelper, while the
 * strings t, u, i and c in slots 1 to 4 each get a CacheSegment. Every accessor uses one child
 * DirtyTracker. While it stays clean and __extraFixedBytes is null, Serialize copies the original
 * bytes whole; otherwise it re-encodes all five slots in index order.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Internal;
using ZeroFormatter.Formatters;
using ZeroFormatter.Segments;
namespace ZeroFormatter.DynamicObjectSegments.Model.SubMap
{
    public class UaiObjectSegment<TTypeResolver> : global::Model.SubMap.Uai, IZeroFormatterSegment
        where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// Width of each slot: 4 bytes for the int a at slot 0, and 0 for the variable-length
        /// strings in slots 1 to 4.
        /// </summary>
        static readonly int[] __elementSizes = new int[]{ 4,0,0,0,0 };
        readonly ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        readonly int __binaryLastIndex;
        readonly byte[] __extraFixedBytes;
        CacheSegment<TTypeResolver, string> _t;
        CacheSegment<TTypeResolver, string> _u;
        CacheSegment<TTypeResolver, string> _i;
        CacheSegment<TTypeResolver, string> _c;

        public UaiObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var bytes = originalBytes.Array;
            __originalBytes = originalBytes;
            // Creates the child tracker before the caches below, since each of them takes
            // __tracker.
            __tracker = dirtyTracker = dirtyTracker.CreateChild();
            // Reads the last stored slot index from the int at offset 4 of the object.
            __binaryLastIndex = BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            // 4 is this type's last slot index; a non-null result sends Serialize down the
            // re-encode path even when nothing is dirty.
            __extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 4, __elementSizes);
            // There is no cache for slot 0: it is fixed-size and handled by GetFixedProperty and
            // SetFixedProperty.
            _t = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            _u = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 2, __binaryLastIndex, __tracker));
            _i = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 3, __binaryLastIndex, __tracker));
            _c = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
        }

        public override int a
        {
            get
            {
                // Read through the helper on every access rather than cached, using the same
                // inputs Serialize passes for slot 0.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 0, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 0, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string t
        {
            get
            {
                return _t.Value;
            }
            set
            {
                _t.Value = value;
            }
        }

        public override string u
        {
            get
            {
                return _u.Value;
            }
            set
            {
                _u.Value = value;
            }
        }

        public override string i
        {
            get
            {
                return _i.Value;
            }
            set
            {
                _i.Value = value;
            }
        }

        public override string c
        {
            get
            {
                return _c.Value;
            }
            set
            {
                _c.Value = value;
            }
        }

        /// <summary>
        /// True until something marks __tracker dirty; Serialize also checks __extraFixedBytes
        /// before it copies directly.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        public ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // 28 = 8 + 5 × 4 bytes of header. Values follow it in index order 0 to 4, each
                // written at the offset left by the one before.
                offset += 28;
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 0, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _t);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 2, ref _u);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 3, ref _i);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 4, ref _c);
                // Records the last index 4 in the header and returns the total number of bytes
                // written.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 4);
            }
            else
            {
                // Unchanged object: the stored bytes are copied as one block.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}
