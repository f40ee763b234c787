/*
 * Presents a UsrBaseDoc backed by a serialized byte slice. id and type are held in cache segments,
 * and updatedAt, deleted and createdAt go through the helper's fixed-property calls on each
 * access. All of them share one child dirty tracker. Serialize copies the stored slice unchanged
 * when the tracker is clean and no extra fixed bytes exist; otherwise it rewrites indexes 0 to 4
 * behind a new 28-byte header.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model
{
    public class UsrBaseDocObjectSegment<TTypeResolver> : global::Model.UsrBaseDoc, ZeroFormatter.Segments.IZeroFormatterSegment where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Byte sizes by index, with 0 for variable-length strings at 0 and 1. The 12s are the
        /// DateTimes at 2 and 4, and the 1 is the bool at 3.
        /// </summary>
        static readonly int[] __elementSizes = new int[]{0,0,12,1,12};
        readonly global::System.ArraySegment<byte> __originalBytes;
        readonly global::ZeroFormatter.DirtyTracker __tracker;
        readonly int __binaryLastIndex;
        readonly byte[] __extraFixedBytes;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;
    
        public UsrBaseDocObjectSegment(global::ZeroFormatter.DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            var array = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // A child tracker lets this object's own sets mark it dirty, which is what Serialize
            // and CanDirectCopy look at.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            // The stored last index sits after the 4-byte total size. Fewer stored fields give a
            // value below this class's 4.
            this.__binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref array, originalBytes.Offset + 4);
            // Uses last index 4 for this class. A non-null result forces the rebuild path in
            // Serialize even when nothing was set.
            this.__extraFixedBytes = global::ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 4, __elementSizes);
            // Each string gets a cache segment over the bytes the helper finds at its index,
            // sharing the tracker so replacements are recorded.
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
                // Fixed-size reads go through the helper every time, with the stored last index
                // and extra bytes so it can find where index 2 is kept.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                // The tracker passed here records the change, so Serialize will rebuild rather
                // than copy.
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
                // createdAt is the highest index, 4, so a buffer with a smaller stored last index
                // lacks it in its own bytes.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
    
        public bool CanDirectCopy()
        {
            // True while nothing has marked the tracker dirty.
            return !__tracker.IsDirty;
        }
    
        public global::System.ArraySegment<byte> GetBufferReference()
        {
            // Hands out the stored slice without copying its bytes.
            return __originalBytes;
        }
    
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuild when a property was set or extra fixed bytes exist, since the stored slice
            // may then not match the current fields.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var tryWriteOffset = offset;
                // 28 header bytes: size, last index and one offset per index 0 to 4 (8 + 5 × 4).
                offset += 28;
                // Written in index order, with each call returning its length to advance offset.
                // An 8-byte id written at 28 leaves type starting at 36.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, tryWriteOffset, offset, 0, ref _id);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, tryWriteOffset, offset, 1, ref _type);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, tryWriteOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, tryWriteOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, tryWriteOffset, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Fills the header with last index 4 and the total size, and returns the byte
                // count.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, tryWriteOffset, offset, 4);
            }
            else
            {
                // Nothing changed: copy the stored slice as one block.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }


}
