/*
 * Presents a UsrDoc backed by a serialized byte slice, laid out like UsrBaseDoc with indexes 0 to
 * 4. The strings id and type sit in cache segments, while the two DateTimes and the bool are read
 * and written through the helper each time. All of them share one child dirty tracker. Serialize
 * copies the original slice when nothing was set and no extra fixed bytes exist; otherwise it
 * rebuilds the five fields behind a 28-byte header.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model
{
    public class UsrDocObjectSegment<TTypeResolver> : global::Model.UsrDoc, ZeroFormatter.Segments.IZeroFormatterSegment where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Size per index, with 0 for the strings at 0 and 1, 12 for the DateTimes at 2 and 4, and
        /// 1 for the bool at 3.
        /// </summary>
        static readonly int[] __elementSizes = new int[]{0,0,12,1,12};
        readonly global::System.ArraySegment<byte> __originalBytes;
        readonly global::ZeroFormatter.DirtyTracker __tracker;
        readonly int __binaryLastIndex;
        readonly byte[] __extraFixedBytes;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;
    
        public UsrDocObjectSegment(global::ZeroFormatter.DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            var array = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // A child tracker makes property sets on this object mark it dirty, and that state
            // chooses between copying and rebuilding.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            // The last stored index follows the 4-byte size at the slice start. A value below 4
            // means some indexes are not in the stored bytes.
            this.__binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref array, originalBytes.Offset + 4);
            // Built with this class's last index 4. If non-null, Serialize rebuilds even for an
            // untouched object.
            this.__extraFixedBytes = global::ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 4, __elementSizes);
            // The string fields share the tracker through their cache segments, so replacing one
            // is recorded for Serialize.
            this._id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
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
                // Each read asks the helper, supplying the stored last index and extra bytes so it
                // can locate index 2.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                // Passing the tracker marks the object changed, steering the next Serialize away
                // from a direct copy.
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
    
        public override global::System.DateTime createdAt
        {
            get
            {
                // Index 4 is the last one, so buffers written with fewer fields lack it in their
                // own bytes.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
    
        public bool CanDirectCopy()
        {
            // A clean tracker means the stored slice can be written out unchanged.
            return !__tracker.IsDirty;
        }
    
        public global::System.ArraySegment<byte> GetBufferReference()
        {
            // Returns the stored slice itself, still backed by the original array.
            return __originalBytes;
        }
    
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // A set property or extra fixed bytes means the slice may be out of date, so every
            // index is written again.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var tryWriteOffset = offset;
                // 28 bytes of header: size, last index and five 4-byte offsets (8 + 5 × 4).
                offset += 28;
                // Each call writes one index and returns its length. A 6-byte id placed at 28 puts
                // type at 34.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, tryWriteOffset, offset, 0, ref _id);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, tryWriteOffset, offset, 1, ref _type);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, tryWriteOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, tryWriteOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, tryWriteOffset, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Writes the total size and last index 4 into the header, and returns the byte
                // count.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, tryWriteOffset, offset, 4);
            }
            else
            {
                // Untouched object: the original slice is copied in one block.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }


}
