/*
 * Writes CfgSalvageRecipe objects in the indexed object layout and reads them back as
 * CfgSalvageRecipeObjectSegment views over the bytes. Serialize hands a value that is already a
 * segment to that segment's own Serialize, and writes -1 for null. Otherwise it encodes the eight
 * members 0 to 7 into a 40-byte header followed by their data. Deserialize maps the -1 marker back
 * to null and wraps any other slice.
 */
using System;

namespace ZeroFormatter.DynamicObjectSegments.Model.Item
{
    public class CfgSalvageRecipeFormatter<TTypeResolver> : Formatters.Formatter<TTypeResolver, global::Model.Item.CfgSalvageRecipe> where TTypeResolver : Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Null marks the encoded length as variable, since the strings and item list vary in size.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Item.CfgSalvageRecipe value)
        {
            var segment = value as Segments.IZeroFormatterSegment;
            // An object that came from Deserialize serializes itself, which lets an unchanged one
            // copy its original bytes.
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }

            // A null value fails the cast above, so it always reaches this branch and takes only
            // the 4-byte marker.
            if (value == null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // The header is 8 bytes plus eight four-byte member offsets: 8 + 8 × 4 = 40.
            offset += 40;
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 4, value.dataId);
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 5, value.ver);
            // money is written as a 4-byte int at index 6, matching the int property and element
            // size in the segment.
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 6, value.money);
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<global::Model.Item.ItemCount>>(ref bytes, startOffset, offset, 7, value.itemList);
            return Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 7);
        }

        public override global::Model.Item.CfgSalvageRecipe Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            // -1 is the null marker that Serialize writes; byteSize is reset so the caller moves
            // past only its 4 bytes.
            if (byteSize == -1)
            {
                byteSize = 4;
                
                return null;
            }

            // The segment covers exactly byteSize bytes starting at offset and receives the
            // caller's tracker to create its child from.
            return new Model.Item.CfgSalvageRecipeObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}
