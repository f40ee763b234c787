/*
 * Converts CfgCorrelation objects to and from an indexed binary object layout. Serialize writes
 * eight properties at indices 0–7, in a fixed order, after a reserved header, then finishes with
 * WriteSize. Deserialize reads the leading length and returns a CfgCorrelationObjectSegment view
 * over those bytes rather than a plain object, so both sides must agree on the index order.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Item
{
    using global::Model.Item;
    
    public class CfgCorrelationFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Item.CfgCorrelation>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public CfgCorrelationFormatter()
        {
        }

        /// <summary>
        /// A null length marks this encoding as variable-sized, so each Serialize call reports its
        /// own byte count.
        /// </summary>
        public override global::System.Nullable<int> GetLength() { return default(global::System.Nullable<int>); }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Item.CfgCorrelation value)
        {
            // A value produced by Deserialize is already a segment and writes itself.
            var segment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (segment != null) return segment.Serialize(ref bytes, offset);
            if (value == null)
            {
                // Null is encoded as a length of -1, taking only the 4 bytes of that int.
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // The 40 reserved bytes are the size int and the last-index int, plus 4 per index for
            // indices 0 to 7: 8 + 8 × 4 = 40.
            offset += 40;
            // Each call writes one property at the running offset and returns the bytes it used,
            // so offset stays at the next free byte.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 0, value.id);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 1, value.type);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Boolean>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 4, value.dataId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Int32>(ref bytes, startOffset, offset, 5, value.ver);
            // The nested dictionaries at indices 6 and 7 are variable-length, like the strings.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.ItemType, global::System.Collections.Generic.Dictionary<global::Model.ItemType, global::System.Single>>>(ref bytes, startOffset, offset, 6, value.expCorrelation);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.ItemType, global::System.Collections.Generic.Dictionary<global::Model.ItemType, global::System.Single>>>(ref bytes, startOffset, offset, 7, value.costCorrelation);
            
            // The 7 here must equal the highest index written above.
            return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 7);
        }

        public override global::Model.Item.CfgCorrelation Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // An object's first int is its total byte size, or -1 for null.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            // The returned object reads fields from this byte range on demand and uses the tracker
            // passed in.
            return new CfgCorrelationObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}
