/*
 * Exposes a serialized Character as a live Character backed by its original bytes. The name, skill
 * list and element-stat dictionary (indexes 0, 3 and 4) are cache segments over their slices.
 * Level (index 1) is fetched and stored through ObjectSegmentHelper on each access, while stat
 * (index 2) is deserialized once in the constructor and kept as an object. Serialize copies the
 * bytes whole when nothing is dirty and no extra fixed bytes exist; otherwise it rebuilds all five
 * members in index order.
 */
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using System.Collections.Generic;
using System;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Character
{
    public class CharacterObjectSegment<TTypeResolver> : global::Model.Character.Character, ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        readonly ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        readonly int __binaryLastIndex;
        readonly byte[] __extraFixedBytes;

        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _name;
        /// <summary>
        /// Unlike the other members, stat is held as a decoded object rather than a cache segment,
        /// so its setter marks the tracker itself.
        /// </summary>
        global::Model.Character.CharStat _stat;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<string>> _gameSkillList;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.ElemType, global::Model.Character.CharElemStat>> _elemStatDict;

        
        // original bytes creator

        public CharacterObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var __array = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // All members share this child tracker, and both Serialize and CanDirectCopy read it.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            this.__binaryLastIndex = BinaryUtil.ReadInt32(ref __array, originalBytes.Offset + 4);
            // 4 is this type's last index; together with __elementSizes it sizes the storage for
            // fixed slots such as level.
            this.__extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 4, __elementSizes);
            

            this._name = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            
            
            
            
            // Decoded eagerly instead of being wrapped; index 1 is skipped here because level is a
            // fixed slot that its property reads on demand.
            this._stat = ZeroFormatter.Segments.ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.Character.CharStat>(originalBytes, 2, __binaryLastIndex, __tracker);
            
            this._gameSkillList = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<string>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 3, __binaryLastIndex, __tracker));
            this._elemStatDict = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.ElemType, global::Model.Character.CharElemStat>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
        }
        
        public override string name
        {
            get
            {
                return _name.Value;
            }
            set
            {
                this._name.Value = value;
            }
        }

        public override int level
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 1, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 1, __binaryLastIndex, __extraFixedBytes, value, __tracker);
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
                // Marks dirty before storing, so the next Serialize rebuilds and writes the new
                // stat; without this call the change would be lost whenever nothing else had been
                // edited, because the original bytes would be copied.
                this.__tracker.Dirty();
                this._stat = value;
            }
        }

        public override global::System.Collections.Generic.List<string> gameSkillList
        {
            get
            {
                return _gameSkillList.Value;
            }
            set
            {
                this._gameSkillList.Value = value;
            }
        }

        public override global::System.Collections.Generic.Dictionary<global::Model.ElemType, global::Model.Character.CharElemStat> elemStatDict
        {
            get
            {
                return _elemStatDict.Value;
            }
            set
            {
                this._elemStatDict.Value = value;
            }
        }

        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        public ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // 28 = 4-byte size + 4-byte last index + 5 offset slots of 4 bytes.
                offset += 28;
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 0, ref this._name);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 1, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // stat is written from the held object through SerializeSegment, not from the
                // original buffer.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.Character.CharStat>(ref targetBytes, startOffset, offset, 2, this._stat);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 3, ref this._gameSkillList);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 4, ref this._elemStatDict);
                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 4);
            }
            else
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }

        /// <summary>
        /// Widths for indexes 0 to 4: only level has a fixed width (4 bytes), and 0 marks the
        /// variable-length members.
        /// </summary>
        private static readonly int[] __elementSizes = new int[] { 0, 4, 0, 0, 0 };
    }

}
