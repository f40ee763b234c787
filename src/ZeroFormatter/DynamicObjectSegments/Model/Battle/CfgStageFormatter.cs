/*
 * Encodes a CfgStage as a header, a 19-slot offset table and its properties at indexes 0 to 18. It
 * decodes by wrapping the byte range in a CfgStageObjectSegment. Besides strings and numbers, the
 * properties include lists of strings and of Vector3MF, plus two dictionaries keyed by Model
 * types, each written through its own formatter.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Battle
{
    /// <summary>
    /// Same scheme as CfgSkillFormatter, with last index 18: segment values write themselves, and
    /// plain objects are encoded field by field.
    /// </summary>
    public class CfgStageFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Battle.CfgStage>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public CfgStageFormatter()
        {
        }

        /// <summary>
        /// Null because strings, lists and dictionaries make the encoded size vary.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Battle.CfgStage value)
        {
            // A CfgStage obtained from Deserialize serializes itself through the segment instead
            // of being encoded field by field here.
            var zeroFormatterSegment = value as IZeroFormatterSegment;
            if (!(zeroFormatterSegment is null))
            {
                return zeroFormatterSegment.Serialize(ref bytes, offset);
            }

            // Null becomes the 4-byte Int32 -1 marker, which Deserialize turns back into null.
            if (value == null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // (18 + 1) * 4 = 76 bytes of offset table follow HeaderSize before index 0 is written.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.HeaderSize + ((18 + 1) * 4);

            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 4, value.dataId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 5, value.ver);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 6, value.stageNo);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 7, value.name);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 8, value.desc);
            // Collections take one slot like any scalar. They are written through the formatter
            // that TTypeResolver supplies for the full generic type, so changing an element type
            // changes the encoded bytes.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 9, value.usrheroList);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.List<global::Model.Vector3MF>>(ref bytes, startOffset, offset, 10, value.usrheroPos);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 11, value.power);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 12, value.apCost);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 13, value.rewardBundleId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 14, value.exp);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 15, value.difficulty);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.VarType, double>>(ref bytes, startOffset, offset, 16, value.vals);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 17, value.icon);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.CharacterClass, global::Model.Tactic>>(ref bytes, startOffset, offset, 18, value.tactics);

            // 18 is the last index written above. It has to move up, along with the table size, if
            // a property is added after index 18.
            return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 18);
        }

        public override global::Model.Battle.CfgStage Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The leading Int32 is the object's byte size, or -1 for null.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            // The segment wraps bytes[offset .. offset + byteSize) without decoding or copying, so
            // it keeps a reference to the caller's array.
            return new CfgStageObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}
