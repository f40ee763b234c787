/*
 * Converts a CfgSkill to and from a byte layout made of a header, a table of 22 offset slots, and
 * the 22 properties in index order 0 to 21. The formatter's Serialize writes a plain object field
 * by field. Deserialize decodes nothing: it wraps the byte range in a CfgSkillObjectSegment, whose
 * properties work over those bytes when they are accessed. String properties live in CacheSegment
 * fields, while fixed-size ones go through ObjectSegmentHelper on every get and set. The segment's
 * own Serialize either copies its original bytes as they are or rebuilds the full layout, using
 * the same index numbers as the formatter.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Battle
{
    /// <summary>
    /// Formatter for CfgSkill. Objects it returns from Deserialize are CfgSkillObjectSegment
    /// instances, and Serialize sends those back through the segment's own Serialize instead of
    /// encoding each field again.
    /// </summary>
    public class CfgSkillFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Battle.CfgSkill>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public CfgSkillFormatter()
        {
        }

        /// <summary>
        /// Null means the encoded size is not a constant, since string contents change it, so
        /// callers cannot reserve a fixed number of bytes for a CfgSkill.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        /// <summary>
        /// Returns the number of bytes written at offset: 4 for null, otherwise whatever WriteSize
        /// reports for the full object.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.Battle.CfgSkill value)
        {
            // A value that came out of Deserialize is already a segment over encoded bytes, so it
            // writes itself, which lets an unchanged object go out as raw bytes. The "is null"
            // pattern never invokes an overloaded == operator on the type.
            var zeroFormatterSegment = value as IZeroFormatterSegment;
            if (!(zeroFormatterSegment is null))
            {
                return zeroFormatterSegment.Serialize(ref bytes, offset);
            }

            // A null object is encoded as only the Int32 -1 in place of the size, 4 bytes in all;
            // Deserialize checks for the same marker.
            if (value == null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // Skips the header and the offset table so that property data starts after them. With
            // last index 21 the table holds 22 Int32 slots, (21 + 1) * 4 = 88 bytes, added to
            // HeaderSize.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.HeaderSize + ((21 + 1) * 4);

            // Each property is written at the running offset, and its returned length advances
            // that offset. startOffset and the index are passed so the helper can place each
            // property relative to the object's start. These indexes must match
            // CfgSkillObjectSegment and __elementSizes, or bytes would be read back as the wrong
            // property.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 0, value.id);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 1, value.type);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 4, value.dataId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, offset, 5, value.ver);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 6, value.skillName);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 7, value.skillDesc);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, startOffset, offset, 8, value.isPassive);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 9, value.skillIcon);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Double>(ref bytes, startOffset, offset, 10, value.skillPower);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 11, value.battleActionId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.Star>(ref bytes, startOffset, offset, 12, value.star);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 13, value.expCurveId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, offset, 14, value.levelMax);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 15, value.buffId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, offset, 16, value.ap);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Single>(ref bytes, startOffset, offset, 17, value.cooldown);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.BattleTrigger>(ref bytes, startOffset, offset, 18, value.trigger);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.SkillType>(ref bytes, startOffset, offset, 19, value.skillType);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, offset, 20, value.aiPower);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, startOffset, offset, 21, value.isExtraSkill);

            // WriteSize receives the object's start, its end and the last index 21, and its result
            // is what this method returns as the byte count.
            return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 21);
        }

        public override global::Model.Battle.CfgSkill Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The first Int32 at offset is the object's byte size, or -1 for a null object.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // Only the 4-byte marker was used for null, so byteSize is set to 4 for the caller
                // to advance by.
                byteSize = 4;
                return null;
            }

            // No field is decoded here. The segment keeps a view of bytes[offset .. offset +
            // byteSize) over the caller's array, without a copy, and properties read from it on
            // access.
            return new CfgSkillObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    /// <summary>
    /// Subclass of CfgSkill that overrides the 22 serialized properties to work over the original
    /// encoded bytes. This lets a deserialized object be read, changed and serialized again without
    /// decoding every field first.
    /// </summary>
    public class CfgSkillObjectSegment<TTypeResolver> : global::Model.Battle.CfgSkill, IZeroFormatterSegment
            where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Byte width for each property index from 0 to 21, with 0 at the String indexes, whose
        /// length varies. The other entries follow the property types below: 12 for the DateTime at
        /// 2, 1 for each Boolean, 4 for each Int32, the Single and the three Model-typed
        /// properties, and 8 for the Double at 10.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 0, 4, 0, 0, 1, 0, 8, 0, 4, 0, 4, 0, 4, 4, 4, 4, 4, 1 };
        /// <summary>
        /// This object's own range inside a larger buffer. ArraySegment does not copy, so later
        /// writes to that array show through the properties that read from it.
        /// </summary>
        readonly System.ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Last property index stored in the encoded data, read from the header. It comes from the
        /// data, so it can differ from 21, the last index this class handles.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Built by CreateExtraFixedBytes from the stored last index, 21 and __elementSizes. A
        /// non-null value makes Serialize rebuild the layout instead of copying __originalBytes.
        /// </summary>
        readonly byte[] __extraFixedBytes;
        /// <summary>
        /// Only String properties get fields. Each CacheSegment is built once in the constructor
        /// from its index's bytes, while fixed-size properties have no field and go to the bytes on
        /// every access.
        /// </summary>
        CacheSegment<TTypeResolver, System.String> _id; // 0
        CacheSegment<TTypeResolver, System.String> _type; // 1
        CacheSegment<TTypeResolver, System.String> _dataId; // 4
        CacheSegment<TTypeResolver, System.String> _skillName; // 6
        CacheSegment<TTypeResolver, System.String> _skillDesc; // 7
        CacheSegment<TTypeResolver, System.String> _skillIcon; // 9
        CacheSegment<TTypeResolver, System.String> _battleActionId; // 11
        CacheSegment<TTypeResolver, System.String> _expCurveId; // 13
        CacheSegment<TTypeResolver, System.String> _buffId; // 15

        /// <summary>
        /// Reads the header, prepares __extraFixedBytes, then builds the String cache segments;
        /// each step uses __binaryLastIndex, so the header read must come first.
        /// </summary>
        public CfgSkillObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var __array = originalBytes.Array;
            __originalBytes = originalBytes;
            // The segment gets its own child of the caller's tracker. That same child is passed to
            // every CacheSegment and helper call below, and its IsDirty decides which path
            // Serialize takes.
            __tracker = dirtyTracker = dirtyTracker.CreateChild();
            // Offset + 4 skips the first header Int32, which is the byte size Deserialize already
            // read.
            __binaryLastIndex = BinaryUtil.ReadInt32(ref __array, originalBytes.Offset + 4);
            __extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 21, __elementSizes);
            // The nine String segments use indexes 0, 1, 4, 6, 7, 9, 11, 13 and 15, the indexes
            // that have size 0 in __elementSizes.
            this._id = new CacheSegment<TTypeResolver, System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new CacheSegment<TTypeResolver, System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._dataId = new CacheSegment<TTypeResolver, System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            this._skillName = new CacheSegment<TTypeResolver, System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
            this._skillDesc = new CacheSegment<TTypeResolver, System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
            this._skillIcon = new CacheSegment<TTypeResolver, System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
            this._battleActionId = new CacheSegment<TTypeResolver, System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 11, __binaryLastIndex, __tracker));
            this._expCurveId = new CacheSegment<TTypeResolver, System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 13, __binaryLastIndex, __tracker));
            this._buffId = new CacheSegment<TTypeResolver, System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 15, __binaryLastIndex, __tracker));
        }

        /// <summary>
        /// String properties read and write only the matching CacheSegment's Value. Serialize later
        /// hands that same field by ref to SerializeCacheSegment.
        /// </summary>
        public override System.String id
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

        public override System.String type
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
        /// Fixed-size properties have no backing field. Each get and set passes the index, the
        /// stored last index, __extraFixedBytes and the tracker to ObjectSegmentHelper; index 2 is
        /// the 12-byte entry in __elementSizes.
        /// </summary>
        public override System.DateTime updatedAt
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override System.Boolean deleted
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override System.String dataId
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

        public override System.Int32 ver
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override System.String skillName
        {
            get
            {
                return _skillName.Value;
            }

            set
            {
                _skillName.Value = value;
            }
        }

        public override System.String skillDesc
        {
            get
            {
                return _skillDesc.Value;
            }

            set
            {
                _skillDesc.Value = value;
            }
        }

        public override System.Boolean isPassive
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override System.String skillIcon
        {
            get
            {
                return _skillIcon.Value;
            }

            set
            {
                _skillIcon.Value = value;
            }
        }

        /// <summary>
        /// Index 10 is the only 8-byte slot in __elementSizes.
        /// </summary>
        public override System.Double skillPower
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override System.String battleActionId
        {
            get
            {
                return _battleActionId.Value;
            }

            set
            {
                _battleActionId.Value = value;
            }
        }

        /// <summary>
        /// Star is handled as a fixed-size value in the 4-byte slot at index 12, as are trigger and
        /// skillType at 18 and 19.
        /// </summary>
        public override global::Model.Star star
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.Star>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.Star>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override System.String expCurveId
        {
            get
            {
                return _expCurveId.Value;
            }

            set
            {
                _expCurveId.Value = value;
            }
        }

        public override System.Int32 levelMax
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override System.String buffId
        {
            get
            {
                return _buffId.Value;
            }

            set
            {
                _buffId.Value = value;
            }
        }

        public override System.Int32 ap
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 16, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 16, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// The Single at index 17 takes 4 bytes, the same as the Int32 slots.
        /// </summary>
        public override System.Single cooldown
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Single>(__originalBytes, 17, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Single>(__originalBytes, 17, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::Model.BattleTrigger trigger
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.BattleTrigger>(__originalBytes, 18, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.BattleTrigger>(__originalBytes, 18, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::Model.SkillType skillType
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.SkillType>(__originalBytes, 19, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.SkillType>(__originalBytes, 19, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override System.Int32 aiPower
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 20, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 20, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Index 21 is the highest index, the one passed as the last index to CreateExtraFixedBytes
        /// and WriteSize.
        /// </summary>
        public override System.Boolean isExtraSkill
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 21, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 21, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// True while the tracker reports no change. Serialize also needs __extraFixedBytes to be
        /// null before it takes the direct-copy path.
        /// </summary>
        public bool CanDirectCopy()
        {
            return (!__tracker.IsDirty);
        }

        /// <summary>
        /// Returns the same ArraySegment given to the constructor, which points into the caller's
        /// array without a copy.
        /// </summary>
        public System.ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // A rebuild is forced by a dirty tracker or a non-null __extraFixedBytes. Only when
            // neither holds does the original range go out as a raw copy.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // Same layout as CfgSkillFormatter.Serialize: HeaderSize plus (21 + 1) * 4 = 88
                // bytes of offset table before the first property.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.HeaderSize + ((21 + 1) * 4);
                // String indexes write their CacheSegment, passed by ref. Fixed indexes are given
                // __originalBytes, __extraFixedBytes and the stored last index through
                // SerializeFixedLength. The order 0 to 21 must match the formatter.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 1, ref _type);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 4, ref _dataId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 6, ref _skillName);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 7, ref _skillDesc);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, startOffset, offset, 8, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 9, ref _skillIcon);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Double>(ref targetBytes, startOffset, offset, 10, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 11, ref _battleActionId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.Star>(ref targetBytes, startOffset, offset, 12, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 13, ref _expCurveId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, startOffset, offset, 14, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 15, ref _buffId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, startOffset, offset, 16, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Single>(ref targetBytes, startOffset, offset, 17, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.BattleTrigger>(ref targetBytes, startOffset, offset, 18, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.SkillType>(ref targetBytes, startOffset, offset, 19, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, startOffset, offset, 20, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, startOffset, offset, 21, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Closes the rebuilt object with last index 21 and returns the byte count, the
                // same as the formatter path.
                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 21);
            }
            else
            {
                // For an unchanged object the original bytes go out as they are, and
                // DirectCopyAll's result is the returned length.
                return ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}
