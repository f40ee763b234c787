/*
 * Converts Model.Farm.CfgThingHelp objects to and from ZeroFormatter's object layout, with nine
 * fields at indices 0 through 8: three strings, a DateTime, a bool, an int, a ThingType and two
 * lists of VarType. The formatter encodes plain objects field by field. Deserialize returns a
 * CfgThingHelpObjectSegment that reads fields from the source bytes on demand, with the
 * fixed-width ones read in place and the strings and lists going through CacheSegment.
 * Re-serializing that segment copies the original bytes as a block when nothing has changed and no
 * fixed field is missing from them; otherwise it writes a fresh layout using the same nine
 * indices.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Farm
{
    /// <summary>
    /// Index numbers 0 to 8 must stay identical across this formatter, the segment's constructor
    /// and the segment's Serialize, or stored bytes will map to the wrong properties.
    /// </summary>
    public class CfgThingHelpFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Farm.CfgThingHelp>
        where TTypeResolver : ITypeResolver, new()
    {
        public CfgThingHelpFormatter()
        {
        }

        public override int? GetLength()
        {
            // There is no fixed encoded length, because the strings and both lists vary in size.
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Farm.CfgThingHelp value)
        {
            // A segment from an earlier Deserialize serializes itself, which lets an unchanged one
            // avoid re-encoding its fields.
            var segment = value as IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }

            if (value == null)
            {
                // The -1 size marker stands for a null object and takes only 4 bytes; Deserialize
                // turns it back into null.
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var __startOffset = offset;
            // The header is 8 bytes plus a 4-byte offset slot for each of indices 0 to 8, so 8 + 4
            // × 9 = 44 bytes are skipped before field 0 is written.
            offset += (8 + 4 * (8 + 1));

            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, __startOffset, offset, 0, value.id);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, __startOffset, offset, 1, value.type);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, __startOffset, offset, 2, value.updatedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, __startOffset, offset, 3, value.deleted);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, __startOffset, offset, 4, value.dataId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, __startOffset, offset, 5, value.ver);
            // The enum is passed as its own type to the resolver; the segment treats it as a fixed
            // 4-byte field at index 6.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.ThingType>(ref bytes, __startOffset, offset, 6, value.thingType);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<global::Model.VarType>>(ref bytes, __startOffset, offset, 7, value.varOrder);
            // A nested list is encoded like any other variable-length field, and its start
            // position goes into slot 8 of the offset table.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<System.Collections.Generic.List<global::Model.VarType>>>(ref bytes, __startOffset, offset, 8, value.tables);


            // Writes the byte size and last index 8 into the header and returns the size.
            return ObjectSegmentHelper.WriteSize(ref bytes, __startOffset, offset, 8);
        }

        public override global::Model.Farm.CfgThingHelp Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Reads the total length stored at the start of the object; -1 marks null.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // Only the marker was read, so the consumed size is 4.
                byteSize = 4;
                return null;
            }

            // The segment shares the caller's array over [offset, offset + byteSize), so changes
            // to those bytes are visible through the returned object.
            return new CfgThingHelpObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }


    /// <summary>
    /// Fixed-width fields (indices 2, 3, 5 and 6) are accessed directly in the buffer, while the
    /// five variable-length fields are held in CacheSegment wrappers.
    /// </summary>
    public class CfgThingHelpObjectSegment<TTypeResolver> : global::Model.Farm.CfgThingHelp, IZeroFormatterSegment
        where TTypeResolver : ITypeResolver, new()
    {
        readonly ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        /// <summary>
        /// The last field index found in the stored data; older data can stop before index 8.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Non-null only when the schema has fixed-width fields beyond __binaryLastIndex; their
        /// values are kept here because the original bytes have no slot for them.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        /// <summary>
        /// There are caches for indices 0, 1, 4, 7 and 8 only; the gaps are the fixed-width fields.
        /// </summary>
        private CacheSegment<TTypeResolver, System.String> _id; /* 0 */
        private CacheSegment<TTypeResolver, System.String> _type; /* 1 */
        private CacheSegment<TTypeResolver, System.String> _dataId; /* 4 */
        private CacheSegment<TTypeResolver, System.Collections.Generic.List<global::Model.VarType>> _varOrder; /* 7 */
        private CacheSegment<TTypeResolver, System.Collections.Generic.List<System.Collections.Generic.List<global::Model.VarType>>> _tables; /* 8 */

        public CfgThingHelpObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            byte[] __bytes = originalBytes.Array;
            __originalBytes = originalBytes;
            // Assigning the child to the parameter as well means the caches built below receive
            // the same tracker as __tracker.
            __tracker = dirtyTracker = dirtyTracker.CreateChild();
            // parse indexies
            __binaryLastIndex = BinaryUtil.ReadInt32(ref __bytes, originalBytes.Offset + 4);
            // The schema's last index here is 8, matching the header written by both Serialize
            // methods.
            __extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 8, __elementSizes);

            _id = new CacheSegment<TTypeResolver, System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker)); /* 0 */
            _type = new CacheSegment<TTypeResolver, System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker)); /* 1 */
            _dataId = new CacheSegment<TTypeResolver, System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker)); /* 4 */
            _varOrder = new CacheSegment<TTypeResolver, System.Collections.Generic.List<global::Model.VarType>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker)); /* 7 */
            _tables = new CacheSegment<TTypeResolver, System.Collections.Generic.List<System.Collections.Generic.List<global::Model.VarType>>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker)); /* 8 */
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
                // The DateTime is decoded from index 2 each time it is read.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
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

        public override global::Model.ThingType thingType
        {
            get
            {
                // The ThingType is read as a fixed-width value at index 6, which is 4 bytes
                // according to __elementSizes.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.ThingType>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                // The new enum value goes into its fixed 4-byte slot, so the offsets of the list
                // fields after it do not move.
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.ThingType>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override System.Collections.Generic.List<global::Model.VarType> varOrder
        {
            get
            {
                return this._varOrder.Value;
            }

            set
            {

                this._varOrder.Value = value;

            }
        }

        public override System.Collections.Generic.List<System.Collections.Generic.List<global::Model.VarType>> tables
        {
            get
            {
                return this._tables.Value;
            }

            set
            {

                this._tables.Value = value;

            }
        }

        public bool CanDirectCopy()
        {
            // True while the tracker has recorded no change to this object.
            return !__tracker.IsDirty;
        }

        public ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuilds the object if anything changed or if fixed fields exist only in
            // __extraFixedBytes, since a block copy of __originalBytes would leave those fields
            // out.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var __startOffset = offset;
                // Reserves the same 44 bytes of header and offset table as the formatter's
                // Serialize.
                offset += (8 + 4 * (8 + 1));

                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, __startOffset, offset, 0, ref _id); /* 0 */
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, __startOffset, offset, 1, ref _type);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, __startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, __startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, __startOffset, offset, 4, ref _dataId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, __startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // ThingType is copied as a fixed 4-byte field, either from the stored slot or from
                // __extraFixedBytes.
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.ThingType>(ref targetBytes, __startOffset, offset, 6, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.Collections.Generic.List<global::Model.VarType>>(ref targetBytes, __startOffset, offset, 7, ref _varOrder);
                // The nested list comes from its cache, which re-encodes it if it has been
                // replaced and otherwise writes its stored bytes.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.Collections.Generic.List<System.Collections.Generic.List<global::Model.VarType>>>(ref targetBytes, __startOffset, offset, 8, ref _tables);

                return ObjectSegmentHelper.WriteSize(ref targetBytes, __startOffset, offset, 8);
            }
            else
            {
                // Copies __originalBytes unchanged, which is valid only because the condition
                // above ruled out changes and missing fields.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }

        /// <summary>
        /// Byte widths per index from 0 to 8: 0 for the strings and lists, 12 for the DateTime, 1
        /// for the bool, and 4 for both the int at index 5 and the ThingType at index 6.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 0, 4, 4, 0, 0 };
    }
}
