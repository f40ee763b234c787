/*
 * Writes a UsrRewardBundle as an object record and reads such records back as segment objects.
 * Serialize passes a value that is already a segment to its own Serialize and writes -1 for null.
 * Otherwise it lays out a header of 23 field offsets followed by each field in index order.
 * Deserialize reads the size prefix and, unless it is -1, wraps exactly that many bytes in
 * UsrRewardBundleObjectSegment with the caller's tracker.
 */
using Model.Game;
using Model.Multiplayer;
using System;
using System.Collections.Generic;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Game
{
    // use source code generator(ZeroFormatter.CodeGenerator) to generate object segment from target.
    public class UsrRewardBundleFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Game.UsrRewardBundle>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public UsrRewardBundleFormatter()
        {
        }

        public override global::System.Nullable<int> GetLength()
        {
            // null reports that the length varies per value, since the record holds strings and
            // lists.
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Game.UsrRewardBundle value)
        {
            // A value that is itself a segment writes itself, using its own header and dirty
            // handling.
            var target = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (target != null)
            {
                return target.Serialize(ref bytes, offset);
            }

            if (value == null)
            {
                // Null is encoded as a size of -1 and takes just those 4 bytes; Deserialize checks
                // for the same marker.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // Header space: 4 bytes of size, 4 of last index and 4 per field for 23 fields (0 to
            // 22), so 8 + 4 × 23 = 100.
            offset += 100;
            // Each call records where field i starts in its header slot and returns the bytes it
            // wrote. Indices must run in order 0 to 22 to fill exactly the header reserved above.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 4, value.createdAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 5, value.usrGameAccountId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 6, value.cfgStageId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 7, value.usrStageId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 8, value.equipmentList);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 9, value.consumableList);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 10, value.itemList);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, startOffset, offset, 11, value.money);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, startOffset, offset, 12, value.resource1);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, startOffset, offset, 13, value.resource2);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, startOffset, offset, 14, value.resource3);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, startOffset, offset, 15, value.gemCount);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 16, value.fame);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 17, value.vipPoint);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 18, value.name);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 19, value.exp);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 20, value.score);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 21, value.planetId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 22, value.modifierList);
            // Writes the total size and the last index 22, returning the bytes used.
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 22);
        }

        public override global::Model.Game.UsrRewardBundle Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The first 4 bytes hold the record's total size, header included, which is also the
            // byte count reported back.
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // The null marker carries no body, so only its 4 bytes are consumed.
                byteSize = 4;
                return null;
            }

            // The segment covers exactly byteSize bytes starting at offset and receives the
            // caller's tracker.
            return new UsrRewardBundleObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

}
