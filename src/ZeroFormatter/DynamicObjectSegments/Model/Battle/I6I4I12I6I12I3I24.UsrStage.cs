/*
 * Writes and reads Model.Battle.UsrStage in the same object layout, with 38 properties at indices
 * 0 through 37 that cover strings, DateTime stamps, numbers, enums, arrays, lists and
 * dictionaries. Serialize hands an existing segment back to its own Serialize, writes -1 for null,
 * and otherwise encodes every property through its type's formatter after a reserved header.
 * Deserialize returns null for the -1 marker and otherwise wraps the byte range in
 * UsrStageObjectSegment without decoding any property.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.Battle
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Text;
    using global::ZeroFormatter;
    using global::ZeroFormatter.Formatters;
    using global::ZeroFormatter.Internal;
    using global::ZeroFormatter.Segments;

    public class UsrStageFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Battle.UsrStage>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public UsrStageFormatter()
        {
        }

        /// <summary>
        /// Returns null because the size depends on the strings, arrays, lists and dictionaries, so
        /// callers must use the count that Serialize returns.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Battle.UsrStage value)
        {
            // An existing segment writes itself, which lets it copy its original bytes when none
            // of its properties were set.
            var seg = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (seg != null)
            {
                return seg.Serialize(ref bytes, offset);
            }
            else
            {
                // Null is encoded as the 4-byte length -1, which Deserialize turns back into null.
                if (value == null) { ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1); return 4; }
                var startOffset = offset;
                // 160 = 4 bytes of size + 4 bytes of last index + 38 four-byte offset slots for
                // indices 0 to 37. startOffset keeps the header start so each call can fill its
                // slot.
                offset += 160;
                // Each call encodes one property at offset, records its position in slot N and
                // returns the bytes used. Adding or reordering properties means changing both the
                // index and the header size.
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 4, value.createdAt);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.FleetType>(ref bytes, startOffset, offset, 5, value.stageType);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 6, value.usrGameAccountId);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 7, value.playerName);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 8, value.playerDesc);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 9, value.planet);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 10, value.might);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 11, value.power);
                // Arrays, lists and dictionaries are encoded whole by the formatter that
                // TTypeResolver supplies for their type, the same way as the scalar properties.
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string[]>(ref bytes, startOffset, offset, 12, value.cfgShipList);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string[]>(ref bytes, startOffset, offset, 13, value.usrShipList);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.List<global::Model.Vector3MF>>(ref bytes, startOffset, offset, 14, value.usrShipPos);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int[]>(ref bytes, startOffset, offset, 15, value.troopCount);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int[]>(ref bytes, startOffset, offset, 16, value.stack);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 17, value.rewardBundleId);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 18, value.started);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 19, value.startTime);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 20, value.finishTime);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 21, value.nextIncidentTime);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 22, value.lastDefenseTime);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.List<global::Model.Atlas.UsrIncident>>(ref bytes, startOffset, offset, 23, value.incidents);
                // Dictionary-typed properties follow the same pattern. How a null collection is
                // encoded is left to that type's formatter.
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.Dictionary<string, int>>(ref bytes, startOffset, offset, 24, value.thingStack);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, startOffset, offset, 25, value.money);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, startOffset, offset, 26, value.resource1);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, startOffset, offset, 27, value.resource2);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, startOffset, offset, 28, value.resource3);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 29, value.icon);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.VarType, double>>(ref bytes, startOffset, offset, 30, value.vals);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.CharacterClass, global::Model.Tactic>>(ref bytes, startOffset, offset, 31, value.tactics);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int[]>(ref bytes, startOffset, offset, 32, value.desiredStack);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, startOffset, offset, 33, value.cargo);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, long>(ref bytes, startOffset, offset, 34, value.cargoLeft);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.Dictionary<string, string>>(ref bytes, startOffset, offset, 35, value.commanders);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 36, value.usrEntityId);
                offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 37, value.refillFleet);
                // Writes the header with last index 37 and returns the total byte count measured
                // from startOffset.
                return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 37);
            }
        }

        public override global::Model.Battle.UsrStage Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The leading int32 is the byte size of the whole object, or -1 for null. In the null
            // case byteSize becomes 4 so only the marker is consumed.
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1) { byteSize = 4; return null; }
            // The segment gets the caller's array and this object's exact range, so its properties
            // are read from that buffer later rather than decoded now.
            return new UsrStageObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}
