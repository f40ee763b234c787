/*
 * Serializes and deserializes CbDocument values with four members: id and type as strings at
 * indexes 0 and 1, updatedAt as a 12-byte fixed value at 2, and deleted as a 1-byte fixed value at
 * 3. The formatter writes a plain CbDocument member by member behind a header. It hands an object
 * that is already a segment to that object's own Serialize, and it marks null with a size of -1.
 * Deserialize does not decode members. It wraps the object's bytes in a CbDocumentObjectSegment,
 * which tracks changes with a child dirty tracker so unchanged objects can be written back by a
 * plain copy.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model
{
    using System;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Segments;

    public class CbDocumentFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.CbDocument>
        where TTypeResolver : ITypeResolver, new()
    {

        public CbDocumentFormatter()
        {
        }

        /// <summary>
        /// Null means the encoded length is not fixed; each object instead carries its size in the
        /// first int32 of its own header.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.CbDocument value)
        {
            // Objects produced by Deserialize are segments, so they serialize themselves and can
            // reuse their original bytes.
            var segment = value as IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }
            else
            {
                // Null becomes a lone int32 of -1, the marker Deserialize checks for.
                if (value == null)
                {
                    return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                }

                var startOffset = offset;
                // Header: 8 bytes for size and last index plus 4 per member index 0..3, so 24
                // bytes are skipped before the first member is written.
                offset += (8 + 4 * (3 + 1));
                // Members are written in index order; each call gets startOffset and its index and
                // returns the bytes it added, which move offset on.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, ((global::Model.CbDocument)value).id);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, ((global::Model.CbDocument)value).type);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 2, ((global::Model.CbDocument)value).updatedAt);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, ((global::Model.CbDocument)value).deleted);
                // Last index 3 is the same one the segment class passes, so both serialize paths
                // give the same layout.
                return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 3);
            }
        }

        public override global::Model.CbDocument Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The first int32 at offset is the object's total byte size, or -1 for null.
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // Only the 4-byte null marker was consumed, so the caller is told to advance by
                // sizeof(int).
                byteSize = sizeof(int);
                return null;
            }

            // The segment refers to byteSize bytes of the caller's array starting at offset,
            // without copying, so the returned object keeps using that array range.
            return new CbDocumentObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    public class CbDocumentObjectSegment<TTypeResolver> : global::Model.CbDocument, ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Sizes by index: 0 for the id and type strings, 12 for updatedAt, 1 for deleted.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1 };
        readonly global::System.ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        readonly int __binaryLastIndex;
        readonly byte[] __extraFixedBytes;

        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;

        public CbDocumentObjectSegment(DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            var bytes = originalBytes.Array;
            __originalBytes = originalBytes;
            dirtyTracker = dirtyTracker.CreateChild();
            __tracker = dirtyTracker;
            // The int32 after the size field holds the stored last member index; it must be read
            // before the extra fixed bytes and segments below are built from it.
            __binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            __extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 3, __elementSizes);
            // The string members are wrapped in cache segments on the same tracker; the fixed
            // members have no fields and are read through the helper on each access.
            this._id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
        }




        public override string id
        {
            get
            {
                return _id.Value;
            }
            set
            {
                _id.Value = value;
            }
        }

        public override string type
        {
            get
            {
                return _type.Value;
            }
            set
            {
                _type.Value = value;
            }
        }

        public override System.DateTime updatedAt
        {
            get
            {
                // Read from __originalBytes or __extraFixedBytes at index 2 on every get.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override bool deleted
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Checks only the tracker, so any recorded change to a member makes this false.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        public global::System.ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Dirty members or extra fixed bytes force a rebuild; otherwise the original bytes are
            // copied whole.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // 8 + 4 * (3 + 1) = 24 header bytes, the same header size the formatter reserves.
                offset += (8 + 4 * (3 + 1));
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Fixed members come from the buffer, the extra bytes or the tracker's state;
                // strings come from their cache segments.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 3);
            }
            else
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }


    }


}
