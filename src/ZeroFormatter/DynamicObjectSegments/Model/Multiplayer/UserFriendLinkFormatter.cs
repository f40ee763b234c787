/*
 * Converts UserFriendLink to and from the object layout: a total size, a last index, an offset
 * table and eight property values with indexes 0 to 7. Serialize returns early for values that are
 * already segments and for null. Otherwise it writes each property through the formatter
 * TTypeResolver supplies for that property's type. Deserialize reads only the size and wraps the
 * bytes in a UserFriendLinkObjectSegment, so no property is decoded here.
 */
using System;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Multiplayer
{
    public class UserFriendLinkFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Multiplayer.UserFriendLink>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            // Null declares a variable length, since strings and null values change the byte
            // count.
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Multiplayer.UserFriendLink value)
        {
            var segment = value as IZeroFormatterSegment;
            // A value that came from Deserialize serializes itself, which can copy its original
            // bytes instead of re-encoding.
            if (segment != null) return segment.Serialize(ref bytes, offset);
            // Null is stored as the size -1 and uses exactly 4 bytes.
            if (value == null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            var startOffset = offset;
            // The header is reserved before any value is written: 8 bytes plus 4 × (7 + 1) slots =
            // 40 bytes. If a property is added, this slot count and the last index passed to
            // WriteSize must both change.
            offset += (8 + 4 * (7 + 1));
            // Each call writes at the current offset and returns its byte count, which moves
            // offset forward. Index order 0 to 7 must match the object segment.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 4, value.createdAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 5, value.initiatorId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 6, value.targetId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.FriendStatus>(ref bytes, startOffset, offset, 7, value.friendStatus);
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 7);
        }
        public override global::Model.Multiplayer.UserFriendLink Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // The first int is the whole object's byte size, header included, which is why the
            // ArraySegment below spans exactly byteSize bytes from offset.
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            // The segment refers to the caller's array without copying it.
            return new UserFriendLinkObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}
