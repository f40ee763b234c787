/*
 * Presents a UsrQuest over its serialized bytes and reads each of its 21 numbered members (indexes
 * 0 to 20) from that buffer only when the member is asked for. String and string-array members go
 * through caches that the constructor builds, one per member. Fixed-size members are read and
 * written through ObjectSegmentHelper, which uses a shared size table. Every cache and helper call
 * shares one child dirty tracker, and Serialize checks it. With no change and no extra fixed
 * bytes, Serialize copies the original bytes whole; otherwise it rebuilds the object member by
 * member in index order.
 */
using Model.Game;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;
using System;

namespace ZeroFormatter.DynamicObjectSegments.Model.Game
{ 
    /// <summary>
    /// Subclasses the model type so callers can use it as an ordinary UsrQuest. Each override maps
    /// one property to a fixed member index.
    /// </summary>
    public class UsrQuestObjectSegment<TTypeResolver> : global::Model.Game.UsrQuest, IZeroFormatterSegment where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// The serialized object as it was received. The fixed-size accessors and the direct-copy
        /// path of Serialize both work from this segment.
        /// </summary>
        readonly ArraySegment<byte> __originalBytes;
        /// <summary>
        /// Child tracker created in the constructor and shared by every cache segment and every
        /// fixed-field helper call. Its IsDirty decides between copying and rebuilding.
        /// </summary>
        readonly DirtyTracker        __tracker;
        /// <summary>
        /// Highest member index recorded in the incoming data, read as the 4-byte value at Offset +
        /// 4. It is passed with the member index to every helper that reads or writes a member.
        /// </summary>
        readonly int            __binaryLastIndex;
        /// <summary>
        /// Built from the last index, the top index 20 and the size table. When it is not null,
        /// Serialize takes the rebuilding path even if nothing is dirty.
        /// </summary>
        readonly byte[]         __extraFixedBytes;

        /// <summary>
        /// Byte size of each fixed-length member by index, with 0 for members held in cache
        /// segments. For example, index 2 (updatedAt, a DateTime) takes 12, index 3 (deleted, a
        /// bool) takes 1 and index 6 (questType) takes 4. The 21 entries, one per index 0 through
        /// 20, must stay aligned with the indexes used in the properties and in Serialize.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 12, 0, 4, 0, 4, 0, 0, 0, 4, 4, 4, 4, 1, 12, 0, 0, 1, };

        /// <summary>
        /// One cache per variable-length member. Each wraps the slice that GetSegment found for its
        /// index and is passed by ref to SerializeCacheSegment when the object is rebuilt.
        /// </summary>
        CacheSegment<TTypeResolver, string> _id;
        CacheSegment<TTypeResolver, string> _type;
        CacheSegment<TTypeResolver, string> _setId;
        CacheSegment<TTypeResolver, string> _title;
        CacheSegment<TTypeResolver, string> _cfgQuestId;
        CacheSegment<TTypeResolver, string> _cfgThingId;
        CacheSegment<TTypeResolver, string> _cfgRewardBundleId;
        CacheSegment<TTypeResolver, string[]> _featuresToUnlock;
        CacheSegment<TTypeResolver, string[]> _story;
        

        /// <summary>
        /// Takes the parent's tracker and the bytes of this one object. The buffer must hold at
        /// least the 4-byte value at Offset + 4, which the constructor reads as the last index.
        /// </summary>
        public UsrQuestObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var bytes = originalBytes.Array;
            __originalBytes = originalBytes;
            // Reassigning the parameter to a child tracker means that everything stored below,
            // including all the cache segments, reports to this object's own tracker.
            dirtyTracker    = dirtyTracker.CreateChild();
            __tracker          = dirtyTracker;
            // BinaryUtil reads from the underlying array, so the position is the segment's Offset
            // plus 4, not plain 4.
            __binaryLastIndex  = BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            // Must run after __binaryLastIndex is set, because that value is its first argument.
            // 20 is the highest index this class knows, matching the last entry of __elementSizes.
            __extraFixedBytes  = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 20, __elementSizes);
            // Each variable-length member gets its slice from GetSegment with the same last index
            // and tracker. Indexes 0, 1, 5, 7, 9, 10, 11, 18 and 19 are exactly the ones with size
            // 0 in __elementSizes.
            _id = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            _type = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            _setId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 5, __binaryLastIndex, __tracker));
            _title = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
            _cfgQuestId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
            _cfgThingId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 10, __binaryLastIndex, __tracker));
            _cfgRewardBundleId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 11, __binaryLastIndex, __tracker));
            // The two string-array members use indexes 18 and 19, the only cache segments of type
            // string[].
            _featuresToUnlock = new CacheSegment<TTypeResolver, string[]>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 18, __binaryLastIndex, __tracker));
            _story = new CacheSegment<TTypeResolver, string[]>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 19, __binaryLastIndex, __tracker));
            
        }

        /// <summary>
        /// Cache-backed members like this one return the cached value on get and store a new value
        /// into the cache on set. Neither accessor touches the byte buffer directly.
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
        /// Fixed-size members pass their index, the original bytes, the last index, the extra fixed
        /// bytes and the tracker to the helper on both get and set. updatedAt is index 2, a 12-byte
        /// entry in __elementSizes.
        /// </summary>
        public override System.DateTime updatedAt
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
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
        public override System.DateTime createdAt
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
            
        }
        public override string setId
        {
            get
            {
                return _setId.Value;
            }
            set
            {
                _setId.Value = value;
            }
        }
        /// <summary>
        /// questType is a fixed 4-byte member at index 6 and the only enum among the fixed fields.
        /// </summary>
        public override global::Model.QuestType questType
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.QuestType>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.QuestType>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
            
        }
        public override string title
        {
            get
            {
                return _title.Value;
            }
            set
            {
                _title.Value = value;
            }
        }
        public override System.Int32 grade
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
            
        }
        public override string cfgQuestId
        {
            get
            {
                return _cfgQuestId.Value;
            }
            set
            {
                _cfgQuestId.Value = value;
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
        public override string cfgRewardBundleId
        {
            get
            {
                return _cfgRewardBundleId.Value;
            }
            set
            {
                _cfgRewardBundleId.Value = value;
            }
        }
        /// <summary>
        /// Indexes 12 through 15 are four consecutive Int32 members, each 4 bytes in the size
        /// table.
        /// </summary>
        public override System.Int32 achieved
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
            
        }
        public override System.Int32 level
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
            
        }
        public override System.Int32 order
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
            
        }
        public override System.Int32 req
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 15, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 15, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
            
        }
        public override System.Boolean started
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 16, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 16, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
            
        }
        /// <summary>
        /// startAt at index 17 is the third DateTime member, 12 bytes like updatedAt (index 2) and
        /// createdAt (index 4).
        /// </summary>
        public override System.DateTime startAt
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 17, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 17, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
            
        }
        public override string[] featuresToUnlock
        {
            get
            {
                return _featuresToUnlock.Value;
            }
            set
            {
                _featuresToUnlock.Value = value;
            }
        }
        public override string[] story
        {
            get
            {
                return _story.Value;
            }
            set
            {
                _story.Value = value;
            }
        }
        /// <summary>
        /// mandatory has the highest index, 20, the same number passed to CreateExtraFixedBytes and
        /// WriteSize. A new member would need the next index and matching updates in all three
        /// places and in __elementSizes.
        /// </summary>
        public override System.Boolean mandatory
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 20, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 20, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
            
        }
        

        /// <summary>
        /// True while the tracker holds no change. The choice made in Serialize also depends on
        /// __extraFixedBytes.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// Returns the segment given to the constructor without rebuilding anything.
        /// </summary>
        public ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        /// <summary>
        /// Writes this object into targetBytes starting at offset and returns the number reported
        /// by the helper it ends with. targetBytes is passed by ref, so a helper is able to hand
        /// back a different array.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Either condition forces a member-by-member rewrite. When neither holds, the original
            // bytes are copied whole.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                // basePoint keeps the object's start so each helper can place its member relative
                // to it, while offset advances past whatever has been written.
                var basePoint = offset;
                // Reserves 92 bytes before the first member, which is 8 plus 4 bytes for each of
                // the 21 indexes 0 to 20. The first member's data therefore starts at basePoint +
                // 92.
                offset += 92;
                // Each call writes one member at offset, receives basePoint and the member's
                // index, and returns the bytes it wrote, which moves offset on. The calls go in
                // index order 0 to 20, so the members are laid out in that order.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, basePoint, offset, 0, ref _id);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, basePoint, offset, 1, ref _type);
                // Fixed-length members are written from the original bytes, last index, extra
                // fixed bytes and tracker, the same sources their getters read from.
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, basePoint, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, basePoint, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, basePoint, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, basePoint, offset, 5, ref _setId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.QuestType>(ref targetBytes, basePoint, offset, 6, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, basePoint, offset, 7, ref _title);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, basePoint, offset, 8, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, basePoint, offset, 9, ref _cfgQuestId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, basePoint, offset, 10, ref _cfgThingId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, basePoint, offset, 11, ref _cfgRewardBundleId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, basePoint, offset, 12, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, basePoint, offset, 13, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, basePoint, offset, 14, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, basePoint, offset, 15, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, basePoint, offset, 16, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, basePoint, offset, 17, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string[]>(ref targetBytes, basePoint, offset, 18, ref _featuresToUnlock);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string[]>(ref targetBytes, basePoint, offset, 19, ref _story);
                // The final member at index 20 must be written before WriteSize, because offset
                // then marks the end of the object.
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, basePoint, offset, 20, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Fills the leading size information from the start, the end offset and the last
                // index 20. Its result is what Serialize returns.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, basePoint, offset, 20);
            }
            else
            {
                // With no change and no extra fixed bytes, the original bytes are copied to
                // targetBytes at offset in one step.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}
