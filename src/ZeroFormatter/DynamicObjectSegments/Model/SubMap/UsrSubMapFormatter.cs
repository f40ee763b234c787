/*
 * Encodes a UsrSubMap into an eleven-slot object layout and decodes it as a UsrSubMapObjectSegment
 * over the same bytes. Serialize delegates to a value that is already a segment and writes the -1
 * null marker for null. Otherwise it runs each member through its type's formatter in slot order 0
 * to 10, then writes the header. Deserialize reads the size int first and builds a segment only
 * when that int is not -1.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;
namespace ZeroFormatter.DynamicObjectSegments.Model.SubMap
{
    public class UsrSubMapFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.SubMap.UsrSubMap>
        where TTypeResolver : ITypeResolver, new()
    {
        public UsrSubMapFormatter()
        {
        }

        public override global::System.Nullable<int> GetLength()
        {
            // Null length: the object's size depends on its strings, dictionaries and lists.
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.SubMap.UsrSubMap value)
        {
            var seg = value as IZeroFormatterSegment;
            // A value that is already a segment serializes itself, so an unmodified one can reuse
            // its buffer.
            if (seg != null)
            {
                return seg.Serialize(ref bytes, offset);
            }
            if (value == null)
            {
                // For null, only the 4-byte marker is written, and Deserialize treats it as a
                // 4-byte object.
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            var startOffset = offset;
            // 52 = 8 + 11 × 4: the size and last-index ints plus one 4-byte entry for each slot 0
            // to 10, reserved before any value is written.
            offset += 52;
            // Order matters: each call writes at the running offset and is given its slot number
            // and startOffset, so reordering these calls would change the layout that a segment
            // reads back.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 4, value.createdAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 5, value.serverId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 6, value.planetId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.SubMap.Uai>>(ref bytes, startOffset, offset, 7, value.areas);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.Dictionary<string, string>>(ref bytes, startOffset, offset, 8, value.npcEntities);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 9, value.movingFleets);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 10, value.capitalIds);
            // Completes the header with 10 as the last index and returns the total byte count,
            // which is 52 plus the lengths of all values.
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 10);
        }

        public override global::Model.SubMap.UsrSubMap Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The first int is either the object's total size or the -1 null marker.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }
            // byteSize covers the whole object, so the segment spans exactly this encoding over
            // the caller's array without copying it.
            return new global::ZeroFormatter.DynamicObjectSegments.Model.SubMap.UsrSubMapObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }

    }
}
