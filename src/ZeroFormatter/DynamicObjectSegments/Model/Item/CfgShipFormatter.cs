/*
 * Encodes CfgShip objects as 27 indexed members, numbered 0 to 26, and decodes them into
 * CfgShipObjectSegment instances built over the bytes. Serialize sends a value that is already a
 * segment to that segment's own Serialize, and writes -1 for null. Otherwise it reserves the
 * header, writes each member in index order and then fills in the size. Deserialize maps -1 back
 * to null and wraps any other slice.
 */
using System;

namespace ZeroFormatter.DynamicObjectSegments.Model.Item
{
    public class CfgShipFormatter<TTypeResolver> : Formatters.Formatter<TTypeResolver, global::Model.Item.CfgShip> where TTypeResolver : Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Null marks the length as variable, since it depends on the strings, arrays and nested
        /// character.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Item.CfgShip value)
        {
            var segment = value as Segments.IZeroFormatterSegment;
            // This check runs before the null test; a null value fails the as cast and so always
            // falls through to the null branch.
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }

            if (value == null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                // A null object takes only its 4-byte -1 marker.
                return 4;
            }

            var startOffset = offset;
            // The header is 8 bytes plus 27 four-byte offsets for indexes 0 to 26: 8 + 27 × 4 =
            // 116.
            offset += 116;
            // Each call writes one member at offset, records that position in the header slot for
            // the index it is given and returns the bytes used, so offset always points past the
            // last member written.
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 4, value.dataId);
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 5, value.ver);
            // Enum members such as ThingType here and CharacterClass at 15 are written by whatever
            // formatter the resolver supplies for their type.
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.ThingType>(ref bytes, startOffset, offset, 6, value.thingType);
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 7, value.icon);
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 8, value.iconText);
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 9, value.name);
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 10, value.desc);
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int[]>(ref bytes, startOffset, offset, 11, value.levelMax);
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string[]>(ref bytes, startOffset, offset, 12, value.thingLevelIds);
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 13, value.grade);
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 14, value.star);
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.CharacterClass>(ref bytes, startOffset, offset, 15, value.classType);
            // The nested Character is written inline at index 16 through its own formatter from
            // the resolver.
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.Character.Character>(ref bytes, startOffset, offset, 16, value.character);
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 17, value.equipCount);
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 18, value.shardId);
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 19, value.shardCount);
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string[]>(ref bytes, startOffset, offset, 20, value.model3D);
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 21, value.troopCount);
            // size is a double, the only floating-point member; cargo at 25 is the only long.
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 22, value.size);
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string[]>(ref bytes, startOffset, offset, 23, value.atkEffects);
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string[]>(ref bytes, startOffset, offset, 24, value.atkHits);
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, startOffset, offset, 25, value.cargo);
            offset += Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 26, value.mass);
            // Passes 26 as the last index and fills in the total size measured from startOffset to
            // offset.
            return Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 26);
        }

        public override global::Model.Item.CfgShip Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Reads the leading four-byte size, which is -1 for a null object.
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // byteSize is reset to 4 so the caller moves past only the null marker.
                byteSize = 4;
                
                return null;
            }

            // Wraps byteSize bytes starting at offset and passes the caller's tracker along.
            return new Model.Item.CfgShipObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}
