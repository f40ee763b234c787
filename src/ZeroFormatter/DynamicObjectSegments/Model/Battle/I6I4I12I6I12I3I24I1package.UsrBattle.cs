/*
 * Gives a lazy view of Model.Battle.UsrBattle stored as object bytes, covering only indices 0
 * through 4: id, type, updatedAt, deleted and createdAt. Strings go through CacheSegment fields,
 * and the three fixed-size properties are read from and written to the buffer on each access, with
 * setters going through a child DirtyTracker. Serialize copies the original bytes when the tracker
 * is clean and no extra fixed bytes exist, and otherwise rebuilds the header and these five
 * properties.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.Battle
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Text;
    using global::ZeroFormatter;
    using global::ZeroFormatter.Formatters;
    using global::ZeroFormatter.Internal;
    using global::ZeroFormatter.Segments;

    public class UsrBattleObjectSegment<TTypeResolver> : global::Model.Battle.UsrBattle, IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Byte width per index. 0 marks the two strings, 12 marks each DateTime and 1 marks
        /// deleted. CreateExtraFixedBytes uses these widths with the last index 4.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 12 };
        readonly ArraySegment<byte> __originalBytes;
        readonly global::ZeroFormatter.DirtyTracker __tracker;
        /// <summary>
        /// Last index recorded in the stored bytes, which can differ from the 4 used by this class.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Holds fixed-size values for indices the stored bytes lack, or null when there are none.
        /// When it is not null, Serialize rebuilds instead of copying.
        /// </summary>
        readonly byte[] __extraFixedBytes;
        CacheSegment<TTypeResolver, string> _id;
        CacheSegment<TTypeResolver, string> _type;

        public UsrBattleObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var data = originalBytes.Array;
            this.__originalBytes = originalBytes;
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild(); // chain parent
            // The last index is the second int32 of the header, right after the byte size.
            this.__binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref data, originalBytes.Offset + 4);
    
            this.__extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 4, __elementSizes);
        
            // Only the strings get caches. The fixed-size properties read the buffer directly on
            // each access.
            this._id = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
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
        public override DateTime updatedAt
        {
            get
            {
                // Reads the value at index 2 from the buffer, or from __extraFixedBytes when the
                // stored last index is below 2. The setter writes to the same place and goes
                // through the tracker.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, DateTime>(this.__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, DateTime>(this.__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override bool deleted
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(this.__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(this.__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override DateTime createdAt
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, DateTime>(this.__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, DateTime>(this.__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public bool CanDirectCopy()
        {
            // True while no setter has marked the tracker. Serialize also checks
            // __extraFixedBytes.
            return !__tracker.IsDirty;
        }

        public ArraySegment<byte> GetBufferReference()
        {
            // Returns the shared original span itself, not a copy.
            return this.__originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuild when any property was set or extra fixed bytes exist, because then the
            // original span no longer matches this object's values.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // 28 = 4 bytes of size + 4 bytes of last index + 5 four-byte slots for indices 0
                // to 4.
                offset += 28;
                // The strings are re-encoded from their caches and the fixed properties are copied
                // from the buffer or the extra bytes, in index order 0 through 4.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, this.__originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, this.__originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, DateTime>(ref targetBytes, startOffset, offset, 4, __binaryLastIndex, this.__originalBytes, __extraFixedBytes, __tracker);
                // Finishes the header with last index 4 and returns the byte count from
                // startOffset.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 4);
            }
            else
            {
                // If nothing has changed, the original span, header included, is copied unchanged
                // to targetBytes.
                return ObjectSegmentHelper.DirectCopyAll(this.__originalBytes, ref targetBytes, offset);
            }
        }
    }
}
