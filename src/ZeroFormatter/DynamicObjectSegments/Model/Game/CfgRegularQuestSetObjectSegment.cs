/*
 * Gives lazy binary views and serialization for two configuration records, using ZeroFormatter's
 * indexed object layout. The segment class wraps a byte slice whose header holds the total size,
 * the last field index and a table of offsets, one per index. String and list fields are decoded
 * on demand through cache segments, while fixed-length fields are read from and written to the
 * buffer directly. A child dirty tracker records changes, and Serialize either copies the original
 * bytes unchanged or rebuilds every field in index order. The formatter writes plain
 * CfgRewardBundle objects into the same layout with 20 fields, writes -1 for null, and on read
 * wraps the bytes in a segment instead of decoding them at once.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ZeroFormatter;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;
using ZeroFormatter.Formatters;
using Model;
using Model.Game;
namespace ZeroFormatter.DynamicObjectSegments.Model.Game
{
    /// <summary>
    /// Stands in for a CfgRegularQuestSet whose values stay in the serialized bytes until read.
    /// Each property maps to a fixed field index from 0 to 14. The same index must appear in the
    /// getter, the setter and Serialize, or fields would be read from and written to the wrong
    /// slot.
    /// </summary>
    public class CfgRegularQuestSetObjectSegment<TTypeResolver> : global::Model.Game.CfgRegularQuestSet, ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// The slice this object was deserialized from. It starts at the object's 4-byte size
        /// header, which GetBufferReference and the direct-copy path depend on.
        /// </summary>
        readonly global::System.ArraySegment<byte> __originalBytes;
        /// <summary>
        /// Child of the tracker passed in, so a change to any field also marks the parents dirty
        /// and forces a rebuild on the next serialization.
        /// </summary>
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Highest field index present in the stored bytes, read from the header. Fields with a
        /// higher index are not in the original data.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Storage from ObjectSegmentHelper for fixed-length fields the stored bytes may not cover.
        /// When it is non-null, Serialize always rebuilds the data rather than copying it.
        /// </summary>
        readonly byte[] __extraFixedBytes;
        /// <summary>
        /// Each cache segment holds its field's raw slice and decodes it only when Value is first
        /// read; assigning Value replaces the cached value and marks the tracker dirty.
        /// </summary>
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _dataId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _name;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<string>> _questIds;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<float>> _chances;

        /// <summary>
        /// Byte size of each fixed-length field by index, with 0 for variable-length fields. For
        /// example, index 2 (updatedAt) takes 12 bytes, index 3 (deleted) takes 1 and the int and
        /// enum fields take 4.
        /// </summary>
        static readonly int[] __elementSizes = new[]{0, 0, 12, 1, 0, 4, 0, 4, 0, 4, 4, 0, 4, 4, 4};

        public CfgRegularQuestSetObjectSegment(DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            var originalBytesArray = originalBytes.Array;
            __originalBytes = originalBytes;
            // The child tracker must be created before the cache segments below, since they all
            // share it.
            dirtyTracker = dirtyTracker.CreateChild();
            __tracker = dirtyTracker;

            // The header is read at Offset + 4 because the first 4 bytes hold the total byte size
            // and the next 4 hold the last index.
            __binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref originalBytesArray, originalBytes.Offset + 4);
            // 14 is this type's own last index. The helper compares it with the stored last index
            // to decide whether extra fixed bytes are needed.
            __extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 14, __elementSizes);
            // Each GetSegment call uses the same index that Serialize passes for that field, so a
            // field reads back from where it was written.
            _id = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            _type = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            _dataId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            _name = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
            _questIds = new CacheSegment<TTypeResolver, global::System.Collections.Generic.List<string>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
            _chances = new CacheSegment<TTypeResolver, global::System.Collections.Generic.List<float>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 11, __binaryLastIndex, __tracker));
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
        /// Fixed-length properties are never cached. Each get decodes from the buffer (or the extra
        /// bytes) on every call, and each set writes through the helper with the tracker.
        /// </summary>
        public override global::System.DateTime updatedAt
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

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

        public override global::Model.QuestSetType setType
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.QuestSetType>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.QuestSetType>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// The returned list is the cached instance, so changes made to it in place are kept in the
        /// cache without going through this setter.
        /// </summary>
        public override global::System.Collections.Generic.List<string> questIds
        {
            get
            {
                return _questIds.Value;
            }
            set
            {
                _questIds.Value = value;
            }
        }

        public override int maxQuests
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::Model.QuestType questType
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.QuestType>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.QuestType>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.Collections.Generic.List<float> chances
        {
            get
            {
                return _chances.Value;
            }
            set
            {
                _chances.Value = value;
            }
        }

        public override int period
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override int gemToReset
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

        public override int level
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Tells callers the stored bytes still match the object, so they can be copied as they
        /// are.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// Returns the original slice rather than a copy; writing into it changes this object's
        /// data.
        /// </summary>
        public global::System.ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        /// <summary>
        /// Returns the number of bytes written starting at offset, size header included.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuilds when any field changed or the stored data lacks fields up to index 14;
            // otherwise the original bytes are still valid.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var baseOffset = offset;
                // Reserves the header: a 4-byte size, a 4-byte last index and 15 four-byte offsets
                // for indices 0 to 14, which is 8 + 60 = 68 bytes. Field data follows from there.
                offset += 68;
                // Each helper writes its field's start offset into the header slot for its index,
                // counted from baseOffset, and returns the bytes it appended. A cache segment that
                // was never read can copy its raw slice.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, baseOffset, offset, 0, ref _id);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, baseOffset, offset, 1, ref _type);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, baseOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, baseOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, baseOffset, offset, 4, ref _dataId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, baseOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, baseOffset, offset, 6, ref _name);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.QuestSetType>(ref targetBytes, baseOffset, offset, 7, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.List<string>>(ref targetBytes, baseOffset, offset, 8, ref _questIds);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, baseOffset, offset, 9, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.QuestType>(ref targetBytes, baseOffset, offset, 10, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.List<float>>(ref targetBytes, baseOffset, offset, 11, ref _chances);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, baseOffset, offset, 12, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, baseOffset, offset, 13, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, baseOffset, offset, 14, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Writes the total size (offset - baseOffset) and last index 14 into the header
                // and returns that size.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, baseOffset, offset, 14);
            }
            else
            {
                // Unchanged data is copied byte for byte, with no decoding.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }

    /// <summary>
    /// Serializes CfgRewardBundle with 20 field indices, 0 to 19. Deserialize returns a lazy
    /// segment over the buffer, not a fully built object.
    /// </summary>
    public class CfgRewardBundleFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Game.CfgRewardBundle>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public CfgRewardBundleFormatter()
        {
        }

        /// <summary>
        /// Null marks the encoded length as variable, since it depends on the strings and lists.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Game.CfgRewardBundle value)
        {
            // A value that is already a segment serializes itself, which lets unchanged data be
            // copied without re-encoding.
            var sequenceSegment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (sequenceSegment != null)
            {
                return sequenceSegment.Serialize(ref bytes, offset);
            }
            else if (value == null)
            {
                // A size of -1 marks null. Deserialize checks for it and reports 4 bytes used.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var baseOffset = offset;
            // Header size: 8 bytes for size and last index plus 20 four-byte offsets for indices 0
            // to 19, 8 + 80 = 88.
            offset += 88;
            // Each field is encoded by the formatter the resolver gives for its type, and its
            // start offset goes into header slot 0 to 19 in this order; the matching segment must
            // use the same indices.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, baseOffset, offset, 0, value.id);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, baseOffset, offset, 1, value.type);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, baseOffset, offset, 2, value.updatedAt);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, baseOffset, offset, 3, value.deleted);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, baseOffset, offset, 4, value.dataId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, baseOffset, offset, 5, value.ver);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.List<string>>(ref bytes, baseOffset, offset, 6, value.consumableList);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.List<string>>(ref bytes, baseOffset, offset, 7, value.itemList);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, baseOffset, offset, 8, value.money);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, baseOffset, offset, 9, value.resource1);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, baseOffset, offset, 10, value.resource2);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, baseOffset, offset, 11, value.resource3);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, baseOffset, offset, 12, value.gemCount);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, baseOffset, offset, 13, value.exp);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, baseOffset, offset, 14, value.fame);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, baseOffset, offset, 15, value.vipPoint);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.List<float>>(ref bytes, baseOffset, offset, 16, value.consumableChances);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.List<float>>(ref bytes, baseOffset, offset, 17, value.itemChances);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.List<string>>(ref bytes, baseOffset, offset, 18, value.modifierList);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.List<float>>(ref bytes, baseOffset, offset, 19, value.modifierChances);
            // Fills in the total size and last index 19, and returns the size.
            return ObjectSegmentHelper.WriteSize(ref bytes, baseOffset, offset, 19);
        }

        public override global::Model.Game.CfgRewardBundle Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // The first 4 bytes hold the object's total size, or -1 for null.
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            // The ArraySegment covers byteSize bytes of the same array without copying, so the
            // segment reads and writes the caller's buffer and reports changes through the tracker
            // passed in.
            return new CfgRewardBundleObjectSegment<TTypeResolver>(tracker, new global::System.ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

}
