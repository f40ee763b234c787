/*
 * Writes CfgRoute values as an object of fields 0 to 13 and reads them back as
 * CfgRouteObjectSegment instances over the source bytes. Serialize hands values that are already
 * segments to their own Serialize and writes -1 for null. Otherwise it reserves a header and
 * serializes each property by index. Deserialize turns the -1 marker back into null and wraps
 * everything else.
 */
using System;

namespace ZeroFormatter.DynamicObjectSegments.Model.Atlas
{
    using ZeroFormatter;
    using ZeroFormatter.Formatters;

    public class CfgRouteFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Atlas.CfgRoute>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public CfgRouteFormatter()
            : base()
        {
        }

        public override int? GetLength()
        {
            // Returns null, meaning no fixed length, since a route's size depends on its strings
            // and arrays.
            return default;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Atlas.CfgRoute value)
        {
            // Checked first so an object that came from bytes serializes itself through its own
            // tracker and copy logic.
            if (value is ZeroFormatter.Segments.IZeroFormatterSegment segment)
            {
                return segment.Serialize(ref bytes, offset);
            }
            if (value == null)
            {
                // Null is a lone 4-byte size of -1 with no body; Deserialize maps it back to null.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            var startOffset = offset;
            // 64 = 4-byte size + 4-byte last index + 14 field offsets × 4 bytes for indexes 0 to
            // 13.
            offset += 64;

            // Fields go in index order; each call returns the bytes written, which advance offset.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 4, value.dataId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 5, value.ver);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 6, value.fromId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 7, value.fromName);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 8, value.toId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 9, value.toName);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string[]>(ref bytes, startOffset, offset, 10, value.planetIds);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string[]>(ref bytes, startOffset, offset, 11, value.planetNames);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, float[]>(ref bytes, startOffset, offset, 12, value.dist);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, float>(ref bytes, startOffset, offset, 13, value.totalDist);
            // 13 must equal the last index written above and change whenever the field list does.
            return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 13);
        }

        public override global::Model.Atlas.CfgRoute Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // The null marker occupies only its 4-byte size, so byteSize is reset from -1 to 4
                // to let callers advance past it.
                byteSize = 4;
                return default;
            }

            // The ArraySegment views the same array, limited to byteSize bytes from offset, rather
            // than copying them.
            return new CfgRouteObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}
