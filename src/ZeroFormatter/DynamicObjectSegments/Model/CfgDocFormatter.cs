/*
 * Serializes and deserializes CfgDoc values with the same six members and indexes as CfgBaseDoc:
 * the id, type and dataId strings at 0, 1 and 4, updatedAt at 2, deleted at 3 and ver at 5.
 * Objects that are already segments serialize themselves, null is written as a -1 size, and plain
 * objects are written member by member behind a 32-byte header. Deserialize reads the size,
 * returns null for -1, and otherwise wraps the bytes in a CfgDocObjectSegment.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model
{
    using System;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Segments;

    public class CfgDocFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.CfgDoc>
        where TTypeResolver : ITypeResolver, new()
    {

        public CfgDocFormatter()
        {
        }

        /// <summary>
        /// Null signals a variable length; each object's size is in its own header.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.CfgDoc value)
        {
            var segment = value as IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }
            else
            {
                if (value == null)
                {
                    // Null is a lone int32 of -1 with no header after it.
                    return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                }

                var startOffset = offset;
                // 8 + 4 * (5 + 1) = 32 header bytes reserved for size, last index and six member
                // slots.
                offset += (8 + 4 * (5 + 1));
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, ((global::Model.CfgDoc)value).id);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, ((global::Model.CfgDoc)value).type);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 2, ((global::Model.CfgDoc)value).updatedAt);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, ((global::Model.CfgDoc)value).deleted);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 4, ((global::Model.CfgDoc)value).dataId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 5, ((global::Model.CfgDoc)value).ver);
                // Last index 5 covers members 0..5.
                return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 5);
            }
        }

        public override global::Model.CfgDoc Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // Only the 4-byte marker was read, so that is the size reported back.
                byteSize = sizeof(int);
                return null;
            }

            // The segment uses the caller's array range from offset for byteSize bytes rather than
            // a copy.
            return new CfgDocObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}
