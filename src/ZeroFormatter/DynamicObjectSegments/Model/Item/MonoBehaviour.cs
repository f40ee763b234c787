/*
 * Converts three model types, LvlLock, CfgModifier and CfgOfferSeries, to and from ZeroFormatter's
 * indexed object layout: a 4-byte total size, a 4-byte last field index, one 4-byte offset per
 * field, then the field payloads. Each formatter's Serialize writes a plain object field by field,
 * or hands off to the object itself when it is already a segment. Deserialize decodes nothing up
 * front; it wraps the stored bytes in a segment subclass of the model. That segment reads and
 * writes fields through those bytes, tracks edits with a shared DirtyTracker, and re-encodes only
 * after a change.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter.Formatters;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Item
{
    /// <summary>
    /// Formatter for LvlLock. Its layout has two fields, index 0 a string and index 1 an int, so
    /// the last index is 1; every count and index below must agree with LvlLockObjectSegment.
    /// </summary>
    public class LvlLockFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Item.LvlLock> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Returning null marks the encoding as variable-length, so callers must use the byte count
        /// returned by Serialize or set by Deserialize rather than a fixed width.
        /// </summary>
        public override Nullable<int> GetLength()
        {
            return null;
        }

        /// <summary>
        /// Returns the number of bytes written starting at offset; the array is passed by ref so
        /// the helper calls can replace it when it needs to grow.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.Item.LvlLock value)
        {
            // A value that came from Deserialize is a segment, and it serializes itself, copying
            // its original bytes when nothing has changed.
            var segment = value as IZeroFormatterSegment;
            if (segment != null) return segment.Serialize(ref bytes, offset);
            // Null is written as a size of -1, and the 4 bytes of that int are the whole encoding;
            // Deserialize looks for the same marker.
            if (value == null) return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
            // Reserves the header before any payload: 4 bytes of size, 4 of last index, and 4
            // offsets for indices 0 and 1, which gives 8 + 2 * 4 = 16.
            var __startOffset = offset; offset += 16;
            // Each call writes the value at the running offset, stores that offset in header slot
            // index relative to __startOffset, and returns the bytes used, so the fields must go
            // in index order.
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 0, value.cfgSkillId);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __startOffset, offset, 1, value.star);
            // Fills in the total size and the last index (1) at __startOffset and returns the
            // total byte count; this argument must match the highest index written above.
            return ObjectSegmentHelper.WriteSize(ref bytes, __startOffset, offset, 1);
        }

        /// <summary>
        /// Reads the size prefix and wraps the whole record in a lazy segment, so byteSize reports
        /// how far the caller should advance.
        /// </summary>
        public override global::Model.Item.LvlLock Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            // A stored -1 is the null marker, which takes up exactly one 4-byte int.
            if (byteSize == -1)
            {
                byteSize = 4; return null;
            }
            // The ArraySegment refers to the caller's array without copying it, so the returned
            // object depends on that buffer staying unchanged.
            return new LvlLockObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    /// <summary>
    /// LvlLock backed by serialized bytes. The string field is cached lazily, the int is read from
    /// and written to the bytes by index, and the tracker decides whether Serialize can copy the
    /// bytes or has to rebuild them.
    /// </summary>
    public class LvlLockObjectSegment<TTypeResolver> : global::Model.Item.LvlLock, IZeroFormatterSegment where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// The record slice this object was read from, starting at its size prefix; DirectCopyAll
        /// and GetBufferReference return it as it is.
        /// </summary>
        private readonly ArraySegment<byte> __originalBytes;
        /// <summary>
        /// Child tracker shared by the cache segment and the fixed-field helpers, so a single
        /// IsDirty check covers every field of this object.
        /// </summary>
        private readonly DirtyTracker __tracker;
        /// <summary>
        /// Highest field index present in the stored bytes, read from the header; fields above it
        /// do not exist in the data.
        /// </summary>
        private readonly int __binaryLastIndex;
        /// <summary>
        /// Stores fixed-size fields that the stored bytes lack because their last index is lower
        /// than this layout's; when it is null, every fixed field lies within the original bytes.
        /// </summary>
        private readonly byte[] __extraFixedBytes;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _cfgSkillId;
        /// <summary>
        /// Byte width of each field by index, with 0 meaning variable length: index 0 is the string
        /// and index 1 the 4-byte int.
        /// </summary>
        private static readonly int[] __elementSizes = new int[] { 0, 4 };

        /// <summary>
        /// Only reads the header and sets up lazy access; no field value is decoded until a
        /// property is read.
        /// </summary>
        public LvlLockObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var originalBytesArray = originalBytes.Array;
            __originalBytes = originalBytes;
            // A child of the caller's tracker is used, so the edit state of this object is kept
            // apart while still attached to the tracker passed in.
            __tracker = dirtyTracker = dirtyTracker.CreateChild();
            // The last index is the second int of the header, 4 bytes after the size prefix.
            __binaryLastIndex = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref originalBytesArray, originalBytes.Offset + 4);
            // Passes 1 as this layout's last index, so the extra buffer is needed only when the
            // stored data holds fewer fields than that.
            __extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 1, __elementSizes);
            // Wraps the stored slice of field 0 as found through the header offset table; the
            // string is decoded when Value is first read.
            _cfgSkillId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
        }

        /// <summary>
        /// Reads and writes go through the cache segment, which shares __tracker, so an assignment
        /// is what Serialize detects as an edit.
        /// </summary>
        public override string cfgSkillId
        {
            get
            {
                return _cfgSkillId.Value;
            }
            set
            {
                _cfgSkillId.Value = value;
            }
        }
        /// <summary>
        /// No backing field: every get decodes the int at index 1 from the bytes (or the extra
        /// buffer), and every set writes it there through the tracker.
        /// </summary>
        public override int star
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 1, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 1, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }


        /// <summary>
        /// True until any field has been edited through this object's tracker.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// Gives callers the unmodified stored slice so they can copy it verbatim when
        /// CanDirectCopy allows.
        /// </summary>
        public ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        /// <summary>
        /// Returns bytes written. The fast path copies the stored record unchanged; otherwise it
        /// rebuilds the same layout the formatter writes.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // A verbatim copy is valid only when nothing was edited and no fields had to be
            // supplied outside the stored bytes.
            if (__extraFixedBytes == null && !__tracker.IsDirty)
            {
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
            var __startOffset = offset; offset += 16;
            // Writes the string from the cache segment; ref lets the helper work on the field
            // itself instead of a copy of it.
            offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __startOffset, offset, 0, ref _cfgSkillId);
            // Copies the 4-byte int for index 1 from wherever it currently lives, the original
            // bytes or the extra buffer.
            offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, __startOffset, offset, 1, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            // Writes size and last index 1 into the header and returns the total length.
            return ObjectSegmentHelper.WriteSize(ref targetBytes, __startOffset, offset, 1);
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.Model.Item
{
    /// <summary>
    /// Formatter for CfgModifier, a 21-field layout with indices 0 to 20; the indices, header size
    /// and last index here must match CfgModifierObjectSegment exactly.
    /// </summary>
    public class CfgModifierFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Item.CfgModifier> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override Nullable<int> GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Item.CfgModifier value)
        {
            var segment = value as IZeroFormatterSegment;
            if (segment != null) return segment.Serialize(ref bytes, offset);
            if (value == null) return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
            // Header for indices 0 to 20: 8 bytes of size and last index plus 21 offsets of 4
            // bytes, that is 8 + 21 * 4 = 92.
            var __startOffset = offset; offset += 92;
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 0, value.id);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 1, value.type);
            // DateTime has a fixed width in this layout; the segment records it as 12 bytes at
            // index 2.
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, DateTime>(ref bytes, __startOffset, offset, 2, value.updatedAt);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, __startOffset, offset, 3, value.deleted);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 4, value.dataId);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __startOffset, offset, 5, value.ver);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.ModifierType>(ref bytes, __startOffset, offset, 6, value.modifierType);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 7, value.icon);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 8, value.name);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 9, value.desc);
            // The two dictionaries at indices 10 and 11 are variable-length and use the formatter
            // that TTypeResolver resolves for that dictionary type.
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.VarType, double>>(ref bytes, __startOffset, offset, 10, value.valsFrom);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.VarType, double>>(ref bytes, __startOffset, offset, 11, value.valsTo);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 12, value.salvageThingId);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __startOffset, offset, 13, value.salvageAmount);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, __startOffset, offset, 14, value.money);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, __startOffset, offset, 15, value.resource1);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, __startOffset, offset, 16, value.resource2);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, __startOffset, offset, 17, value.resource3);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __startOffset, offset, 18, value.star);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __startOffset, offset, 19, value.weight);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 20, value.iconShard);
            // Last index 20 is iconShard, the final field written above; a new field needs a
            // higher index here, in the header size, and in the segment.
            return ObjectSegmentHelper.WriteSize(ref bytes, __startOffset, offset, 20);
        }

        /// <summary>
        /// Same null handling and lazy wrapping as LvlLock: -1 means null and uses 4 bytes, and any
        /// other size is the length of the whole record.
        /// </summary>
        public override global::Model.Item.CfgModifier Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4; return null;
            }
            // The segment shares the caller's array, so later changes to that array show through
            // its properties.
            return new CfgModifierObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    /// <summary>
    /// CfgModifier backed by serialized bytes. The ten variable-length fields (strings and
    /// dictionaries) are cached segments, while the eleven fixed-size fields are read and written
    /// straight from the bytes by index.
    /// </summary>
    public class CfgModifierObjectSegment<TTypeResolver> : global::Model.Item.CfgModifier, IZeroFormatterSegment where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        private readonly ArraySegment<byte> __originalBytes;
        private readonly DirtyTracker __tracker;
        private readonly int __binaryLastIndex;
        private readonly byte[] __extraFixedBytes;
        /// <summary>
        /// One cache segment per variable-length field, at indices 0, 1, 4, 7, 8, 9, 10, 11, 12 and
        /// 20, which are the indices whose entries in __elementSizes are 0.
        /// </summary>
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _dataId;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _icon;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _name;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _desc;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.VarType, double>> _valsFrom;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.VarType, double>> _valsTo;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _salvageThingId;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _iconShard;
        /// <summary>
        /// Widths by index: DateTime 12, bool 1, int and ModifierType 4, long 8, and 0 for each
        /// string or dictionary; for example index 14 (money) is 8.
        /// </summary>
        private static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 0, 4, 4, 0, 0, 0, 0, 0, 0, 4, 8, 8, 8, 8, 4, 4, 0 };

        public CfgModifierObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var originalBytesArray = originalBytes.Array;
            __originalBytes = originalBytes;
            // Child tracker shared by all ten cache segments and the fixed-field helpers, so edits
            // to any field make this object dirty.
            __tracker = dirtyTracker = dirtyTracker.CreateChild();
            __binaryLastIndex = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref originalBytesArray, originalBytes.Offset + 4);
            // Passes 20, this layout's last index; if the stored header records a lower one, the
            // missing fixed fields are kept in the extra buffer.
            __extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 20, __elementSizes);
            // Each variable-length field is wrapped from its own header slot, and the index given
            // to GetSegment must match that field's Serialize index.
            _id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            _type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            _dataId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            _icon = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
            _name = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
            _desc = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
            _valsFrom = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.VarType, double>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 10, __binaryLastIndex, __tracker));
            _valsTo = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.VarType, double>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 11, __binaryLastIndex, __tracker));
            _salvageThingId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 12, __binaryLastIndex, __tracker));
            // iconShard takes index 20, the last slot, after the fixed fields 13 to 19.
            _iconShard = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 20, __binaryLastIndex, __tracker));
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
        /// <summary>
        /// Decoded from the 12 bytes at index 2 on each get; a set writes back through the tracker,
        /// so Serialize then rebuilds the record instead of copying it.
        /// </summary>
        public override DateTime updatedAt
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        /// <summary>
        /// Stored as a single byte at index 3.
        /// </summary>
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
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        /// <summary>
        /// An enum field treated as 4 fixed bytes at index 6, resolved through TTypeResolver like
        /// the other fixed fields.
        /// </summary>
        public override global::Model.ModifierType modifierType
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.ModifierType>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.ModifierType>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override string icon
        {
            get
            {
                return _icon.Value;
            }
            set
            {
                _icon.Value = value;
            }
        }
        public override string name
        {
            get
            {
                return _name.Value;
            }
            set
            {
                _name.Value = value;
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
        /// <summary>
        /// Value gives back the dictionary held by the cache segment, so changes made to that
        /// dictionary in place do not go through this setter.
        /// </summary>
        public override System.Collections.Generic.Dictionary<global::Model.VarType, double> valsFrom
        {
            get
            {
                return _valsFrom.Value;
            }
            set
            {
                _valsFrom.Value = value;
            }
        }
        public override System.Collections.Generic.Dictionary<global::Model.VarType, double> valsTo
        {
            get
            {
                return _valsTo.Value;
            }
            set
            {
                _valsTo.Value = value;
            }
        }
        public override string salvageThingId
        {
            get
            {
                return _salvageThingId.Value;
            }
            set
            {
                _salvageThingId.Value = value;
            }
        }
        public override int salvageAmount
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
        /// <summary>
        /// money and resource1 to resource3 take indices 14 to 17, 8 bytes each, and every one is
        /// read directly from the bytes.
        /// </summary>
        public override long money
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, long>(__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, long>(__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override long resource1
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, long>(__originalBytes, 15, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, long>(__originalBytes, 15, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override long resource2
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, long>(__originalBytes, 16, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, long>(__originalBytes, 16, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override long resource3
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, long>(__originalBytes, 17, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, long>(__originalBytes, 17, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override int star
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
        public override int weight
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
        /// <summary>
        /// Last variable-length field; its cache segment is the final one written in Serialize.
        /// </summary>
        public override string iconShard
        {
            get
            {
                return _iconShard.Value;
            }
            set
            {
                _iconShard.Value = value;
            }
        }

        /// <summary>
        /// Reports only whether an edit was tracked; Serialize also looks at __extraFixedBytes
        /// before copying.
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
        /// Rebuilds all 21 fields in index order unless the stored record can be copied as it is.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // An unedited record whose fixed fields all lie within its stored bytes is copied
            // verbatim by DirectCopyAll.
            if (__extraFixedBytes == null && !__tracker.IsDirty)
            {
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
            // Same 92-byte header as the formatter, with offsets for indices 0 to 20.
            var __startOffset = offset; offset += 92;
            offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __startOffset, offset, 0, ref _id);
            offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __startOffset, offset, 1, ref _type);
            // Fixed fields are copied from the original bytes or the extra buffer, so they are
            // never decoded just to be written again.
            offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, DateTime>(ref targetBytes, __startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, __startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __startOffset, offset, 4, ref _dataId);
            offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, __startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.ModifierType>(ref targetBytes, __startOffset, offset, 6, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __startOffset, offset, 7, ref _icon);
            offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __startOffset, offset, 8, ref _name);
            offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __startOffset, offset, 9, ref _desc);
            offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.VarType, double>>(ref targetBytes, __startOffset, offset, 10, ref _valsFrom);
            offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.VarType, double>>(ref targetBytes, __startOffset, offset, 11, ref _valsTo);
            offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __startOffset, offset, 12, ref _salvageThingId);
            offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, __startOffset, offset, 13, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, long>(ref targetBytes, __startOffset, offset, 14, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, long>(ref targetBytes, __startOffset, offset, 15, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, long>(ref targetBytes, __startOffset, offset, 16, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, long>(ref targetBytes, __startOffset, offset, 17, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, __startOffset, offset, 18, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, __startOffset, offset, 19, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
            // Index 20 must stay last, because WriteSize below records 20 as the last index.
            offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, __startOffset, offset, 20, ref _iconShard);
            // Writes the size and last index 20 at __startOffset and returns the number of bytes
            // written.
            return ObjectSegmentHelper.WriteSize(ref targetBytes, __startOffset, offset, 20);
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.Model.Item
{
    /// <summary>
    /// Formatter for CfgOfferSeries: seven fields at indices 0 to 6, the last being a string array,
    /// decoded lazily through CfgOfferSeriesObjectSegment.
    /// </summary>
    public class CfgOfferSeriesFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Item.CfgOfferSeries> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override Nullable<int> GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Item.CfgOfferSeries value)
        {
            var segment = value as IZeroFormatterSegment;
            if (segment != null) return segment.Serialize(ref bytes, offset);
            if (value == null) return global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
            // Header for indices 0 to 6: 8 + 7 * 4 = 36 bytes.
            var __startOffset = offset; offset += 36;
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 0, value.id);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 1, value.type);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, DateTime>(ref bytes, __startOffset, offset, 2, value.updatedAt);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, __startOffset, offset, 3, value.deleted);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 4, value.dataId);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __startOffset, offset, 5, value.ver);
            // The string array is variable-length, written at index 6 by the formatter
            // TTypeResolver gives for string[].
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string[]>(ref bytes, __startOffset, offset, 6, value.cfgItemOfferIds);
            // Last index 6 matches the cfgItemOfferIds field written just above.
            return ObjectSegmentHelper.WriteSize(ref bytes, __startOffset, offset, 6);
        }

        /// <summary>
        /// Reads the size prefix; -1 gives null and uses 4 bytes, and any other value is wrapped
        /// with no decoding.
        /// </summary>
        public override global::Model.Item.CfgOfferSeries Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4; return null;
            }
            // The segment covers byteSize bytes of the caller's array starting at the size prefix,
            // without copying them.
            return new CfgOfferSeriesObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}
