/*
 * Converts Document values, which are written with no fields, to and from bytes. Serialize lets a
 * segment write itself, writes -1 for null, and otherwise writes only a 12-byte header with last
 * index 0. Deserialize returns null for -1 or a DocumentObjectSegment over the same array.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model
{
    public class DocumentFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Document> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
    
        public override global::System.Nullable<int> GetLength()
        {
            return null;
        }
    
        public override int Serialize(ref byte[] bytes, int offset, global::Model.Document value)
        {
            var zeroFormatterSegment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (zeroFormatterSegment != null)
            {
                return zeroFormatterSegment.Serialize(ref bytes, offset);
            }
            if (value == null)
            {
                // Null takes 4 bytes: just the -1 size.
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            var tryWriteOffset = offset;
            // 12 header bytes: size, last index and one 4-byte offset slot (8 + 1 × 4). No field
            // is written after them, so the object ends here.
            offset += 12;
            return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, tryWriteOffset, offset, 0);
        }
    
        public override global::Model.Document Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // Reads the total size, with -1 standing for null.
            byteSize = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }
            // The segment wraps the caller's array directly without copying.
            return new DocumentObjectSegment<TTypeResolver>(tracker, new global::System.ArraySegment<byte>(bytes, offset, byteSize));
        }
    }


}
