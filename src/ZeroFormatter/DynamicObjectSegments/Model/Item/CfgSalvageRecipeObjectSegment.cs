/*
 * Presents a serialized CfgSalvageRecipe buffer as the recipe itself, decoding members only when
 * they are accessed. The constructor reads the stored last index and creates cache segments for
 * the four variable-length members (id, type, dataId, itemList). It also prepares extra room for
 * fixed-size ones. The property overrides send reads and writes, by index 0 to 7, to those
 * segments or to the fixed-size helpers. A single child dirty tracker ties them together, and
 * Serialize checks it to either copy the untouched slice or rebuild all eight members.
 */
using System;

namespace ZeroFormatter.DynamicObjectSegments.Model.Item
{
    public class CfgSalvageRecipeObjectSegment<TTypeResolver> : global::Model.Item.CfgSalvageRecipe, ZeroFormatter.Segments.IZeroFormatterSegment where TTypeResolver : Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// The whole encoded object: size, last index, eight four-byte member offsets, then member
        /// data.
        /// </summary>
        readonly ArraySegment<byte> __originalBytes;
        /// <summary>
        /// Shared by all cache segments and fixed-size accessors, so a change to any member shows
        /// through IsDirty.
        /// </summary>
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Last index present in the stored data, compared against 7, the highest index this type
        /// defines.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Room for fixed-size members, sized from __elementSizes; when it is not null, Serialize
        /// always rebuilds.
        /// </summary>
        readonly byte[] __extraFixedBytes;
        /// <summary>
        /// Members at indexes 2, 3, 5 and 6 have fixed sizes and no cache field; they are read
        /// through the helper on each access.
        /// </summary>
        Segments.CacheSegment<TTypeResolver, string> _id;
        Segments.CacheSegment<TTypeResolver, string> _type;
        Segments.CacheSegment<TTypeResolver, string> _dataId;
        Segments.CacheSegment<TTypeResolver, System.Collections.Generic.List<global::Model.Item.ItemCount>> _itemList;

        public CfgSalvageRecipeObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var bytes = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // A child of the caller's tracker gives the members one tracker to share.
            dirtyTracker = dirtyTracker.CreateChild();
            this.__tracker = dirtyTracker;
            // The last index sits in the second four-byte header field, after the size.
            this.__binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            // 7 is this type's highest index; together with __elementSizes it decides how much
            // extra fixed storage is needed.
            this.__extraFixedBytes = Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 7, __elementSizes);
            this._id = new Segments.CacheSegment<TTypeResolver, string>(__tracker, Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new Segments.CacheSegment<TTypeResolver, string>(__tracker, Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            // Index 4 is dataId; the indexes between the cache segments belong to the fixed-size
            // members.
            this._dataId = new Segments.CacheSegment<TTypeResolver, string>(__tracker, Segments.ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            this._itemList = new Segments.CacheSegment<TTypeResolver, System.Collections.Generic.List<global::Model.Item.ItemCount>>(__tracker, Segments.ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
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

        public override System.DateTime updatedAt
        {
            // Read from index 2 on each call, where a DateTime occupies 12 bytes.
            get { return Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }

        public override bool deleted
        {
            get { return Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }

        public override string dataId
        {
            get { return _dataId.Value; }
            set { _dataId.Value = value; }
        }

        public override int ver
        {
            get { return Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }

        /// <summary>
        /// money is a 4-byte int at index 6 here, and the formatter writes it as an int as well.
        /// </summary>
        public override int money
        {
            get { return Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }

        public override System.Collections.Generic.List<global::Model.Item.ItemCount> itemList
        {
            get { return _itemList.Value; }
            set { _itemList.Value = value; }
        }

        /// <summary>
        /// Fixed byte sizes by index, with 0 for variable length: 12 for the DateTime at 2, 1 for
        /// the bool at 3, and 4 for each int at 5 and 6. There are eight entries, for indexes 0 to
        /// 7.
        /// </summary>
        static readonly int[] __elementSizes = new int[]{0, 0, 12, 1, 0, 4, 4, 0};

        /// <summary>
        /// True while no setter has marked the tracker dirty, so the original slice still holds
        /// every member's value.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        public ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        /// <summary>
        /// Returns the bytes written at offset; targetBytes is passed by ref so the helpers can
        /// grow it.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            if ((__extraFixedBytes != null) || __tracker.IsDirty)
            {
                var startOffset = offset;
                // The header for eight members is a 4-byte size, a 4-byte last index and eight
                // four-byte offsets: 8 + 8 × 4 = 40.
                offset += 40;
                // Each helper writes one member at offset, stores that position in the header slot
                // for its index and returns the bytes it used.
                offset += Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
                offset += Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 4, ref _dataId);
                offset += Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // money at index 6 is written as a 4-byte int, matching __elementSizes[6].
                offset += Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 6, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.Collections.Generic.List<global::Model.Item.ItemCount>>(ref targetBytes, startOffset, offset, 7, ref _itemList);
                // Fills in the total size and last index 7, and returns the byte count from
                // startOffset.
                return Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 7);
            }
            else
            {
                // With no edits and no extra fixed bytes, the stored slice is copied whole as the
                // encoding.
                return Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}
