/*
 * Converts ShipInfo objects to and from a byte layout made of a header followed by four members at
 * indices 0 to 3: one string and three 32-bit ints. ShipInfoFormatter encodes a plain object
 * member by member and writes null as -1. On reading, it returns a ShipInfoObjectSegment that
 * wraps the source byte range instead of building a new object. The segment reaches the ints
 * through ObjectSegmentHelper by index and decodes the string lazily through a CacheSegment, all
 * sharing one child DirtyTracker. When it is serialized again, it reuses its original bytes unless
 * the tracker is dirty or extra fixed bytes exist, in which case it rebuilds the layout in the
 * same index order.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Item
{
    public class ShipInfoFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Item.ShipInfo>
        where TTypeResolver : ITypeResolver, new()
    {
        public ShipInfoFormatter()
        {
        }

        /// <summary>
        /// Null tells callers the size differs per object, because the string member has no fixed
        /// length.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Item.ShipInfo value)
        {
            // Objects that came from Deserialize serialize themselves, so an unchanged one can
            // reuse its source bytes instead of being re-encoded member by member.
            var segment = value as IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }

            if (value == null)
            {
                // The -1 in the size slot marks null. Deserialize maps it back to null and reports
                // 4 bytes consumed.
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // Reserve the header: 24 = 8 bytes for the size and last-index words plus 4 bytes for
            // each of the four member indices 0 to 3. Member data starts after it.
            offset += 24;

            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.cfgThingId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 1, value.level);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 2, value.star);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 3, value.stack);
            
            // WriteSize receives the last member index, 3. Its result is the byte count this
            // method reports to the caller.
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 3);
        }

        public override global::Model.Item.ShipInfo Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            // The segment keeps a view over bytes[offset .. offset+byteSize) of the caller's
            // array, not a copy, so the bytes stay shared with that array.
            return new ShipInfoObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    public class ShipInfoObjectSegment<TTypeResolver> : global::Model.Item.ShipInfo, IZeroFormatterSegment
        where TTypeResolver : ITypeResolver, new()
    {
        public ShipInfoObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var bytes = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // The child tracker is shared by the string cache and every helper call, so Serialize
            // and CanDirectCopy see the same dirty state the members use.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            // This is the last member index recorded in the data, read from the 4 bytes after the
            // size word. The helpers receive it with each member index to locate that member.
            this.__binaryLastIndex = BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);

            // Built from the stored last index, the current last index 3 and __elementSizes. A
            // non-null result forces Serialize onto the rebuild path.
            this.__extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(this.__binaryLastIndex, 3, __elementSizes);

            this._cfgThingId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
        }

        private readonly ArraySegment<byte> __originalBytes;
        private readonly DirtyTracker __tracker;
        private readonly int __binaryLastIndex;
        private readonly byte[] __extraFixedBytes;

        /// <summary>
        /// Holds cfgThingId's byte range, decodes it on demand and keeps any assigned value for
        /// SerializeCacheSegment to write.
        /// </summary>
        CacheSegment<TTypeResolver, string> _cfgThingId;

        public override string cfgThingId
        {
            get => _cfgThingId.Value;
            set => _cfgThingId.Value = value;
        }

        /// <summary>
        /// The int members have no backing field. Every get and set goes through
        /// ObjectSegmentHelper with index 1, which must match both Serialize methods and
        /// __elementSizes.
        /// </summary>
        public override int level
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 1, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 1, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override int star
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override int stack
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        public bool CanDirectCopy()
        {
            // Only the tracker is checked here. Serialize also rebuilds when __extraFixedBytes is
            // non-null.
            return !__tracker.IsDirty;
        }

        public ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuild path: the same 24-byte header and index order 0 to 3 as the formatter, with
            // the string taken from its cache and each int from the stored or extra fixed bytes.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                offset += 24;

                offset += ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 0, ref _cfgThingId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 1, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                
                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 3);
            }
            else
            {
                // With nothing dirty and no extra bytes, the output comes from __originalBytes
                // alone, not from the members.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }

        /// <summary>
        /// Byte size per member index: 0 for the variable-length string at index 0, and 4 for each
        /// int at indices 1 to 3.
        /// </summary>
        static readonly int[] __elementSizes = new[] { 0, 4, 4, 4 };
    }
}
