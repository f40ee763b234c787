/*
 * Serializes and deserializes CfgThing records with 13 members, indices 0 to 12. Serialize hands a
 * value that is already a buffer-backed segment to that segment's own Serialize and writes -1 for
 * null. Otherwise it lays out a header followed by each member in index order. Deserialize reads
 * the leading size and wraps the slice in a CfgThingObjectSegment without decoding any member
 * here.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Item {
  public class CfgThingFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Item.CfgThing>
      where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new() {
    /// <summary>
    /// No fixed length, because the size depends on the member values and is stored in each
    /// record's first int.
    /// </summary>
    public override int? GetLength() {
      return default(int?);
    }

    public override int Serialize(ref byte[] bytes, int offset, global::Model.Item.CfgThing value) {
      // Checked before the null test. The as cast yields null for a null value, so null still
      // reaches the -1 branch.
      var segment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
      if (segment != null) return segment.Serialize(ref bytes, offset);
      if (value == null) {
        // Null is encoded only as the 4-byte marker -1, which Deserialize recognises.
        BinaryUtil.WriteInt32(ref bytes, offset, -1);
        return 4;
      }
      var startOffset = offset;
      // The header is 8 + 13 * 4 = 60 bytes: size, last index 12 and one offset per member. The id
      // string starts right after it.
      offset += 60;
      offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 0, value.id);
      offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 1, value.type);
      offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
      offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Boolean>(ref bytes, startOffset, offset, 3, value.deleted);
      offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 4, value.dataId);
      offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Int32>(ref bytes, startOffset, offset, 5, value.ver);
      offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.ThingType>(ref bytes, startOffset, offset, 6, value.thingType);
      offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 7, value.icon);
      offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 8, value.iconText);
      offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 9, value.name);
      offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 10, value.desc);
      offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Int32[]>(ref bytes, startOffset, offset, 11, value.levelMax);
      offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String[]>(ref bytes, startOffset, offset, 12, value.thingLevelIds);
      // Writes the size and last index 12 at startOffset and returns the full length.
      return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 12);
    }


    public override global::Model.Item.CfgThing Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) {
      // The first int is the whole record length including the header, so it serves as both the
      // slice length and byteSize.
      byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
      if (byteSize == -1) {
        byteSize = 4;
        return null;
      }

      // The ArraySegment points into bytes without copying them, and the caller's tracker is
      // passed along.
      return new ZeroFormatter.DynamicObjectSegments.Model.Item.CfgThingObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
    }
  }
}
