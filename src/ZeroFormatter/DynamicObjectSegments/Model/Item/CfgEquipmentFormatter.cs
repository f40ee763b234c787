/*
 * Converts CfgEquipment values to and from ZeroFormatter's object layout of 20 fields, indexes 0
 * to 19. If the value is already a byte-backed segment, Serialize hands off to that object's own
 * Serialize. It writes a -1 marker for null, and otherwise writes each property in index order
 * after an 88-byte header. Deserialize reads the leading size and, unless that is the null marker,
 * returns a CfgEquipmentObjectSegment over the same bytes instead of copying property values out.
 */
#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace ZeroFormatter.DynamicObjectSegments.Model.Item
{
    using System;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    /// <summary>
    /// TTypeResolver supplies the per-type formatters used by each SerializeFromFormatter call
    /// below.
    /// </summary>
    public class CfgEquipmentFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Item.CfgEquipment>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public CfgEquipmentFormatter()
        {
        }

        /// <summary>
        /// Null means the length is not fixed: it depends on the strings, arrays and character
        /// stored.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        // Serialize
        public override int Serialize(ref byte[] bytes, int offset, global::Model.Item.CfgEquipment value)
        {
            // A value produced by Deserialize is a segment that can copy its unchanged original
            // bytes, so it is not re-encoded property by property.
            var zeroFormatterSegment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (zeroFormatterSegment != null)
            {
                return zeroFormatterSegment.Serialize(ref bytes, offset);
            }
            else
            {
                if (value == null)
                {
                    // Null is encoded as a single 4-byte int of -1, the value that Deserialize
                    // checks for.
                    BinaryUtil.WriteInt32(ref bytes, offset, -1);
                    return 4; // null
                }
                var startOffset = offset;
                // 88 = 4 (size) + 4 (last index) + 20 × 4 offsets for indexes 0..19; fields are
                // written after this reserved header.
                offset += 88;
                // Each call writes one property at offset, records its position under its index
                // relative to startOffset, and returns its length, so the order 0..19 must match
                // CfgEquipmentObjectSegment.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 4, value.dataId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 5, value.ver);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.ThingType>(ref bytes, startOffset, offset, 6, value.thingType);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 7, value.icon);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 8, value.iconText);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 9, value.name);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 10, value.desc);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int[]>(ref bytes, startOffset, offset, 11, value.levelMax);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string[]>(ref bytes, startOffset, offset, 12, value.thingLevelIds);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 13, value.grade);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 14, value.star);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.CharacterClass>(ref bytes, startOffset, offset, 15, value.classType);
                // The nested character is written through its own formatter at index 16, in the
                // same way as the scalar fields.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.Character.Character>(ref bytes, startOffset, offset, 16, value.character);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 17, value.equipCount);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 18, value.shardId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 19, value.shardCount);
                // Writes the total length and last index 19 into the header and returns the
                // length.
                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 19);
            }
        }


        // Deserialize
        public override global::Model.Item.CfgEquipment Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // The first int of a record is its total size, or -1 for null.
            byteSize = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // A null record still occupies its 4-byte marker, so the caller advances by 4.
                byteSize = 4;
                return null;
            }
            // The segment wraps the caller's array without copying and keeps reading from it
            // through its properties, so that array must not be overwritten while the result is in
            // use.
            return new global::ZeroFormatter.DynamicObjectSegments.Model.Item.CfgEquipmentObjectSegment<TTypeResolver>(tracker, new System.ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612
