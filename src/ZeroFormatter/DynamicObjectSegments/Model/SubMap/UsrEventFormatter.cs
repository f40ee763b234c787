/*
 * Converts UsrEvent objects to a binary layout with fields at indexes 0 through 8. When reading,
 * it hands the bytes to UsrEventObjectSegment without decoding them. Serialize passes segments
 * through to their own Serialize, writes null as -1, and otherwise writes a header followed by
 * each field in index order.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.SubMap
{
    public class UsrEventFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.SubMap.UsrEvent>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {

        public UsrEventFormatter()
        {
        }

        public override global::System.Nullable<int> GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.SubMap.UsrEvent value)
        {
            var segment = value as IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }
            if (value == null)
            {
                // -1 in the size slot marks null; the four bytes of that int are the whole
                // encoding.
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            int startOffset = offset;
            // 44 = 4 (size) + 4 (last index) + 9 × 4, one header slot for each index 0 through 8.
            offset += 44;

            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 4, value.createdAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.SubMapEvent>(ref bytes, startOffset, offset, 5, value.eventType);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 6, value.executeAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 7, value.serverId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 8, value.planetId);

            // 8, the last index, goes into the header together with the total size.
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 8);
        }

        public override global::Model.SubMap.UsrEvent Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            // The segment views the caller's array from offset for byteSize bytes without copying
            // it, so that array must stay unchanged while the object is used.
            return new UsrEventObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}
