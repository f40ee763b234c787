/*
 * Converts UsrBuildEvent objects to and from a binary layout made of a size header, a table of
 * per-field offsets and the field data, with fields indexed 0 through 12.
 * UsrBuildEventFormatter.Serialize writes a plain object field by field. Its Deserialize decodes
 * nothing up front and returns an UsrBuildEventObjectSegment that views the input bytes. That
 * segment serves strings through cache segments, reads and writes fixed-size fields in place, and
 * hands one child dirty tracker to all of its fields. When the segment is serialized again, it
 * copies its original bytes verbatim unless the tracker is dirty or extra fixed bytes exist; in
 * either of those cases it rebuilds the layout in the same index order.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.SubMap
{
    public class UsrBuildEventFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.SubMap.UsrBuildEvent>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public UsrBuildEventFormatter()
        {
        }

        /// <summary>
        /// Returning null marks the encoding as variable length, so callers must take the size from
        /// the leading int that Serialize writes rather than from a fixed value.
        /// </summary>
        public override global::System.Nullable<int> GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.SubMap.UsrBuildEvent value)
        {
            // An object that came from Deserialize is already an UsrBuildEventObjectSegment and
            // writes itself, which lets an unchanged object be copied byte for byte instead of
            // being re-encoded field by field.
            var segment = value as IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }
            // A null object is stored as just the size int -1, four bytes in all; Deserialize
            // turns that marker back into null.
            if (value == null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            int startOffset = offset;
            // Skips the header before writing any field: 60 = 4 for the total size + 4 for the
            // last index + 13 × 4, one offset slot for each index 0 through 12. The first field
            // therefore starts at startOffset + 60.
            offset += 60;

            // Each call writes one field at the current offset, records that position in the
            // field's header slot relative to startOffset, and returns the bytes written so offset
            // moves past it. These index numbers must match the ones in the segment's constructor,
            // properties, __elementSizes and Serialize, or fields would be read from the wrong
            // slot.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 4, value.createdAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.SubMapEvent>(ref bytes, startOffset, offset, 5, value.eventType);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 6, value.executeAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 7, value.serverId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 8, value.planetId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.MapPoint2MF>(ref bytes, startOffset, offset, 9, value.position);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 10, value.usrCellId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 11, value.allianceId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 12, value.usrGameAccountId);

            // Fills in the header with the total size and the last index 12; its result is
            // returned as the byte count for the whole object.
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 12);
        }

        public override global::Model.SubMap.UsrBuildEvent Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // The first int is the object's total byte size; -1 is the null marker, for which only
            // those four bytes are consumed.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            // No field is decoded here. The ArraySegment refers to the caller's array without
            // copying it, so the array must stay unchanged while the returned object is in use,
            // and each property is read from it on demand.
            return new UsrBuildEventObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    /// <summary>
    /// Subclass of the model that overrides its thirteen serialized properties so that reads and
    /// writes go to the stored bytes or to per-field caches instead of to ordinary fields.
    /// </summary>
    public class UsrBuildEventObjectSegment<TTypeResolver> : global::Model.SubMap.UsrBuildEvent, IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// View of this object's bytes, starting at its size header; GetBufferReference also
        /// returns it, and Serialize copies it as is when nothing changed.
        /// </summary>
        readonly ArraySegment<byte> __originalBytes;
        readonly ZeroFormatter.DirtyTracker __tracker;
        /// <summary>
        /// Highest field index present in the stored data, read from the header in the constructor.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Produced by CreateExtraFixedBytes from the stored last index; whenever it is not null,
        /// Serialize rebuilds the layout instead of copying.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        /// <summary>
        /// Each string field is wrapped in a cache segment over its slice of the buffer. The
        /// properties get and set the string through the segment's Value, and Serialize passes the
        /// segment by reference to write it out.
        /// </summary>
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _serverId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _planetId;
        /// <summary>
        /// Unlike the strings, the position is decoded once in the constructor and then held as a
        /// plain field.
        /// </summary>
        global::Model.MapPoint2MF _position;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _usrCellId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _allianceId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _usrGameAccountId;

        public UsrBuildEventObjectSegment(ZeroFormatter.DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var array = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // Creates a child of the caller's tracker. Every cache segment and fixed-field helper
            // below receives this child, so all fields share the tracker that CanDirectCopy and
            // Serialize check.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();

            // The second header int, after the size, holds the last stored index.
            this.__binaryLastIndex = BinaryUtil.ReadInt32(ref array, originalBytes.Offset + 4);
            // Uses the schema's last index 12 and __elementSizes; because __elementSizes is static
            // readonly, it is already initialized before this instance constructor runs.
            this.__extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 12, __elementSizes);
            this._id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(this.__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, this.__tracker));
            this._type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(this.__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, this.__tracker));
            this._serverId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(this.__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, this.__tracker));
            this._planetId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(this.__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, this.__tracker));
            // The position is decoded eagerly here; the string fields above and below only record
            // their slices.
            this._position = ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.MapPoint2MF>(originalBytes, 9, __binaryLastIndex, this.__tracker);
            this._usrCellId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(this.__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 10, __binaryLastIndex, this.__tracker));
            this._allianceId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(this.__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 11, __binaryLastIndex, this.__tracker));
            this._usrGameAccountId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(this.__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 12, __binaryLastIndex, this.__tracker));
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

        /// <summary>
        /// Fixed-size fields have no cache: each get decodes the value at index 2 from the original
        /// bytes or the extra fixed bytes, and each set writes it back through the same pair of
        /// buffers.
        /// </summary>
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

        public override global::Model.MapPoint2MF position
        {
            get
            {
                return _position;
            }
            // Position is a plain field, so the setter marks the tracker dirty itself. Without
            // this call, Serialize would take the direct-copy path and write the old position
            // bytes.
            set
            {
                this.__tracker.Dirty();
                _position = value;
            }
        }

        public override string usrCellId
        {
            get
            {
                return this._usrCellId.Value;
            }
            set
            {
                this._usrCellId.Value = value;
            }
        }

        public override string allianceId
        {
            get
            {
                return this._allianceId.Value;
            }
            set
            {
                this._allianceId.Value = value;
            }
        }

        public override string usrGameAccountId
        {
            get
            {
                return this._usrGameAccountId.Value;
            }
            set
            {
                this._usrGameAccountId.Value = value;
            }
        }

        /// <summary>
        /// Byte size of each index 0 through 12: 12 for each DateTime, 1 for the bool, 4 for the
        /// SubMapEvent, and 0 for the strings and the position, which are variable length.
        /// </summary>
        private static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 12, 4, 12, 0, 0, 0, 0, 0, 0 };

        /// <summary>
        /// True until the tracker becomes dirty; it does not look at __extraFixedBytes, which
        /// Serialize also checks.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// Returns the view itself, still backed by the array that was given to Deserialize.
        /// </summary>
        public ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuilds the layout when something changed or extra fixed bytes exist; otherwise it
            // falls through to a direct copy of the original bytes.
            if (this.__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // Same 60-byte header as the formatter, and the same index order follows.
                offset += 60;

                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref this._id);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref this._type);
                // Each fixed field is read from the same original bytes and extra fixed bytes that
                // the properties use, then written into the new layout.
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 4, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.SubMapEvent>(ref targetBytes, startOffset, offset, 5, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 6, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 7, ref this._serverId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 8, ref this._planetId);
                // The position is encoded from the held field, so a value set through the property
                // is the one written.
                offset += ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.MapPoint2MF>(ref targetBytes, startOffset, offset, 9, this._position);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 10, ref this._usrCellId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 11, ref this._allianceId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 12, ref this._usrGameAccountId);

                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 12);
            }
            else
            {
                // Copies the whole original byte range, header included, to the target and returns
                // the bytes copied.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}
