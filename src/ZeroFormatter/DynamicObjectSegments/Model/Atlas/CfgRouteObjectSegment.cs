/*
 * Presents a serialized CfgRoute as a live object that reads its fields straight from the byte
 * buffer it was built over. The constructor reads the highest field index stored in the buffer and
 * wraps each string or array field in a CacheSegment. The fixed-size fields (updatedAt, deleted,
 * ver, totalDist) are read and written by ObjectSegmentHelper against the original bytes or the
 * extra fixed-size buffer. Every field shares one child DirtyTracker. When that tracker shows no
 * change and there is no extra buffer, Serialize copies the original bytes as they are; otherwise
 * it rebuilds the whole layout field by field.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Atlas
{
    public class CfgRouteObjectSegment<TTypeResolver> : global::Model.Atlas.CfgRoute, IZeroFormatterSegment
        where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// Byte width of each field index, 0 to 13, where 0 marks a variable-length field: index 2
        /// (DateTime) takes 12, index 3 (bool) 1, and indexes 5 (int) and 13 (float) take 4.
        /// </summary>
        static readonly int[] __elementSizes = new[] { 0, 0, 12, 1, 0, 4, 0, 0, 0, 0, 0, 0, 0, 4 };
        readonly ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        /// <summary>
        /// The highest field index recorded in the source buffer, read from the header at Offset +
        /// 4.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Built from this type's highest index, 13, and the size table; when it is non-null,
        /// Serialize always rebuilds instead of copying the original bytes.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        CacheSegment<TTypeResolver, string> _id;
        CacheSegment<TTypeResolver, string> _type;
        CacheSegment<TTypeResolver, string> _dataId;
        CacheSegment<TTypeResolver, string> _fromId;
        CacheSegment<TTypeResolver, string> _fromName;
        CacheSegment<TTypeResolver, string> _toId;
        CacheSegment<TTypeResolver, string> _toName;
        CacheSegment<TTypeResolver, string[]> _planetIds;
        CacheSegment<TTypeResolver, string[]> _planetNames;
        CacheSegment<TTypeResolver, float[]> _dist;

        public CfgRouteObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var bytes = originalBytes.Array;
            __originalBytes = originalBytes;
            // A child tracker is used so that a change to any field marks this segment dirty
            // through the same tracker that all cache segments and fixed-property setters receive.
            __tracker = dirtyTracker = dirtyTracker.CreateChild();
            __binaryLastIndex = BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            // This needs __binaryLastIndex, so it must come after the header read above.
            __extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 13, __elementSizes);

            // Only the string and array fields (indexes 0, 1, 4 and 6 to 12) get a CacheSegment;
            // the fixed-size indexes 2, 3, 5 and 13 are handled by the helper calls in the
            // properties below.
            _id = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            _type = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            _dataId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            _fromId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
            _fromName = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
            _toId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
            _toName = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
            _planetIds = new CacheSegment<TTypeResolver, string[]>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 10, __binaryLastIndex, __tracker));
            _planetNames = new CacheSegment<TTypeResolver, string[]>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 11, __binaryLastIndex, __tracker));
            _dist = new CacheSegment<TTypeResolver, float[]>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 12, __binaryLastIndex, __tracker));
        }

        public override string id { get => _id.Value; set => _id.Value = value; }
        public override string type { get => _type.Value; set => _type.Value = value; }
        /// <summary>
        /// Fixed-size properties hold no cache of their own: each get and set goes through the
        /// helper with this field's index and the shared buffers, and the setter is given the
        /// tracker.
        /// </summary>
        public override System.DateTime updatedAt { get => ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker); set => ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        public override bool deleted { get => ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker); set => ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        public override string dataId { get => _dataId.Value; set => _dataId.Value = value; }
        public override int ver { get => ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker); set => ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        public override string fromId { get => _fromId.Value; set => _fromId.Value = value; }
        public override string fromName { get => _fromName.Value; set => _fromName.Value = value; }
        public override string toId { get => _toId.Value; set => _toId.Value = value; }
        public override string toName { get => _toName.Value; set => _toName.Value = value; }
        public override string[] planetIds { get => _planetIds.Value; set => _planetIds.Value = value; }
        public override string[] planetNames { get => _planetNames.Value; set => _planetNames.Value = value; }
        public override float[] dist { get => _dist.Value; set => _dist.Value = value; }
        public override float totalDist { get => ObjectSegmentHelper.GetFixedProperty<TTypeResolver, float>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, __tracker); set => ObjectSegmentHelper.SetFixedProperty<TTypeResolver, float>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, value, __tracker); }

        public bool CanDirectCopy()
        {
            // True only while no change has been recorded on this segment's tracker.
            return !__tracker.IsDirty;
        }

        public ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuilding is needed when any field changed or when the extra fixed-size buffer
            // exists, since either way the original bytes cannot be copied unchanged.
            if (__extraFixedBytes != null || this.__tracker.IsDirty)
            {
                var startOffset = offset;
                // Reserves the header: 4 bytes of total size, 4 bytes of last index, and one
                // 4-byte offset for each of the 14 indexes, which is 8 + 14 × 4 = 64.
                offset += 64;
                // Each call writes one field at the running offset and returns the bytes it wrote,
                // so the fields must go in index order, 0 to 13.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 4, ref _dataId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 6, ref _fromId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 7, ref _fromName);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 8, ref _toId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 9, ref _toName);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string[]>(ref targetBytes, startOffset, offset, 10, ref _planetIds);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string[]>(ref targetBytes, startOffset, offset, 11, ref _planetNames);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, float[]>(ref targetBytes, startOffset, offset, 12, ref _dist);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, float>(ref targetBytes, startOffset, offset, 13, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);

                // Writes the header using the start and end offsets and the last index, 13, and
                // returns the result as this method's return value.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 13);
            }
            else
            {
                // Nothing changed, so the bytes already in __originalBytes are written out
                // unchanged.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}
