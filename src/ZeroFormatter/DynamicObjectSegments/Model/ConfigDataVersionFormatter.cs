/*
 * Converts ConfigDataVersion values to and from the indexed object layout. Serialize lets a value
 * that is already a segment write itself and writes -1 for null. Any other value gets a 32-byte
 * header followed by six fields at indexes 0 to 5. Deserialize returns null for the -1 marker, or
 * a ConfigDataVersionObjectSegment over the same array.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model
{
    public class ConfigDataVersionFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.ConfigDataVersion> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
    
        /// <summary>
        /// Null tells callers that the encoded length differs per value.
        /// </summary>
        public override global::System.Nullable<int> GetLength()
        {
            return null;
        }
    
        public override int Serialize(ref byte[] bytes, int offset, global::Model.ConfigDataVersion value)
        {
            // A value produced by Deserialize is a segment, and its own Serialize can copy its
            // original bytes when nothing changed.
            var zeroFormatterSegment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (zeroFormatterSegment != null)
            {
                return zeroFormatterSegment.Serialize(ref bytes, offset);
            }
            if (value == null)
            {
                // Null is written as a bare -1 size with no header, taking 4 bytes.
                global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            var tryWriteOffset = offset;
            // 32 header bytes: size, last index and six 4-byte offsets (8 + 6 × 4).
            offset += 32;
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, tryWriteOffset, offset, 0, value.id);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, tryWriteOffset, offset, 1, value.type);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, tryWriteOffset, offset, 2, value.updatedAt);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, tryWriteOffset, offset, 3, value.deleted);
            // Index order must match ConfigDataVersionObjectSegment: ver at 4 and timeStamps at 5,
            // as in its size table {0,0,12,1,4,0}.
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, tryWriteOffset, offset, 4, value.ver);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::System.DateTime>>(ref bytes, tryWriteOffset, offset, 5, value.timeStamps);
            // Records last index 5 and the total size in the header, returning the byte count.
            return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, tryWriteOffset, offset, 5);
        }
    
        public override global::Model.ConfigDataVersion Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // The first int is the object's total byte size, or -1 when null was written.
            byteSize = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }
            // The segment views the caller's array in place without copying, so later writes into
            // that array show through the returned object.
            return new ConfigDataVersionObjectSegment<TTypeResolver>(tracker, new global::System.ArraySegment<byte>(bytes, offset, byteSize));
        }
    }


}
