/*
 * Converts CfgClassTitle objects to and from ZeroFormatter bytes. Serialize writes a -1 marker for
 * null, or reserves a 44-byte header and writes nine members at indexes 0 to 8. Deserialize reads
 * the leading size and wraps that many bytes in a segment object instead of decoding each field.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.Character
{
    using global::ZeroFormatter;
    using global::ZeroFormatter.Formatters;
    using global::ZeroFormatter.Internal;
    using global::ZeroFormatter.Segments;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;

    /// <summary>
    /// Generic over TTypeResolver, which needs a parameterless constructor, so each member's
    /// formatter is chosen through the resolver in SerializeFromFormatter.
    /// </summary>
    public class CfgClassTitleFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Character.CfgClassTitle>
        where TTypeResolver : ITypeResolver, new()
    {
        public CfgClassTitleFormatter()
        {
        }

        /// <summary>
        /// Null means the length is not fixed, because the string members vary in size, so callers
        /// must use the byte count that Serialize returns.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Character.CfgClassTitle value)
        {
            // A value produced by Deserialize is already a segment, so it serializes itself from
            // its own state rather than being rebuilt field by field here.
            var z = value as IZeroFormatterSegment;
            if (z != null)
            {
                return z.Serialize(ref bytes, offset);
            }

            if (value == null)
            {
                // Null is stored as a size of -1 in 4 bytes, the same value Deserialize checks
                // for.
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            else
            {
                var __startOffset = offset;
                // 44 is the 8 bytes for the two leading Int32 values plus 4 bytes for each of the
                // nine indexes 0 to 8; fields are written after this reserved space.
                offset += 44;
                // Each call gets the object start, the current write position and the member
                // index, and returns the bytes written, so offset keeps moving forward; the index
                // order must match what readers expect.
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 0, value.id);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 1, value.type);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, __startOffset, offset, 2, value.updatedAt);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, __startOffset, offset, 3, value.deleted);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 4, value.dataId);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __startOffset, offset, 5, value.ver);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.CharacterClass>(ref bytes, __startOffset, offset, 6, value.classType);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, __startOffset, offset, 7, value.level);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, __startOffset, offset, 8, value.title);
                // WriteSize gets the end position and the last index, 8, and its result is this
                // method's byte count.
                return ObjectSegmentHelper.WriteSize(ref bytes, __startOffset, offset, 8);
            }
        }

        public override global::Model.Character.CfgClassTitle Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            {
                // The leading Int32 is the object's total size, as written by Serialize.
                byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
                if (byteSize == -1)
                {
                    byteSize = 4;
                    return null;
                }

                // The segment covers exactly byteSize bytes of the same array starting at offset,
                // so no member is decoded here.
                return new CfgClassTitleObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
            }
        }
    }
}
