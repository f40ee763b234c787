/*
 * Writes CfgPath into ZeroFormatter's object layout, which is a header followed by ten members at
 * indices 0 to 9. Reading it back wraps the record's bytes in CfgPathObjectSegment instead of
 * decoding the members at once.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.Atlas
{
    public class CfgPathFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Atlas.CfgPath>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public CfgPathFormatter()
        {
        }

        /// <summary>
        /// Null marks the encoded length as variable, because the string members vary in size.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Atlas.CfgPath value)
        {
            var __segment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            // Objects that are already segments write themselves. A null value skips this branch.
            if (__segment != null) return __segment.Serialize(ref bytes, offset);
            // Null becomes a 4-byte length of -1.
            if (value == null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            var startOffset = offset;
            // Header of 4 + 4 + 10 * 4 = 48 bytes: size, last index and one slot for each of the
            // ten indices.
            offset += 48;
            // Each member is written at offset under its index, and its returned length advances
            // offset. The order 0 to 9 must match what CfgPathObjectSegment expects.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 4, value.dataId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 5, value.ver);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 6, value.name);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 7, value.from);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 8, value.to);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, float>(ref bytes, startOffset, offset, 9, value.dist);
            // Writes the size and last index 9, and returns the record's byte count.
            return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 9);
        }

        /// <summary>
        /// The returned segment keeps a reference to this array and reads from it later.
        /// </summary>
        public override global::Model.Atlas.CfgPath Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            // A length of -1 is the null marker, consuming 4 bytes.
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }
            // The segment spans byteSize bytes from offset.
            return new CfgPathObjectSegment<TTypeResolver>(tracker, new global::System.ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}
