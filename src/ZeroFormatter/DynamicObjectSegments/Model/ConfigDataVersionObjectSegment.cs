/*
 * Presents a ConfigDataVersion backed by a serialized byte slice. The constructor reads the stored
 * last index and prepares extra fixed-size storage. It wraps id, type and the timeStamps
 * dictionary in cache segments that share one child dirty tracker. updatedAt, deleted and ver are
 * read and written through the helper's fixed-property calls each time. Serialize copies the
 * stored slice unchanged when the tracker is clean and no extra bytes exist; otherwise it rewrites
 * all six indexes in order behind a fresh header.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model
{
    public class ConfigDataVersionObjectSegment<TTypeResolver> : global::Model.ConfigDataVersion, ZeroFormatter.Segments.IZeroFormatterSegment where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Per-index byte sizes, with 0 for variable-length values: strings at 0 and 1, a 12-byte
        /// DateTime at 2, a 1-byte bool at 3, a 4-byte int at 4 and the dictionary at 5. The
        /// positions must match the formatter's write order.
        /// </summary>
        static readonly int[] __elementSizes = new int[]{0,0,12,1,4,0};
        readonly global::System.ArraySegment<byte> __originalBytes;
        readonly global::ZeroFormatter.DirtyTracker __tracker;
        readonly int __binaryLastIndex;
        readonly byte[] __extraFixedBytes;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::System.DateTime>> _timeStamps;
    
        public ConfigDataVersionObjectSegment(global::ZeroFormatter.DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            var array = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // Taking a child tracker means property sets on this object mark this object's tracker
            // dirty, and that state decides between copying and rebuilding.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            // The last stored index follows the 4-byte size at the start of the slice. A buffer
            // written with fewer fields holds a smaller value than 5.
            this.__binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref array, originalBytes.Offset + 4);
            // Derived from the stored last index, the class's last index 5 and the size table.
            // When non-null, Serialize always takes the rebuild path.
            this.__extraFixedBytes = global::ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 5, __elementSizes);
            this._id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            // The dictionary is handled like the strings: a cache segment over the bytes at index
            // 5, sharing the tracker so replacing it is recorded.
            this._timeStamps = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::System.DateTime>>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 5, __binaryLastIndex, __tracker));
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
                // No cached copy exists for fixed-size fields. The helper is asked on every read
                // with the stored last index and extra bytes so it can locate index 2.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                // The tracker goes with the write so the change makes the next Serialize rebuild
                // instead of copying.
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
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
    
        public override int ver
        {
            get
            {
                // ver sits at index 4 here, unlike CfgDoc where it is at 5.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
    
        public override global::System.Collections.Generic.Dictionary<string, global::System.DateTime> timeStamps
        {
            get
            {
                return _timeStamps.Value;
            }
            set
            {
                _timeStamps.Value = value;
            }
        }
    
        /// <summary>
        /// Clean tracker means the stored bytes still represent this object exactly.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }
    
        public global::System.ArraySegment<byte> GetBufferReference()
        {
            // Returns the stored slice itself, which still refers to the original array.
            return __originalBytes;
        }
    
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // A set property or extra fixed bytes means the stored slice may not reflect the
            // current fields, so the object is written out again.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var tryWriteOffset = offset;
                // Header space of 8 + 6 × 4 = 32 bytes: size, last index and one offset per index
                // 0 to 5, filled in later from tryWriteOffset.
                offset += 32;
                // Each call writes one index and returns its length, so offset always points past
                // everything written so far. With a 5-byte id starting at 32, type begins at 37.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, tryWriteOffset, offset, 0, ref _id);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, tryWriteOffset, offset, 1, ref _type);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, tryWriteOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, tryWriteOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, tryWriteOffset, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::System.DateTime>>(ref targetBytes, tryWriteOffset, offset, 5, ref _timeStamps);
                // Writes the total size and last index 5 into the header, and returns the byte
                // count.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, tryWriteOffset, offset, 5);
            }
            else
            {
                // Nothing changed: the stored slice is copied as one block.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }


}
