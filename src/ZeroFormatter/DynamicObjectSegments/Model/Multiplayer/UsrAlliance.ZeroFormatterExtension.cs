/*
 * Reads and writes two model types over ZeroFormatter's binary object layout.
 * AllianceHelpObjectSegment is an AllianceHelp backed by a serialized byte range. Its
 * variable-length members (element indexes 0–2 and 7) live in CacheSegments built in the
 * constructor, and its int and DateTime members (indexes 3–6) are read and written in place
 * through ObjectSegmentHelper. One child DirtyTracker is shared by all of them, and Serialize uses
 * it to choose between copying the original bytes and rebuilding the layout. UsrAllianceFormatter
 * writes a UsrAlliance field by field under indexes 0–33, or lets an existing segment serialize
 * itself, and Deserialize wraps a byte range in a UsrAllianceObjectSegment.
 */
using System;

namespace ZeroFormatter.DynamicObjectSegments.Model.Multiplayer
{
    public class AllianceHelpObjectSegment<TTypeResolver> : global::Model.Multiplayer.AllianceHelp, ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Byte width for each element index 0–7. A zero marks a variable-length member stored
        /// through a CacheSegment; a non-zero value is the fixed width passed to the helper, for
        /// example 4 for the ints at 3, 5 and 6 and 12 for the DateTime at 4.
        /// </summary>
        static readonly int[] __elementSizes = new[]{0,0,0,4,12,4,4,0};
        /// <summary>
        /// The byte range this object was read from. Fixed properties read from it, and Serialize
        /// copies it whole when nothing has changed.
        /// </summary>
        readonly global::System.ArraySegment<byte> __originalBytes;
        /// <summary>
        /// Setters record changes here. Serialize and CanDirectCopy consult it to decide whether
        /// the original bytes still describe this object.
        /// </summary>
        readonly ZeroFormatter.DirtyTracker __tracker;
        /// <summary>
        /// Highest element index present in the buffer. Indexes above it have no slot in the
        /// original bytes.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Storage from CreateExtraFixedBytes for fixed members the buffer may lack. Serialize
        /// treats any non-null value as a reason to rebuild rather than copy.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        /// <summary>
        /// Each cache segment wraps the slice for one variable-length index and is given the same
        /// tracker, so assigning through it counts as a change to this object.
        /// </summary>
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _usrGameAccountId;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _positionId;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _cfgThingId;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string[]> _helpedAccIds;

        public AllianceHelpObjectSegment(ZeroFormatter.DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            var __array = originalBytes.Array;

            this.__originalBytes = originalBytes;
            // The parameter is replaced with the child tracker. As a result, every segment and
            // fixed-property call below receives the same tracker that is stored in __tracker.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();

            // The first int at Offset is the total size, as Deserialize reads it. The next int, at
            // Offset + 4, is the last index written.
            this.__binaryLastIndex = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref __array, originalBytes.Offset + 4);

            // 7 is the highest index this class declares. With __elementSizes, the helper knows
            // the widths of fixed members that lie beyond __binaryLastIndex.
            this.__extraFixedBytes = global::ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 7, __elementSizes);

            // Only the zero-width indexes (0, 1, 2 and 7) get cache segments. The indexes here
            // must stay the same as the ones used by Serialize.
            this._usrGameAccountId = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._positionId = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._cfgThingId = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 2, __binaryLastIndex, __tracker));
            this._helpedAccIds = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, string[]>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
        }

        public override string usrGameAccountId
        {
            get
            {
                return _usrGameAccountId.Value;
            }
            set
            {
                _usrGameAccountId.Value = value;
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
        /// Fixed-width members have no cached copy. Each get and set goes to the helper with the
        /// element index, using the original bytes, or the extra fixed bytes when the index exceeds
        /// __binaryLastIndex.
        /// </summary>
        public override int level
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Index 4 is the only 12-byte slot in __elementSizes. If the property type changes, that
        /// table entry must change with it.
        /// </summary>
        public override System.DateTime createdAt
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override int helpMax
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override int helpReceived
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// The array is held by the cache segment like the strings. Assigning a new array goes
        /// through the tracker, but changing elements of the returned array does not pass through
        /// this setter.
        /// </summary>
        public override string[] helpedAccIds
        {
            get
            {
                return _helpedAccIds.Value;
            }
            set
            {
                _helpedAccIds.Value = value;
            }
        }

        /// <summary>
        /// Checks only the tracker. Serialize also rebuilds when __extraFixedBytes is non-null, so
        /// a true result here does not by itself mean Serialize will copy.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// Returns the stored segment, which refers to the same underlying array it was constructed
        /// with.
        /// </summary>
        public global::System.ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        /// <summary>
        /// Returns the number of bytes written at offset. The target array is passed by ref, so the
        /// helpers can replace it.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // A rebuild is needed when fields were assigned or extra fixed storage exists.
            // Otherwise the original bytes are already a complete encoding of this object.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                int __targetOffset = offset;
                // Reserves the header: two leading ints plus one four-byte slot per index 0–7,
                // giving 8 + 8 × 4 = 40. Each value is written after this reserved space.
                offset += 40;
                // Each call writes one member at the running offset, records it in the slot for
                // its index relative to __targetOffset, and returns the bytes used. The indexes
                // must go in ascending order, 0 to 7.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, __targetOffset, offset, 0, ref _usrGameAccountId);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, __targetOffset, offset, 1, ref _positionId);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, __targetOffset, offset, 2, ref _cfgThingId);
                // Fixed-width members are written from the original or extra bytes rather than
                // from a cache, using the same index and width rules as the getters.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, __targetOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, __targetOffset, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, __targetOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, __targetOffset, offset, 6, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, __targetOffset, offset, 7, ref _helpedAccIds);
                // Completes the header at __targetOffset with last index 7 and returns the total
                // written size.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, __targetOffset, offset, 7);
            }
            else
            {
                // Unchanged and complete, so the original byte range is copied as is.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }

    /// <summary>
    /// Writes UsrAlliance objects field by field and reads them back as lazily backed segments.
    /// </summary>
    public class UsrAllianceFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Multiplayer.UsrAlliance>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public UsrAllianceFormatter()
        {
        }

        /// <summary>
        /// A null length marks the type as variable-length, since its size depends on the field
        /// contents.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Multiplayer.UsrAlliance value)
        {
            // A value that was itself deserialized as a segment serializes through its own
            // Serialize, so an unchanged one can be copied straight from its buffer.
            var zfSegment = value as global::ZeroFormatter.Segments.IZeroFormatterSegment;
            if (zfSegment != null)
            {
                return zfSegment.Serialize(ref bytes, offset);
            }

            // Null is encoded as a lone length of -1 taking 4 bytes. Deserialize checks for this
            // marker.
            if (value == null)
            {
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            int __targetOffset = offset;
            // Header for indexes 0–33: 8 leading bytes plus 34 four-byte slots, 8 + 34 × 4 = 144.
            // Adding a member means raising this figure and the last index passed to WriteSize.
            offset += 144;
            // Members are written in index order 0 to 33, each through the formatter the resolver
            // supplies for its declared type. These indexes must match the layout
            // UsrAllianceObjectSegment reads.
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __targetOffset, offset, 0, value.id);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __targetOffset, offset, 1, value.type);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, __targetOffset, offset, 2, value.updatedAt);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, __targetOffset, offset, 3, value.deleted);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, __targetOffset, offset, 4, value.createdAt);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __targetOffset, offset, 5, value.name);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __targetOffset, offset, 6, value.tag);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __targetOffset, offset, 7, value.logoCrest);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __targetOffset, offset, 8, value.logoBase);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __targetOffset, offset, 9, value.leader);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<string>>(ref bytes, __targetOffset, offset, 10, value.officerList);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<string>>(ref bytes, __targetOffset, offset, 11, value.memberList);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<global::Model.Item.UsrEquipment>>(ref bytes, __targetOffset, offset, 12, value.buffList);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, __targetOffset, offset, 13, value.might);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __targetOffset, offset, 14, value.publicMessage);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, __targetOffset, offset, 15, value.gemCount);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, __targetOffset, offset, 16, value.money);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, __targetOffset, offset, 17, value.resource1);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, __targetOffset, offset, 18, value.resource2);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, __targetOffset, offset, 19, value.resource3);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, __targetOffset, offset, 20, value.alliancePoints);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, __targetOffset, offset, 21, value.open);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.DefaultLang>(ref bytes, __targetOffset, offset, 22, value.language);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __targetOffset, offset, 23, value.internalMessage);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, __targetOffset, offset, 24, value.autoApprove);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __targetOffset, offset, 25, value.serverId);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<string>>(ref bytes, __targetOffset, offset, 26, value.joinRequests);
            // Dictionaries and lists, including the AllianceHelp maps at 31 and 32, are written by
            // their own resolved formatters, which take as many bytes as their contents need.
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.UsrVal>>(ref bytes, __targetOffset, offset, 27, value.planetVals);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, __targetOffset, offset, 28, value.exp);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __targetOffset, offset, 29, value.level);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<string>>(ref bytes, __targetOffset, offset, 30, value.usrEntityIds);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.AllianceHelp>>(ref bytes, __targetOffset, offset, 31, value.buildingHelps);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<string, global::Model.Multiplayer.AllianceHelp>>(ref bytes, __targetOffset, offset, 32, value.researchHelps);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<string, int>>(ref bytes, __targetOffset, offset, 33, value.reputations);
            // Fills in the size and last index (33) at __targetOffset and returns the total
            // written size.
            return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, __targetOffset, offset, 33);
        }

        // for reference type
        public override global::Model.Multiplayer.UsrAlliance Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // The leading int is the total byte size of the object, or -1 for null.
            byteSize = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // Only the 4-byte marker was consumed for a null value.
                byteSize = 4;
                return null;
            }

            // No fields are decoded here. The segment wraps bytes[offset, offset + byteSize) with
            // the caller's tracker and reads members from that range when they are accessed.
            return new UsrAllianceObjectSegment<TTypeResolver>(tracker, new global::System.ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}
