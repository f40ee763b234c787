/*
 * Reads and writes an alliance map record as a header of member offsets for indexes 0 to 8,
 * followed by the members themselves. The formatter encodes plain instances in index order. On
 * read it returns a segment subclass over the source bytes. Strings and the two dictionaries sit
 * in cache segments, while the two dates and the bool are read and written at fixed positions. A
 * single child dirty tracker decides whether writing that segment back copies its bytes unchanged
 * or rebuilds the record.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Segments;
using ZeroFormatter.Internal;


namespace ZeroFormatter.DynamicObjectSegments.Model.Farm
{
    /// <summary>
    /// The resolver type flows into every member helper, including those encoding the two
    /// dictionary members.
    /// </summary>
    public class UsrAllianceMapFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Farm.UsrAllianceMap>
        where TTypeResolver : ITypeResolver, new()
    {
    
        public UsrAllianceMapFormatter()
        {
        }
    
        /// <summary>
        /// No fixed length exists because strings and dictionaries vary in size.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }
    
        /// <summary>
        /// Returns bytes written; bytes is by ref so the callee may replace the array.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.Farm.UsrAllianceMap value)
        {
            // A segment obtained from Deserialize writes itself, which lets unchanged data be
            // copied instead of re-encoded.
            var segment = value as IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }
            else
            {
                // Null becomes a lone -1 length of 4 bytes, matched by the -1 check in
                // Deserialize.
                if (value == null)
                {
                    BinaryUtil.WriteInt32(ref bytes, offset, -1);
                    return 4;
                }
                else
                {
                    var startOffset = offset;
                    // Header is 4 bytes size, 4 bytes last index and nine 4-byte offset slots for
                    // indexes 0..8: 8 + 4 * 9 = 44 bytes.
                    offset += (8 + 4 * (8 + 1));
                    
                    // Index numbers passed here must match __elementSizes, the GetSegment calls
                    // and the property indexes in the segment class, or existing data is read into
                    // the wrong members.
                    offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0,  value.id);
                    offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1,  value.type);
                    offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2,  value.updatedAt);
                    offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3,  value.deleted);
                    // createdAt at index 4 is a second fixed-size date, encoded the same way as
                    // updatedAt at index 2.
                    offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 4,  value.createdAt);
                    offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 5,  value.allianceId);
                    offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 6,  value.planetId);
                    offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Farm.UsrBuilding>>(ref bytes, startOffset, offset, 7,  value.buildingDict);
                    offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.VarType, double>>(ref bytes, startOffset, offset, 8,  value.vals);

                    
                    // Stores the total length and last index 8 in the header and returns that
                    // length.
                    return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 8);
                }
            }
        }
    
        public override global::Model.Farm.UsrAllianceMap Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The leading length is returned via byteSize so callers can advance past the record.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // A -1 length means null, and only the 4-byte marker was read.
                byteSize = 4;
                return null;
            }
            // Wraps the caller's array in place; no bytes are copied here.
            return new UsrAllianceMapObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    /// <summary>
    /// Presents the bytes as a UsrAllianceMap by overriding each property with buffer-backed
    /// storage.
    /// </summary>
    public class UsrAllianceMapObjectSegment<TTypeResolver> : global::Model.Farm.UsrAllianceMap, IZeroFormatterSegment
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Slice of the source array for this record, header included.
        /// </summary>
        readonly ArraySegment<byte> __originalBytes;
        /// <summary>
        /// Shared by all cache segments and fixed-property helpers, so any setter's change is
        /// recorded here.
        /// </summary>
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Stored last index from the header, compared by the helpers against this type's 8.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Non-null forces Serialize to rebuild rather than copy.
        /// </summary>
        readonly byte[] __extraFixedBytes;
    
        /// <summary>
        /// Wrap the slices of the variable-length members at indexes 0, 1, 5, 6, 7 and 8.
        /// </summary>
        CacheSegment<TTypeResolver, string> _id;
        CacheSegment<TTypeResolver, string> _type;
        CacheSegment<TTypeResolver, string> _allianceId;
        CacheSegment<TTypeResolver, string> _planetId;
        CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Farm.UsrBuilding>> _buildingDict;
        CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.VarType, double>> _vals;
    
        /// <summary>
        /// Byte widths by index: 12 for the dates at 2 and 4, 1 for the bool at 3, and 0 for every
        /// member held in a cache segment.
        /// </summary>
        static readonly int[] __elementSizes = new int[]
        {
            0,
            0,
            12,
            1,
            12,
            0,
            0,
            0,
            0,
        };


        public UsrAllianceMapObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var bytes = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // One child tracker covers this record and all its members.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            // Last index sits in the 4 bytes after the size word.
            this.__binaryLastIndex = BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            // Uses last index 8 and the width table to decide whether extra fixed storage is
            // needed.
            this.__extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 8, __elementSizes);
            
            // Only variable-length members get slices here; indexes 2, 3 and 4 are handled
            // directly by their properties.
            this._id = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._allianceId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 5, __binaryLastIndex, __tracker));
            this._planetId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
            this._buildingDict = new CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Farm.UsrBuilding>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
            this._vals = new CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.VarType, double>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
        }
    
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
        public override global::System.DateTime updatedAt
        { 
            get
            {
                // The helper gets both byte sources and the stored last index so it can locate
                // index 2.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 2, __binaryLastIndex, this.__extraFixedBytes, this.__tracker);
            }
            set
            {
                // Passing the tracker lets the helper record the edit, which disables direct
                // copying.
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 2, __binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
            }
        }
        public override bool deleted
        { 
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(this.__originalBytes, 3, __binaryLastIndex, this.__extraFixedBytes, this.__tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(this.__originalBytes, 3, __binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
            }
        }
        public override global::System.DateTime createdAt
        { 
            get
            {
                // Same lookup as updatedAt, but at index 4.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 4, __binaryLastIndex, this.__extraFixedBytes, this.__tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 4, __binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
            }
        }
        public override string allianceId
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
        public override string planetId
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
        public override global::System.Collections.Generic.Dictionary<string, global::Model.Farm.UsrBuilding> buildingDict
        { 
            get
            {
                // Returns the held dictionary; changing its entries does not pass through this
                // property's setter.
                return _buildingDict.Value;
            }
            set
            {
                _buildingDict.Value = value;
            }
        }
        public override global::System.Collections.Generic.Dictionary<global::Model.VarType, double> vals
        { 
            get
            {
                return _vals.Value;
            }
            set
            {
                _vals.Value = value;
            }
        }

        /// <summary>
        /// True until an edit is recorded.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !this.__tracker.IsDirty;
        }

        /// <summary>
        /// Returns the source slice, sharing its array.
        /// </summary>
        public ArraySegment<byte> GetBufferReference()
        {
            return this.__originalBytes;
        }

        /// <summary>
        /// Returns bytes written; targetBytes may be swapped through ref.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuild when edited or when extra fixed storage exists, because the original bytes
            // then differ from this object's nine members.
            if (this.__extraFixedBytes != null || this.__tracker.IsDirty)
            {
                var startOffset = offset;
                // Same 44-byte header reservation as the formatter.
                offset += (8 + 4 * (8 + 1));
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
                // Fixed-size members at indexes 2, 3 and 4 are copied from the original bytes or
                // __extraFixedBytes by index, interleaved with the cache-segment members in index
                // order.
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 4, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 5, ref _allianceId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 6, ref _planetId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Farm.UsrBuilding>>(ref targetBytes, startOffset, offset, 7, ref _buildingDict);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.VarType, double>>(ref targetBytes, startOffset, offset, 8, ref _vals);
                
                // Last index 8 is written, so the output always carries all nine members.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 8);
            }
            else
            {
                // Unchanged and complete, so the original slice is copied whole, header included.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}
