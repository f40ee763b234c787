/*
 * Writes and reads the binary form of a UsrModifier. Serialize handles three cases. A value that
 * is already a byte-backed segment serializes itself. Null becomes a single -1 length. Any other
 * object is written field by field after a fixed header. Deserialize parses no fields: it reads
 * the length and hands that slice of bytes to UsrModifierObjectSegment, which decodes each field
 * only when it is accessed.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.Item
{
    public class UsrModifierFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Item.UsrModifier>
            where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Returning null declares a variable length: the encoded size depends on the strings and
        /// the dictionary, so a caller cannot reserve a fixed width for this type.
        /// </summary>
        public override int? GetLength() { unchecked {
            return null;
        }}

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Item.UsrModifier value) { unchecked {
            // A segment already owns its bytes and picks its own copy-or-rebuild path. This test
            // comes first because the as-cast only succeeds on a non-null value.
            var zeroFormatterSegment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (zeroFormatterSegment != null)
            {
                return zeroFormatterSegment.Serialize(ref bytes, offset);
            }
            if (value == null)
            {
                // The -1 length is the null marker that Deserialize checks for, and only these 4
                // bytes are written.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            var startOffset = offset;
            // Reserves the header: 44 = two 4-byte ints (total length, last index) plus nine
            // 4-byte slots for indexes 0 through 8. Field data starts right after it.
            offset += 44;
            // Indexes 0 to 8 are the wire positions that UsrModifierObjectSegment reads back. Each
            // call gets the object's start and the field index, and returns the bytes it wrote,
            // which move offset forward.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>( ref bytes, startOffset, offset, 0, value.id);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>( ref bytes, startOffset, offset, 1, value.type);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>( ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>( ref bytes, startOffset, offset, 3, value.deleted);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>( ref bytes, startOffset, offset, 4, value.createdAt);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>( ref bytes, startOffset, offset, 5, value.cfgModifierId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.ModifierType>( ref bytes, startOffset, offset, 6, value.modifierType);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.VarType, System.Double>>( ref bytes, startOffset, offset, 7, value.vals);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>( ref bytes, startOffset, offset, 8, value.weight);
            // 8 is the last field index written above. The count returned is what this Serialize
            // reports as the object's size.
            return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 8);
        }}

        public override global::Model.Item.UsrModifier Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { unchecked {
            // The first int32 is the object's total length, so a caller can use byteSize to skip
            // past it.
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1) 
            {
                byteSize = 4;
                return null;
            }
            // Only the byteSize-long slice is wrapped. The ArraySegment shares the caller's array
            // rather than copying it, and fields stay encoded until accessed.
            return new global::ZeroFormatter.DynamicObjectSegments.Model.Item.UsrModifierObjectSegment<TTypeResolver>(tracker, new global::System.ArraySegment<byte>(bytes, offset, byteSize));
        }}
    }
}
