/*
 * Encodes UsrPlanet objects, with 21 fields at indices 0 to 20, and reads them back as a lazy view
 * over the original bytes. UsrPlanetFormatter writes a new object field by field after a reserved
 * header, or lets an already deserialized object write itself; Deserialize only wraps the byte
 * range in UsrPlanetObjectSegment. The segment holds its twelve variable-length fields (ten
 * strings plus the vals dictionary and the ranks list) in cache wrappers built at construction. It
 * reads and writes its nine fixed-size fields through helper calls on every access. All of them
 * share one child DirtyTracker, whose state decides whether the segment's Serialize copies the
 * stored bytes or rebuilds them in index order.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Atlas
{
    public class UsrPlanetFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Atlas.UsrPlanet>
            where TTypeResolver : ITypeResolver, new()
    {
        public UsrPlanetFormatter()
        {
        }
    
        /// <summary>
        /// Null marks the encoding as variable-length, because the strings, the vals dictionary and
        /// the ranks list all change the byte count.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }
    
        public override int Serialize(ref byte[] bytes, int offset, global::Model.Atlas.UsrPlanet value)
        {
            {
                // An object produced by Deserialize is written by its own segment logic, which can
                // skip re-encoding when nothing has changed.
                var t = value as IZeroFormatterSegment;
                if (t != null) return t.Serialize(ref bytes, offset);
            }
            if (value == null)
            {
                // Null is written as a bare -1 in the size slot, 4 bytes, with no header or fields
                // after it.
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            var startOffset = offset;
            
            // 92 = 8 + 4 × 21: the size and last-index ints, read back at offsets 0 and 4, then 84
            // bytes for the 21 field indices 0 to 20; field data starts right after this header.
            offset += 92; // skip int field.
            // Each call gets the header start and its index and returns the bytes it wrote. The
            // order 0 to 20 must stay ascending and must match the segment's Serialize.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 0, value.id); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 1, value.type); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, startOffset, offset, 3, value.deleted); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 4, value.createdAt); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 5, value.serverId); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 6, value.planetId); 
            // Entry 7 in the segment's __elementSizes gives PlanetStatus a width of 4, so the
            // segment treats this field as fixed-size.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.PlanetStatus>(ref bytes, startOffset, offset, 7, value.status); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 8, value.statusStartAt); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 9, value.statusEndAt); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.PlanetStatus>(ref bytes, startOffset, offset, 10, value.nextStatus); 
            // The dictionary and the list go through the resolver's formatters just as the strings
            // do, and they have width 0 in the size table.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, Dictionary<global::Model.VarType, System.Double>>(ref bytes, startOffset, offset, 11, value.vals); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, offset, 12, value.currentPeriod); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 13, value.usrScheduleId); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, List<global::Model.Multiplayer.UsrInfo>>(ref bytes, startOffset, offset, 14, value.ranks); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 15, value.allianceId); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 16, value.allianceName); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 17, value.allianceTag); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 18, value.logoCrest); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 19, value.logoBase); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, startOffset, offset, 20, value.battleStarted); 
            // 20 is the highest index written. The header size, this last index, the size table
            // and the constructor's count of 20 must change together.
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 20);
        }
        
        public override global::Model.Atlas.UsrPlanet Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The first int is the object's total byte count, or -1 for a null object.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }
            // No field is decoded in this call; the segment refers to the caller's array without
            // copying it.
            return new UsrPlanetObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    public class UsrPlanetObjectSegment<TTypeResolver> : global::Model.Atlas.UsrPlanet, IZeroFormatterSegment
            where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// Fixed widths by field index: 12 at the DateTime indices 2, 4, 8 and 9; 1 at the Boolean
        /// indices 3 and 20; 4 at the PlanetStatus indices 7 and 10 and at the Int32 index 12; 0 at
        /// every string, dictionary and list index.
        /// </summary>
        static readonly int[] __elementSizes = new[] {0, 0, 12, 1, 12, 0, 0, 4, 12, 12, 4, 0, 4, 0, 0, 0, 0, 0, 0, 0, 1 };

        readonly ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        readonly int __binaryLastIndex;
        /// <summary>
        /// Passed to every fixed-field read, write and rebuild; when it is non-null, Serialize
        /// rebuilds even if the tracker is clean.
        /// </summary>
        readonly byte[] __extraFixedBytes;
    
        /// <summary>
        /// There is one cache wrapper per variable-length field. SerializeCacheSegment takes them
        /// by ref, and a readonly field could not be passed that way, so these fields are not
        /// readonly.
        /// </summary>
        CacheSegment<TTypeResolver, global::System.String> _id;
        CacheSegment<TTypeResolver, global::System.String> _type;
        CacheSegment<TTypeResolver, global::System.String> _serverId;
        CacheSegment<TTypeResolver, global::System.String> _planetId;
        CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.VarType, System.Double>> _vals;
        CacheSegment<TTypeResolver, global::System.String> _usrScheduleId;
        CacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::Model.Multiplayer.UsrInfo>> _ranks;
        CacheSegment<TTypeResolver, global::System.String> _allianceId;
        CacheSegment<TTypeResolver, global::System.String> _allianceName;
        CacheSegment<TTypeResolver, global::System.String> _allianceTag;
        CacheSegment<TTypeResolver, global::System.String> _logoCrest;
        CacheSegment<TTypeResolver, global::System.String> _logoBase;
    
        public UsrPlanetObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var bytes = originalBytes.Array;

            __originalBytes = originalBytes;
            // The child tracker is shared by every cache wrapper and helper call below, and its
            // IsDirty flag is the one that Serialize and CanDirectCopy test.
            __tracker = dirtyTracker = dirtyTracker.CreateChild(); // create child
            // Read from offset 4, just after the size int, this stored last index is passed to
            // every field lookup in place of the schema's 20.
            __binaryLastIndex = BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            // Built from the stored last index, the schema's last index 20 and the size table;
            // Serialize rebuilds whenever the result is non-null.
            __extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 20, __elementSizes);

            // Each wrapper is built from the byte range of its own index, so the index numbers
            // here must match the ones used in Serialize.
            _id = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker)); 
            _type = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker)); 
            _serverId = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 5, __binaryLastIndex, __tracker)); 
            _planetId = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker)); 
            // The vals dictionary at index 11 and the ranks list at index 14 are wrapped in the
            // same way as the strings.
            _vals = new CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.VarType, System.Double>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 11, __binaryLastIndex, __tracker)); 
            _usrScheduleId = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 13, __binaryLastIndex, __tracker)); 
            _ranks = new CacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::Model.Multiplayer.UsrInfo>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 14, __binaryLastIndex, __tracker)); 
            _allianceId = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 15, __binaryLastIndex, __tracker)); 
            _allianceName = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 16, __binaryLastIndex, __tracker)); 
            _allianceTag = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 17, __binaryLastIndex, __tracker)); 
            _logoCrest = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 18, __binaryLastIndex, __tracker)); 
            _logoBase = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 19, __binaryLastIndex, __tracker)); 
        }

        public override global::System.String id
        {
            get
            {
                // Reads go through the cache wrapper, not through the raw bytes.
                return _id.Value;
            }
            set
            {
                // Writes are handed to the cache wrapper, which holds the child tracker it was
                // given in the constructor.
                _id.Value = value;
            }
        }
        public override global::System.String type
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
                // Fixed-size fields have no cache field: every get calls the helper with index 2
                // and both the original bytes and the extra fixed bytes.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                // The index used by both get and set must agree with entry 2 of __elementSizes,
                // which is a 12-byte DateTime.
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override global::System.Boolean deleted
        {
            get
            {
                // Index 3 is a 1-byte Boolean in the size table.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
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
        public override global::System.String serverId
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
        public override global::System.String planetId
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
        public override global::Model.PlanetStatus status
        {
            get
            {
                // Because PlanetStatus at index 7 is a fixed 4-byte entry, it takes the same
                // helper path as the DateTime and Boolean fields, not a cache wrapper.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.PlanetStatus>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.PlanetStatus>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override global::System.DateTime statusStartAt
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override global::System.DateTime statusEndAt
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override global::Model.PlanetStatus nextStatus
        {
            get
            {
                // nextStatus uses index 10, the second 4-byte PlanetStatus entry.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.PlanetStatus>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.PlanetStatus>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override global::System.Collections.Generic.Dictionary<global::Model.VarType, System.Double> vals
        {
            get
            {
                // Returns the dictionary held by the cache wrapper, which was built from the index
                // 11 byte range in the constructor.
                return _vals.Value;
            }
            set
            {
                _vals.Value = value;
            }
        }
        public override global::System.Int32 currentPeriod
        {
            get
            {
                // currentPeriod is a fixed 4-byte Int32 at index 12, between the dictionary at 11
                // and the string at 13.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override global::System.String usrScheduleId
        {
            get
            {
                return _usrScheduleId.Value;
            }
            set
            {
                _usrScheduleId.Value = value;
            }
        }
        public override global::System.Collections.Generic.List<global::Model.Multiplayer.UsrInfo> ranks
        {
            get
            {
                // Uses the same cache pattern as vals, for the list at index 14.
                return _ranks.Value;
            }
            set
            {
                _ranks.Value = value;
            }
        }
        public override global::System.String allianceId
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
        public override global::System.String allianceName
        {
            get
            {
                return _allianceName.Value;
            }
            set
            {
                _allianceName.Value = value;
            }
        }
        public override global::System.String allianceTag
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
        public override global::System.String logoCrest
        {
            get
            {
                return _logoCrest.Value;
            }
            set
            {
                _logoCrest.Value = value;
            }
        }
        public override global::System.String logoBase
        {
            get
            {
                return _logoBase.Value;
            }
            set
            {
                _logoBase.Value = value;
            }
        }
        public override global::System.Boolean battleStarted
        {
            get
            {
                // battleStarted has the last index, 20, which is the value passed to WriteSize and
                // CreateExtraFixedBytes.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Boolean>(__originalBytes, 20, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Boolean>(__originalBytes, 20, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public bool CanDirectCopy()
        {
            // Only the tracker is checked here, while Serialize also rebuilds when extra fixed
            // bytes exist.
            return !__tracker.IsDirty;
        }

        public ArraySegment<byte> GetBufferReference()
        {
            // Returns the original byte range itself, header included, not a copy.
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // A rebuild happens when the tracker is dirty or extra fixed bytes exist; otherwise
            // the stored bytes are copied as one block.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // This is the same 92-byte header as in UsrPlanetFormatter.Serialize, so both
                // paths produce the same layout.
                offset += 92; // skip int field.

                // Cached fields are written from their wrappers, which are passed by ref.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 0, ref _id); 
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 1, ref _type); 
                // Fixed fields are read back through the helper from the original or extra fixed
                // bytes and written at their own index.
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker); 
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker); 
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker); 
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 5, ref _serverId); 
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 6, ref _planetId); 
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.PlanetStatus>(ref targetBytes, startOffset, offset, 7, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker); 
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 8, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker); 
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 9, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker); 
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.PlanetStatus>(ref targetBytes, startOffset, offset, 10, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker); 
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.VarType, System.Double>>(ref targetBytes, startOffset, offset, 11, ref _vals); 
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, startOffset, offset, 12, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker); 
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 13, ref _usrScheduleId); 
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, List<global::Model.Multiplayer.UsrInfo>>(ref targetBytes, startOffset, offset, 14, ref _ranks); 
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 15, ref _allianceId); 
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 16, ref _allianceName); 
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 17, ref _allianceTag); 
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 18, ref _logoCrest); 
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 19, ref _logoBase); 
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, startOffset, offset, 20, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker); 
                // WriteSize closes the header with last index 20, and its result is the return
                // value.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 20);
            }
            else
            {
                // Copies the whole original range, header included, in one step.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        } 
    }
}
