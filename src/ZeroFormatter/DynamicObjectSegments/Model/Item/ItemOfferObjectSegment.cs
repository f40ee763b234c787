/*
 * Lets ItemOffer values be written in an indexed binary layout and read back as a live view over
 * those bytes. ItemOfferFormatter either hands off to an existing segment or writes a header plus
 * eight properties at indices 0–7, and its Deserialize wraps the byte range in
 * ItemOfferObjectSegment. That segment overrides every ItemOffer property: the three strings go
 * through CacheSegment fields, and the fixed-size ones are read and written through
 * ObjectSegmentHelper using __elementSizes. A DirtyTracker shared with those helpers decides
 * whether Serialize can copy the original bytes unchanged or must rebuild them. Index numbers must
 * agree across the formatter, the properties, Serialize and __elementSizes.
 */
using System;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Item
{
    using global::Model.Item;
    
    public class ItemOfferFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Item.ItemOffer>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public ItemOfferFormatter()
        {
        }

        /// <summary>
        /// Returning null tells callers the encoded size varies per value.
        /// </summary>
        public override global::System.Nullable<int> GetLength() { return default(global::System.Nullable<int>); }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Item.ItemOffer value)
        {
            var segment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            // A segment from Deserialize serializes itself, so an unchanged one can copy its
            // source bytes.
            if (segment != null) return segment.Serialize(ref bytes, offset);
            if (value == null)
            {
                // -1 in the length slot is the null marker, and only those 4 bytes are written.
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // The 40-byte header holds 4 bytes for the size, 4 for the last index and 4 for each
            // of the 8 indices 0–7.
            offset += 40;
            // Indices follow the property order below, and each call returns its byte count so
            // offset always ends past the written data.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 0, value.cfgOfferSeriesId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 1, value.cfgThingId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Int32>(ref bytes, startOffset, offset, 2, value.stack);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Int32>(ref bytes, startOffset, offset, 3, value.gemCount);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Int32>(ref bytes, startOffset, offset, 4, value.price);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 5, value.currencyId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 6, value.endAt);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Boolean>(ref bytes, startOffset, offset, 7, value.bought);
            
            // Passing 7 records the last index written, which the segment constructor reads back
            // from offset + 4.
            return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 7);
        }

        public override global::Model.Item.ItemOffer Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // For a -1 size, byteSize becomes 4 so the caller advances past just the null marker.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            // The view spans exactly byteSize bytes from offset, so later reads stay inside this
            // object's data.
            return new ItemOfferObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
    
    /// <summary>
    /// Acts as an ItemOffer whose property values live in a serialized byte range. Strings are
    /// decoded through cache segments, and fixed-size fields are read and written through
    /// ObjectSegmentHelper against the original bytes and the extra fixed buffer.
    /// </summary>
    public class ItemOfferObjectSegment<TTypeResolver> : global::Model.Item.ItemOffer, ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        readonly ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Highest property index present in the stored bytes, read from the second header int.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Made by CreateExtraFixedBytes from the stored last index, this type's last index 7 and
        /// the size table. When it is non-null, Serialize skips the direct copy.
        /// </summary>
        readonly byte[] __extraFixedBytes;
        /// <summary>
        /// Only the string fields at indices 0, 1 and 5 get cache segments; the fixed-length fields
        /// have no backing field here.
        /// </summary>
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _cfgOfferSeriesId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _cfgThingId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _currencyId;
        
        public ItemOfferObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var originalBytes_array = originalBytes.Array;
            __originalBytes = originalBytes;
            // Changes are tracked on a child of the caller's tracker, and that child is passed to
            // every cache segment and helper below.
            dirtyTracker = dirtyTracker.CreateChild();
            __tracker = dirtyTracker;
            // Offset + 4 skips the leading size int. The array is held in a local because
            // ReadInt32 takes it by ref.
            __binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref originalBytes_array, originalBytes.Offset + 4);
            // __elementSizes is static, so it is set before this constructor runs even though it
            // is declared at the end of the class.
            __extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 7, __elementSizes);
            _cfgOfferSeriesId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            _cfgThingId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            _currencyId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 5, __binaryLastIndex, __tracker));
        }
        
        public override global::System.String cfgOfferSeriesId
        {
            get
            {
                // The string comes from the cache segment rather than being decoded from the bytes
                // on each read.
                return _cfgOfferSeriesId.Value;
            }
            set
            {
                // The new value is held by the cache segment, and Serialize writes it out from
                // there.
                _cfgOfferSeriesId.Value = value;
            }
        }

        public override global::System.String cfgThingId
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

        public override global::System.Int32 stack
        {
            get
            {
                // Index 2 must match the slot the formatter wrote stack into and the 4 at position
                // 2 of __elementSizes.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                // The setter uses the same index, byte range, extra buffer and tracker as the
                // getter.
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.Int32 gemCount
        {
            get
            {
                // gemCount is index 3, a 4-byte slot.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.Int32 price
        {
            get
            {
                // price is index 4, another 4-byte slot.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.String currencyId
        {
            get
            {
                // currencyId is the third string, at index 5, which is why that position of
                // __elementSizes is 0.
                return _currencyId.Value;
            }
            set
            {
                _currencyId.Value = value;
            }
        }

        public override global::System.DateTime endAt
        {
            get
            {
                // endAt is index 6, sized 12 in __elementSizes.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.Boolean bought
        {
            get
            {
                // bought is index 7, one byte, and the highest index.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Boolean>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Boolean>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        
        
        /// <summary>
        /// Reports only whether the tracker has recorded a change.
        /// </summary>
        public bool CanDirectCopy() { return !__tracker.IsDirty; }

        /// <summary>
        /// Returns the original byte range itself rather than a copy.
        /// </summary>
        public ArraySegment<byte> GetBufferReference() { return __originalBytes; }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // With no extra fixed buffer and no tracked change, the stored bytes are copied as one
            // block and the rebuild below is skipped.
            if (__extraFixedBytes == null && !__tracker.IsDirty)
            {
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }

            var startOffset = offset;
            // Rebuilding reserves the same 40-byte header as the formatter.
            offset += 40;
            // Cache segments are passed by ref so the helper works on this object's own field.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 0, ref _cfgOfferSeriesId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 1, ref _cfgThingId);
            // Fixed fields are written from the original bytes and extra buffer, using the stored
            // last index.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 5, ref _currencyId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 6, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Boolean>(ref targetBytes, startOffset, offset, 7, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            
            // 7 again records that indices 0–7 were written.
            return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 7);
        }


        /// <summary>
        /// One entry per index 0–7: 0 for the variable-length strings, 4 for each Int32, 12 for
        /// DateTime and 1 for Boolean. A new field needs an entry at its index.
        /// </summary>
        static readonly int[] __elementSizes = new []{0, 0, 4, 4, 4, 0, 12, 1};
    }
}
