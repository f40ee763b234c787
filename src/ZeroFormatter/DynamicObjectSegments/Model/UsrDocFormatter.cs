/*
 * Converts UsrDoc values to and from the indexed object layout, using the same five indexes as
 * UsrBaseDoc. Serialize lets a segment value write itself, writes -1 for null, and otherwise
 * writes id, type, updatedAt, deleted and createdAt behind a 28-byte header. Deserialize returns
 * null for -1, or a UsrDocObjectSegment over the same array.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model
{
    public class UsrDocFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.UsrDoc> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
    
        public override global::System.Nullable<int> GetLength()
        {
            return null;
        }
    
        public override int Serialize(ref byte[] bytes, int offset, global::Model.UsrDoc value)
        {
            var zeroFormatterSegment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (zeroFormatterSegment != null)
            {
                // A deserialized value is a segment that can copy its own unchanged bytes.
                return zeroFormatterSegment.Serialize(ref bytes, offset);
            }
            if (value == null)
            {
                // A null value is encoded as a single -1 int.
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            var tryWriteOffset = offset;
            // Header of 8 + 5 × 4 = 28 bytes: size, last index and offsets for indexes 0 to 4.
            offset += 28;
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, tryWriteOffset, offset, 0, value.id);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, tryWriteOffset, offset, 1, value.type);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, tryWriteOffset, offset, 2, value.updatedAt);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, tryWriteOffset, offset, 3, value.deleted);
            // Index 4 must stay createdAt to match UsrDocObjectSegment's 12-byte size entry.
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, tryWriteOffset, offset, 4, value.createdAt);
            // Writes last index 4 and the total size, and returns the byte count.
            return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, tryWriteOffset, offset, 4);
        }
    
        public override global::Model.UsrDoc Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // The leading int is the total size, or -1 for null.
            byteSize = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }
            // No copy is made; the segment reads from the caller's array for as long as it is
            // used.
            return new UsrDocObjectSegment<TTypeResolver>(tracker, new global::System.ArraySegment<byte>(bytes, offset, byteSize));
        }
    }


}
