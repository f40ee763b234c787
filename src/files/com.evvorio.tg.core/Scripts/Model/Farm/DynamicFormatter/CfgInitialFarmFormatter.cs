/*
 * Converts Model.Farm.CfgInitialFarm objects to and from ZeroFormatter's object layout: a header
 * with the total byte size and the last field index, a table of per-field offsets, then fields 0
 * through 7 in index order. Plain objects are written field by field. Reading returns a
 * CfgInitialFarmObjectSegment that reads its fields straight out of the source buffer instead of
 * copying them all at once. When that segment is written again, it copies its original bytes as
 * they are, unless a change has been tracked or fixed-size fields had to be supplied beyond the
 * stored last index; in those cases it rebuilds the layout.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Farm
{
    /// <summary>
    /// The field index numbers used here (0 to 7) are the wire contract and must match the ones in
    /// CfgInitialFarmObjectSegment; reordering them makes bytes already written decode into the
    /// wrong properties.
    /// </summary>
    public class CfgInitialFarmFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Farm.CfgInitialFarm>
        where TTypeResolver : ITypeResolver, new()
    {
        public CfgInitialFarmFormatter()
        {
        }

        public override int? GetLength()
        {
            // Null means the encoded size varies with the strings and lists, so no fixed width can
            // be reserved for this type.
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Farm.CfgInitialFarm value)
        {
            // A value produced by Deserialize is itself a segment, and letting it write itself
            // allows an unmodified one to copy its source bytes instead of re-encoding every
            // field.
            var segment = value as IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }

            if (value == null)
            {
                // A null object is encoded as a size of -1 that fills only the 4-byte size slot,
                // and Deserialize checks for this marker.
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var __startOffset = offset;
            // Skips the reserved header: 8 bytes for size and last index, plus one 4-byte offset
            // slot for each index from 0 to 7, so 8 + 4 × 8 = 40 and field 0 starts 40 bytes after
            // __startOffset.
            offset += (8 + 4 * (7 + 1));

            // Each call writes one field at the current offset, records that position in the slot
            // for its index, and returns the number of bytes used, which moves offset on to the
            // next field.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, __startOffset, offset, 0, value.id);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, __startOffset, offset, 1, value.type);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, __startOffset, offset, 2, value.updatedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, __startOffset, offset, 3, value.deleted);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, __startOffset, offset, 4, value.dataId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, __startOffset, offset, 5, value.ver);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<global::Model.Farm.CfgInitialBuilding>>(ref bytes, __startOffset, offset, 6, value.emptyBldgs);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<global::Model.Farm.CfgInitialBuilding>>(ref bytes, __startOffset, offset, 7, value.bldgs);


            // Fills the reserved header from the final offset, with byte size offset -
            // __startOffset and last index 7, and returns that size as the length written.
            return ObjectSegmentHelper.WriteSize(ref bytes, __startOffset, offset, 7);
        }

        public override global::Model.Farm.CfgInitialFarm Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The first 4 bytes hold the object's total length, which also sets the extent of the
            // segment created below.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // Only the 4-byte marker was consumed, so the caller advances by 4.
                byteSize = 4;
                return null;
            }

            // The segment wraps the caller's array over [offset, offset + byteSize) without
            // copying it, so that range must stay unchanged while the returned object is in use.
            return new CfgInitialFarmObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }


    /// <summary>
    /// Property values are not unpacked at construction: fixed-size fields are read and written
    /// through ObjectSegmentHelper against the buffer, and string and list fields go through
    /// CacheSegment wrappers over their slices.
    /// </summary>
    public class CfgInitialFarmObjectSegment<TTypeResolver> : global::Model.Farm.CfgInitialFarm, IZeroFormatterSegment
        where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// Holds exactly this object's bytes, header included; both the fixed-field accessors and
        /// the direct copy in Serialize use it.
        /// </summary>
        readonly ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Highest field index present in the stored bytes; data that was written with fewer fields
        /// has a value below 7 here.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Holds fixed-size fields that lie past __binaryLastIndex in the stored data; when it is
        /// non-null, Serialize rebuilds the object instead of copying it.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        /// <summary>
        /// Only the variable-length fields (indices 0, 1, 4, 6 and 7) get a cache; indices 2, 3 and
        /// 5 are fixed-size and are read in place.
        /// </summary>
        private CacheSegment<TTypeResolver, System.String> _id; /* 0 */
        private CacheSegment<TTypeResolver, System.String> _type; /* 1 */
        private CacheSegment<TTypeResolver, System.String> _dataId; /* 4 */
        private CacheSegment<TTypeResolver, System.Collections.Generic.List<global::Model.Farm.CfgInitialBuilding>> _emptyBldgs; /* 6 */
        private CacheSegment<TTypeResolver, System.Collections.Generic.List<global::Model.Farm.CfgInitialBuilding>> _bldgs; /* 7 */

        public CfgInitialFarmObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            byte[] __bytes = originalBytes.Array;
            __originalBytes = originalBytes;
            // The parameter is reassigned to the child as well, and that same child tracker is
            // handed to every cache below, so changes made through this object's properties are
            // seen in __tracker.IsDirty.
            __tracker = dirtyTracker = dirtyTracker.CreateChild();
            // parse indexies
            __binaryLastIndex = BinaryUtil.ReadInt32(ref __bytes, originalBytes.Offset + 4);
            // Given the schema's last index of 7 and the per-index size table, the helper can work
            // out which fixed-size fields the stored bytes are missing.
            __extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 7, __elementSizes);

            // Each cache receives the slice for its own index, located through the offset table
            // and __binaryLastIndex.
            _id = new CacheSegment<TTypeResolver, System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker)); /* 0 */
            _type = new CacheSegment<TTypeResolver, System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker)); /* 1 */
            _dataId = new CacheSegment<TTypeResolver, System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker)); /* 4 */
            _emptyBldgs = new CacheSegment<TTypeResolver, System.Collections.Generic.List<global::Model.Farm.CfgInitialBuilding>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker)); /* 6 */
            _bldgs = new CacheSegment<TTypeResolver, System.Collections.Generic.List<global::Model.Farm.CfgInitialBuilding>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker)); /* 7 */
        }

        public override System.String id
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

        public override System.String type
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

        public override System.DateTime updatedAt
        {
            get
            {
                // The DateTime is decoded from its fixed slot on every get; no decoded copy is
                // kept.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                // Writes into the field's fixed-width slot instead of a cache; because the width
                // is fixed, the other fields' offsets stay valid.
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override System.Boolean deleted
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override System.String dataId
        {
            get
            {
                return this._dataId.Value;
            }

            set
            {

                this._dataId.Value = value;

            }
        }

        public override System.Int32 ver
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override System.Collections.Generic.List<global::Model.Farm.CfgInitialBuilding> emptyBldgs
        {
            get
            {
                return this._emptyBldgs.Value;
            }

            set
            {

                this._emptyBldgs.Value = value;

            }
        }

        public override System.Collections.Generic.List<global::Model.Farm.CfgInitialBuilding> bldgs
        {
            get
            {
                return this._bldgs.Value;
            }

            set
            {

                this._bldgs.Value = value;

            }
        }

        public bool CanDirectCopy()
        {
            // Reports whether no change has been tracked since construction.
            return !__tracker.IsDirty;
        }

        public ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // A rebuild is needed either after tracked changes or when some fixed fields exist
            // only in __extraFixedBytes and are therefore missing from the original bytes.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var __startOffset = offset;
                // Uses the same 40-byte header reservation as the formatter, so both write paths
                // produce the same layout.
                offset += (8 + 4 * (7 + 1));

                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, __startOffset, offset, 0, ref _id); /* 0 */
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, __startOffset, offset, 1, ref _type);
                // Fixed fields are written at their table widths, 12, 1 and 4 bytes for indices 2,
                // 3 and 5, taking values from the stored bytes or from __extraFixedBytes.
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, __startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, __startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, __startOffset, offset, 4, ref _dataId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, __startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.Collections.Generic.List<global::Model.Farm.CfgInitialBuilding>>(ref targetBytes, __startOffset, offset, 6, ref _emptyBldgs);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.Collections.Generic.List<global::Model.Farm.CfgInitialBuilding>>(ref targetBytes, __startOffset, offset, 7, ref _bldgs);

                return ObjectSegmentHelper.WriteSize(ref targetBytes, __startOffset, offset, 7);
            }
            else
            {
                // The object is unchanged and complete, so its original bytes are copied as a
                // block without encoding any field.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }

        /// <summary>
        /// Byte width for each field index from 0 to 7: 0 marks a variable-length field, 12 is the
        /// DateTime at index 2, 1 is the bool at 3, and 4 is the int at 5. These entries must
        /// follow the field types.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 0, 4, 0, 0 };
    }
}
