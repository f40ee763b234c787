/*
 * Turns a UsrRank into ZeroFormatter's object layout of 20 indexed fields, and turns those bytes
 * back into an object. Serialize hands values that are already byte-backed segments to their own
 * Serialize and writes a -1 size marker for null. Any other value gets a reserved header, and each
 * field is appended in index order 0 to 19. Deserialize decodes no fields: it reads the size and
 * wraps the bytes in a UsrRankObjectSegment.
 */
using System;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Multiplayer
{
    public class UsrRankFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Multiplayer.UsrRank>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public UsrRankFormatter()
        {
        }

        /// <summary>
        /// Null signals that the encoded length varies, since strings, the dictionary and the
        /// record itself have no fixed size.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Multiplayer.UsrRank value)
        {
            IZeroFormatterSegment segment = value as IZeroFormatterSegment;
            // A value that is already a segment is serialized through its own Serialize rather
            // than by reading every property here.
            if (segment != null) return segment.Serialize(ref bytes, offset);
            if (value == null)
            {
                // Null is encoded as a single size field of -1, which Deserialize checks for. The
                // result is always 4 bytes.
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var __startOffset = offset;
            // The header is 4 bytes of size, 4 of last index and 20 four-byte offsets for indices
            // 0 to 19, so 8 + 80 = 88.
            offset += 88;

            // Each index is fixed by its position in this sequence, so reordering or renumbering
            // these calls changes the binary layout of every record.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 0, value.id);

            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 1, value.type);

            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, __startOffset, offset, 2, value.updatedAt);

            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, __startOffset, offset, 3, value.deleted);

            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 4, value.usrGameAccountId);

            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 5, value.playerId);

            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 6, value.name);

            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 7, value.icon);

            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 8, value.allianceId);

            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 9, value.alliance);

            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __startOffset, offset, 10, value.might);

            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __startOffset, offset, 11, value.level);

            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, __startOffset, offset, 12, value.activeAt);

            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 13, value.allianceTag);

            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.VarType, double>>(ref bytes, __startOffset, offset, 14, value.vals);

            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.RankType>(ref bytes, __startOffset, offset, 15, value.rankType);

            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 16, value.planetId);

            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __startOffset, offset, 17, value.period);

            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, __startOffset, offset, 18, value.score);

            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __startOffset, offset, 19, value.rank);

            // Writes the total size and last index 19 into the header and returns the byte count.
            return ObjectSegmentHelper.WriteSize(ref bytes, __startOffset, offset, 19);
        }

        public override global::Model.Multiplayer.UsrRank Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The first int is either the record's total size or -1 for null.
            var ___structByteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            byteSize = ___structByteSize;
            if (___structByteSize == -1)
            {
                // A null record occupies only its 4-byte marker, so the caller advances by 4
                // rather than by -1.
                byteSize = 4;
                return null;
            }
            // The ArraySegment refers to the caller's array rather than a copy and covers exactly
            // byteSize bytes starting at offset.
            return new UsrRankObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}
