/*
 * Turns a CfgRegularQuestSet into bytes with a 15-slot header, and wraps serialized bytes in a
 * CfgRegularQuestSetObjectSegment on the way back. Indexes 0 to 10 hold the same properties as in
 * CfgQuestSetFormatter; 11 to 14 add chances, period, gemToReset and level. A segment serializes
 * itself, null becomes a single -1 int, and any other value is written property by property.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Segments;
using ZeroFormatter.Internal;

namespace ZeroFormatter.DynamicObjectSegments.Model.Game
{
    /// <summary>
    /// Type:Model.Game.CfgRegularQuestSet
    /// </summary>
    public class CfgRegularQuestSetFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Game.CfgRegularQuestSet>
          where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// null tells callers that this type has no fixed byte count.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Game.CfgRegularQuestSet value)
        {
            // This check comes before the null check: a deserialized segment writes itself, and
            // null fails the cast and falls through.
            var zeroFormatterSegment = value as IZeroFormatterSegment;
            if (zeroFormatterSegment != null)
            {
                return zeroFormatterSegment.Serialize(ref bytes, offset);
            }

            if (value == null)
            {
                // -1 in place of the size marks null; Deserialize reads it back and reports 4
                // consumed bytes.
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // 4 + 4 + 4 × 15 = 76 header bytes come before the first field; the 15 slots cover
            // indexes 0 to 14.
            offset += 4 + 4 + 4 * 15;

            // Each call writes one property at its index and returns its byte count. offset
            // accumulates, so the order must stay 0 to 14.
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
            // chances is a List<float> at index 11, the first index past those
            // CfgQuestSetFormatter uses.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.List<global::System.Single>>(ref bytes, startOffset, offset, 11, value.chances);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 12, value.period);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 13, value.gemToReset);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 14, value.level);

            // 14, the last index written, must agree with the 15 slots reserved above.
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 14);
        }

        public override global::Model.Game.CfgRegularQuestSet Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The object's total size, or -1 for a null written by Serialize.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            // The segment gets the caller's tracker and the whole byteSize range from offset,
            // header included.
            return new CfgRegularQuestSetObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}
