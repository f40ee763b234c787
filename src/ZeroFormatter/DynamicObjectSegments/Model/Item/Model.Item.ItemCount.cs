/*
 * Serializes ItemCount, a string at index 0 and an int at index 1, in the indexed object layout.
 * It reads the bytes back as ItemCountObjectSegment, which reads the string through a CacheSegment
 * and the int through ObjectSegmentHelper against the buffer. Writes to either property report to
 * the segment's child DirtyTracker. Serialize copies the original bytes unless that tracker is
 * dirty or extra fixed bytes were created.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.Item
{
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using ZeroFormatter;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Segments;

    public class ItemCountFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Item.ItemCount>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public ItemCountFormatter()
        {
        }

        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Item.ItemCount value)
        {
            // Segments from Deserialize write themselves, so an unchanged one is copied byte for
            // byte.
            var zeroFormatterSegment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (zeroFormatterSegment != null)
            {
                return zeroFormatterSegment.Serialize(ref bytes, offset);
            }
            
            // Null is encoded as a lone 4-byte -1.
            if (value == null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // 16 = 8 header bytes + 2 × 4, one entry for index 0 and one for index 1.
            offset += 16;
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.cfgThingId); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 1, value.count); 

            // 1 is the last index, which the segment constructor later reads back into
            // __binaryLastIndex.
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 1);
        }

        public override global::Model.Item.ItemCount Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // -1 means null and consumes 4 bytes; any other size is wrapped as a segment over that
            // many bytes.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            return new ItemCountObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }


    /// <summary>
    /// An ItemCount backed by one stored object's bytes, with edits tracked so that Serialize knows
    /// whether the original bytes can be reused.
    /// </summary>
    public class ItemCountObjectSegment<TTypeResolver> : global::Model.Item.ItemCount, ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        readonly global::System.ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        readonly int __binaryLastIndex;
        readonly byte[] __extraFixedBytes;
        
        CacheSegment<TTypeResolver, string> _cfgThingId; 

        /// <summary>
        /// Index 0 (cfgThingId) is variable length; index 1 (count) takes 4 bytes.
        /// </summary>
        static readonly int[] __elementSizes = new[]{0, 4}; 

        public ItemCountObjectSegment(DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            var originalSpan = originalBytes.Array;
            __originalBytes = originalBytes;

            // A child of the caller's tracker, shared with the cfgThingId cache and the count
            // helpers.
            __tracker = dirtyTracker = dirtyTracker.CreateChild();

            // The second header int is the last index recorded when the bytes were written, 1 for
            // this formatter.
            __binaryLastIndex = BinaryUtil.ReadInt32(ref originalSpan, originalBytes.Offset + 4/*TotalSize*/);
            __extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 1, __elementSizes);
            
            // Only the string needs a cache; count is read from the buffer or extra bytes on each
            // access.
            _cfgThingId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker)); 
        }

        
        public override string cfgThingId
        {
            get
            {
                return _cfgThingId.Value;
            }
            set
            {
                _cfgThingId.Value = value;
            }
        }
        
        public override int count
        {
            get
            {
                // Reads index 1 through the helper, passing __extraFixedBytes in case
                // CreateExtraFixedBytes returned a buffer.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 1, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                // The setter passes __tracker so that the change forces a rebuild in Serialize.
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 1, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Checks the tracker only; Serialize also rebuilds when __extraFixedBytes is non-null.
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
            // A rebuild is needed after any edit, or whenever extra fixed bytes were created.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // Same 16-byte header as the formatter writes.
                offset += 16;
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _cfgThingId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 1, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);

                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 1);
            }
            else
            {
                // With no edits and no extra fixed bytes, the stored slice is copied as it is.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}
