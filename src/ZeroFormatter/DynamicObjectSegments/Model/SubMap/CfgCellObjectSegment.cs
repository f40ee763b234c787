/*
 * Provides the binary form of three config and user records: CfgCell and CfgEntity can be read
 * lazily from bytes, and CfgEntity and UsrEntity can be written from plain objects. Each record
 * starts with an int32 total size and an int32 last index, followed by one four-byte slot per
 * member index. Each formatter's Deserialize reads the size and wraps the bytes in an object
 * segment. That segment reads fixed-size members on demand through ObjectSegmentHelper and caches
 * variable-length members in CacheSegment fields. All of a segment's setters mark one child
 * DirtyTracker, and its Serialize either copies the original bytes or rebuilds the record index by
 * index.
 */
#pragma warning disable 0168
#pragma warning disable 0219

using System;
using System.Collections.Generic;
using ZeroFormatter;
using ZeroFormatter.Internal;
using ZeroFormatter.Formatters;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.SubMap
{
    /// <summary>
    /// Byte-backed CfgCell whose members stay in the original buffer until read. The header is 24
    /// bytes and covers indexes 0 through 3. Only indexes 1, 2 and 3 are mapped to properties.
    /// Index 0 has no property in this class.
    /// </summary>
    public class CfgCellObjectSegment<TTypeResolver> : global::Model.SubMap.CfgCell, IZeroFormatterSegment
        where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// The record's bytes, starting at its int32 size. They are kept as an ArraySegment view
        /// over the caller's array, so later writes to that array are seen here.
        /// </summary>
        readonly ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Highest index the stored record contains, read from the second int32 of the header.
        /// Every helper call gets it so that it can tell which indexes exist in these bytes.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Built from the stored last index and this class's last index, 3. Serialize treats any
        /// non-null value here as a reason to rebuild the record instead of copying it.
        /// </summary>
        readonly byte[] __extraFixedBytes;
        
        /// <summary>
        /// Fixed byte width per index 0..3. Index 1 (ThingType) and index 3 (int) take 4 bytes
        /// each. A 0 marks index 2, the string, which is read through _cfgStageId instead, and
        /// index 0, which has no property here.
        /// </summary>
        static readonly int[] __elementSizes = new int[]{0, 4, 0, 4};
        
        
        /// <summary>
        /// Lazily decoded holder for the index 2 string. It is built over that index's bytes and
        /// tied to this segment's tracker.
        /// </summary>
        CacheSegment<TTypeResolver, string> _cfgStageId;
        
        public CfgCellObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            // ArraySegment.Array is a property, and a property cannot be passed by ref, so the
            // array is copied to a local for ReadInt32.
            var originalBytesArray = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // The child tracker is created once and stored in both the field and the parameter.
            // Every later use in this constructor and in the setters therefore marks the same
            // child.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            // The header's second int32, four bytes after the size, holds the last index.
            this.__binaryLastIndex = BinaryUtil.ReadInt32(ref originalBytesArray, originalBytes.Offset + 4);
            // 3 is the highest index this class knows. The element sizes tell the helper how wide
            // each fixed member is.
            this.__extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 3, __elementSizes);
            // Only the sub-segment for index 2 is located here. The string itself is decoded when
            // Value is first read.
            this._cfgStageId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 2, __binaryLastIndex, __tracker));
        }
        
        public override global::Model.ThingType thingType
        {
            get
            {
                // Reads the 4-byte ThingType at index 1, using __extraFixedBytes and the last
                // index to find where the value lives.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.ThingType>(__originalBytes, 1, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                // Writes index 1 through the helper and passes the tracker, so the change is seen
                // by CanDirectCopy and Serialize.
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.ThingType>(__originalBytes, 1, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string cfgStageId
        {
            get
            {
                // Returns the value cached by CacheSegment. Repeated reads of the same segment do
                // not decode the bytes again.
                return this._cfgStageId.Value;
            }
            set
            {
                // Stores the value in the cache segment that shares __tracker. Serialize then
                // writes the new string instead of the old bytes.
                this._cfgStageId.Value = value;
            }
        }
        
        public override int stageMax
        {
            get
            {
                // Reads the int at index 3, the last index of this class, in the same way as
                // thingType.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                // Setting stageMax passes the tracker, so the next Serialize takes the rebuild
                // branch.
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        

        /// <summary>
        /// Looks only at the tracker. It does not check __extraFixedBytes, which Serialize also
        /// uses to decide whether to rebuild.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        public ArraySegment<byte> GetBufferReference()
        {
            // Returns the stored view itself and makes no copy.
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuilds when either the stored layout needs extra fixed bytes or any member was
            // set. Otherwise the original bytes are copied unchanged.
            if ((this.__extraFixedBytes != null || __tracker.IsDirty))
            {
                var __startOffset = offset;
                
                // Skips the header. 4 * 6 = 24 = 8 for the size and last-index ints plus 4 for
                // each of indexes 0, 1, 2 and 3. Member data starts right after it.
                offset += 4 * 6;
                // Each helper writes one index at the running offset, records its position
                // relative to __startOffset, and returns the bytes it wrote. The calls run in
                // ascending index order, so offset always points past the previous member.
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.ThingType>(ref targetBytes, __startOffset, offset, 1, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Passed by ref so the helper can work with the cache segment while writing the
                // cached or original string for index 2.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __startOffset, offset, 2, ref _cfgStageId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, __startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                
                // Passes the last index, 3, so the header is completed for indexes 0..3 over the
                // bytes from __startOffset to offset. Its result is what Serialize returns.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, __startOffset, offset, 3);
            }
            else
            {
                // Unchanged and needing no extra bytes, the record is copied as stored.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
    
    /// <summary>
    /// Writes CfgEntity values with indexes 0 through 20 and reads them back as
    /// CfgEntityObjectSegment views. Segment values are serialized by their own Serialize.
    /// </summary>
    public class CfgEntityFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.SubMap.CfgEntity>
        where TTypeResolver : ITypeResolver, new()
    {
        public CfgEntityFormatter()
        {
        }
        
        
        public override int? GetLength()
        {
            // The byte length depends on the strings and the cell list, so no fixed length is
            // given.
            return null;
        }
        
        
        public override int Serialize(ref byte[] bytes, int offset, global::Model.SubMap.CfgEntity value)
        {
            // Any value that came from Deserialize is an IZeroFormatterSegment. It writes itself,
            // and may copy its original bytes unchanged.
            var formatterSegment = value as IZeroFormatterSegment;
            if (formatterSegment != null) return formatterSegment.Serialize(ref bytes, offset);
            
            
            // Null is stored as a lone int32 -1, which is 4 bytes. Deserialize turns that back
            // into null.
            if (value == null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            
            var __startOffset = offset;
            
            // Header for 21 indexes: 8 + 4 * 21 = 92 bytes before the first member.
            offset += (8 + 4 * 21);
            // Members are written in index order 0..20. The indexes here must match the segment's
            // constructor, its accessors and its __elementSizes, or reads would land on other
            // members.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 0, value.id);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 1, value.type);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, DateTime>(ref bytes, __startOffset, offset, 2, value.updatedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, __startOffset, offset, 3, value.deleted);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 4, value.dataId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __startOffset, offset, 5, value.ver);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.ThingType>(ref bytes, __startOffset, offset, 6, value.thingType);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 7, value.icon);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 8, value.name);
            // The cell list at index 9 is handed to whichever formatter the resolver supplies for
            // List<CfgCell>.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, List<global::Model.SubMap.CfgCell>>(ref bytes, __startOffset, offset, 9, value.cells);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 10, value.plantValId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __startOffset, offset, 11, value.radius);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 12, value.rewardBundleId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __startOffset, offset, 13, value.consumableMult);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, float>(ref bytes, __startOffset, offset, 14, value.timeMult);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, float>(ref bytes, __startOffset, offset, 15, value.countMult);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __startOffset, offset, 16, value.level);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, __startOffset, offset, 17, value.exp);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __startOffset, offset, 18, value.ap);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __startOffset, offset, 19, value.itemMult);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __startOffset, offset, 20, value.mineTimes);
            
            // 20 is the last index written, and it goes into the header's second int32.
            return ObjectSegmentHelper.WriteSize(ref bytes, __startOffset, offset, 20);
        }

        public override global::Model.SubMap.CfgEntity Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The record's first int32 is its total size. For a stored null it is -1.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // A null record occupies only the 4 bytes of its -1 marker, so the caller advances
                // by 4.
                byteSize = 4;
                return null;
            }

            // Wraps bytes[offset .. offset + byteSize) without copying. The segment reads from the
            // caller's array and gets the caller's tracker as parent.
            return new CfgEntityObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    /// <summary>
    /// Byte-backed CfgEntity for indexes 0 through 20. Eight variable-length members are held in
    /// CacheSegment fields, and thirteen fixed-size members are read and written in place through
    /// ObjectSegmentHelper.
    /// </summary>
    public class CfgEntityObjectSegment<TTypeResolver> : global::Model.SubMap.CfgEntity, IZeroFormatterSegment
        where TTypeResolver : ITypeResolver, new()
    {
        readonly ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        readonly int __binaryLastIndex;
        readonly byte[] __extraFixedBytes;
        
        /// <summary>
        /// Widths for indexes 0..20. DateTime at index 2 takes 12 bytes, bool at index 3 takes 1,
        /// the long at index 17 takes 8, and ints, floats and ThingType take 4. A 0 marks the
        /// strings and the cell list.
        /// </summary>
        static readonly int[] __elementSizes = new int[]{0, 0, 12, 1, 0, 4, 4, 0, 0, 0, 0, 4, 0, 4, 4, 4, 4, 8, 4, 4, 4};
        
        
        /// <summary>
        /// One cache field for each 0-width index: 0, 1, 4, 7, 8, 9, 10 and 12.
        /// </summary>
        CacheSegment<TTypeResolver, string> _id;
        CacheSegment<TTypeResolver, string> _type;
        CacheSegment<TTypeResolver, string> _dataId;
        CacheSegment<TTypeResolver, string> _icon;
        CacheSegment<TTypeResolver, string> _name;
        CacheSegment<TTypeResolver, List<global::Model.SubMap.CfgCell>> _cells;
        CacheSegment<TTypeResolver, string> _plantValId;
        CacheSegment<TTypeResolver, string> _rewardBundleId;
        
        public CfgEntityObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var originalBytesArray = originalBytes.Array;
            this.__originalBytes = originalBytes;
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            // Same header read as in CfgCellObjectSegment: the last index is the int32 at offset +
            // 4.
            this.__binaryLastIndex = BinaryUtil.ReadInt32(ref originalBytesArray, originalBytes.Offset + 4);
            // 20 is this class's last index. Records stored with fewer indexes yield a non-null
            // result, and that forces Serialize to rebuild.
            this.__extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 20, __elementSizes);
            // The cache segments are built in index order, each over its own sub-segment. No value
            // is decoded until its property is read.
            this._id = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._dataId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            this._icon = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
            this._name = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
            // The cell list is decoded through the resolver's List<CfgCell> formatter on first
            // access.
            this._cells = new CacheSegment<TTypeResolver, List<global::Model.SubMap.CfgCell>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
            this._plantValId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 10, __binaryLastIndex, __tracker));
            this._rewardBundleId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 12, __binaryLastIndex, __tracker));
        }
        
        public override string id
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
        
        public override string type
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
        
        public override DateTime updatedAt
        {
            get
            {
                // The 12-byte DateTime at index 2 is decoded from the original bytes, or from the
                // extra bytes, on every read.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                // Each fixed setter passes __tracker, so any of them makes CanDirectCopy return
                // false.
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        public override bool deleted
        {
            get
            {
                // Reads the 1-byte bool at index 3.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        public override string dataId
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
        
        public override int ver
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        public override global::Model.ThingType thingType
        {
            get
            {
                // ThingType is read as a 4-byte fixed member at index 6, matching its 4 in
                // __elementSizes.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.ThingType>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.ThingType>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string icon
        {
            get
            {
                return this._icon.Value;
            }
            set
            {
                this._icon.Value = value;
            }
        }
        
        public override string name
        {
            get
            {
                return this._name.Value;
            }
            set
            {
                this._name.Value = value;
            }
        }
        
        public override List<global::Model.SubMap.CfgCell> cells
        {
            get
            {
                // The list is cached after the first read, so later reads return the same
                // instance.
                return this._cells.Value;
            }
            set
            {
                this._cells.Value = value;
            }
        }
        
        public override string plantValId
        {
            get
            {
                return this._plantValId.Value;
            }
            set
            {
                this._plantValId.Value = value;
            }
        }
        
        public override int radius
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string rewardBundleId
        {
            get
            {
                return this._rewardBundleId.Value;
            }
            set
            {
                this._rewardBundleId.Value = value;
            }
        }
        
        public override int consumableMult
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        public override float timeMult
        {
            get
            {
                // Floats at indexes 14 and 15 are 4-byte fixed members, read the same way as the
                // ints.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, float>(__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, float>(__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        public override float countMult
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, float>(__originalBytes, 15, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, float>(__originalBytes, 15, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        public override int level
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 16, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 16, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        public override long exp
        {
            get
            {
                // The only 8-byte member, at index 17, matching __elementSizes[17] = 8.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, long>(__originalBytes, 17, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, long>(__originalBytes, 17, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        public override int ap
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 18, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 18, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        public override int itemMult
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 19, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 19, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        public override int mineTimes
        {
            get
            {
                // Index 20 is the last one, equal to the value passed to CreateExtraFixedBytes and
                // WriteSize.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 20, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 20, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        

        public bool CanDirectCopy()
        {
            // As in CfgCellObjectSegment, this checks only the tracker.
            return !__tracker.IsDirty;
        }

        public ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // The same copy-or-rebuild decision as in CfgCellObjectSegment, here over 21 indexes.
            if ((this.__extraFixedBytes != null || __tracker.IsDirty))
            {
                var __startOffset = offset;
                
                // Reserves the 92-byte header (8 + 4 * 21), the same size the formatter reserves
                // for a plain CfgEntity.
                offset += (8 + 4 * 21);
                // Cached members use SerializeCacheSegment and fixed ones use
                // SerializeFixedLength. All of them follow index order 0..20 so offsets keep
                // growing.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __startOffset, offset, 0, ref _id);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __startOffset, offset, 1, ref _type);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, DateTime>(ref targetBytes, __startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, __startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __startOffset, offset, 4, ref _dataId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, __startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.ThingType>(ref targetBytes, __startOffset, offset, 6, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __startOffset, offset, 7, ref _icon);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __startOffset, offset, 8, ref _name);
                // Index 9 writes the cell list through its cache segment.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, List<global::Model.SubMap.CfgCell>>(ref targetBytes, __startOffset, offset, 9, ref _cells);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __startOffset, offset, 10, ref _plantValId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, __startOffset, offset, 11, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __startOffset, offset, 12, ref _rewardBundleId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, __startOffset, offset, 13, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, float>(ref targetBytes, __startOffset, offset, 14, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, float>(ref targetBytes, __startOffset, offset, 15, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, __startOffset, offset, 16, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, long>(ref targetBytes, __startOffset, offset, 17, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, __startOffset, offset, 18, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, __startOffset, offset, 19, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, __startOffset, offset, 20, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                
                // Completes the header with last index 20 and returns the size written.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, __startOffset, offset, 20);
            }
            else
            {
                // Clean records with no extra fixed bytes are copied byte for byte from
                // __originalBytes.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
    
    /// <summary>
    /// Writes UsrEntity values with indexes 0 through 24 and reads them back as
    /// UsrEntityObjectSegment views. Null is handled with the same -1 marker as CfgEntityFormatter.
    /// </summary>
    public class UsrEntityFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.SubMap.UsrEntity>
        where TTypeResolver : ITypeResolver, new()
    {
        public UsrEntityFormatter()
        {
        }
        
        
        public override int? GetLength()
        {
            return null;
        }
        
        
        public override int Serialize(ref byte[] bytes, int offset, global::Model.SubMap.UsrEntity value)
        {
            var formatterSegment = value as IZeroFormatterSegment;
            // Values that are already segments write themselves, so an unchanged deserialized
            // UsrEntity can be copied as stored.
            if (formatterSegment != null) return formatterSegment.Serialize(ref bytes, offset);
            
            
            if (value == null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            
            var __startOffset = offset;
            
            // Header for 25 indexes: 8 + 4 * 25 = 108 bytes.
            offset += (8 + 4 * 25);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 0, value.id);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 1, value.type);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, DateTime>(ref bytes, __startOffset, offset, 2, value.updatedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, __startOffset, offset, 3, value.deleted);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, DateTime>(ref bytes, __startOffset, offset, 4, value.createdAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 5, value.serverId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 6, value.planetId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.ThingType>(ref bytes, __startOffset, offset, 7, value.entityType);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 8, value.name);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 9, value.desc);
            // The position at index 10 and the cell dictionary at index 11 are handed to whatever
            // formatters the resolver has for those types.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.MapPoint2MF>(ref bytes, __startOffset, offset, 10, value.position);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, Dictionary<string, global::Model.SubMap.UsrCell>>(ref bytes, __startOffset, offset, 11, value.cells);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, __startOffset, offset, 12, value.exp);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __startOffset, offset, 13, value.level);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, __startOffset, offset, 14, value.might);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 15, value.cfgEntityId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, float>(ref bytes, __startOffset, offset, 16, value.countMult);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, DateTime>(ref bytes, __startOffset, offset, 17, value.battleStartedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, DateTime>(ref bytes, __startOffset, offset, 18, value.battleEndedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, __startOffset, offset, 19, value.battleStarted);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 20, value.alliance);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 21, value.allianceTag);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 22, value.allianceId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, DateTime>(ref bytes, __startOffset, offset, 23, value.gracefulUntil);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __startOffset, offset, 24, value.mineTimes);
            
            // Passes 24 as the last index, one less than the 25 header slots reserved above.
            return ObjectSegmentHelper.WriteSize(ref bytes, __startOffset, offset, 24);
        }

        public override global::Model.SubMap.UsrEntity Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Reads the size int32, where -1 means null, as in CfgEntityFormatter.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            // Returns a segment over bytes[offset .. offset + byteSize] of the caller's array,
            // parented to the given tracker.
            return new UsrEntityObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}
