/*
 * Converts a UsrDetails to and from its object layout. Serialize writes a plain instance member by
 * member after an 11-slot header, lets an existing segment serialize itself, and marks null with
 * -1. Deserialize turns the stored size back into null or into a UsrDetailsObjectSegment over the
 * same bytes.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Multiplayer
{
    using global::System;
    using global::ZeroFormatter;
    using global::ZeroFormatter.Formatters;
    using global::ZeroFormatter.Internal;
    using global::ZeroFormatter.Segments;

    public class UsrDetailsFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Multiplayer.UsrDetails>
        where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// Returns null, so no fixed encoded size is declared for this type.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }
        
        public override int Serialize(ref byte[] bytes, int offset, global::Model.Multiplayer.UsrDetails value)
        {
            // Checked before the null test so that an object produced by Deserialize encodes
            // itself. A null value fails this cast and falls through to the next check.
            var segment = value as IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }
            if (value == null)
            {
                // A null object is encoded as the int -1 alone, taking 4 bytes.
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            
            var startOffset = offset;
            // Reserves the header: 52 = 8 bytes + 11 four-byte slots for indexes 0 to 10.
            offset += 52;

            // Members go in index order 0-10, each through the formatter for its declared type.
            // The returned byte count moves offset forward.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 0, value.id);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 1, value.type);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 4, value.createdAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 5, value.usrGameAccountId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 6, value.playerId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 7, value.clanId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.Item.UsrShip>(ref bytes, startOffset, offset, 8, value.usrShip);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 9, value.petCfgId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 10, value.activeAt);

            // 10 is the last index written, matching the 11 slots reserved above.
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 10);
        }

        public override global::Model.Multiplayer.UsrDetails Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The first int is the object's total size, or -1 for null.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // Reports 4 consumed bytes for the -1 marker.
                byteSize = 4;
                return null;
            }

            // Wraps byteSize bytes starting at offset as an ArraySegment, which refers to the
            // caller's array rather than copying it.
            return new ZeroFormatter.DynamicObjectSegments.Model.Multiplayer.UsrDetailsObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}
