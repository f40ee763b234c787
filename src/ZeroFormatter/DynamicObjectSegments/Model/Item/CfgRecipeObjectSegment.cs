/*
 * Wraps a serialized CfgRecipe buffer so that its twelve members, indexed 0 to 11, are read from
 * the bytes on demand instead of being decoded up front. The constructor reads the stored last
 * index and builds a cache segment for each variable-length member (the strings and the item
 * list). It also prepares extra storage for fixed-size members. The overridden properties then
 * send reads and writes either to those cache segments or to the fixed-size helpers. All of them
 * share one child dirty tracker, and Serialize checks it to choose between copying the original
 * bytes unchanged and rebuilding every member in index order.
 */
using System;

namespace ZeroFormatter.DynamicObjectSegments.Model.Item
{
    public class CfgRecipeObjectSegment<TTypeResolver> : global::Model.Item.CfgRecipe, ZeroFormatter.Segments.IZeroFormatterSegment where TTypeResolver : Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// The encoded object: a four-byte size, a four-byte last member index, one four-byte
        /// offset per member, then the member data; GetBufferReference returns this same slice.
        /// </summary>
        readonly ArraySegment<byte> __originalBytes;
        /// <summary>
        /// One tracker shared by every cache segment and fixed-size accessor, so a change to any
        /// member shows up in IsDirty.
        /// </summary>
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Last member index present in the stored bytes; every member lookup is given it to
        /// compare against 11, the highest index this type defines.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Extra storage for fixed-size members, sized from __elementSizes; whenever it is not
        /// null, Serialize rebuilds instead of copying.
        /// </summary>
        readonly byte[] __extraFixedBytes;
        /// <summary>
        /// Only variable-length members get cache segments, decoded when first read; the fixed-size
        /// members at indexes 2, 3, 5 and 8 to 11 have no field and go through the helper on each
        /// access.
        /// </summary>
        Segments.CacheSegment<TTypeResolver, string> _id;
        Segments.CacheSegment<TTypeResolver, string> _type;
        Segments.CacheSegment<TTypeResolver, string> _dataId;
        Segments.CacheSegment<TTypeResolver, string> _cfgThingId;
        Segments.CacheSegment<TTypeResolver, System.Collections.Generic.List<global::Model.Item.ItemCount>> _itemList;

        public CfgRecipeObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            // ReadInt32 takes the array by ref, so a local copy of the slice's array is passed.
            var bytes = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // The child tracker is created before any cache segment, so every member reports into
            // this object's tracker.
            dirtyTracker = dirtyTracker.CreateChild();
            this.__tracker = dirtyTracker;
            // The last index is the second four-byte header field, right after the size.
            this.__binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            // 11 is this type's highest index; together with __elementSizes it decides how much
            // extra fixed storage stored data with fewer members needs.
            this.__extraFixedBytes = Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 11, __elementSizes);
            // These indexes must match the ones used by the properties and Serialize: id 0, type
            // 1, dataId 4, cfgThingId 6, itemList 7, with fixed-size members filling the gaps.
            this._id = new Segments.CacheSegment<TTypeResolver, string>(__tracker, Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new Segments.CacheSegment<TTypeResolver, string>(__tracker, Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._dataId = new Segments.CacheSegment<TTypeResolver, string>(__tracker, Segments.ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            this._cfgThingId = new Segments.CacheSegment<TTypeResolver, string>(__tracker, Segments.ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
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
            // A DateTime at index 2 takes 12 bytes; it is read on every access rather than cached.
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

        public override string cfgThingId
        {
            get { return _cfgThingId.Value; }
            set { _cfgThingId.Value = value; }
        }

        public override System.Collections.Generic.List<global::Model.Item.ItemCount> itemList
        {
            get { return _itemList.Value; }
            set { _itemList.Value = value; }
        }

        public override long money
        {
            get { return Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, long>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, long>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }

        public override long resource1
        {
            get { return Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, long>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, long>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }

        public override long resource2
        {
            get { return Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, long>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, long>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }

        public override long resource3
        {
            get { return Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, long>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, long>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }

        /// <summary>
        /// Byte size for each index, with 0 meaning variable length: the DateTime at 2 takes 12,
        /// the bool at 3 takes 1, the int at 5 takes 4, and the longs at 8 to 11 take 8 each. There
        /// must be twelve entries, one per index 0 to 11.
        /// </summary>
        static readonly int[] __elementSizes = new int[]{0, 0, 12, 1, 0, 4, 0, 0, 8, 8, 8, 8};

        /// <summary>
        /// True while no setter has marked the tracker dirty, meaning the original slice can stand
        /// in for the object.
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
        /// Returns the number of bytes written at offset; targetBytes is passed by ref so the
        /// helpers can grow it.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            if ((__extraFixedBytes != null) || __tracker.IsDirty)
            {
                var startOffset = offset;
                // Reserves the header: 4 bytes of size, 4 bytes of last index and twelve four-byte
                // offsets for indexes 0 to 11, so 8 + 12 × 4 = 56. Member data starts after it.
                offset += 56;
                // Each helper writes one member at offset, stores that position in the header slot
                // for its index and returns the bytes it used, which moves offset past it.
                offset += Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
                // Fixed-size members receive the same buffer, last index and extra bytes as their
                // getters.
                offset += Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 4, ref _dataId);
                offset += Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 6, ref _cfgThingId);
                offset += Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.Collections.Generic.List<global::Model.Item.ItemCount>>(ref targetBytes, startOffset, offset, 7, ref _itemList);
                offset += Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, long>(ref targetBytes, startOffset, offset, 8, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, long>(ref targetBytes, startOffset, offset, 9, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, long>(ref targetBytes, startOffset, offset, 10, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, long>(ref targetBytes, startOffset, offset, 11, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Fills in the total size and last index 11, and returns the byte count measured
                // from startOffset.
                return Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 11);
            }
            else
            {
                // There are no edits and no extra fixed bytes, so the stored slice is already the
                // correct encoding and is copied whole.
                return Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}
