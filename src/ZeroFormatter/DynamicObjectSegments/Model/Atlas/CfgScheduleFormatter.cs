/*
 * Turns CfgSchedule values into bytes and back. Serialize has three paths: a value that is already
 * a segment writes itself, null is written as a 4-byte length of -1, and any other value is
 * written in full as a header followed by fields 0 to 20 in index order. Deserialize reads the
 * length first and, unless it is -1, returns a CfgScheduleObjectSegment over that range of the
 * buffer, so fields are read when they are accessed and are not copied out up front.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Atlas
{
    public class CfgScheduleFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Atlas.CfgSchedule>
        where TTypeResolver : ITypeResolver, new()
    {
        public CfgScheduleFormatter()
        {
        }

        public override int? GetLength()
        {
            // Null declares a variable length, since the size depends on the string and array
            // contents.
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Atlas.CfgSchedule value)
        {
            var segment = value as IZeroFormatterSegment;
            // A value that came from Deserialize is already a segment, so it serializes itself and
            // may copy its original bytes when unchanged.
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }

            if (value == null)
            {
                // -1 in the length slot marks null, and Deserialize checks for the same value.
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // Reserves the header: 4 bytes of size, 4 bytes of last index, and one 4-byte offset
            // for each of the 21 indexes 0 to 20, which is 8 + 21 × 4 = 92.
            offset += 92;
            // Each call writes one property under its index and returns the bytes written, so the
            // order here fixes each index; the segment reads fields back by these same numbers.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 4, value.dataId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 5, value.ver);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 6, value.name);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string[]>(ref bytes, startOffset, offset, 7, value.planetIds);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 8, value.noticeAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 9, value.rankStartAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 10, value.rankEndAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 11, value.buffExpiredAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 12, value.cycle);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 13, value.enabled);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 14, value.initialDelay);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 15, value.bg);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 16, value.banner);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 17, value.subTitle);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string[]>(ref bytes, startOffset, offset, 18, value.materials);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string[]>(ref bytes, startOffset, offset, 19, value.stages);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 20, value.cycleRestartDelay);

            // 20 is the highest index written above, and it is stored in the header as the last
            // index.
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 20);
        }

        public override global::Model.Atlas.CfgSchedule Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The first 4 bytes hold the total size of the object, or -1 for null.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // Only the 4-byte null marker was consumed, so the caller advances by 4.
                byteSize = 4;
                return null;
            }

            // The segment wraps the same array at this offset and length, and it reads the header
            // and its fields from there.
            return new CfgScheduleObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}
