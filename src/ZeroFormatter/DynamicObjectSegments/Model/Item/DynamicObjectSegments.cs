/*
 * Provides lazy read and rewrite for three ZeroFormatter-encoded model types: offer series, item
 * offers and initial farm buildings. Each object is stored as a size, a last index and a table
 * with one slot per index, followed by the field data. A formatter's Deserialize reads the leading
 * size and returns null for -1. Otherwise it wraps the bytes in an object segment that subclasses
 * the model, so most properties decode from the shared buffer only when accessed. Variable-length
 * fields sit in cache segments and fixed-size fields go through helper getters and setters; all of
 * them share one child dirty tracker. On re-serialization, a segment that is clean and has no
 * extra fixed bytes copies its original bytes as a block; otherwise it rebuilds every index in
 * order.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.Item
{
    /// <summary>
    /// Exposes a stored offer series as its model type, with indices 0 to 6. The strings and the
    /// string array at indices 0, 1, 4 and 6 live in cache segments. updatedAt (index 2), deleted
    /// (index 3) and ver (index 5) are read and written through the fixed-property helpers each
    /// time.
    /// </summary>
    public class CfgOfferSeriesObjectSegment<TTypeResolver> : global::Model.Item.CfgOfferSeries, ZeroFormatter.Segments.IZeroFormatterSegment where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// This is the slice holding the object, starting at its size field. ArraySegment does not
        /// copy, so the property helpers and the direct copy in Serialize all work against the
        /// caller's array.
        /// </summary>
        private readonly global::System.ArraySegment<byte> __originalBytes;

        /// <summary>
        /// A child tracker is created in the constructor and handed to every cache segment and
        /// helper call. Serialize checks whether it is dirty to choose between a rebuild and a raw
        /// copy.
        /// </summary>
        private readonly DirtyTracker __tracker;

        /// <summary>
        /// This is the highest index present in the stored bytes, read from the second int of the
        /// header. It is compared with this schema's last index, 6, when the extra fixed bytes are
        /// sized.
        /// </summary>
        private readonly int __binaryLastIndex;

        /// <summary>
        /// Holds the result of CreateExtraFixedBytes, which is passed to every fixed-length get,
        /// set and serialize call. Serialize treats any non-null value as a reason to rebuild
        /// instead of copying the original slice.
        /// </summary>
        private readonly byte[] __extraFixedBytes;

        /// <summary>
        /// Gives the byte size of each index's fixed-length value, with zero for variable-length
        /// ones. Index 2 is the DateTime at 2 + 8 + 2 = 12 bytes, index 3 is the bool at 1 byte and
        /// index 5 is the int at 4 bytes. The array has seven entries, one for each index from 0 to
        /// 6.
        /// </summary>
        private static readonly int[] __elementSizes = new int[] { 0, 0, 2 + 8 + 2, 1, 0, 4, 0 };

        /// <summary>
        /// Each cache segment wraps the slice that GetSegment returned for its index in the
        /// constructor.
        /// </summary>
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;

        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;

        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _dataId;

        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string[]> _cfgItemOfferIds;

        public CfgOfferSeriesObjectSegment(DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            // The array reference is copied to a local because ReadInt32 takes it by ref.
            var __bytes = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // Every field below registers with this child tracker rather than the caller's, and
            // reassigning the parameter has no later effect.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            // The size sits at Offset and the last index one IntSize later. For example, with
            // Offset 100 and 4-byte ints, the last index is read at 104.
            this.__binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref __bytes, originalBytes.Offset + ZeroFormatter.Constants.IntSize); // start index
            // 7 - 1 is this schema's last index, 6. The helper weighs it against the stored last
            // index using the size table to decide on extra fixed storage.
            this.__extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(this.__binaryLastIndex, 7 - 1, CfgOfferSeriesObjectSegment<TTypeResolver>.__elementSizes); // index:...(before index:length)
            // Each variable-length field gets its cache segment up front. The stored last index is
            // passed along so the helper can tell whether that index exists in the data.
            this._id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, this.__binaryLastIndex, __tracker));
            this._type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, this.__binaryLastIndex, __tracker));
            this._dataId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 4, this.__binaryLastIndex, __tracker));
            this._cfgItemOfferIds = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string[]>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 6, this.__binaryLastIndex, __tracker));
        }

        /// <summary>
        /// String properties delegate both ways to their cache segment, which shares the tracker;
        /// that tracker later decides whether Serialize can copy the raw bytes.
        /// </summary>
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

        /// <summary>
        /// There is no cache for the DateTime. Every read decodes index 2 through the helper from
        /// the original slice or the extra fixed bytes, and every write goes back through the same
        /// helper with the tracker.
        /// </summary>
        public override global::System.DateTime updatedAt
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 2, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 2, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
            }
        }

        /// <summary>
        /// deleted is index 3, a one-byte value read through the same fixed-property path as
        /// updatedAt.
        /// </summary>
        public override bool deleted
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(this.__originalBytes, 3, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(this.__originalBytes, 3, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
            }
        }

        public override string dataId
        {
            get
            {
                return _dataId.Value;
            }

            set
            {
                _dataId.Value = value;
            }
        }

        /// <summary>
        /// ver is index 5, a 4-byte int, decoded on each get rather than cached.
        /// </summary>
        public override int ver
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(this.__originalBytes, 5, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(this.__originalBytes, 5, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
            }
        }

        /// <summary>
        /// The string array is cached as a whole; the getter and setter go through the cache
        /// segment like the single strings.
        /// </summary>
        public override string[] cfgItemOfferIds
        {
            get
            {
                return _cfgItemOfferIds.Value;
            }

            set
            {
                _cfgItemOfferIds.Value = value;
            }
        }

        /// <summary>
        /// Returns true only when nothing has marked the tracker dirty. Unlike Serialize, it does
        /// not consider the extra fixed bytes.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// Returns the original slice itself, which shares the array it was built over rather than
        /// holding a copy.
        /// </summary>
        public global::System.ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        /// <summary>
        /// Returns the number of bytes written from offset. targetBytes is passed by ref so a
        /// helper can replace it with a larger array.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // A rebuild is needed if the tracker is dirty or extra fixed bytes exist, because in
            // either case the raw slice cannot simply be copied.
            if (this.__extraFixedBytes != null || this.__tracker.IsDirty)
            {
                var __begin = offset;
                // Reserves the header: 4 + 5 = 9 ints, which is 36 bytes with 4-byte ints. That
                // covers the size, the last index and one table slot each for indices 0 to 6, and
                // field data starts right after it.
                offset += 4 * ZeroFormatter.Constants.IntSize + 5 * ZeroFormatter.Constants.IntSize;
                {
                    // Each call writes one index at offset and returns the bytes used. It receives
                    // __begin so that index's table slot can be filled relative to the object's
                    // start, so the 0-to-6 order here must match the slots.
                    offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __begin, offset, 0, ref this._id);
                }

                {
                    offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __begin, offset, 1, ref this._type);
                }

                {
                    // Fixed-length fields are written from whichever of the original slice or the
                    // extra fixed bytes holds index 2, using the stored last index to tell which.
                    offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, __begin, offset, 2, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                }

                {
                    offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, __begin, offset, 3, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                }

                {
                    offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __begin, offset, 4, ref this._dataId);
                }

                {
                    offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, __begin, offset, 5, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                }

                {
                    // The string array at index 6 is the last field, matching the schema last
                    // index passed to WriteSize.
                    offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string[]>(ref targetBytes, __begin, offset, 6, ref this._cfgItemOfferIds);
                }

                // WriteSize receives the start, the end offset and last index 6 to finish the
                // header, and its result is the length this method returns.
                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, __begin, offset, 6);
            }
            else
            {
                // This is the clean, complete case: the stored bytes are copied as one block and
                // nothing is decoded.
                return ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(this.__originalBytes, ref targetBytes, offset);
            }
        }
    }

    /// <summary>
    /// Serializes and deserializes item offers. GetLength returns null because the encoded length
    /// depends on the strings it contains.
    /// </summary>
    public class CfgItemOfferFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Item.CfgItemOffer> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public CfgItemOfferFormatter()
        {
        }

        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Item.CfgItemOffer value)
        {
            // An object that came from Deserialize is already a segment and serializes itself,
            // possibly as a raw copy of its bytes.
            var segment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }

            // Null is written as a lone -1 size taking 4 bytes, the same marker Deserialize turns
            // back into null.
            if (value == null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var __begin = offset;
            // Reserves a header of 4 + 9 = 13 ints, which is 52 bytes: the size, the last index
            // and table slots for the eleven indices 0 to 10.
            offset += 4 * ZeroFormatter.Constants.IntSize + 9 * ZeroFormatter.Constants.IntSize;
            {
                // Plain objects write every property in index order through its type's formatter.
                // Fixed-size fields such as updatedAt and ver take this same path, unlike in the
                // segment's Serialize.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __begin, offset, 0, value.id);
            }

            {
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __begin, offset, 1, value.type);
            }

            {
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, __begin, offset, 2, value.updatedAt);
            }

            {
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, __begin, offset, 3, value.deleted);
            }

            {
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __begin, offset, 4, value.dataId);
            }

            {
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __begin, offset, 5, value.ver);
            }

            {
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __begin, offset, 6, value.cfgThingId);
            }

            {
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __begin, offset, 7, value.stack);
            }

            {
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __begin, offset, 8, value.gemCount);
            }

            {
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __begin, offset, 9, value.price);
            }

            {
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __begin, offset, 10, value.currencyId);
            }

            // Last index 10 matches the final field written above, currencyId.
            return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, __begin, offset, 10);
        }

        public override global::Model.Item.CfgItemOffer Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The first int is the object's total size, header included, because it is used
            // directly as the slice length from offset. Adding 0 leaves it as read.
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset) + 0;
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            // The segment wraps the same array without copying. byteSize is also handed back so
            // the caller can move past this object.
            return new CfgItemOfferObjectSegment<TTypeResolver>(tracker, new System.ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    /// <summary>
    /// Segment for item offers with indices 0 to 10. Five strings are held in cache segments
    /// (indices 0, 1, 4, 6 and 10), and six fixed fields go through helpers: updatedAt (2), deleted
    /// (3), ver (5), stack (7), gemCount (8) and price (9).
    /// </summary>
    public class CfgItemOfferObjectSegment<TTypeResolver> : global::Model.Item.CfgItemOffer, ZeroFormatter.Segments.IZeroFormatterSegment where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        private readonly global::System.ArraySegment<byte> __originalBytes;

        private readonly DirtyTracker __tracker;

        private readonly int __binaryLastIndex;

        private readonly byte[] __extraFixedBytes;

        /// <summary>
        /// Lists sizes for indices 0 to 10: the 12-byte DateTime at 2, the one-byte bool at 3, and
        /// 4-byte ints at 5, 7, 8 and 9. Zeros mark the strings.
        /// </summary>
        private static readonly int[] __elementSizes = new int[] { 0, 0, 2 + 8 + 2, 1, 0, 4, 0, 4, 4, 4, 0 };

        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;

        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;

        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _dataId;

        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _cfgThingId;

        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _currencyId;

        public CfgItemOfferObjectSegment(DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            var __bytes = originalBytes.Array;
            this.__originalBytes = originalBytes;
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            this.__binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref __bytes, originalBytes.Offset + ZeroFormatter.Constants.IntSize); // start index
            // Here the schema last index is written directly as 10.
            this.__extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(this.__binaryLastIndex, 10, CfgItemOfferObjectSegment<TTypeResolver>.__elementSizes); // index:...(before index:length)
            this._id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, this.__binaryLastIndex, __tracker));
            this._type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, this.__binaryLastIndex, __tracker));
            this._dataId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 4, this.__binaryLastIndex, __tracker));
            // cfgThingId (index 6) and currencyId (index 10) are the only cached fields after
            // index 4; the ints between them need no cache.
            this._cfgThingId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 6, this.__binaryLastIndex, __tracker));
            this._currencyId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 10, this.__binaryLastIndex, __tracker));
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

        public override global::System.DateTime updatedAt
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 2, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 2, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
            }
        }

        public override bool deleted
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(this.__originalBytes, 3, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(this.__originalBytes, 3, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
            }
        }

        public override string dataId
        {
            get
            {
                return _dataId.Value;
            }

            set
            {
                _dataId.Value = value;
            }
        }

        public override int ver
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(this.__originalBytes, 5, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(this.__originalBytes, 5, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
            }
        }

        /// <summary>
        /// cfgThingId follows the same cache-segment path as the other strings, at index 6.
        /// </summary>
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

        /// <summary>
        /// stack, gemCount and price are consecutive 4-byte ints at indices 7, 8 and 9, each
        /// decoded through the helper on every read.
        /// </summary>
        public override int stack
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(this.__originalBytes, 7, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(this.__originalBytes, 7, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
            }
        }

        public override int gemCount
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(this.__originalBytes, 8, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(this.__originalBytes, 8, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
            }
        }

        public override int price
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(this.__originalBytes, 9, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(this.__originalBytes, 9, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
            }
        }

        public override string currencyId
        {
            get
            {
                return _currencyId.Value;
            }

            set
            {
                _currencyId.Value = value;
            }
        }

        /// <summary>
        /// As in the other segments, this checks only the tracker, not whether extra fixed bytes
        /// were created.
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
            // Either a dirty tracker or extra fixed bytes forces a full rebuild of all eleven
            // indices.
            if (this.__extraFixedBytes != null || this.__tracker.IsDirty)
            {
                var __begin = offset;
                // Thirteen 4-byte ints, 52 bytes, hold the size, the last index and table slots
                // for indices 0 to 10.
                offset += 4 * ZeroFormatter.Constants.IntSize + 9 * ZeroFormatter.Constants.IntSize;
                {
                    offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __begin, offset, 0, ref this._id);
                }

                {
                    offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __begin, offset, 1, ref this._type);
                }

                {
                    offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, __begin, offset, 2, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                }

                {
                    offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, __begin, offset, 3, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                }

                {
                    offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __begin, offset, 4, ref this._dataId);
                }

                {
                    offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, __begin, offset, 5, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                }

                {
                    offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __begin, offset, 6, ref this._cfgThingId);
                }

                {
                    // Indices 7 to 9 use the fixed-length path, drawing on __extraFixedBytes when
                    // the stored last index falls below them.
                    offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, __begin, offset, 7, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                }

                {
                    offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, __begin, offset, 8, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                }

                {
                    offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, __begin, offset, 9, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                }

                {
                    // currencyId at index 10 is written last, so the table slots and the data
                    // follow the same index order.
                    offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __begin, offset, 10, ref this._currencyId);
                }

                // Last index 10 completes the header, and the result is the byte count returned to
                // the caller.
                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, __begin, offset, 10);
            }
            else
            {
                // No edits and no extra fixed bytes, so the original encoding is copied unchanged.
                return ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(this.__originalBytes, ref targetBytes, offset);
            }
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.Model.Farm
{
    /// <summary>
    /// Serializes and deserializes initial farm buildings. The length is variable, so GetLength
    /// reports null.
    /// </summary>
    public class CfgInitialBuildingFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Farm.CfgInitialBuilding> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public CfgInitialBuildingFormatter()
        {
        }

        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Farm.CfgInitialBuilding value)
        {
            var segment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (segment != null)
            {
                // A deserialized building serializes itself, which can avoid decoding any field.
                return segment.Serialize(ref bytes, offset);
            }

            if (value == null)
            {
                // A null building is written as the single -1 marker.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var __begin = offset;
            // Reserves 5 + 5 = 10 ints, which is 40 bytes: the size, the last index and eight
            // table slots for indices 0 to 7.
            offset += 5 * ZeroFormatter.Constants.IntSize + 5 * ZeroFormatter.Constants.IntSize;
            {
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __begin, offset, 0, value.cfgThingId);
            }

            {
                // thingTypes (a list) and position (a Vector3MF) are written through their own
                // formatters, resolved by the type parameter.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.List<global::Model.ThingType>>(ref bytes, __begin, offset, 1, value.thingTypes);
            }

            {
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __begin, offset, 2, value.level);
            }

            {
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __begin, offset, 3, value.category);
            }

            {
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.Vector3MF>(ref bytes, __begin, offset, 4, value.position);
            }

            {
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __begin, offset, 5, value.positionId);
            }

            {
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __begin, offset, 6, value.prefab);
            }

            {
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __begin, offset, 7, value.icon);
            }

            // Last index 7 is the icon field written just above.
            return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, __begin, offset, 7);
        }

        public override global::Model.Farm.CfgInitialBuilding Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // A size of -1 means null and takes only 4 bytes; any other value is the full length
            // of the object's slice.
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset) + 0;
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            // The segment reads from the same array over exactly byteSize bytes starting at
            // offset.
            return new CfgInitialBuildingObjectSegment<TTypeResolver>(tracker, new System.ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    /// <summary>
    /// Segment for initial buildings with indices 0 to 7. level (index 2) is the only fixed field,
    /// position (index 4) is decoded once in the constructor and kept as a plain field, and the
    /// remaining fields are cache segments.
    /// </summary>
    public class CfgInitialBuildingObjectSegment<TTypeResolver> : global::Model.Farm.CfgInitialBuilding, ZeroFormatter.Segments.IZeroFormatterSegment where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        private readonly global::System.ArraySegment<byte> __originalBytes;

        private readonly DirtyTracker __tracker;

        private readonly int __binaryLastIndex;

        private readonly byte[] __extraFixedBytes;

        /// <summary>
        /// Only index 2, the int level, has a fixed size. position at index 4 counts as 0 because
        /// it is stored as a nested segment.
        /// </summary>
        private static readonly int[] __elementSizes = new int[] { 0, 0, 4, 0, 0, 0, 0, 0 };

        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _cfgThingId;

        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::Model.ThingType>> _thingTypes;

        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _category;

        /// <summary>
        /// This value is held directly rather than in a cache segment, so its setter has to mark
        /// the tracker dirty itself.
        /// </summary>
        private global::Model.Vector3MF _position;

        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _positionId;

        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _prefab;

        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _icon;

        public CfgInitialBuildingObjectSegment(DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            var __bytes = originalBytes.Array;
            this.__originalBytes = originalBytes;
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            this.__binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref __bytes, originalBytes.Offset + ZeroFormatter.Constants.IntSize); // start index
            // The schema last index is 7, matching the eight entries of __elementSizes.
            this.__extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(this.__binaryLastIndex, 7, CfgInitialBuildingObjectSegment<TTypeResolver>.__elementSizes); // index:...(before index:length)
            this._cfgThingId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, this.__binaryLastIndex, __tracker));
            this._thingTypes = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::Model.ThingType>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, this.__binaryLastIndex, __tracker));
            this._category = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 3, this.__binaryLastIndex, __tracker));
            // position is decoded here through DeserializeSegment, unlike the cache segments
            // around it, so the nested object exists from construction onward.
            this._position = ZeroFormatter.Segments.ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.Vector3MF>(originalBytes, 4, this.__binaryLastIndex, __tracker);
            this._positionId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 5, this.__binaryLastIndex, __tracker));
            this._prefab = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 6, this.__binaryLastIndex, __tracker));
            this._icon = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 7, this.__binaryLastIndex, __tracker));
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

        public override global::System.Collections.Generic.List<global::Model.ThingType> thingTypes
        {
            get
            {
                return _thingTypes.Value;
            }

            set
            {
                _thingTypes.Value = value;
            }
        }

        /// <summary>
        /// level is index 2, a 4-byte int read through the fixed-property helper on every get.
        /// </summary>
        public override int level
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(this.__originalBytes, 2, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(this.__originalBytes, 2, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
            }
        }

        public override string category
        {
            get
            {
                return _category.Value;
            }

            set
            {
                _category.Value = value;
            }
        }

        public override global::Model.Vector3MF position
        {
            get
            {
                return _position;
            }

            // Dirty is called so that Serialize rebuilds and writes the new position. Without it,
            // a segment that is otherwise clean would copy the old bytes, since assigning this
            // plain field alone leaves the tracker untouched.
            set
            {
                this.__tracker.Dirty();
                _position = value;
            }
        }

        public override string positionId
        {
            get
            {
                return _positionId.Value;
            }

            set
            {
                _positionId.Value = value;
            }
        }

        public override string prefab
        {
            get
            {
                return _prefab.Value;
            }

            set
            {
                _prefab.Value = value;
            }
        }

        public override string icon
        {
            get
            {
                return _icon.Value;
            }

            set
            {
                _icon.Value = value;
            }
        }

        /// <summary>
        /// Returns true while the shared tracker is clean; setting position is one of the ways it
        /// becomes dirty.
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
            // Either dirtiness or extra fixed bytes triggers a full rebuild of indices 0 to 7.
            if (this.__extraFixedBytes != null || this.__tracker.IsDirty)
            {
                var __begin = offset;
                // Ten 4-byte ints, 40 bytes, cover the size, the last index and the eight table
                // slots.
                offset += 5 * ZeroFormatter.Constants.IntSize + 5 * ZeroFormatter.Constants.IntSize;
                {
                    offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __begin, offset, 0, ref this._cfgThingId);
                }

                {
                    offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::Model.ThingType>>(ref targetBytes, __begin, offset, 1, ref this._thingTypes);
                }

                {
                    // level at index 2 is the only field written through the fixed-length path.
                    offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, __begin, offset, 2, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                }

                {
                    offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __begin, offset, 3, ref this._category);
                }

                {
                    // SerializeSegment writes the held _position field. It is not a cache segment,
                    // so it is passed by value rather than by ref.
                    offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.Vector3MF>(ref targetBytes, __begin, offset, 4, this._position);
                }

                {
                    offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __begin, offset, 5, ref this._positionId);
                }

                {
                    offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __begin, offset, 6, ref this._prefab);
                }

                {
                    offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __begin, offset, 7, ref this._icon);
                }

                // Last index 7 matches the final field, icon.
                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, __begin, offset, 7);
            }
            else
            {
                // With no changes and no extra fixed bytes, the original slice is copied directly.
                return ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(this.__originalBytes, ref targetBytes, offset);
            }
        }
    }
}
