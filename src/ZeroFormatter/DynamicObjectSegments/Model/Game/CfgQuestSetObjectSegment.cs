/*
 * Presents a deserialized CfgQuestSet over its original bytes. The constructor reads the stored
 * last index and gets an extra fixed-byte buffer from the helper. It wraps the four strings and
 * the quest id list in CacheSegments, while the six value-type properties go through
 * ObjectSegmentHelper on each access. All of them share one child DirtyTracker. Serialize copies
 * the original bytes when the tracker is clean and no extra buffer exists; otherwise it rebuilds
 * the 11 fields in index order, with the same header size as CfgQuestSetFormatter.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Segments;
using ZeroFormatter.Internal;

namespace ZeroFormatter.DynamicObjectSegments.Model.Game
{
    /// <summary>
    /// Type:Model.Game.CfgQuestSet
    /// </summary>
    public class CfgQuestSetObjectSegment<TTypeResolver> : global::Model.Game.CfgQuestSet, IZeroFormatterSegment
          where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Widths for indexes 0 to 10: 0 for the strings and questIds at 0, 1, 4, 6 and 8; 12 for
        /// the DateTime at 2; 1 for the bool at 3; and 4 for ver, setType, maxQuests and questType
        /// at 5, 7, 9 and 10.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 0, 4, 0, 4, 0, 4, 4 };
        /// <summary>
        /// The whole byte range of the object, header included; the accessors and Serialize pass it
        /// to the helpers, and GetBufferReference returns it.
        /// </summary>
        readonly ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        /// <summary>
        /// The last index read from the stored header, passed with every index lookup.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// A buffer for fixed fields created by the helper; when it is non-null, Serialize always
        /// takes the rebuild path.
        /// </summary>
        readonly byte[] __extraFixedBytes;
        CacheSegment<TTypeResolver, global::System.String> _id;
        CacheSegment<TTypeResolver, global::System.String> _type;
        CacheSegment<TTypeResolver, global::System.String> _dataId;
        CacheSegment<TTypeResolver, global::System.String> _name;
        /// <summary>
        /// The list at index 8 is held in a CacheSegment like the strings.
        /// </summary>
        CacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::System.String>> _questIds;

        public CfgQuestSetObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            // A local copy is needed because ReadInt32 takes a ref array and a property cannot be
            // passed by ref.
            var bytes = originalBytes.Array;
            __originalBytes = originalBytes;
            // The parameter is swapped for a child, so every CacheSegment and helper call below
            // gets that same child tracker.
            dirtyTracker = dirtyTracker.CreateChild();
            __tracker = dirtyTracker;

            // The segment's Offset is added because bytes is the whole array; + 4 skips the first
            // header int.
            __binaryLastIndex = BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            // 10 is the last index this class writes; the same value is passed to WriteSize at the
            // end of Serialize.
            __extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 10, __elementSizes);

            // Cache indexes 0, 1, 4, 6 and 8 must match the zero entries in __elementSizes and the
            // indexes used in Serialize and CfgQuestSetFormatter.
            this._id = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._dataId = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            this._name = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
            this._questIds = new CacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::System.String>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
        }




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
        /// There is no backing field: each get fetches index 2 through the helper, and each set
        /// goes through the same helper with the tracker.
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

        public override string name
        {
            get { return _name.Value; }
            set { _name.Value = value; }
        }

        /// <summary>
        /// setType at index 7 uses a width-4 entry in the table, like questType at 10.
        /// </summary>
        public override global::Model.QuestSetType setType
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.QuestSetType>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.QuestSetType>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }

        /// <summary>
        /// questIds is the only collection here and sits at index 8, between the fixed setType and
        /// maxQuests.
        /// </summary>
        public override global::System.Collections.Generic.List<global::System.String> questIds
        {
            get { return _questIds.Value; }
            set { _questIds.Value = value; }
        }

        public override int maxQuests
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }

        public override global::Model.QuestType questType
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.QuestType>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.QuestType>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }

        /// <summary>
        /// Checks only the tracker, not __extraFixedBytes, unlike the shortcut in Serialize.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// No copy is made: the returned ArraySegment refers to the same array as this object.
        /// </summary>
        public ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // The whole block is copied only when no extra fixed buffer was created and the
            // tracker is clean.
            if (this.__extraFixedBytes == null && !this.__tracker.IsDirty)
            {
                return ObjectSegmentHelper.DirectCopyAll(this.__originalBytes, ref targetBytes, offset);
            }

            var startOffset = offset;
            // The header reserve is 4 + 4 + 4 × 11 = 52 bytes, so field 0 is written at
            // startOffset + 52.
            offset += 4 + 4 + 4 * 11;

            // Each helper returns the bytes it wrote, which advances offset; keeping the order 0
            // to 10 keeps the fields packed one after another behind the header.
            offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 0, ref this._id);
            offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 1, ref this._type);
            offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
            offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
            offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 4, ref this._dataId);
            offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 5, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
            offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 6, ref this._name);
            offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.QuestSetType>(ref targetBytes, startOffset, offset, 7, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
            // The list is passed by ref like the strings, so the helper may update the stored
            // CacheSegment.
            offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::System.String>>(ref targetBytes, startOffset, offset, 8, ref this._questIds);
            offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 9, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
            offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.QuestType>(ref targetBytes, startOffset, offset, 10, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);

            // Finishes with last index 10 and returns the helper's result as the byte count
            // reported to the caller.
            return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 10);
        }
    }
}
