/*
 * Serializes UsrPurchase objects and reads them back. Serialize passes existing segments to their
 * own Serialize and writes -1 for null. Otherwise it writes eleven fields by index behind a
 * 52-byte header. Deserialize returns null for the -1 marker, and otherwise returns a
 * UsrPurchaseObjectSegment over the sized byte range.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.Game
{
    using global::Model.Game;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;
    using System;
    public class UsrPurchaseFormatter<TTypeResolver> : Formatter<TTypeResolver, UsrPurchase>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public UsrPurchaseFormatter()
        {
        }
        public override int? GetLength()
        {
            // Null means the encoded length varies from object to object.
            return null;
        }
        public override int Serialize(ref byte[] bytes, int offset, UsrPurchase value)
        {
            // Checked first so objects read from bytes serialize themselves; a null value fails
            // the cast and reaches the next check.
            var segment = value as IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }

            if (value == null)
            {
                // Null is written as the size -1 and takes 4 bytes.
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // Header for indices 0..10: 8 bytes of size and last index plus eleven 4-byte offsets,
            // 8 + 11 × 4 = 52.
            offset += 52;
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, DateTime>(ref bytes, startOffset, offset, 4, value.createdAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 5, value.usrGameAccountId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 6, value.cfgIapPackageId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 7, value.purchaseToken);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 8, value.packageName);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 9, value.platform);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 10, value.orderId);
            // Records the total size and last index 10 in the header and returns the byte count.
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 10);
        }
        public override UsrPurchase Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // First int32 holds the total size, or -1 for null.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }
            // Hands the byteSize bytes at offset, header included, to the segment without decoding
            // any field.
            return new UsrPurchaseObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}
