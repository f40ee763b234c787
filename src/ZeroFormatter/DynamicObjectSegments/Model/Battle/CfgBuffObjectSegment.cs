/*
 * Presents a CfgBuff that is backed by a serialized byte range, without unpacking all of it up
 * front. The constructor reads the stored last index from the header, wraps each string member in
 * a CacheSegment over its own bytes, and deserializes the two stat members into plain fields.
 * Fixed-length members (the date, flags, numbers and the members at 16 and 17) are read and
 * written by index through ObjectSegmentHelper, against the original bytes and __extraFixedBytes.
 * All of these paths share one child DirtyTracker. Serialize uses that tracker to choose between
 * copying the original bytes whole and rebuilding the object member by member, in index order 0 to
 * 17.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;
using ZeroFormatter.Formatters;

namespace ZeroFormatter.DynamicObjectSegments.Model.Battle
{
    public class CfgBuffObjectSegment<TTypeResolver> : global::Model.Battle.CfgBuff, IZeroFormatterSegment
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Byte width for each member index from 0 to 17. A 0 marks a variable-length member: the
        /// six strings and the two stat objects. Each nonzero entry has to agree with the type used
        /// at that index: 12 for the DateTime at 2, 8 for the double at 7, 1 for each bool, and 4
        /// for the ints and for the members at 16 and 17.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 0, 4, 0, 8, 4, 0, 4, 0, 0, 1, 1, 0, 4, 4 };
        /// <summary>
        /// The serialized object this segment reads from. Its first int is the object's total byte
        /// size, and the int 4 bytes after that is the stored last index.
        /// </summary>
        readonly System.ArraySegment<byte> __originalBytes;
        readonly global::ZeroFormatter.DirtyTracker __tracker;
        /// <summary>
        /// Highest member index recorded in the original bytes, read once in the constructor. Every
        /// helper call receives it along with the index being asked for.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Built from the stored last index, the highest index 17 and __elementSizes. Whenever it
        /// is non-null, Serialize rebuilds the object instead of copying the original bytes.
        /// </summary>
        readonly byte[] __extraFixedBytes;
        /// <summary>
        /// Each string member keeps a CacheSegment over its slice of the original bytes. Getters
        /// and setters go through its Value, and Serialize passes it by ref.
        /// </summary>
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _dataId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _levelCurveId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _buffIcon;
        /// <summary>
        /// Unlike the strings, the two stat members are deserialized once, in the constructor, and
        /// are then held as ordinary references.
        /// </summary>
        global::Model.Character.CharStat _stat;
        global::Model.Character.CharElemStat _elemStat;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _cfgBattleActionId;

        /// <summary>
        /// originalBytes must start at a serialized CfgBuff header, because the last index is read
        /// 4 bytes past its Offset before any member is located. A child of the given tracker is
        /// created, stored, and passed to every member wrapper and helper call. The strings sit at
        /// indexes 0, 1, 4, 6, 9 and 15, and the stat objects at 11 and 12. Fixed-length indexes
        /// are not touched here; the properties read them on demand.
        /// </summary>
        public CfgBuffObjectSegment(global::ZeroFormatter.DirtyTracker dirtyTracker, System.ArraySegment<byte> originalBytes)
        {
            // A local copy of the array reference is needed because BinaryUtil.ReadInt32 takes the
            // array by ref, and a property value cannot be passed that way.
            var bytes = originalBytes.Array;
            this.__originalBytes = originalBytes;
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            this.__binaryLastIndex = BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            this.__extraFixedBytes = global::ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(this.__binaryLastIndex, 17, __elementSizes);
            _id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(this.__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            _type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(this.__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            _dataId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(this.__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            _levelCurveId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(this.__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
            _buffIcon = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(this.__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
            // The stats are materialized here at construction, so the getters below simply return
            // the field.
            _stat = global::ZeroFormatter.Segments.ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.Character.CharStat>(originalBytes, 11, __binaryLastIndex, __tracker);
            _elemStat = global::ZeroFormatter.Segments.ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.Character.CharElemStat>(originalBytes, 12, __binaryLastIndex, __tracker);
            _cfgBattleActionId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(this.__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 15, __binaryLastIndex, __tracker));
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

        public override System.DateTime updatedAt
        {
            get
            {
                // The type argument must agree with __elementSizes[2], which is 12. Changing the
                // property type means changing that table entry too.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                // The write goes through the same helper with the tracker. No field of this class
                // holds the new value.
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override bool deleted
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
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
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string levelCurveId
        {
            get
            {
                return _levelCurveId.Value;
            }

            set
            {
                _levelCurveId.Value = value;
            }
        }

        public override double duration
        {
            get
            {
                // __elementSizes[7] is 8, which matches the double read here.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override int round
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string buffIcon
        {
            get
            {
                return _buffIcon.Value;
            }

            set
            {
                _buffIcon.Value = value;
            }
        }

        public override int maxStack
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::Model.Character.CharStat stat
        {
            get
            {
                return _stat;
            }

            set
            {
                // Marking the tracker dirty before storing is what makes CanDirectCopy false and
                // forces Serialize to rebuild. Without it, whenever __extraFixedBytes is null,
                // Serialize would copy the original bytes and the replaced stat would be lost.
                __tracker.Dirty();
                _stat = value;
            }
        }

        public override global::Model.Character.CharElemStat elemStat
        {
            get
            {
                return _elemStat;
            }

            set
            {
                // Same rule as for stat: unless the tracker is marked, Serialize can copy the old
                // elemStat bytes instead of this value.
                __tracker.Dirty();
                _elemStat = value;
            }
        }

        public override bool isBuff
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override bool isPassive
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string cfgBattleActionId
        {
            get
            {
                return _cfgBattleActionId.Value;
            }

            set
            {
                _cfgBattleActionId.Value = value;
            }
        }

        public override global::Model.BattleTrigger trigger
        {
            get
            {
                // Index 16 is listed with a width of 4 in __elementSizes. If the size of
                // BattleTrigger changes, that entry has to change with it.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.BattleTrigger>(__originalBytes, 16, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.BattleTrigger>(__originalBytes, 16, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::Model.StatusEffect status
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.StatusEffect>(__originalBytes, 17, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.StatusEffect>(__originalBytes, 17, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Consults only the tracker. Serialize, by contrast, also rebuilds when __extraFixedBytes
        /// is non-null.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// Returns the original segment itself, which shares its array with whoever built this
        /// object; nothing is copied.
        /// </summary>
        public ArraySegment<byte> GetBufferReference()
        {
            return this.__originalBytes;
        }

        /// <summary>
        /// Returns the number of bytes written from offset on. targetBytes is passed by ref so the
        /// helpers can replace it with a larger array. An unchanged object with no extra fixed
        /// bytes is copied whole; otherwise every index from 0 to 17 is written in order after a
        /// reserved header.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            if (this.__extraFixedBytes != null || this.__tracker.IsDirty)
            {
                var startOffset = offset;
                // Reserves the header. 80 is 8 bytes for the two leading ints (size and last
                // index) plus 4 bytes for each of the 18 indexes 0 to 17; member bodies start
                // right after it.
                offset += 80;
                // Each call gets startOffset to locate the header and offset for where its own
                // bytes go, and returns how many bytes it wrote, so the calls chain in sequence.
                // String members come from their CacheSegment; fixed-length members come from the
                // original bytes and __extraFixedBytes.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 4, ref _dataId);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 6, ref _levelCurveId);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 7, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 8, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 9, ref _buffIcon);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 10, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // The stat objects are written from the fields, so a value set through the
                // property is what reaches the output.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.Character.CharStat>(ref targetBytes, startOffset, offset, 11, _stat);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.Character.CharElemStat>(ref targetBytes, startOffset, offset, 12, _elemStat);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 13, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 14, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 15, ref _cfgBattleActionId);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.BattleTrigger>(ref targetBytes, startOffset, offset, 16, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.StatusEffect>(ref targetBytes, startOffset, offset, 17, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // WriteSize receives the start offset, the end offset and 17 as the last index.
                // Its return value becomes this method's byte count.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 17);
            }
            else
            {
                // Nothing changed and there are no extra fixed bytes, so the original bytes are
                // copied as they are.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}
