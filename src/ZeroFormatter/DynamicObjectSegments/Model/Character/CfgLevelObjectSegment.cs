/*
 * Presents a serialized CfgLevel record as a live CfgLevel object backed by its original byte
 * buffer. The constructor reads the header's last-index field and wraps the variable-length
 * members (indexes 0, 1, 4 and 11) in cache segments. The fixed-length members (indexes 2, 3 and 5
 * to 10) get no field and are fetched and stored through ObjectSegmentHelper by index on each
 * access. All members share one child dirty tracker. Serialize checks that tracker to choose
 * between copying the original bytes whole and rebuilding the layout member by member in index
 * order.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Character
{
        /// <summary>
        /// Subclasses CfgLevel and overrides twelve of its properties, so callers can use it like a
        /// plain CfgLevel; TTypeResolver is handed to every helper call that reads or writes a
        /// member.
        /// </summary>
        public class CfgLevelObjectSegment<TTypeResolver> : global::Model.Character.CfgLevel, ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// The wrapped object, header included: its first four bytes hold the total size and the
        /// next four hold the last member index.
        /// </summary>
        readonly ArraySegment<byte> __originalBytes;
        /// <summary>
        /// Child of the tracker passed to the constructor, and the same instance is given to every
        /// cache segment, so edits are recorded in one place that CanDirectCopy and Serialize read.
        /// </summary>
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Highest member index present in the stored bytes, which can differ from this class's own
        /// last index of 11; it is passed to every helper call alongside the index being accessed.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Built from __elementSizes in the constructor; a non-null value is enough to make
        /// Serialize rebuild instead of copying the buffer.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        /// <summary>
        /// Variable-length members are kept as cache segments over their slice of the buffer; the
        /// index each is built with must match the one used in Serialize.
        /// </summary>
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _dataId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.ItemType,int>> _equipSlotCount;

        
        // original bytes creator

        public CfgLevelObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            // Copied into a local because BinaryUtil.ReadInt32 takes the array by ref, and a
            // property cannot be passed by ref.
            var __array = originalBytes.Array;
            this.__originalBytes = originalBytes;
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            // The size sits at offset 0 of the segment and the last index at offset 4, hence the +
            // 4.
            this.__binaryLastIndex = BinaryUtil.ReadInt32(ref __array, originalBytes.Offset + 4);
            // 11 is this type's last member index, and __elementSizes gives each member's width,
            // from which the helper sizes __extraFixedBytes.
            this.__extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 11, __elementSizes);
            

            // GetSegment locates the slice for index 0 through the header; indexes 2 and 3 are
            // skipped because they are fixed-length slots with no cached field.
            this._id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            
            this._dataId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            
            this._equipSlotCount = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.ItemType, int>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 11, __binaryLastIndex, __tracker));
        }
        
        public override string id
        {
            get
            {
                return _id.Value;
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
                return _type.Value;
            }
            set
            {
                this._type.Value = value;
            }
        }

        /// <summary>
        /// Index 2 has no cached field, so every get and set goes to ObjectSegmentHelper;
        /// __elementSizes gives this DateTime slot 12 bytes.
        /// </summary>
        public override global::System.DateTime updatedAt
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override bool deleted
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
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
                this._dataId.Value = value;
            }
        }

        /// <summary>
        /// Indexes 5 through 10 are 4-byte int slots; each index here must stay equal to the one in
        /// Serialize and to its position in __elementSizes.
        /// </summary>
        public override int ver
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override int level
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override int expToNextLevel
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override int hp
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override int skillPts
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override int equipPts
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.Collections.Generic.Dictionary<global::Model.ItemType, int> equipSlotCount
        {
            get
            {
                return _equipSlotCount.Value;
            }
            set
            {
                this._equipSlotCount.Value = value;
            }
        }

        /// <summary>
        /// True only while the shared tracker is clean; unlike Serialize, this does not look at
        /// __extraFixedBytes.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// Returns the wrapped segment; ArraySegment is a struct holding the array reference, so
        /// the caller sees the same underlying array.
        /// </summary>
        public ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        /// <summary>
        /// Returns the number of bytes written at offset; because targetBytes is by ref, the array
        /// the caller holds afterwards may be a different one.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuilds whenever extra fixed bytes exist or anything is dirty; otherwise the
            // original bytes are copied unchanged.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // Reserves the header: 4 bytes for size, 4 for last index and one 4-byte offset
                // slot for each of indexes 0 to 11, so 8 + 12 × 4 = 56.
                offset += 56;
                // Each call writes one member at offset and uses startOffset to fill that index's
                // header slot, then returns the bytes it used; the calls must run in ascending
                // index order because each one appends after the previous.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 0, ref this._id);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 1, ref this._type);
                // Fixed members have no cached field, so the helper receives the buffer,
                // __extraFixedBytes and __binaryLastIndex to find the current value for index 2.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 4, ref this._dataId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 6, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 7, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 8, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 9, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 10, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 11, ref this._equipSlotCount);
                // Completes the header for last index 11 and yields the length written from
                // startOffset to offset.
                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 11);
            }
            else
            {
                // No edits and no extra fixed bytes, so the original bytes are copied to
                // targetBytes in one step.
                return ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }

        /// <summary>
        /// Byte width for each index from 0 to 11; 0 marks the variable-length strings and
        /// dictionary, and the other entries match the fixed slots used by the getters.
        /// </summary>
        private static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 0, 4, 4, 4, 4, 4, 4, 0 };
    }
}
