/*
 * Encodes a Uai into a five-slot object layout and decodes it back as a lazily read
 * UaiObjectSegment. Serialize lets an existing segment serialize itself, writes -1 for null, and
 * otherwise encodes slots 0 to 4 in order. Deserialize recognises the same null marker and wraps
 * the bytes without decoding them.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;
namespace ZeroFormatter.DynamicObjectSegments.Model.SubMap
{
    public class UaiFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.SubMap.Uai>
        where TTypeResolver : ITypeResolver, new()
    {
        public UaiFormatter()
        {
        }

        public override global::System.Nullable<int> GetLength()
        {
            // Null marks the encoding as variable-length, since the string slots have no fixed
            // size.
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.SubMap.Uai value)
        {
            var seg = value as IZeroFormatterSegment;
            // A value that is already a segment serializes itself, so an unchanged one can be
            // copied straight from its buffer.
            if (seg != null)
            {
                return seg.Serialize(ref bytes, offset);
            }
            if (value == null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            var startOffset = offset;
            // 28 = 8 + 5 × 4: the size and last-index ints plus one 4-byte entry for each slot 0
            // to 4, which the helpers reach through startOffset.
            offset += 28;
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 0, value.a);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.t);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 2, value.u);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 3, value.i);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 4, value.c);
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 4);
        }

        public override global::Model.SubMap.Uai Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            // -1 is the null marker written by Serialize; byteSize is reset to 4 so the caller
            // advances past only that int.
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }
            // Wraps the byteSize bytes at offset without copying them; members are decoded later,
            // when they are accessed.
            return new global::ZeroFormatter.DynamicObjectSegments.Model.SubMap.UaiObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }

    }
}
