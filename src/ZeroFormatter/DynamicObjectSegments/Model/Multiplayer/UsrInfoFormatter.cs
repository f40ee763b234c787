/*
 * Converts UsrInfo to and from the object layout: a total size, a last index, a 15-slot offset
 * table and the values for indexes 0 to 14. Serialize passes values that are already segments back
 * to themselves and writes -1 for null. Otherwise it reserves the header and appends each property
 * through the formatter TTypeResolver gives for its type. WriteSize finishes the object and
 * returns the byte count. Deserialize reads only the leading size and returns a
 * UsrInfoObjectSegment wrapping that slice of the caller's buffer.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Multiplayer
{
    public class UsrInfoFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Multiplayer.UsrInfo>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            // Null marks a variable length: strings and the dictionary make the size depend on
            // content.
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Multiplayer.UsrInfo value)
        {
            var segment = value as IZeroFormatterSegment;
            // A segment produced by Deserialize serializes itself and can copy its original bytes
            // whole when unchanged.
            if (segment != null) return segment.Serialize(ref bytes, offset);
            // Null is written as the size -1 and takes 4 bytes, the same marker Deserialize checks
            // for.
            if (value == null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            var startOffset = offset;
            // The header is 8 bytes plus 4 × (14 + 1) slots = 68 bytes. It is skipped first so
            // values start right after it, and startOffset lets each call place its offset in the
            // table.
            offset += (8 + 4 * (14 + 1));
            // Properties are appended in index order 0 to 14, each call returning the bytes it
            // wrote. The index and type on each line must agree with UsrInfoObjectSegment's
            // __elementSizes and accessors, or one path would misread data written by the other.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 4, value.usrGameAccountId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 5, value.playerId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 6, value.name);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 7, value.icon);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 8, value.allianceId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 9, value.alliance);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 10, value.might);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 11, value.level);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 12, value.activeAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 13, value.allianceTag);
            // The dictionary is encoded by whatever formatter TTypeResolver supplies for
            // Dictionary<VarType, double>, including how a null dictionary is written.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.VarType, double>>(ref bytes, startOffset, offset, 14, value.vals);
            // 14 is this type's last index; the same value appears in the header reservation above
            // and in UsrInfoObjectSegment.
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 14);
        }
        public override global::Model.Multiplayer.UsrInfo Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // The leading int is the object's full byte size, header included, so the segment
            // below covers exactly byteSize bytes starting at offset.
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // A null object reports 4 consumed bytes so the caller advances past the -1
                // marker.
                byteSize = 4;
                return null;
            }

            return new UsrInfoObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
        public UsrInfoFormatter()
        {
        }
    }
}
