/*
 * Serializes two event models in ZeroFormatter's object-segment layout. Each segment class
 * subclasses its model type and serves the properties from a serialized byte range, and the
 * formatter writes an attack-arrive event member by member or lets an existing segment write
 * itself. The layout begins with a four-byte size word and a four-byte last-index word, then one
 * four-byte header entry per member index, then the member data. A segment's constructor reads
 * that header, wraps string members in cache segments and decodes object-typed members at once,
 * while fixed-length members are read from and written to the bytes on every access. Setters mark
 * a child dirty tracker, and Serialize either copies the original bytes whole or rebuilds the
 * layout.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.SubMap
{
    // Model.SubMap.UsrArriveEvent
    public class UsrArriveEventObjectSegment<TTypeResolver> : global::Model.SubMap.UsrArriveEvent, ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Byte width of each member index 0 to 14 when that member is fixed length, zero
        /// otherwise. The nonzero entries at 2 to 6 and 14 are exactly the indices accessed through
        /// GetFixedProperty: 12 for each DateTime, 1 for the bool and 4 for each enum, so the fixed
        /// members take 12+1+12+4+12+4 = 45 bytes.
        /// </summary>
        static readonly int[] __elementSizes = new[] { 0, 0, 12, 1, 12, 4, 12, 0, 0, 0, 0, 0, 0, 0, 4 };

        /// <summary>
        /// The serialized range this segment reads from, starting at the size word; the
        /// fixed-length getters and setters receive it on every call, and the direct-copy path
        /// copies it.
        /// </summary>
        readonly ArraySegment<byte> __originalBytes;
        /// <summary>
        /// Child tracker created in the constructor; object-member setters call Dirty on it
        /// directly, and once IsDirty is true CanDirectCopy turns false and Serialize rebuilds
        /// instead of copying.
        /// </summary>
        readonly DirtyTracker __tracker;

        /// <summary>
        /// Highest member index present in the serialized data, taken from the second header word
        /// and passed to every segment lookup and fixed access.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Result of CreateExtraFixedBytes for the data's last index against this class's last
        /// index 14; it goes with every fixed-length access, and when it is non-null Serialize
        /// takes the rebuild path even if nothing is dirty.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        /// <summary>
        /// String members 0, 1, 7, 8 and 11 to 13 are kept as cache segments over their byte
        /// ranges, all built with __tracker.
        /// </summary>
        CacheSegment<TTypeResolver, string> _id;
        CacheSegment<TTypeResolver, string> _type;
        CacheSegment<TTypeResolver, string> _serverId;
        CacheSegment<TTypeResolver, string> _planetId;
        /// <summary>
        /// Object-typed members 9 and 10 are held as already decoded instances rather than cache
        /// segments, so their setters have to mark the tracker themselves.
        /// </summary>
        global::Model.MapPoint2MF _position;
        global::Model.Vector3MF _phyPosition;
        CacheSegment<TTypeResolver, string> _usrCellId;
        CacheSegment<TTypeResolver, string> _allianceId;
        CacheSegment<TTypeResolver, string> _usrGameAccountId;

        /// <summary>
        /// The order matters: the last-index word must be read before CreateExtraFixedBytes and
        /// before any GetSegment or DeserializeSegment call, since all of them take
        /// __binaryLastIndex.
        /// </summary>
        public UsrArriveEventObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            // A local copy of the array reference is used because BinaryUtil.ReadInt32 takes the
            // array by ref.
            var originalSizeBytes = originalBytes.Array;
            __originalBytes = originalBytes;
            // The segment works on a child of the supplied tracker so that this object's setters
            // mark a tracker of its own.
            dirtyTracker = dirtyTracker.CreateChild();
            __tracker = dirtyTracker;

            // The last-index word sits four bytes after the size word; the segment's Offset is
            // added because the range may begin anywhere inside a shared array.
            __binaryLastIndex = BinaryUtil.ReadInt32(ref originalSizeBytes, originalBytes.Offset + 4);
            // 14 is the last index this class declares; together with __elementSizes it lets the
            // helper weigh the fixed-length members against the data's own last index.
            __extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 14, __elementSizes);

            // Strings at indices 0 and 1; indices 2 to 6 are fixed length and get no field.
            this._id = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._serverId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
            this._planetId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));

            // Index 9 is decoded here, once, with this segment's tracker, and the getter returns
            // this same instance until it is replaced.
            this._position = ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.MapPoint2MF>(originalBytes, 9, __binaryLastIndex, __tracker);

            this._phyPosition = ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.Vector3MF>(originalBytes, 10, __binaryLastIndex, __tracker);

            // Remaining strings at 11 to 13; index 14 is fixed length and is read on demand.
            this._usrCellId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 11, __binaryLastIndex, __tracker));
            this._allianceId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 12, __binaryLastIndex, __tracker));
            this._usrGameAccountId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 13, __binaryLastIndex, __tracker));
        }

        /// <summary>
        /// String properties read and write through their cache segment, which holds the same
        /// tracker as this object.
        /// </summary>
        public override string id
        {
            set
            {
                this._id.Value = value;
            }

            get
            {
                return this._id.Value;
            }
        }

        public override string type
        {
            set
            {
                this._type.Value = value;
            }

            get
            {
                return this._type.Value;
            }
        }

        /// <summary>
        /// Fixed-length properties keep no field: each get decodes index 2 from the original bytes
        /// and __extraFixedBytes through the helper, and each set writes through it with the
        /// tracker.
        /// </summary>
        public override System.DateTime updatedAt
        {
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
        }

        /// <summary>
        /// Index 3 is one byte wide according to __elementSizes.
        /// </summary>
        public override bool deleted
        {
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
        }

        public override System.DateTime createdAt
        {
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
        }

        /// <summary>
        /// Enum at index 5, four bytes wide according to __elementSizes.
        /// </summary>
        public override global::Model.SubMapEvent eventType
        {
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.SubMapEvent>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.SubMapEvent>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
        }

        public override System.DateTime executeAt
        {
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
        }

        public override string serverId
        {
            set
            {
                this._serverId.Value = value;
            }

            get
            {
                return this._serverId.Value;
            }
        }

        public override string planetId
        {
            set
            {
                this._planetId.Value = value;
            }

            get
            {
                return this._planetId.Value;
            }
        }

        /// <summary>
        /// The field is a plain reference, so the setter calls Dirty itself; without that,
        /// CanDirectCopy could stay true and Serialize could copy the old bytes and drop the new
        /// value.
        /// </summary>
        public override global::Model.MapPoint2MF position
        {
            set
            {
                this.__tracker.Dirty();
                this._position = value;
            }

            get
            {
                return this._position;
            }
        }

        /// <summary>
        /// Index 10 follows the same rule as position: replacing it marks the tracker before the
        /// reference is swapped.
        /// </summary>
        public override global::Model.Vector3MF phyPosition
        {
            set
            {
                this.__tracker.Dirty();
                this._phyPosition = value;
            }

            get
            {
                return this._phyPosition;
            }
        }

        public override string usrCellId
        {
            set
            {
                this._usrCellId.Value = value;
            }

            get
            {
                return this._usrCellId.Value;
            }
        }

        public override string allianceId
        {
            set
            {
                this._allianceId.Value = value;
            }

            get
            {
                return this._allianceId.Value;
            }
        }

        public override string usrGameAccountId
        {
            set
            {
                this._usrGameAccountId.Value = value;
            }

            get
            {
                return this._usrGameAccountId.Value;
            }
        }

        /// <summary>
        /// Index 14 is the last member and the index handed to WriteSize; it is four bytes wide.
        /// </summary>
        public override global::Model.FleetType fleetType
        {
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.FleetType>(__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.FleetType>(__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
        }

        // IZeroFormatterSegment
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty; // no modified, can direct copy.
        }

        public ArraySegment<byte> GetBufferReference()
        {
            // Hands back the original range, header included, as an ArraySegment view rather than
            // a copy of the bytes.
            return __originalBytes;
        }

        /// <summary>
        /// Returns the number of bytes written at offset. The rebuild path writes members 0 to 14
        /// in index order, each helper getting startOffset and the member's index and returning its
        /// own length, and WriteSize then completes the header and returns the total.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuild when extra fixed bytes exist or anything was marked dirty, since the
            // original bytes alone would not carry those members or changes.
            if (this.__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset; // record start offset
                // Skips the header: 8 bytes for the size and last-index words plus 4 for each
                // index 0 to 14, so 8 + 60 = 68 bytes before the first member.
                offset += (8 + (15 * 4));
                // Cache segments are passed by ref so that the helper may replace the stored
                // segment.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
                // Fixed-length members are written from the original bytes and __extraFixedBytes,
                // since they have no field.
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.SubMapEvent>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 6, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 7, ref _serverId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 8, ref _planetId);
                // Object members are written from the held instances, whether or not they were
                // replaced.
                offset += ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.MapPoint2MF>(ref targetBytes, startOffset, offset, 9, _position);
                offset += ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.Vector3MF>(ref targetBytes, startOffset, offset, 10, _phyPosition);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 11, ref _usrCellId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 12, ref _allianceId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 13, ref _usrGameAccountId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.FleetType>(ref targetBytes, startOffset, offset, 14, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // WriteSize gets both the start and end offsets, so the size it returns covers
                // header and data together.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 14);
            }
            else
            {
                // Nothing dirty and no extra bytes: the original range, header included, is copied
                // as one block.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }

    // Model.SubMap.UsrAttackArriveEvent
    public class UsrAttackArriveEventFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.SubMap.UsrAttackArriveEvent>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {

        /// <summary>
        /// The formatter holds no state; all work happens in Serialize and Deserialize.
        /// </summary>
        public UsrAttackArriveEventFormatter()
        {
        }

        /// <summary>
        /// A null length marks the type as variable length; its size is known only after Serialize.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        /// <summary>
        /// Writes value at offset and returns the byte count: an existing segment writes itself,
        /// possibly as a direct copy; null becomes the single word -1; anything else is written
        /// member by member from its public properties.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.SubMap.UsrAttackArriveEvent value)
        {
            {
                // The segment check comes before the null test; a null value fails the as-cast and
                // falls through to it.
                var formatter = value as ZeroFormatter.Segments.IZeroFormatterSegment;
                if (formatter != null)
                {
                    return formatter.Serialize(ref bytes, offset);
                }
            }

            if (value == null)
            {
                // -1 in the size word is the null marker Deserialize tests for, so a null event
                // occupies exactly 4 bytes.
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            var startOffset = offset;
            // Reserves the header for 16 indices: 8 + 16 × 4 = 72 bytes before member 0.
            offset += 8 + (16 * 4);
            // Each call encodes one property with the resolver's formatter for its type and is
            // given its index and startOffset for the header.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 4, value.createdAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.SubMapEvent>(ref bytes, startOffset, offset, 5, value.eventType);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 6, value.executeAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 7, value.serverId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 8, value.planetId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.MapPoint2MF>(ref bytes, startOffset, offset, 9, value.position);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.Vector3MF>(ref bytes, startOffset, offset, 10, value.phyPosition);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 11, value.usrCellId);
            // Index 12 holds attackerId; indices 13 to 15 are the object members attacker,
            // defender and weapon.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 12, value.attackerId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.Multiplayer.UsrInfo>(ref bytes, startOffset, offset, 13, value.attacker);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.Multiplayer.UsrInfo>(ref bytes, startOffset, offset, 14, value.defender);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.Item.UsrWeapon>(ref bytes, startOffset, offset, 15, value.weapon);
            // 15 is the last index written and must match the highest index used above.
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 15);
        }

        /// <summary>
        /// byteSize reports how many bytes the caller should advance past, read from the size word
        /// at offset.
        /// </summary>
        public override global::Model.SubMap.UsrAttackArriveEvent Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            // Null marker: 4 bytes consumed and null returned.
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }
            // No bytes are copied: the segment wraps the caller's array from offset for byteSize
            // bytes, so later changes to that array are visible through it.
            return new UsrAttackArriveEventObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    // Model.SubMap.UsrAttackArriveEvent
    public class UsrAttackArriveEventObjectSegment<TTypeResolver> : global::Model.SubMap.UsrAttackArriveEvent, ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        // 0 ~ 15
        static readonly int[] __elementSizes = new[] { 0, 0, 12, 1, 12, 4, 12, 0, 0, 0, 0, 0, 0, 0, 0, 0 };

        /// <summary>
        /// The source range starting at the size word, used by the fixed-length accessors and the
        /// direct-copy path.
        /// </summary>
        readonly ArraySegment<byte> __originalBytes;
        /// <summary>
        /// Child tracker that the five object-member setters mark directly.
        /// </summary>
        readonly DirtyTracker __tracker;

        /// <summary>
        /// Last index present in the data, read from the second header word.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Built against this class's last index 15; here every member after index 6 is variable
        /// length, so the fixed members total 12+1+12+4+12 = 41 bytes.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        // fields
        CacheSegment<TTypeResolver, string> _id;
        CacheSegment<TTypeResolver, string> _type;
        CacheSegment<TTypeResolver, string> _serverId;
        CacheSegment<TTypeResolver, string> _planetId;
        global::Model.MapPoint2MF _position;
        global::Model.Vector3MF _phyPosition;
        CacheSegment<TTypeResolver, string> _usrCellId;
        CacheSegment<TTypeResolver, string> _attackerId;
        /// <summary>
        /// Two UsrInfo members at 13 and 14 and a UsrWeapon at 15 are held as decoded instances,
        /// like position and phyPosition.
        /// </summary>
        global::Model.Multiplayer.UsrInfo _attacker;
        global::Model.Multiplayer.UsrInfo _defender;
        global::Model.Item.UsrWeapon _weapon;

        /// <summary>
        /// Follows the same order as the arrive segment: the last-index word first, then extra
        /// fixed bytes for last index 15, then string wrappers and eager decoding of the object
        /// members 9, 10 and 13 to 15.
        /// </summary>
        public UsrAttackArriveEventObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var originalSizeBytes = originalBytes.Array;
            __originalBytes = originalBytes;
            dirtyTracker = dirtyTracker.CreateChild();
            __tracker = dirtyTracker;

            __binaryLastIndex = BinaryUtil.ReadInt32(ref originalSizeBytes, originalBytes.Offset + 4);
            __extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 15, __elementSizes);

            this._id = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._serverId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
            this._planetId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));

            this._position = ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.MapPoint2MF>(originalBytes, 9, __binaryLastIndex, __tracker);

            this._phyPosition = ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.Vector3MF>(originalBytes, 10, __binaryLastIndex, __tracker);

            this._usrCellId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 11, __binaryLastIndex, __tracker));
            // attackerId at index 12 is the last string member.
            this._attackerId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 12, __binaryLastIndex, __tracker));

            // Attacker and defender share a type but are decoded from their own indices into
            // separate instances.
            this._attacker = ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.Multiplayer.UsrInfo>(originalBytes, 13, __binaryLastIndex, __tracker);

            this._defender = ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.Multiplayer.UsrInfo>(originalBytes, 14, __binaryLastIndex, __tracker);

            this._weapon = ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.Item.UsrWeapon>(originalBytes, 15, __binaryLastIndex, __tracker);
        }

        public override string id
        {
            set
            {
                this._id.Value = value;
            }

            get
            {
                return this._id.Value;
            }
        }

        public override string type
        {
            set
            {
                this._type.Value = value;
            }

            get
            {
                return this._type.Value;
            }
        }

        /// <summary>
        /// Indices 2 to 6 use the same fixed-length layout as the arrive event and are decoded from
        /// the bytes on each access.
        /// </summary>
        public override System.DateTime updatedAt
        {
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
        }

        public override bool deleted
        {
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
        }

        public override System.DateTime createdAt
        {
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
        }

        public override global::Model.SubMapEvent eventType
        {
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.SubMapEvent>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.SubMapEvent>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
        }

        public override System.DateTime executeAt
        {
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
        }

        public override string serverId
        {
            set
            {
                this._serverId.Value = value;
            }

            get
            {
                return this._serverId.Value;
            }
        }

        public override string planetId
        {
            set
            {
                this._planetId.Value = value;
            }

            get
            {
                return this._planetId.Value;
            }
        }

        /// <summary>
        /// Replacing position marks the tracker first, since the field alone would not record the
        /// change.
        /// </summary>
        public override global::Model.MapPoint2MF position
        {
            set
            {
                this.__tracker.Dirty();
                this._position = value;
            }

            get
            {
                return this._position;
            }
        }

        public override global::Model.Vector3MF phyPosition
        {
            set
            {
                this.__tracker.Dirty();
                this._phyPosition = value;
            }

            get
            {
                return this._phyPosition;
            }
        }

        public override string usrCellId
        {
            set
            {
                this._usrCellId.Value = value;
            }

            get
            {
                return this._usrCellId.Value;
            }
        }

        public override string attackerId
        {
            set
            {
                this._attackerId.Value = value;
            }

            get
            {
                return this._attackerId.Value;
            }
        }

        /// <summary>
        /// Replacing the attacker marks this tracker so that the next Serialize rebuilds instead of
        /// copying the old bytes.
        /// </summary>
        public override global::Model.Multiplayer.UsrInfo attacker
        {
            set
            {
                this.__tracker.Dirty();
                this._attacker = value;
            }

            get
            {
                return this._attacker;
            }
        }

        public override global::Model.Multiplayer.UsrInfo defender
        {
            set
            {
                this.__tracker.Dirty();
                this._defender = value;
            }

            get
            {
                return this._defender;
            }
        }

        /// <summary>
        /// Same rule for the weapon at index 15: Dirty first, then the new reference.
        /// </summary>
        public override global::Model.Item.UsrWeapon weapon
        {
            set
            {
                this.__tracker.Dirty();
                this._weapon = value;
            }

            get
            {
                return this._weapon;
            }
        }

        // IZeroFormatterSegment
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty; // no modified, can direct copy.
        }

        public ArraySegment<byte> GetBufferReference()
        {
            // The original range, header included, as a view over the same array.
            return __originalBytes;
        }

        /// <summary>
        /// Same two paths as the arrive segment, with 16 members and last index 15.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuild whenever extra fixed bytes were needed or any member was marked dirty.
            if (this.__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset; // record start offset
                // 8 + 16 × 4 = 72 header bytes, the same reservation the formatter makes for this
                // type, so both paths give the same layout.
                offset += (8 + (16 * 4));
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.SubMapEvent>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 6, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 7, ref _serverId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 8, ref _planetId);
                offset += ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.MapPoint2MF>(ref targetBytes, startOffset, offset, 9, _position);
                offset += ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.Vector3MF>(ref targetBytes, startOffset, offset, 10, _phyPosition);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 11, ref _usrCellId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 12, ref _attackerId);
                // Object members are written from the held instances, whether replaced or still as
                // decoded.
                offset += ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.Multiplayer.UsrInfo>(ref targetBytes, startOffset, offset, 13, _attacker);
                offset += ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.Multiplayer.UsrInfo>(ref targetBytes, startOffset, offset, 14, _defender);
                offset += ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.Item.UsrWeapon>(ref targetBytes, startOffset, offset, 15, _weapon);
                // Last index 15 closes the header; the returned size spans from startOffset to the
                // final offset.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 15);
            }
            else
            {
                // Unchanged and no extra bytes: the whole original range is copied in one step.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}
