/*
 * Lets a UsrStageInfo be read and changed directly on its serialized bytes instead of being
 * decoded up front. The constructor reads the stored last member index from the header. It then
 * builds string cache segments for indexes 0 and 2 and an extra fixed-byte store, all sharing one
 * child dirty tracker. The fixed 4-byte members at indexes 1 and 3 go through ObjectSegmentHelper
 * on every get and set. Serialize either copies the original bytes or rebuilds the object member
 * by member.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.Atlas
{
    using System;

    public class UsrStageInfoObjectSegment<TTypeResolver> : global::Model.Atlas.UsrStageInfo, ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Encoded size for each member index: 0 marks the variable-length strings at 0 and 2, and
        /// 4 marks the fixed members at 1 and 3.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 0, 4, 0, 4 };
        readonly global::System.ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Last member index recorded in the buffer, taken from the int32 that follows the size
        /// field; it can differ from this type's last index, 3.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Built from the stored last index against this type's last index 3; whenever it is not
        /// null, Serialize skips the direct-copy path.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _usrGameAccountId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _usrStageId;

        public UsrStageInfoObjectSegment(DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            var bytes = originalBytes.Array;
            __originalBytes = originalBytes;
            // The parameter is replaced by a child tracker, so the cache segments and
            // fixed-property helpers below all record into the same __tracker.
            dirtyTracker = dirtyTracker.CreateChild();
            __tracker = dirtyTracker;
            // Must come before the next three steps, which all take __binaryLastIndex.
            __binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            __extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 3, __elementSizes);
            this._usrGameAccountId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._usrStageId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 2, __binaryLastIndex, __tracker));
        }



        public override string usrGameAccountId
        {
            get
            {
                return _usrGameAccountId.Value;
            }
            set
            {
                _usrGameAccountId.Value = value;
            }
        }

        public override global::Model.FleetType fleetType
        {
            get
            {
                // Read from the buffer or the extra fixed bytes on each get; no copy of the value
                // is kept in a field.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.FleetType>(__originalBytes, 1, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.FleetType>(__originalBytes, 1, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string usrStageId
        {
            get
            {
                return _usrStageId.Value;
            }
            set
            {
                _usrStageId.Value = value;
            }
        }

        public override int power
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// True while __tracker reports no change, meaning the original bytes still match the
        /// current values.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        public global::System.ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuild when members changed or extra fixed bytes exist; otherwise the untouched
            // bytes are copied as they are.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // Reserves the header: 8 bytes for size and last index plus 4 per member index
                // 0..3, so 8 + 4 * 4 = 24 bytes come before member data.
                offset += (8 + 4 * (3 + 1));
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _usrGameAccountId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.FleetType>(ref targetBytes, startOffset, offset, 1, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 2, ref _usrStageId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // WriteSize gets the start, the end and last index 3, and its result is returned
                // as the size of what this object wrote.
                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 3);
            }
            else
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }


    }


}
