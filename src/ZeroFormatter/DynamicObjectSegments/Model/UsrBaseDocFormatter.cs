/*
 * Converts UsrBaseDoc values to and from the indexed object layout. Serialize delegates to a value
 * that is already a segment and writes -1 for null. Otherwise it writes five fields at indexes 0
 * to 4 behind a 28-byte header. Deserialize gives null for the -1 marker, or a
 * UsrBaseDocObjectSegment that views the same array.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model
{
    public class UsrBaseDocFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.UsrBaseDoc> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
    
        public override global::System.Nullable<int> GetLength()
        {
            return null;
        }
    
        public override int Serialize(ref byte[] bytes, int offset, global::Model.UsrBaseDoc value)
        {
            var zeroFormatterSegment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (zeroFormatterSegment != null)
            {
                // A value obtained from Deserialize writes itself, copying its original bytes when
                // nothing was set.
                return zeroFormatterSegment.Serialize(ref bytes, offset);
            }
            if (value == null)
            {
                // Null is just a -1 size, 4 bytes long.
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            var tryWriteOffset = offset;
            // 28 header bytes: size, last index and five 4-byte offsets for indexes 0 to 4 (8 + 5
            // × 4).
            offset += 28;
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, tryWriteOffset, offset, 0, value.id);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, tryWriteOffset, offset, 1, value.type);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, tryWriteOffset, offset, 2, value.updatedAt);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, tryWriteOffset, offset, 3, value.deleted);
            // createdAt at index 4 must match the segment's last size entry, 12 bytes for a
            // DateTime.
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, tryWriteOffset, offset, 4, value.createdAt);
            // Writes last index 4 and the total size into the header, and returns the byte count.
            return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, tryWriteOffset, offset, 4);
        }
    
        public override global::Model.UsrBaseDoc Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // First int is the total size, or -1 for null.
            byteSize = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }
            // The returned segment reads straight from the caller's array, so changes to that
            // array show through it.
            return new UsrBaseDocObjectSegment<TTypeResolver>(tracker, new global::System.ArraySegment<byte>(bytes, offset, byteSize));
        }
    }


}
