/*
 * Presents a CfgQuest as a view over its serialized bytes. The constructor reads the stored last
 * index and wraps each string or string-array property in a CacheSegment. Every other property is
 * read and written through ObjectSegmentHelper by its index on each access. One child DirtyTracker
 * is shared by all of these. Serialize either copies the original bytes as one block or rebuilds
 * the fields in index order 0 to 16, so the index a property uses must be the same in the
 * constructor, its accessors and Serialize.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Segments;
using ZeroFormatter.Internal;

namespace ZeroFormatter.DynamicObjectSegments.Model.Game
{
    /// <summary>
    /// Type:Model.Game.CfgQuest
    /// </summary>
    public class CfgQuestObjectSegment<TTypeResolver> : global::Model.Game.CfgQuest, IZeroFormatterSegment
          where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Byte width for each of the 17 property indexes. 0 marks a variable-length property held
        /// in a CacheSegment; a nonzero value marks a fixed one. For example, 12 at index 2 is for
        /// the DateTime, 1 at indexes 3 and 15 is for the bools, and 4 is for the int and QuestType
        /// slots. Each entry must stay at the position of the index its property uses.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 0, 4, 0, 4, 4, 0, 4, 4, 4, 0, 0, 1, 0 };
        /// <summary>
        /// The full byte range of this object; the constructor reads its header from it, and every
        /// fixed-property call and GetBufferReference use it.
        /// </summary>
        readonly ArraySegment<byte> __originalBytes;
        /// <summary>
        /// The child tracker handed to every CacheSegment and fixed-property call; CanDirectCopy
        /// and Serialize look only at its IsDirty.
        /// </summary>
        readonly DirtyTracker __tracker;
        /// <summary>
        /// The last index stored in the wrapped bytes, passed to each helper next to the property's
        /// own index.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// The buffer CreateExtraFixedBytes returns for this object; when it is non-null, Serialize
        /// skips the whole-copy shortcut even if nothing is dirty.
        /// </summary>
        readonly byte[] __extraFixedBytes;
        /// <summary>
        /// Each string property holds the range GetSegment found for its index and exposes it
        /// through Value.
        /// </summary>
        CacheSegment<TTypeResolver, global::System.String> _id;
        CacheSegment<TTypeResolver, global::System.String> _type;
        CacheSegment<TTypeResolver, global::System.String> _dataId;
        CacheSegment<TTypeResolver, global::System.String> _title;
        CacheSegment<TTypeResolver, global::System.String> _cfgThingId;
        CacheSegment<TTypeResolver, global::System.String> _rewardBundleId;
        /// <summary>
        /// The string arrays at indexes 14 and 16 are held the same way as the strings.
        /// </summary>
        CacheSegment<TTypeResolver, global::System.String[]> _featuresToUnlock;
        CacheSegment<TTypeResolver, global::System.String[]> _story;

        public CfgQuestObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            // ReadInt32 takes the array by ref, and a property such as originalBytes.Array cannot
            // be passed by ref, so it is copied to a local first.
            var bytes = originalBytes.Array;
            __originalBytes = originalBytes;
            // The parameter is replaced by a child tracker, so everything below, and IsDirty in
            // CanDirectCopy and Serialize, refer to the child rather than the caller's tracker.
            dirtyTracker = dirtyTracker.CreateChild();
            __tracker = dirtyTracker;

            // bytes is the whole underlying array, so the segment's Offset is added; the + 4 skips
            // the first header int.
            __binaryLastIndex = BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            // 16 is the last index this class knows (17 properties, 0 to 16), passed with the
            // stored last index and the size table.
            __extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 16, __elementSizes);

            // These indexes must equal those used for the same field in Serialize. The gaps (2, 3,
            // 5, 7, 8, 10 to 12, 15) belong to fixed-size properties.
            this._id = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._dataId = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            this._title = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
            this._cfgThingId = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
            this._rewardBundleId = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 13, __binaryLastIndex, __tracker));
            this._featuresToUnlock = new CacheSegment<TTypeResolver, global::System.String[]>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 14, __binaryLastIndex, __tracker));
            this._story = new CacheSegment<TTypeResolver, global::System.String[]>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 16, __binaryLastIndex, __tracker));
        }




        /// <summary>
        /// String and array properties go through their CacheSegment's Value for both get and set.
        /// </summary>
        public override string id
        {
            get { return _id.Value; }
            set { _id.Value = value; }
        }

        public override string type
        {
            get { return _type.Value; }
            set { _type.Value = value; }
        }

        /// <summary>
        /// Fixed-size properties keep no field of their own. Each get or set calls the helper with
        /// the index (2 here, width 12 in the table), the buffers and the tracker.
        /// </summary>
        public override global::System.DateTime updatedAt
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }

        public override bool deleted
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }

        public override string dataId
        {
            get { return _dataId.Value; }
            set { _dataId.Value = value; }
        }

        public override int ver
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }

        public override string title
        {
            get { return _title.Value; }
            set { _title.Value = value; }
        }

        /// <summary>
        /// QuestType is handled as a fixed value of width 4, from entry 7 of the table.
        /// </summary>
        public override global::Model.QuestType questType
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.QuestType>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.QuestType>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }

        public override int grade
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }

        public override string cfgThingId
        {
            get { return _cfgThingId.Value; }
            set { _cfgThingId.Value = value; }
        }

        public override int level
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }

        public override int req
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }

        public override int order
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }

        public override string rewardBundleId
        {
            get { return _rewardBundleId.Value; }
            set { _rewardBundleId.Value = value; }
        }

        public override string[] featuresToUnlock
        {
            get { return _featuresToUnlock.Value; }
            set { _featuresToUnlock.Value = value; }
        }

        /// <summary>
        /// mandatory sits at index 15, between the array indexes 14 and 16; its table entry is 1.
        /// </summary>
        public override bool mandatory
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 15, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 15, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }

        public override string[] story
        {
            get { return _story.Value; }
            set { _story.Value = value; }
        }

        /// <summary>
        /// Looks only at the tracker, not at __extraFixedBytes, unlike the shortcut in Serialize.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// ArraySegment is a struct over the same array, so callers get these bytes, not a copy.
        /// </summary>
        public ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // With no extra fixed buffer and no tracked change, the original bytes are copied as
            // one block.
            if (this.__extraFixedBytes == null && !this.__tracker.IsDirty)
            {
                return ObjectSegmentHelper.DirectCopyAll(this.__originalBytes, ref targetBytes, offset);
            }

            // The header is reserved first: 4 + 4 + 4 × 17 = 80 bytes, so field 0 is written at
            // startOffset + 80.
            var startOffset = offset;
            offset += 4 + 4 + 4 * 17;

            // Each call gets startOffset, the current position and its index, and its return value
            // advances offset. The calls must stay in order 0 to 16 because each field starts
            // where the previous one ended. targetBytes is passed by ref, so a helper may replace
            // the array the caller holds.
            offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 0, ref this._id);
            offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 1, ref this._type);
            // Fixed fields are given the original bytes, the extra buffer and the tracker instead
            // of a CacheSegment.
            offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
            offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
            offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 4, ref this._dataId);
            offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 5, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
            offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 6, ref this._title);
            offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.QuestType>(ref targetBytes, startOffset, offset, 7, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
            offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 8, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
            offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 9, ref this._cfgThingId);
            offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 10, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
            offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 11, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
            offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 12, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
            offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 13, ref this._rewardBundleId);
            offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String[]>(ref targetBytes, startOffset, offset, 14, ref this._featuresToUnlock);
            offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 15, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
            offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String[]>(ref targetBytes, startOffset, offset, 16, ref this._story);

            // 16 is the last index written; Serialize returns whatever WriteSize returns.
            return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 16);
        }
    }
}
