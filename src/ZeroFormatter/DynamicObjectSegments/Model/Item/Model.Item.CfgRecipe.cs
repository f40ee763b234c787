/*
 * Serializes CfgRecipe in the same indexed object layout, with 12 fields at indices 0 to 11, and
 * reads it back as a CfgRecipeObjectSegment view over the stored bytes. Serialize writes the
 * fields in index order after a fixed header, and Deserialize recognizes the 4-byte -1 null marker
 * that Serialize writes.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.Item
{
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using ZeroFormatter;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Segments;

    public class CfgRecipeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Item.CfgRecipe>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public CfgRecipeFormatter()
        {
        }

        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Item.CfgRecipe value)
        {
            // A CfgRecipe obtained from an earlier Deserialize is a segment and writes itself.
            var zeroFormatterSegment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (zeroFormatterSegment != null)
            {
                return zeroFormatterSegment.Serialize(ref bytes, offset);
            }
            
            // Null becomes a single 4-byte -1 and nothing else.
            if (value == null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // 56 = 8 header bytes + 12 × 4, one entry for each index 0 to 11.
            offset += 56;
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 4, value.dataId); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 5, value.ver); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 6, value.cfgThingId); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.List<global::Model.Item.ItemCount>>(ref bytes, startOffset, offset, 7, value.itemList); 
            // money and the three resources are longs, written at indices 8 to 11.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, startOffset, offset, 8, value.money); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, startOffset, offset, 9, value.resource1); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, startOffset, offset, 10, value.resource2); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, startOffset, offset, 11, value.resource3); 

            // 11 is the last index written to the header; it must rise if a field is appended.
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 11);
        }

        /// <summary>
        /// A stored size of -1 yields null with byteSize 4. Any other size wraps byteSize bytes
        /// from offset in a CfgRecipeObjectSegment without copying them.
        /// </summary>
        public override global::Model.Item.CfgRecipe Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            return new CfgRecipeObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}
