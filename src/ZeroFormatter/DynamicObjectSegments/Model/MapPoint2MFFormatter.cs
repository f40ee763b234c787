/*
 * Converts MapPoint2MF to and from the object layout: a total size, a last index, an offset table,
 * then x and y as ints. Serialize hands values that are already segments back to themselves.
 * Deserialize decodes no property; it only returns a MapPoint2MFObjectSegment over the same
 * buffer.
 */
using System;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model
{
    public class MapPoint2MFFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.MapPoint2MF>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            // Null marks the encoding as variable-length: a null value takes 4 bytes and an object
            // more.
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.MapPoint2MF value)
        {
            var segment = value as IZeroFormatterSegment;
            if (segment != null) return segment.Serialize(ref bytes, offset);
            // Casting to object compares references directly and bypasses any == operator the
            // model type declares; null is stored as size -1 in 4 bytes.
            if ((object)value == null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            var startOffset = offset;
            // Header is 8 bytes plus 4 per slot, with last index 1 giving 2 slots: 16 bytes. Two
            // 4-byte ints then make 24 bytes in all.
            offset += (8 + 4 * (1 + 1));
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 0, value.x);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 1, value.y);
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 1);
        }
        public override global::Model.MapPoint2MF Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            // ArraySegment does not copy, so the returned object keeps reading the caller's array.
            return new MapPoint2MFObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}
