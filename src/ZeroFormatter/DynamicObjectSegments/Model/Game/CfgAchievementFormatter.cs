/*
 * Reads and writes an achievement record as a header of per-member offsets, keyed by indexes 0 to
 * 11, followed by the member data. The formatter encodes a plain instance member by member. On
 * read it returns a segment object that wraps the source bytes instead of building a fresh
 * instance. That segment decodes string and dictionary members through cache segments, reads
 * fixed-size members from the buffer and sends every change through one child dirty tracker. When
 * written again, an untouched segment is copied byte for byte, and an edited one is rebuilt in the
 * same index order.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Segments;
using ZeroFormatter.Internal;


namespace ZeroFormatter.DynamicObjectSegments.Model.Game
{
    /// <summary>
    /// TTypeResolver is passed into every member helper call, so the strings, the date, the ints,
    /// the bool and the dictionary are all encoded through the same resolver as this formatter.
    /// </summary>
    public class CfgAchievementFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Game.CfgAchievement>
        where TTypeResolver : ITypeResolver, new()
    {
    
        public CfgAchievementFormatter()
        {
        }
    
        /// <summary>
        /// Returns null because the encoded size depends on string and dictionary contents, so no
        /// fixed width can be reserved for this type.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }
    
        /// <summary>
        /// Returns the number of bytes written from offset; bytes is passed by ref so the callee
        /// can swap in a different array, such as a larger one.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.Game.CfgAchievement value)
        {
            // A value produced by Deserialize is already a segment, and letting it write itself
            // allows an unchanged record to be copied from its source buffer rather than
            // re-encoded.
            var segment = value as IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }
            else
            {
                // Null is stored as a bare -1 length with no header, taking exactly 4 bytes;
                // Deserialize tests for the same -1.
                if (value == null)
                {
                    BinaryUtil.WriteInt32(ref bytes, offset, -1);
                    return 4;
                }
                else
                {
                    var startOffset = offset;
                    // Skips the header: 4 bytes of total size, 4 bytes of last index, then one
                    // 4-byte offset slot per index 0..11, giving 8 + 4 * 12 = 56 bytes before the
                    // first member.
                    offset += (8 + 4 * (11 + 1));
                    
                    // Each call gets startOffset and the member index so it can note where that
                    // member begins in the header, and returns the bytes it wrote to advance
                    // offset; these indexes must agree with __elementSizes and the segment's
                    // indexes, or stored data lands in the wrong members.
                    offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0,  value.id);
                    offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1,  value.type);
                    offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2,  value.updatedAt);
                    offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3,  value.deleted);
                    offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 4,  value.dataId);
                    offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 5,  value.ver);
                    offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 6,  value.grp);
                    offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 7,  value.grpIndex);
                    offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 8,  value.title);
                    offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 9,  value.desc);
                    offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.Dictionary<string, double>>(ref bytes, startOffset, offset, 10,  value.reqStatDict);
                    offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 11,  value.rewardBundleId);

                    
                    // Completes the header with the total length and the last index 11, and hands
                    // back that length as the result.
                    return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 11);
                }
            }
        }
    
        public override global::Model.Game.CfgAchievement Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The first 4 bytes hold the record's full length, which also goes back through
            // byteSize so the caller can step past the record.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            // -1 marks a null written by Serialize, and only those 4 bytes were consumed.
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }
            // The ArraySegment points into the caller's array without copying it, so the segment
            // keeps reading from that range for fixed-size members after this returns.
            return new CfgAchievementObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    /// <summary>
    /// Subclasses the model type so callers handle an ordinary CfgAchievement while its properties
    /// are backed by the serialized bytes.
    /// </summary>
    public class CfgAchievementObjectSegment<TTypeResolver> : global::Model.Game.CfgAchievement, IZeroFormatterSegment
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// This record's slice of the source array, header included; used for fixed-size reads and
        /// for direct copying.
        /// </summary>
        readonly ArraySegment<byte> __originalBytes;
        /// <summary>
        /// Passed to every cache segment and fixed-property helper, so edits through any setter are
        /// recorded in this one tracker.
        /// </summary>
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Last member index recorded in the stored header; it can differ from this type's 11, and
        /// the helpers are given both values.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Built in the constructor from the stored last index and the width table; when it is
        /// non-null, Serialize always rebuilds the record instead of copying it.
        /// </summary>
        readonly byte[] __extraFixedBytes;
    
        /// <summary>
        /// Holders for the variable-length members, each wrapping that member's slice of the
        /// buffer; their Value gets or replaces the member.
        /// </summary>
        CacheSegment<TTypeResolver, string> _id;
        CacheSegment<TTypeResolver, string> _type;
        CacheSegment<TTypeResolver, string> _dataId;
        CacheSegment<TTypeResolver, string> _title;
        CacheSegment<TTypeResolver, string> _desc;
        CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, double>> _reqStatDict;
        CacheSegment<TTypeResolver, string> _rewardBundleId;
    
        /// <summary>
        /// Byte width per member index: 12 for the DateTime at 2, 1 for the bool at 3, 4 for the
        /// ints at 5 to 7, and 0 for the members held in cache segments.
        /// </summary>
        static readonly int[] __elementSizes = new int[]
        {
            0,
            0,
            12,
            1,
            0,
            4,
            4,
            4,
            0,
            0,
            0,
            0,
        };


        public CfgAchievementObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var bytes = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // This record and all of its members share one child of the given tracker.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            // The stored last index is the second 4-byte word of the header, right after the size.
            this.__binaryLastIndex = BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            this.__extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 11, __elementSizes);
            
            // Each variable-length member gets the slice located through its header offset;
            // indexes 2, 3, 5, 6 and 7 get no holder because their properties read fixed-size
            // bytes directly.
            this._id = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._dataId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            this._title = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
            this._desc = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
            this._reqStatDict = new CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, double>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 10, __binaryLastIndex, __tracker));
            this._rewardBundleId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 11, __binaryLastIndex, __tracker));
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
                // The helper receives both the original bytes and __extraFixedBytes along with the
                // stored last index, so it can choose where index 2 is held.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 2, __binaryLastIndex, this.__extraFixedBytes, this.__tracker);
            }
            set
            {
                // The tracker goes along with the new value so the edit can be recorded, which in
                // turn steers Serialize away from direct copying.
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
        public override string dataId
        { 
            get
            {
                return _dataId.Value;
            }
            set
            {
                _dataId.Value = value;
            }
        }
        public override int ver
        { 
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(this.__originalBytes, 5, __binaryLastIndex, this.__extraFixedBytes, this.__tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(this.__originalBytes, 5, __binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
            }
        }
        public override int grp
        { 
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(this.__originalBytes, 6, __binaryLastIndex, this.__extraFixedBytes, this.__tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(this.__originalBytes, 6, __binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
            }
        }
        public override int grpIndex
        { 
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(this.__originalBytes, 7, __binaryLastIndex, this.__extraFixedBytes, this.__tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(this.__originalBytes, 7, __binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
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
        public override string desc
        { 
            get
            {
                return _desc.Value;
            }
            set
            {
                _desc.Value = value;
            }
        }
        public override global::System.Collections.Generic.Dictionary<string, double> reqStatDict
        { 
            get
            {
                return _reqStatDict.Value;
            }
            set
            {
                _reqStatDict.Value = value;
            }
        }
        public override string rewardBundleId
        { 
            get
            {
                return _rewardBundleId.Value;
            }
            set
            {
                _rewardBundleId.Value = value;
            }
        }

        /// <summary>
        /// True while no edit has been recorded, so the original bytes still describe this object.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !this.__tracker.IsDirty;
        }

        /// <summary>
        /// Hands out the source slice itself; the underlying array is shared, not copied.
        /// </summary>
        public ArraySegment<byte> GetBufferReference()
        {
            return this.__originalBytes;
        }

        /// <summary>
        /// Writes into targetBytes at offset and returns the byte count; targetBytes may be
        /// replaced through ref.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuilds when an edit was recorded or extra fixed storage exists, since in either
            // case the original bytes do not match this object's full set of twelve members.
            if (this.__extraFixedBytes != null || this.__tracker.IsDirty)
            {
                var startOffset = offset;
                // Same 56-byte header reservation as the formatter's Serialize.
                offset += (8 + 4 * (11 + 1));
                // Cache-segment members write their current value, while fixed-size members are
                // taken from the original bytes or __extraFixedBytes by index.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 4, ref _dataId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 5, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 6, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 7, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 8, ref _title);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 9, ref _desc);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, double>>(ref targetBytes, startOffset, offset, 10, ref _reqStatDict);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 11, ref _rewardBundleId);
                
                // Writes last index 11, so a record whose stored last index was lower comes out
                // with all twelve members.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 11);
            }
            else
            {
                // Nothing changed and nothing is missing, so the original slice is copied as is,
                // header included.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}
