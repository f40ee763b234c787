/*
 * Presents a CfgDoc whose six indexed fields are read from a serialized byte slice rather than
 * copied into fields up front. The constructor reads the stored last index and builds extra
 * fixed-size storage from it. It wraps each string field (id, type, dataId) in a cache segment
 * that shares one child dirty tracker. The DateTime, bool and int fields go through the helper's
 * fixed-property get and set on every access. Serialize copies the original slice as-is when the
 * tracker is clean and no extra bytes exist; otherwise it rebuilds the object index by index.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model
{
    public class CfgDocObjectSegment<TTypeResolver> : global::Model.CfgDoc, ZeroFormatter.Segments.IZeroFormatterSegment where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Byte size for each index, with 0 marking a variable-length value: strings at 0, 1 and 4,
        /// a 12-byte DateTime at 2, a 1-byte bool at 3 and a 4-byte int at 5. These positions must
        /// match the indexes the properties and Serialize use.
        /// </summary>
        static readonly int[] __elementSizes = new int[]{0,0,12,1,0,4};
        readonly global::System.ArraySegment<byte> __originalBytes;
        readonly global::ZeroFormatter.DirtyTracker __tracker;
        readonly int __binaryLastIndex;
        readonly byte[] __extraFixedBytes;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _dataId;
    
        public CfgDocObjectSegment(global::ZeroFormatter.DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            var array = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // A child tracker is taken so that setting any property on this object marks this
            // object's own tracker dirty, which CanDirectCopy and Serialize then test.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            // The first 4 bytes hold the total size, so the stored last index sits at offset + 4.
            // Data written with fewer fields carries a value smaller than this class's 5.
            this.__binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref array, originalBytes.Offset + 4);
            // Built from the stored last index, this class's last index 5 and the size table. A
            // non-null result forces Serialize to rebuild even when no property was set.
            this.__extraFixedBytes = global::ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 5, __elementSizes);
            // Each string field gets its own cache segment over the bytes the helper finds at that
            // index, sharing the tracker so a replacement is recorded.
            this._id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._dataId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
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
                // Fixed-size fields have no cached copy. Each read asks the helper, passing the
                // stored last index and the extra bytes so it can tell where index 2 is held.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                // Passing the tracker lets the helper record the change, which later sends
                // Serialize down the rebuild path.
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
    
        /// <summary>
        /// True while the tracker is clean, meaning the original bytes still stand for this object.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }
    
        /// <summary>
        /// Returns the original slice itself; ArraySegment wraps the same array, so no bytes are
        /// copied.
        /// </summary>
        public global::System.ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }
    
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuild when something was set or extra fixed bytes exist, since in either case the
            // stored slice may not hold the object's current six fields.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var tryWriteOffset = offset;
                // Reserves the header at tryWriteOffset: 4 bytes of size, 4 of last index and one
                // 4-byte offset for each index 0 to 5, so 8 + 6 × 4 = 32.
                offset += 32;
                // Fields are written in index order, and each call returns its byte count so
                // offset moves to the next free byte. For example, from offset 0 a 10-byte id
                // lands at 32 and type starts at 42.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, tryWriteOffset, offset, 0, ref _id);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, tryWriteOffset, offset, 1, ref _type);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, tryWriteOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, tryWriteOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, tryWriteOffset, offset, 4, ref _dataId);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, tryWriteOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Fills in the header at tryWriteOffset with last index 5; its result is what the
                // caller gets as the written length.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, tryWriteOffset, offset, 5);
            }
            else
            {
                // Clean object with no extra bytes: the stored slice is copied in one block.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }


}
