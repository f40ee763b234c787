/*
 * Converts UsrWeapon values to and from bytes in the same object layout. That layout is a header
 * holding the size, the last index 16 and one offset per member, followed by the members in index
 * order. Existing segments serialize themselves, and null becomes a -1 size marker. Deserialize
 * wraps the slice in a UsrWeaponObjectSegment over the same array.
 */
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;

namespace ZeroFormatter.DynamicObjectSegments.Model.Item
{
    public class UsrWeaponFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Item.UsrWeapon>
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {


        public UsrWeaponFormatter()
        {




        }

        /// <summary>
        /// No fixed length; the size of each value comes from the header that Serialize writes.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Item.UsrWeapon value)
        {
            // Segment instances write themselves, which lets an unedited one reuse its original
            // bytes.
            var segment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }
            else
            {
                if (value == null)
                {
                    // Null is encoded as size -1 in 4 bytes and read back as null by Deserialize.
                    BinaryUtil.WriteInt32(ref bytes, offset, -1);
                    return 4;
                }
                var startOffset = offset;
                // 76 = 8 bytes for size and last index, plus 17 offset slots × 4 bytes for indexes
                // 0 to 16.
                offset += 76;
                // Members are appended in index order, and each index decides which header slot a
                // reader uses, so changing an index or its type changes the format.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
                // Value-type members such as updatedAt, deleted and the enums use the same helper
                // with their own type argument.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 4, value.createdAt);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 5, value.cfgThingId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.ThingType>(ref bytes, startOffset, offset, 6, value.thingType);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 7, value.stack);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 8, value.level);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.BuildingStatus>(ref bytes, startOffset, offset, 9, value.status);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 10, value.statusStartAt);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 11, value.dataId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 12, value.ver);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 13, value.usrGameAccountId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 14, value.cfgSkillId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 15, value.icon);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 16, value.star);
                // 16 is the last index written, so the header describes 17 members.
                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 16);
            }
        }

        public override global::Model.Item.UsrWeapon Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The first int is the total byte size of the object, or -1 for null.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }
            // byteSize keeps the value read from the header, so the caller advances past the whole
            // object; the segment reads its members from the shared array.
            return new UsrWeaponObjectSegment<TTypeResolver>(tracker, new global::System.ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}
