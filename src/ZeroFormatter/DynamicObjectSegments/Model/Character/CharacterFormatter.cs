/*
 * Converts Character values to and from bytes. Serialize writes either a size-prefixed header with
 * an offset table followed by members 0 to 4, or a -1 marker for null. Deserialize reads the size
 * and wraps that slice in a CharacterObjectSegment instead of building a plain Character.
 */
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;

namespace ZeroFormatter.DynamicObjectSegments.Model.Character
{
    public class CharacterFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Character.Character>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {


        public CharacterFormatter()
        {




        }

        /// <summary>
        /// Null means the encoded length varies per value, so the size comes from what Serialize
        /// returns.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Character.Character value)
        {
            // A value that is already a segment serializes itself, which lets an unedited one copy
            // its original bytes.
            var segment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }
            else
            {
                if (value == null)
                {
                    // Null is stored as size -1 and takes only these 4 bytes; Deserialize checks
                    // for the same marker.
                    BinaryUtil.WriteInt32(ref bytes, offset, -1);
                    return 4;
                }
                var startOffset = offset;
                // Header of 8 + 5 × 4 = 28 bytes: size, last index, and one offset slot for each
                // index from 0 to 4.
                offset += 28;
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.name);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 1, value.level);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.Character.CharStat>(ref bytes, startOffset, offset, 2, value.stat);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 3, value.gameSkillList);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.ElemType, global::Model.Character.CharElemStat>>(ref bytes, startOffset, offset, 4, value.elemStatDict);
                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 4);
            }
        }

        public override global::Model.Character.Character Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // Reports 4 consumed bytes so the caller skips just the marker.
                byteSize = 4;
                return null;
            }
            // The segment spans the same bytes array rather than a copy, so later changes to that
            // array are visible through the returned object.
            return new CharacterObjectSegment<TTypeResolver>(tracker, new global::System.ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}
