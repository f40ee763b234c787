/*
 * Gives lazy, in-place access to a serialized UsrEntity and writes it back either verbatim or
 * rebuilt, and adds a formatter for UsrArriveEvent. The constructor of the segment class reads the
 * stored last index from the header. It wraps each variable-length field (the strings and the
 * cells dictionary) in a cache segment, and decodes only position straight away. Fixed-size fields
 * go through ObjectSegmentHelper on every get and set, using the original bytes and
 * __extraFixedBytes. All members share one child dirty tracker: while it is clean and no extra
 * fixed bytes exist, Serialize copies the original bytes unchanged; otherwise it rebuilds the
 * object index by index. The formatter writes UsrArriveEvent in the same header-plus-offsets
 * layout and, when reading, returns a segment over the bytes instead of decoding fields.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.SubMap
{
    using System;
    using System.Collections.Generic;
    using ZeroFormatter.Segments;
    using ZeroFormatter.Internal;
    using SId = System.Int32;
    using UId = System.UInt32;

    /// <summary>
    /// Subclasses the model type so callers can use it as a UsrEntity. Each override maps to one
    /// field index from 0 to 24, and that index must be the same in the constructor, the property,
    /// Serialize and __elementSizes.
    /// </summary>
    public class UsrEntityObjectSegment<TTypeResolver> : global::Model.SubMap.UsrEntity, ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Slice holding the whole serialized object, starting with its 4-byte size.
        /// GetBufferReference returns it, and DirectCopyAll copies it when nothing forces a
        /// rebuild.
        /// </summary>
        readonly ArraySegment<byte> __originalBytes;
        readonly ZeroFormatter.DirtyTracker __tracker;
        /// <summary>
        /// Highest field index that the stored bytes contain, read from the header. Every helper
        /// call receives it together with the field index, so the stored layout decides where a
        /// field is looked up.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Whenever this is non-null, Serialize rebuilds the object even if the tracker is clean.
        /// </summary>
        readonly byte[] __extraFixedBytes;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _serverId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _planetId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _name;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _desc;
        /// <summary>
        /// Decoded once in the constructor instead of being wrapped in a cache segment, so it is a
        /// plain value with no link to the tracker.
        /// </summary>
        global::Model.MapPoint2MF _position;
        /// <summary>
        /// Lazily handled slice for the cells dictionary at index 11, written back through
        /// SerializeCacheSegment like the strings.
        /// </summary>
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<String, global::Model.SubMap.UsrCell>> _cells;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _cfgEntityId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _alliance;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _allianceTag;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _allianceId;

        public UsrEntityObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            // ReadInt32 takes the array by ref, and a property such as originalBytes.Array cannot
            // be passed by ref, hence the local.
            var bytes = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // The field and the parameter are both switched to a child of the caller's tracker. As
            // a result, every GetSegment call and cache segment below shares this object's own
            // tracker and not the parent's.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            // Bytes 0-3 of the slice hold the total size, as Deserialize in the formatter below
            // shows, and bytes 4-7 hold the last index, hence the read at Offset + 4.
            this.__binaryLastIndex = BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            // Built from the stored last index, the highest index this class knows (24) and the
            // per-index byte sizes. A non-null result later makes Serialize rebuild rather than
            // copy.
            this.__extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 24, __elementSizes);
            // Each variable-length field gets a cache segment over its own slice, which GetSegment
            // finds by field index. The index used here must match the one used for the same field
            // in Serialize.
            _id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            _type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            _serverId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 5, __binaryLastIndex, __tracker));
            _planetId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
            _name = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
            _desc = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
            // Only position is deserialized eagerly, at index 10; that is why its setter has to
            // mark the tracker by hand.
            _position = ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.MapPoint2MF>(originalBytes, 10, __binaryLastIndex, __tracker);
            _cells = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<String, global::Model.SubMap.UsrCell>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 11, __binaryLastIndex, __tracker));
            _cfgEntityId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 15, __binaryLastIndex, __tracker));
            _alliance = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 20, __binaryLastIndex, __tracker));
            _allianceTag = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 21, __binaryLastIndex, __tracker));
            _allianceId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 22, __binaryLastIndex, __tracker));
        }

        public override string id
        {
            get
            {
                // The string comes from the cache segment for index 0; this class never decodes it
                // itself.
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
                // Index 2 is a fixed-size field (12 bytes in __elementSizes) with no cached copy.
                // Every get decodes through the helper, which receives the last index and
                // __extraFixedBytes to locate the value.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2 , __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                // Writes go through the helper with the same index, the same buffers and the
                // tracker, so the getter above reads back the stored value.
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2 , __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override bool deleted
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 3 , __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 3 , __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.DateTime createdAt
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 4 , __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 4 , __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string serverId
        {
            get
            {
                return _serverId.Value;
            }
            set
            {
                _serverId.Value = value;
            }
        }

        public override string planetId
        {
            get
            {
                return _planetId.Value;
            }
            set
            {
                _planetId.Value = value;
            }
        }

        public override global::Model.ThingType entityType
        {
            get
            {
                // Index 7 is fixed at 4 bytes in __elementSizes and is read with the ThingType
                // type argument.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.ThingType>(__originalBytes, 7 , __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.ThingType>(__originalBytes, 7 , __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string name
        {
            get
            {
                return _name.Value;
            }
            set
            {
                _name.Value = value;
            }
        }

        public override string desc
        {
            get
            {
                return _desc.Value;
            }
            set
            {
                _desc.Value = value;
            }
        }

        public override global::Model.MapPoint2MF position
        {
            get
            {
                // Returns the field decoded in the constructor, or the last value assigned to it.
                return _position;
            }
            set
            {
                // Without this call the tracker would stay clean, CanDirectCopy would return true
                // and Serialize would copy the original bytes, dropping the new position.
                __tracker.Dirty();
                _position = value;
            }
        }

        public override System.Collections.Generic.Dictionary<String, global::Model.SubMap.UsrCell> cells
        {
            get
            {
                // Index 11. The dictionary comes from its cache segment, and assigning a new one
                // goes through that segment's setter, just like the strings.
                return _cells.Value;
            }
            set
            {
                _cells.Value = value;
            }
        }

        public override long exp
        {
            get
            {
                // Index 12 is 8 bytes in __elementSizes, matching the long type argument. The
                // getter and setter must keep the same type, or the helper would read a different
                // width.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, long>(__originalBytes, 12 , __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, long>(__originalBytes, 12 , __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override int level
        {
            get
            {
                // Index 13, 4 bytes, read as an int.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 13 , __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 13 , __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override long might
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, long>(__originalBytes, 14 , __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, long>(__originalBytes, 14 , __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string cfgEntityId
        {
            get
            {
                return _cfgEntityId.Value;
            }
            set
            {
                _cfgEntityId.Value = value;
            }
        }

        public override float countMult
        {
            get
            {
                // Index 16, 4 bytes, read as a float.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, float>(__originalBytes, 16 , __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, float>(__originalBytes, 16 , __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.DateTime battleStartedAt
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 17 , __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 17 , __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.DateTime battleEndedAt
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 18 , __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 18 , __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override bool battleStarted
        {
            get
            {
                // Index 19 is 1 byte, like deleted at index 3.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 19 , __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 19 , __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string alliance
        {
            get
            {
                return _alliance.Value;
            }
            set
            {
                _alliance.Value = value;
            }
        }

        public override string allianceTag
        {
            get
            {
                return _allianceTag.Value;
            }
            set
            {
                _allianceTag.Value = value;
            }
        }

        public override string allianceId
        {
            get
            {
                return _allianceId.Value;
            }
            set
            {
                _allianceId.Value = value;
            }
        }

        public override global::System.DateTime gracefulUntil
        {
            get
            {
                // Index 23 is one of the 12-byte DateTime slots; the others are 2, 4, 17 and 18.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 23 , __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 23 , __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override int mineTimes
        {
            get
            {
                // Index 24 is the highest field. It equals the 24 passed to CreateExtraFixedBytes
                // and WriteSize, and it is the last slot of __elementSizes, so adding a field
                // means raising all three.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 24 , __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 24 , __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public bool CanDirectCopy()
        {
            // True only while nothing has marked the tracker dirty. Unlike Serialize, it does not
            // check __extraFixedBytes.
            return !__tracker.IsDirty;
        }

        public ArraySegment<byte> GetBufferReference()
        {
            // Returns the slice handed to the constructor, with the same array, offset and count.
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuilds when extra fixed bytes exist or anything was marked dirty; otherwise the
            // else branch copies the stored bytes as they are.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // Reserves the header: 4 bytes of size, 4 bytes of last index and 25 four-byte
                // offsets for indexes 0 to 24, so 4 + 4 + 25 * 4 = 108. Field data follows it.
                offset += 108;
                // Each call is passed startOffset and its index, writes one field at the current
                // offset and returns the number of bytes written, which advances offset. The calls
                // therefore run in ascending index order, 0 to 24.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
                // Fixed-size fields get the same last index, original bytes and extra fixed bytes
                // as GetFixedProperty, so they write the value the getter would return.
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 5, ref _serverId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 6, ref _planetId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.ThingType>(ref targetBytes, startOffset, offset, 7, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 8, ref _name);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 9, ref _desc);
                // position is written from the in-memory field, which holds either the decoded
                // value or the one last assigned.
                offset += ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.MapPoint2MF>(ref targetBytes, startOffset, offset, 10, _position);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<String, global::Model.SubMap.UsrCell>>(ref targetBytes, startOffset, offset, 11, ref _cells);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, long>(ref targetBytes, startOffset, offset, 12, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 13, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, long>(ref targetBytes, startOffset, offset, 14, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 15, ref _cfgEntityId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, float>(ref targetBytes, startOffset, offset, 16, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 17, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 18, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 19, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 20, ref _alliance);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 21, ref _allianceTag);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 22, ref _allianceId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 23, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 24, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // WriteSize receives startOffset, the final offset and last index 24, and its
                // result is what this method returns. For example, a start of 1000 with fields
                // ending at 1408 spans 408 bytes, header included.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 24);
            }
            else
            {
                // Copies the whole original slice to targetBytes at offset and returns the count
                // copied.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }

        /// <summary>
        /// Byte size for each index from 0 to 24: 0 for variable-length entries (strings, position,
        /// cells) and the width of each fixed one, for example 12 for DateTime, 1 for bool, 8 for
        /// long and 4 for int and float. Entry n must match the type used at index n.
        /// </summary>
        private static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 12, 0, 0, 4, 0, 0, 0, 0, 8, 4, 8, 0, 4, 12, 12, 1, 0, 0, 0, 12, 4 };
    }
}

namespace ZeroFormatter.DynamicObjectSegments.Model.SubMap
{
    using System;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Segments;

    using SId = System.Int32;
    using UId = System.UInt32;

    /// <summary>
    /// Writes and reads UsrArriveEvent with 15 fields at indexes 0 to 14, using the same size,
    /// last-index and offset-table header as the segment above.
    /// </summary>
    public class UsrArriveEventFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.SubMap.UsrArriveEvent> where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            // A null length marks the type as variable-size, so the byte count comes only from
            // Serialize's return value or the stored size.
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.SubMap.UsrArriveEvent value)
        {
            // An object that is already a segment writes itself through its own Serialize. A null
            // value also fails this cast, so null falls through to the -1 branch below.
            var segment = value as IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }

            if (value == null)
            {
                // A size of -1 stands for null, and Deserialize checks for exactly this value;
                // only these 4 bytes are written.
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            else
            {
                var startOffset = offset;
                // Header for indexes 0 to 14: 4 + 4 + 15 * 4 = 68 bytes, before any field data.
                offset += 68;
                // Each property value goes through its type's formatter and is written at the
                // current offset, with the return value advancing offset. The indexes must stay in
                // ascending order and match what the reading segment expects.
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
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.Vector3MF>(ref bytes, startOffset, offset, 10, value.phyPosition);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 11, value.usrCellId);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 12, value.allianceId);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 13, value.usrGameAccountId);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.FleetType>(ref bytes, startOffset, offset, 14, value.fleetType);
                // Writes the size and last index 14 into the header and returns the total number
                // of bytes written.
                return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 14);
            }
        }

        public override global::Model.SubMap.UsrArriveEvent Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The first 4 bytes hold either the object's total size or the -1 null marker written
            // by Serialize.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // Only the 4-byte marker was consumed, so the caller advances by 4.
                byteSize = 4;
                return null;
            }
            else
            {
                // Wraps byteSize bytes from offset without decoding any field. ArraySegment refers
                // to the same array, so later writes to that array show through the returned
                // object.
                return new UsrArriveEventObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize)); ;
            }
        }
    }
}
