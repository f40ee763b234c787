/*
 * Presents a MapPoint2MF stored in a byte buffer without copying it into fields: every get or set
 * of x and y calls ObjectSegmentHelper with the property index, the stored last index, the extra
 * fixed bytes and the tracker. The constructor takes a child of the caller's dirty tracker. It
 * also reads the stored last index, which, with schema last index 1 and __elementSizes, decides
 * whether extra fixed bytes are made. Serialize copies the original bytes while nothing is dirty
 * and no extra bytes exist, and otherwise rebuilds the layout property by property.
 */
using System;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model
{
    public class MapPoint2MFObjectSegment<TTypeResolver> : global::Model.MapPoint2MF, IZeroFormatterSegment
        where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// Byte width per property index: x and y are 4-byte ints. Positions must match the indexes
        /// used by the accessors, Serialize and MapPoint2MFFormatter.
        /// </summary>
        static readonly int[] __elementSizes = new[] { 4, 4 };

        readonly ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        readonly int __binaryLastIndex;
        readonly byte[] __extraFixedBytes;


        public MapPoint2MFObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var bytes = originalBytes.Array;

            __originalBytes = originalBytes;
            // Assigning the child to the parameter too leaves both names on the same tracker.
            __tracker = dirtyTracker = dirtyTracker.CreateChild();
            // Bytes 4–7 hold the last index the data was written with; every helper call receives
            // it alongside the property index.
            __binaryLastIndex = BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            __extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 1, __elementSizes);
        }
        public override int x
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 0, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 0, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }
        public override int y
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 1, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 1, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }
        /// <summary>
        /// Checks only the tracker, whereas Serialize also rebuilds when __extraFixedBytes is
        /// non-null.
        /// </summary>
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
            if ((__extraFixedBytes != null) || __tracker.IsDirty)
            {
                var startOffset = offset;
                // Rebuilt header: 8 + 4 × 2 = 16 bytes. Each property is then written at the
                // running offset and given startOffset and its index for its table slot.
                offset += (8 + 4 * (1 + 1));
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 0, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 1, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // The result is the byte count reported to the caller, measured from startOffset
                // to the final offset.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 1);
            }
            else
            {
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}
