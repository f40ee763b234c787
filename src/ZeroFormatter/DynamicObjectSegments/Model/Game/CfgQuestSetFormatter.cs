/*
 * Turns a CfgQuestSet into bytes with an 11-slot header, and turns such bytes back into a
 * CfgQuestSetObjectSegment that wraps them. A value that is already a segment serializes itself,
 * and null becomes a single -1 int. Any other value is written property by property from its
 * getters in index order 0 to 10.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Segments;
using ZeroFormatter.Internal;

namespace ZeroFormatter.DynamicObjectSegments.Model.Game
{
    /// <summary>
    /// Type:Model.Game.CfgQuestSet
    /// </summary>
    public class CfgQuestSetFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Game.CfgQuestSet>
          where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// null reports that there is no fixed byte count, since the size depends on the strings
        /// and the list.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Game.CfgQuestSet value)
        {
            // A value made by Deserialize is a segment and writes itself, so an unchanged one can
            // copy its bytes whole. A null value fails the cast and reaches the next check.
            var zeroFormatterSegment = value as IZeroFormatterSegment;
            if (zeroFormatterSegment != null)
            {
                return zeroFormatterSegment.Serialize(ref bytes, offset);
            }

            if (value == null)
            {
                // -1 in the size position marks null and takes only these 4 bytes.
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // 4 + 4 + 4 × 11 = 52 header bytes, the same as in CfgQuestSetObjectSegment.Serialize;
            // the indexes below must match that class's indexes.
            offset += 4 + 4 + 4 * 11;

            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 0, value.id);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 1, value.type);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 4, value.dataId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 5, value.ver);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 6, value.name);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.QuestSetType>(ref bytes, startOffset, offset, 7, value.setType);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.List<global::System.String>>(ref bytes, startOffset, offset, 8, value.questIds);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 9, value.maxQuests);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.QuestType>(ref bytes, startOffset, offset, 10, value.questType);

            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 10);
        }

        public override global::Model.Game.CfgQuestSet Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The first int is the object's total byte size; it also sets the length of the
            // segment below.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            // The segment includes the header, because its constructor reads the last index at
            // Offset + 4.
            return new CfgQuestSetObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}
