/*
 * Converts UsrCreateMineEvent objects to and from a layout made of a size int, a last-index int,
 * an offset slot for each field index 0 through 10, and the field data. The formatter writes a
 * plain object field by field. On Deserialize, it returns an UsrCreateMineEventObjectSegment that
 * wraps the input bytes without decoding them. In the segment, the four string fields are served
 * through cache segments, while the DateTime, bool, enum and int fields are read and written in
 * place, all sharing one child dirty tracker. Serializing the segment copies its original bytes
 * unless the tracker is dirty or extra fixed bytes were created; in those cases every field is
 * written again in index order.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.SubMap
{
    public class UsrCreateMineEventFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.SubMap.UsrCreateMineEvent>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public UsrCreateMineEventFormatter()
        {
        }

        /// <summary>
        /// Null length means each object's size varies and is taken from the size int written
        /// first.
        /// </summary>
        public override global::System.Nullable<int> GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.SubMap.UsrCreateMineEvent value)
        {
            // Objects produced by Deserialize serialize themselves, which allows a direct byte
            // copy when they were not modified.
            var segment = value as IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }
            // Null is written as the single int -1 (4 bytes), the marker Deserialize checks for.
            if (value == null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            int startOffset = offset;
            // Header space is reserved before any field: 52 = 4 (total size) + 4 (last index) + 11
            // × 4, one slot for each index 0 through 10.
            offset += 52;

            // Fields go in index order; each call appends the value, stores its position relative
            // to startOffset in its numbered slot, and returns its length. A new field needs the
            // next index here, in the segment and in __elementSizes, a higher last index for
            // WriteSize and CreateExtraFixedBytes, and 4 more header bytes.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 4, value.createdAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.SubMapEvent>(ref bytes, startOffset, offset, 5, value.eventType);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 6, value.executeAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 7, value.serverId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 8, value.planetId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 9, value.level);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.ThingType>(ref bytes, startOffset, offset, 10, value.mineType);

            // 10 is the last field index recorded in the header.
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 10);
        }

        public override global::Model.SubMap.UsrCreateMineEvent Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // A size of -1 stands for null and consumes only four bytes.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            // The segment keeps a view of bytes from offset to offset + byteSize without copying,
            // so later writes to that array are seen by the returned object.
            return new UsrCreateMineEventObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    /// <summary>
    /// Model subclass whose eleven serialized properties are served from the original bytes, with
    /// one dirty tracker deciding whether those bytes can be reused as they are.
    /// </summary>
    public class UsrCreateMineEventObjectSegment<TTypeResolver> : global::Model.SubMap.UsrCreateMineEvent, IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        readonly ArraySegment<byte> __originalBytes;
        readonly ZeroFormatter.DirtyTracker __tracker;
        readonly int __binaryLastIndex;
        /// <summary>
        /// CreateExtraFixedBytes decides this from the stored last index and 10; Serialize treats
        /// any non-null value as a reason to rebuild.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        /// <summary>
        /// Only the four string fields need caches; the other seven are fixed size and go through
        /// the helpers together with __elementSizes.
        /// </summary>
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _serverId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _planetId;

        public UsrCreateMineEventObjectSegment(ZeroFormatter.DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var array = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // All cache segments and fixed-field helpers receive this child tracker, so every
            // field shares the tracker that CanDirectCopy and Serialize consult.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();

            // Reads the last stored index from the int that follows the size.
            this.__binaryLastIndex = BinaryUtil.ReadInt32(ref array, originalBytes.Offset + 4);
            // __elementSizes is static readonly, so it is already set when this instance
            // constructor uses it.
            this.__extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 10, __elementSizes);
            // Slices for indexes 0, 1, 7 and 8 are located through the header offsets; the fixed
            // fields between them need no slice.
            this._id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(this.__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, this.__tracker));
            this._type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(this.__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, this.__tracker));
            this._serverId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(this.__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, this.__tracker));
            this._planetId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(this.__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, this.__tracker));
        }

        public override string id
        {
            get
            {
                return this._id.Value;
            }
            set
            {
                this._id.Value = value;
            }
        }

        public override string type
        {
            get
            {
                return this._type.Value;
            }
            set
            {
                this._type.Value = value;
            }
        }

        public override global::System.DateTime updatedAt
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override bool deleted
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.DateTime createdAt
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::Model.SubMapEvent eventType
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.SubMapEvent>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.SubMapEvent>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.DateTime executeAt
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string serverId
        {
            get
            {
                return this._serverId.Value;
            }
            set
            {
                this._serverId.Value = value;
            }
        }

        public override string planetId
        {
            get
            {
                return this._planetId.Value;
            }
            set
            {
                this._planetId.Value = value;
            }
        }

        /// <summary>
        /// Index 9 is a 4-byte int according to __elementSizes, read and written in place like the
        /// other fixed fields.
        /// </summary>
        public override int level
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Index 10 is the last field; its 4-byte value is read and written in place.
        /// </summary>
        public override global::Model.ThingType mineType
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.ThingType>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.ThingType>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Fixed byte size per index 0 through 10: 12 for DateTime, 1 for bool, 4 for SubMapEvent,
        /// int and ThingType, and 0 for the variable-length strings.
        /// </summary>
        private static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 12, 4, 12, 0, 0, 4, 4 };

        /// <summary>
        /// The raw bytes may be reused only while the tracker is not dirty.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// The returned view shares the array given to Deserialize.
        /// </summary>
        public ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // A dirty tracker or the presence of extra fixed bytes forces a field-by-field
            // rebuild; otherwise the original bytes are copied unchanged.
            if (this.__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // Same 52-byte header as the formatter, filled in by WriteSize below.
                offset += 52;

                // String fields are written from their cache segments and fixed fields from the
                // original or extra fixed bytes, in the formatter's index order.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref this._id);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref this._type);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 4, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.SubMapEvent>(ref targetBytes, startOffset, offset, 5, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 6, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 7, ref this._serverId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 8, ref this._planetId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 9, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.ThingType>(ref targetBytes, startOffset, offset, 10, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, __tracker);

                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 10);
            }
            else
            {
                // Clean path: the stored bytes, header included, are copied verbatim.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}
